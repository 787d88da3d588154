/*
 * Checks the game end to end: each test gets a freshly built village and drives it only through
 * held input and frame counts, reading results from components, texts and state names. Run holds
 * input for a set number of frames, Run_Until runs until a condition holds, and Next_Button,
 * Press, Play and Win_Fight build on them to play the fight. Frames are 1/60 s and the hero moves
 * 4 units a second, so 15 frames of full input move him 1 unit.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine;
using Xunit;

// The stand-in's scene is shared: one test at a time, each on a new village.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the village as the start does and plays it through the stand-in's input and frames.
public class Game_Tests
{
    readonly Player_Controller player;
    readonly Quest_Board quest_board;
    readonly Rhythm rhythm;
    readonly AudioSource[] music;

    public Game_Tests()
    {
        Village.Build();
        // One frame, so every Start has run before the fields are read.
        Run(1);
        player = Object.FindObjectOfType<Player_Controller>();
        quest_board = Object.FindObjectOfType<Quest_Board>();
        rhythm = Object.FindObjectOfType<Rhythm>();
        music = GameObject.Find("Audio_Manager").GetComponents<AudioSource>();
    }

    string State => quest_board.state_manager.Get_State();
    Vector3 Hero => player.transform.position;
    string Clip => player.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name;
    bool Fight_Canvas_On => GameObject.Find("Fight_Canvas").GetComponent<Canvas>().enabled;

    /// <summary>
    /// Buttons count as down only on the first of these frames, as Input.Hold sets them.
    /// </summary>
    static void Run(int frames, float horizontal = 0, float vertical = 0, params string[] buttons)
    {
        Input.Hold(horizontal, vertical, buttons);
        for (int i = 0; i < frames; i++)
        {
            PlayerLoop.Frame();
        }
    }

    /// <summary>
    /// Gives up after 3000 frames, 50 seconds of play, and then fails unless done holds.
    /// </summary>
    static void Run_Until(System.Func<bool> done, float horizontal = 0, float vertical = 0)
    {
        Input.Hold(horizontal, vertical);
        for (int i = 0; i < 3000 && !done(); i++)
        {
            PlayerLoop.Frame();
        }
        Assert.True(done());
    }

    /// <summary>
    /// Faces the board from the start, opens it and accepts the slime quest.
    /// </summary>
    void Accept_First_Quest()
    {
        Run(1, 0, 1);
        Run(1, 0, 0, "A");
        Run(1, 0, 0, "A");
    }

    // Runs frames with no input until the first button is well inside the hit zone.
    GameObject Next_Button()
    {
        Run_Until(() => rhythm.button_object[0].transform.position.x - rhythm.transform.position.x < 30);
        return rhythm.button_object[0];
    }

    // One frame with the input that the button shows, or a wrong one.
    static void Press(GameObject button, bool right)
    {
        string sprite = button.GetComponent<Image>().sprite.name;
        if (!right)
        {
            // A wrong press is B for an a button and A for any other.
            Run(1, 0, 0, sprite == "a" ? "B" : "A");
            return;
        }
        // Arrows become axes, and a or b becomes the button of that name.
        Run(1, sprite == "left" ? -1 : sprite == "right" ? 1 : 0, sprite == "up" ? 1 : sprite == "down" ? -1 : 0,
            sprite.Length == 1 ? new[] { sprite.ToUpper() } : new string[0]);
    }

    // Plays the pattern on screen to its end, each button as it crosses the hit zone.
    void Play(bool right)
    {
        while (State == "FIGHT" && rhythm.button_object.Count > 0)
        {
            GameObject button = Next_Button();
            Press(button, right);
            // Waits for the pressed button to leave the list before looking for the next.
            Run_Until(() => !rhythm.button_object.Contains(button));
        }
        Run_Until(() => State != "FIGHT");
    }

    // Walks that way into the next enemy and wins the fight.
    void Win_Fight(float horizontal)
    {
        Run_Until(() => State != "MOVE", horizontal);
        while (State == "FIGHT" || State == "ENEMY")
        {
            Play(true);
            Run_Until(() => State != "ENEMY");
        }
    }

    [Fact]
    public void Walk_Moves_The_Hero_At_Movement_Speed_Outside_The_Deadzone()
    {
        // 15 frames at speed 4 give 1 unit, so x reaches -1; 0.05 is inside the deadzone 0.1, so
        // the hero stays and the walk becomes its idle; (1, 1) moves 1 unit on each axis, to (0,
        // 1).
        Run(15, -1, 0);
        Assert.Equal(-1f, Hero.x, 3);
        Assert.Equal("Walk Left", Clip);
        Run(15, 0.05f, -0.05f);
        Assert.Equal(-1f, Hero.x, 3);
        Assert.Equal(0f, Hero.y, 3);
        Assert.Equal("Left Idle", Clip);
        Run(15, 1, 1);
        Assert.Equal(0f, Hero.x, 3);
        Assert.Equal(1f, Hero.y, 3);
        Assert.Equal("Walk Up", Clip);
    }

    [Fact]
    public void Interact_Reaches_What_The_Hero_Faces_Within_Its_Distance()
    {
        // After 15 frames down and one up, y is about -0.93 and the board's lower edge at y 1.5 is
        // about 2.43 away, beyond interact_distance 2; 8 more frames up bring y to -0.4, 1.9 away,
        // and A opens the menu.
        Run(1, 0, 0, "A");
        Assert.Equal("MOVE", State);
        Run(15, 0, -1);
        Run(1, 0, 1);
        Run(1, 0, 0, "A");
        Assert.Equal("MOVE", State);
        Run(8, 0, 1);
        Run(1, 0, 0, "A");
        Assert.Equal("MENU", State);
    }

    [Fact]
    public void Quest_Board_Offers_A_Quest_To_Accept_Or_Close()
    {
        Run(1, 0, 1);
        Run(1, 0, 0, "A");
        Assert.Equal("MENU", State);
        Assert.True(quest_board.quest_board_canvas.enabled);
        Assert.Contains("Kill 5 Slime!", quest_board.quest_board_text.text);
        // In the menu, ten frames of right input leave x at 0.
        Run(10, 1, 0);
        Assert.Equal(0f, Hero.x);
        Run(1, 0, 0, "B");
        Assert.Equal("MOVE", State);
        Assert.False(quest_board.quest_board_canvas.enabled);
        Assert.Equal("No Quest", quest_board.active_quest_text.text);
        // The first A reopens the board and the second accepts the quest.
        Run(1, 0, 0, "A");
        Run(1, 0, 0, "A");
        Assert.Equal("MOVE", State);
        Assert.False(quest_board.quest_board_canvas.enabled);
        Assert.Equal("Active Quest: Kill 5 Slime!", quest_board.active_quest_text.text);
    }

    [Fact]
    public void Quest_Reward_Is_Paid_For_The_Kills_The_Quest_Asks_For()
    {
        Accept_First_Quest();
        // A boss kill does not count toward the slime quest.
        quest_board.SendMessage("QuestUpdate", "BOSS");
        Assert.Equal(0, quest_board.enemies_killed);
        for (int i = 0; i < 5; i++)
        {
            Win_Fight(1);
        }
        Assert.Equal(100, player.player_gold);
        Assert.Equal("100", quest_board.player_gold_text.text);
        Assert.Equal("No Quest", quest_board.active_quest_text.text);

        // Back at the board the boss quest is offered; the teleporter at (0, -3) lands at x 30
        // near the boss at 34, and the win takes gold from 100 to 300.
        Run_Until(() => Hero.x < 0, -1);
        Run(1, 0, 1);
        Run(1, 0, 0, "A");
        Assert.Contains("Kill 1 Eyeball Boss!", quest_board.quest_board_text.text);
        Run(1, 0, 0, "A");
        Run_Until(() => Hero.x > 29, 0, -1);
        Win_Fight(1);
        Assert.Equal(300, player.player_gold);
        // The way back: left, down into the teleporter at (30, -3), which exits at (0, -1.5), then
        // up into reach of the board.
        Run_Until(() => Hero.x < 30.5f, -1);
        Run_Until(() => Hero.x < 1, 0, -1);
        Run_Until(() => Hero.y > -0.3f, 0, 1);
        Run(1, 0, 0, "A");
        Assert.Contains("completed all the quests", quest_board.quest_board_text.text);
        Run(1, 0, 0, "A");
        Assert.Equal("MOVE", State);
        Assert.Equal("No Quest", quest_board.active_quest_text.text);
    }

    [Fact]
    public void House_Keeps_The_Heros_Gold_And_Heals_Him()
    {
        Text house_gold_text = Object.FindObjectOfType<Give_Gold>().house_gold_text;
        // Damage 30 leaves 120; 15 frames left face the house from x -1. With no gold A changes
        // nothing; with 100, A moves it to the house, clears the HUD gold and restores 150 health.
        player.Take_Damage(30);
        Run(15, -1, 0);
        Run(1, 0, 0, "A");
        Assert.Equal(120, player.health);
        Assert.Equal("0", house_gold_text.text);
        player.player_gold = 100;
        Run(1, 0, 0, "A");
        Assert.Equal(0, player.player_gold);
        Assert.Equal("100", house_gold_text.text);
        Assert.Equal("0", quest_board.player_gold_text.text);
        Assert.Equal(150, player.health);
        Assert.Equal("150", player.health_text.text);
    }

    [Fact]
    public void Encounter_With_A_Slime_Opens_The_Fight()
    {
        Run_Until(() => State != "MOVE", 1);
        Assert.Equal("FIGHT", State);
        Assert.True(Fight_Canvas_On);
        Assert.Equal("slime", Object.FindObjectOfType<Slime>().this_enemy.sprite.name);
        Assert.InRange(rhythm.button_object.Count, 4, 7);
        // A new button starts at the start zone's x.
        Assert.Equal(rhythm.start_zone.transform.position.x, rhythm.button_object[0].transform.position.x);
        Assert.True(music[1].isPlaying);
        Assert.False(music[0].isPlaying);
        Assert.Equal("20", GameObject.Find("Skull Text").GetComponent<Text>().text);
        Assert.Equal("150", player.fight_health_text.text);
    }

    [Fact]
    public void Rhythm_Scores_The_Buttons_Pressed_In_The_Hit_Zone()
    {
        Run_Until(() => State != "MOVE", 1);
        int buttons = rhythm.button_object.Count;
        GameObject first = Next_Button();
        // A right press scores 10 and removes the button; a wrong one takes 5 off, leaving 5, and
        // keeps the button. The slime then loses 5 of its 20 health.
        Press(first, true);
        Assert.Equal(10, rhythm.atk_val);
        Assert.DoesNotContain(first, rhythm.button_object);
        GameObject second = Next_Button();
        Press(second, false);
        Assert.Equal(5, rhythm.atk_val);
        Assert.Contains(second, rhythm.button_object);
        Run_Until(() => rhythm.button_object.Count == buttons - 2);
        Assert.Equal("FIGHT", State);
        Run_Until(() => State != "FIGHT");
        Assert.Equal("ENEMY", State);
        Assert.Equal("15", GameObject.Find("Skull Text").GetComponent<Text>().text);
    }

    [Fact]
    public void Rhythm_Ignores_Input_In_The_First_Second_And_Counts_A_Held_Direction_Once()
    {
        Run_Until(() => State != "MOVE", 1);
        // Half a second of A right after the fight opens scores nothing.
        Run(30, 0, 0, "A");
        Assert.Equal(0, rhythm.atk_val);
        string sprite = Next_Button().GetComponent<Image>().sprite.name;
        // Down for an up button, up for any other, held 10 frames, scores -5 once, not once a
        // frame.
        Run(10, 0, sprite == "up" ? -1 : 1);
        Assert.Equal(-5, rhythm.atk_val);
    }

    [Fact]
    public void Enemy_Turn_Hits_The_Hero_And_Begins_A_New_Pattern()
    {
        Run_Until(() => State != "MOVE", 1);
        // All presses wrong, so the slime keeps 20 health; the hit, 5 to 14, fits min_damage 5 and
        // max_damage 15 with the max left out.
        Play(false);
        Assert.Equal(20, Object.FindObjectOfType<Slime>().health);
        Run(55);
        Assert.Equal("ENEMY", State);
        Assert.Equal(150, player.health);
        Run_Until(() => State != "ENEMY");
        Assert.Equal("FIGHT", State);
        Assert.InRange(player.health, 150 - 14, 150 - 5);
        Assert.Equal(player.health.ToString(), player.health_text.text);
        Assert.Equal(player.health.ToString(), player.fight_health_text.text);
        Assert.InRange(rhythm.button_object.Count, 4, 7);
    }

    [Fact]
    public void Victory_Removes_The_Enemy_And_Reports_The_Kill()
    {
        // One win removes Slime 1 and its cloned image and counts the kill, but pays nothing, as
        // the quest asks for 5; two more A presses at the board keep the count at 1.
        Accept_First_Quest();
        Win_Fight(1);
        Assert.Null(GameObject.Find("Slime 1"));
        Assert.Null(GameObject.Find("Slime Image(Clone)"));
        Assert.Equal(1, quest_board.enemies_killed);
        Assert.Equal(0, player.player_gold);
        Assert.False(Fight_Canvas_On);
        Assert.Equal("MOVE", State);
        Assert.True(music[0].isPlaying);
        Assert.False(music[1].isPlaying);
        Run_Until(() => Hero.x < 0, -1);
        Accept_First_Quest();
        Assert.Equal(1, quest_board.enemies_killed);
    }

    [Fact]
    public void Death_Shows_The_Death_Image_And_B_Quits()
    {
        // With health 5, B does not quit while alive; a lost round lets the slime's hit, at least
        // 5, kill the hero.
        player.health = 5;
        Run(1, 0, 0, "B");
        Assert.True(Application.isPlaying);
        Run_Until(() => State != "MOVE", 1);
        Play(false);
        Run_Until(() => State != "ENEMY");
        Assert.Equal("DEAD", State);
        Assert.True(player.dead_image.enabled);
        Assert.False(Object.FindObjectOfType<Slime>().this_enemy.enabled);
        Run(1, 0, 0, "B");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void Teleporter_Sends_Only_The_Hero_To_Its_Exit()
    {
        // Walking down from (0, 0) into the teleporter lands exactly at (30, 0); a rock box placed
        // on the teleporter stays put.
        Run_Until(() => Hero.x > 29, 0, -1);
        Assert.Equal(30f, Hero.x);
        Assert.Equal(0f, Hero.y);
        GameObject rock = new GameObject("Rock");
        rock.AddComponent<BoxCollider2D>();
        rock.transform.position = new Vector2(0, -3);
        Run(1);
        Assert.Equal(-3f, rock.transform.position.y);
    }

    [Fact]
    public void Tree_Is_Drawn_In_Front_Of_The_Hero_Only_Above_Him()
    {
        SpriteRenderer tree = GameObject.Find("Tree").GetComponent<SpriteRenderer>();
        // The tree is at y 3: its order starts at -1, becomes 1 once the hero is above y 3, and
        // returns to -1 at 3 or below.
        Assert.Equal(-1, tree.sortingOrder);
        Run_Until(() => tree.sortingOrder == 1, 0, 1);
        Assert.True(Hero.y > 3);
        Run_Until(() => tree.sortingOrder == -1, 0, -1);
        Assert.True(Hero.y <= 3);
    }

    [Fact]
    public void Pattern_Has_4_To_7_Steps_2_To_4_Apart()
    {
        HashSet<Pattern.Button_Type> types = new HashSet<Pattern.Button_Type>();
        // Over 200 random patterns, every length, timing and gap must fit, and all six button
        // types must appear.
        for (int n = 0; n < 200; n++)
        {
            Pattern pattern = new Pattern();
            pattern.Generate_Random();
            Assert.InRange(pattern.pattern.Length, 4, 7);
            Assert.Equal(pattern.pattern.Length, pattern.timings.Length);
            Assert.Equal(0f, pattern.timings[0]);
            for (int i = 1; i < pattern.timings.Length; i++)
            {
                Assert.InRange(pattern.timings[i] - pattern.timings[i - 1], 2f, 4f);
            }
            types.UnionWith(pattern.pattern);
        }
        Assert.Equal(6, types.Count);
    }
}
