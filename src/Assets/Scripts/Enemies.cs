/*
 * Base for the overworld enemies. Touching the enemy's trigger opens the fight canvas, registers
 * the enemy with Rhythm and starts a random button pattern. Rhythm later reports the player's
 * score back through Take_Damage, and subclasses fill the scene references in Start and run the
 * counterattack in Update.
 */
using UnityEngine.UI;
using UnityEngine;

public class Enemies : MonoBehaviour
{
    public string enemy_name;
    public float atk_timer;
    public State_Manager state_manager;
    public Rhythm rhythm_manager;
    public Player_Controller player;
    public Audio_Manager audio_manager;
    public int health;
    public int min_damage;
    public int max_damage;
    public bool active = false;
    public Image fight_enemy;
    public Image this_enemy;
    public Canvas fight_canvas;
    public Quest_Board quest_manager;
    public Text enemy_health_text;
    public Text hero_health_text;

    /// <summary>
    /// Runs for any collider entering the trigger. Use_Pattern switches the game to FIGHT, and
    /// active is what lets the subclass Update act.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        rhythm_manager.Set_Enemy(this) ;
        fight_canvas.enabled = true;
        this_enemy = Instantiate(fight_enemy, fight_canvas.transform);
        Pattern this_pattern = new Pattern();
        this_pattern.Generate_Random();
        rhythm_manager.Use_Pattern(this_pattern);
        active = true;
        audio_manager.Change_Music(1);
        enemy_health_text.text = health.ToString();
        hero_health_text.text = player.health.ToString();
    }

    /// <summary>
    /// At zero or below, the kill is reported to Quest_Board by enemy_name, the enemy is destroyed,
    /// and play returns to MOVE with music track 0.
    /// </summary>
    public void Take_Damage(int damage)
    {
        health -= damage;
        print(health);
        enemy_health_text.text = health.ToString();
        if (health <= 0)
        {
            quest_manager.SendMessage("QuestUpdate", enemy_name);
            Destroy(this_enemy.gameObject);
            state_manager.Set_State("MOVE");
            fight_canvas.enabled = false;
            Destroy(this.gameObject);
            audio_manager.Change_Music(0);
        }
    }
}
