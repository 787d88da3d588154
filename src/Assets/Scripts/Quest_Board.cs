/*
 * Runs a chain of two quests. Interact opens the board for the next quest and enters MENU, Update
 * accepts that quest with A or closes the board with B, and QuestUpdate, sent by dying enemies,
 * counts kills and pays the reward. quest_pointer holds the active quest, or -1 for none, while
 * next_quest_pointer holds the quest to offer next and reaches 2 when all are done.
 */
using UnityEngine.UI;
using UnityEngine;

public class Quest_Board : MonoBehaviour
{
    private Quests quest_0 = new Quests();
    private Quests quest_1 = new Quests();
    public Quests[] quests;
    public int enemies_killed;
    Player_Controller player_;
    public int quest_pointer;
    public int next_quest_pointer;
    public Canvas quest_board_canvas;
    public Canvas active_quest_canvas;
    public Text quest_board_text;
    public Text active_quest_text;
    string quest_title_text;
    /// <summary>
    /// This is false only from Interact until the end of the next Update, so the A press that
    /// opened the board cannot also accept the quest in that frame.
    /// </summary>
    private bool frame_check = true;
    Quest_Board quest_board;
    public State_Manager state_manager;
    public Text player_gold_text;

    // Start is called before the first frame update
    void Start()
    {
        quest_pointer = -1;
        next_quest_pointer = 0;
        quest_board_canvas.GetComponent<Canvas>().enabled = false;
        active_quest_canvas.GetComponent<Canvas>().enabled = true;
        state_manager = FindObjectOfType<State_Manager>();
        active_quest_text.text = "No Quest";
        enemies_killed = 0;
        player_ = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Controller>();
        QuestStats();
        player_gold_text.text = player_.player_gold.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if((state_manager.Get_State() == "MENU") && (Input.GetButtonDown("A")) && frame_check)
        {
            // Once both quests are finished next_quest_pointer is 2, so A just closes the board
            // without indexing past the array.
            if(next_quest_pointer < 2)
            {
                // A quest that was already started cannot be restarted, and accepting a quest
                // resets the kill counter.
                if(!quests[next_quest_pointer].quest_started)
                {
                    quest_pointer = next_quest_pointer;
                    if (quest_pointer == 0)
                    {
                        quest_title_text = "Kill 5 Slime!";
                    }
                    else if (quest_pointer == 1)
                    {
                        quest_title_text = "Kill 1 Eyeball Boss!!!";
                    }
                    active_quest_text.text = "Active Quest: " + quest_title_text;
                    enemies_killed = 0;
                    quests[quest_pointer].quest_started = true;
                }
            }
            quest_board_canvas.GetComponent<Canvas>().enabled = false;
            state_manager.Set_State("MOVE");
        }
        if((state_manager.Get_State() == "MENU") && (Input.GetButtonDown("B")))
        {
            quest_board_canvas.GetComponent<Canvas>().enabled = false;
            state_manager.Set_State("MOVE");
        }
        frame_check = true;
    }

    void QuestStats()
    {
        quests = new Quests[2];
        quest_0.Set_Values(100, 5, false, Quests.EnemyType.SLIME);
        // Quest 0 pays 100 for 5 slimes, and quest 1 pays 200 for 1 boss.
        quest_1.Set_Values(200, 1, false, Quests.EnemyType.BOSS);
        quests[0] = quest_0;
        quests[1] = quest_1;
    }

    void QuestUpdate(string enemy_name)
    {
        if (quest_pointer != -1)
        {
            // The enum name must equal the enemy_name sent by Enemies.Take_Damage, such as SLIME.
            // Kills made with no quest active, or of another type, are not counted.
            if (quests[quest_pointer].enemy_type.ToString() == enemy_name)
            {
                enemies_killed += 1;
                // On the fifth slime with quest 0 active, 100 gold is added, the active quest is
                // cleared to -1, and the board offers quest 1 next.
                if (enemies_killed >= quests[quest_pointer].enemy)
                {
                    player_.player_gold += quests[quest_pointer].reward;
                    player_gold_text.text = player_.player_gold.ToString();
                    quest_pointer = -1;
                    next_quest_pointer += 1;
                    quest_title_text = "No Quest";
                    active_quest_text.text = quest_title_text;
                }
            }
        }
    }

    void Interact()
    {
        // The board text is chosen by next_quest_pointer. Setting MENU hands input to Update and
        // stops the hero's movement.
        if (next_quest_pointer == 0)
        {
            quest_board_text.text = "Hero Wanted \n Kill 5 Slime! \n The slime have been destroying the plant life \n a reward of 100g will be given for a brave warrior!";
        }
        if (next_quest_pointer == 1)
        {
            quest_board_text.text = "Hero Wanted \n Kill 1 Eyeball Boss! \n This Eyeball has been scaring the children of the villlage!!! \n a reward of 200g will be given for a brave warrior!";
        }
        if (next_quest_pointer == 2)
        {
            quest_board_text.text = "You hae completed all the quests! \n Thank you hero!";
        }
        quest_board_canvas.GetComponent<Canvas>().enabled = true;
        state_manager.Set_State("MENU");
        frame_check = false;
    }
}
