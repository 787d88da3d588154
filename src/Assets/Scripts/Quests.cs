/*
 * Holds one quest's data: reward, number of enemies to kill, enemy type and progress flags, which
 * Quest_Board fills through Set_Values.
 */
using UnityEngine;

public class Quests : MonoBehaviour
{
    public enum EnemyType
    {
        SLIME,
        BOSS,
        NONE
    }

    public int reward;
    public int enemy;
    public bool quest_complete;
    public bool quest_started;
    public EnemyType enemy_type;

    // Start is called before the first frame update
    void Start()
    {
        reward = 0;
        enemy = 0;
        quest_complete = false;
        enemy_type = EnemyType.NONE;
        quest_started = false;
    }

    /// <summary>
    /// Leaves quest_started unchanged, so it is set only when Quest_Board accepts the quest.
    /// </summary>
    public void Set_Values(int new_reward, int new_enemy, bool new_quest_complete, EnemyType new_enemytype)
    {
        reward = new_reward;
        enemy = new_enemy;
        quest_complete = new_quest_complete;
        enemy_type = new_enemytype;
    }
}
