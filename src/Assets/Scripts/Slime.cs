/*
 * Slime variant of Enemies: Start finds the shared scene objects by type and the health texts by
 * name, and Update runs the slime's turn whenever Rhythm hands over the ENEMY state.
 */
using UnityEngine.UI;
using UnityEngine;

public class Slime : Enemies
{
    private void Start()
    {
        // This must match Quests.EnemyType.SLIME by name, or the kill will not count toward the
        // slime quest.
        enemy_name = "SLIME";
        state_manager = FindObjectOfType<State_Manager>();
        rhythm_manager = FindObjectOfType<Rhythm>();
        fight_canvas = GameObject.Find("Fight_Canvas").GetComponent<Canvas>();
        quest_manager = FindObjectOfType<Quest_Board>();
        audio_manager = FindObjectOfType<Audio_Manager>();
        player = FindObjectOfType<Player_Controller>();
        atk_timer = 0f;
        enemy_health_text = GameObject.Find("Skull Text").GetComponent<Text>();
        hero_health_text = GameObject.Find("Health Text").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if(state_manager.Get_State() == "ENEMY" && active)
        {
            atk_timer += Time.deltaTime;
            // After one second of the ENEMY state the player takes damage from min_damage up to
            // max_damage - 1. A surviving player gets a fresh pattern and FIGHT resumes, while a
            // dead player leaves the state DEAD and the slime image hidden.
            if (atk_timer >= 1f)
            {
                if (player.Take_Damage(Random.Range(min_damage, max_damage)))
                {
                    atk_timer = 0;
                    Pattern this_pattern = new Pattern();
                    this_pattern.Generate_Random();
                    rhythm_manager.Use_Pattern(this_pattern);
                }
                else
                {
                    this_enemy.enabled = false;
                }
            }
        }
    }
}
