/*
 * Creates the scene object by object, and the order matters because PlayerLoop runs Start and
 * Update, and FindObjectOfType and GameObject.Find return matches, in creation order. Build first
 * clears the scene, so each call gives a fresh village. The helpers below place boxed objects,
 * make text objects and prefabs kept outside the scene, and fill enemy and teleporter fields. The
 * world lies around y 0 and the fight screen near y -1000, so boxes of the two never overlap.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

// The village scene that the editor holds in Unity, built in code: its objects, the inspector's values and the names that the scripts look up.
public static class Village
{
    public static void Build()
    {
        // NewScene also resets held input and isPlaying, so a rebuilt village starts playing with
        // nothing held.
        PlayerLoop.NewScene();
        new GameObject("State_Manager").AddComponent<State_Manager>();
        GameObject audio = new GameObject("Audio_Manager");
        // Program reads these two sources by index, so their order here decides which one it
        // reports as walking and which as fight.
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioSource>();
        audio.AddComponent<Audio_Manager>();

        // The hero first, so that its Update runs before the quest board's.
        GameObject hero = Box("Hero", 0, 0, 1);
        hero.tag = "Player";
        Animator anim = hero.AddComponent<Animator>();
        anim.runtimeAnimatorController = Hero_Animation;
        // Hero_Animation keeps this state until VSpeed or HSpeed turns non-zero.
        anim.Play("Down Idle");
        hero.AddComponent<SpriteRenderer>();
        Player_Controller player = hero.AddComponent<Player_Controller>();
        player.movement_speed = 4;
        player.deadzone = 0.1f;
        player.interact_distance = 2;
        player.health = 150;

        // The HUD.
        player.health_text = Text_Object("HUD Health");
        // One Text goes to both the quest board and the house, so both write the same HUD gold
        // line.
        Text player_gold_text = Text_Object("HUD Gold");
        player.dead_image = new GameObject("Dead Image").AddComponent<Image>();
        player.dead_image.enabled = false;

        Quest_Board quest_board = Box("Quest Board", 0, 2, 1).AddComponent<Quest_Board>();
        quest_board.quest_board_canvas = new GameObject("Quest Board Canvas").AddComponent<Canvas>();
        quest_board.quest_board_canvas.enabled = false;
        quest_board.quest_board_text = Text_Object("Quest Board Text");
        quest_board.active_quest_canvas = new GameObject("Active Quest Canvas").AddComponent<Canvas>();
        quest_board.active_quest_text = Text_Object("Active Quest Text");
        quest_board.player_gold_text = player_gold_text;

        Give_Gold house = Box("House", -3, 0, 1).AddComponent<Give_Gold>();
        house.house_gold_text = Text_Object("House Gold Text");
        house.player_gold_text = player_gold_text;
        // The house writes into the same Text as the hero's health.
        house.player_health_text = player.health_text;

        GameObject tree = new GameObject("Tree");
        tree.transform.position = new Vector2(-3, 3);
        // The tree has no BoxCollider2D, so rays and triggers pass it by.
        tree.AddComponent<SpriteRenderer>();
        tree.AddComponent<Sprite_Layer_Controller>();

        Image slime_image = Image_Prefab("Slime Image", "slime");
        for (int i = 0; i < 5; i++)
        {
            // Slimes sit at x 3, 5, 7, 9 and 11 on the hero's row, all sharing one fight image, so
            // walking right from 0 reaches Slime 1 first.
            Enemy(Box("Slime " + (i + 1), 3 + 2 * i, 0, 1).AddComponent<Slime>(), slime_image, 20, 5, 15);
        }
        // This teleporter below the start leads to x 30, near the boss at x 34; the one at (30,
        // -3) leads back to (0, -1.5).
        Teleporter(0, -3, 30, 0);
        Enemy(Box("Eyeball Boss", 34, 0, 1).AddComponent<Eyeball_Boss>(), Image_Prefab("Eyeball Image", "eyeball"), 60, 30, 50);
        Teleporter(30, -3, 0, -1.5f);

        // The fight, far from the world.
        GameObject fight_canvas = new GameObject("Fight_Canvas");
        fight_canvas.transform.position = new Vector2(0, -1000);
        fight_canvas.AddComponent<Canvas>().enabled = false;
        Text_Object("Skull Text");
        player.fight_health_text = Text_Object("Health Text");
        GameObject start_zone = new GameObject("Start Zone");
        // A new button starts 200 units right of the hit zone, whose box is 50 units wide.
        start_zone.transform.position = new Vector2(200, -1000);
        GameObject hit_zone = Box("Hit Zone", 0, -1000, 50);
        Rhythm rhythm = hit_zone.AddComponent<Rhythm>();
        rhythm.start_zone = start_zone;
        // Kept outside the scene; each clone carries the Image and a 40 by 40 box.
        rhythm.button_prefab = PlayerLoop.Prefab("Button");
        rhythm.button_prefab.AddComponent<Image>();
        rhythm.button_prefab.AddComponent<BoxCollider2D>().size = new Vector2(40, 40);
        rhythm.button_object = new List<GameObject>();
        // Sprites carry only names, which Program and the tests read to tell the buttons apart.
        rhythm.a = new Sprite { name = "a" };
        rhythm.b = new Sprite { name = "b" };
        rhythm.up = new Sprite { name = "up" };
        rhythm.down = new Sprite { name = "down" };
        rhythm.left = new Sprite { name = "left" };
        rhythm.right = new Sprite { name = "right" };
        rhythm.speed = 2;
    }

    // The hero's animator controller: a walk while VSpeed or HSpeed says it moves, else the idle of the last direction.
    static string Hero_Animation(string state, Animator anim)
    {
        float v_speed = anim.GetFloat("VSpeed");
        float h_speed = anim.GetFloat("HSpeed");
        // Vertical speed is checked first, so VSpeed 1 with HSpeed -1 gives Walk Up.
        if (v_speed != 0)
        {
            return v_speed > 0 ? "Walk Up" : "Walk Down";
        }
        if (h_speed != 0)
        {
            return h_speed > 0 ? "Walk right" : "Walk Left";
        }
        // With both speeds 0 a walk state becomes its idle, such as Walk Left to Left Idle; any
        // other state, an idle included, stays.
        switch (state)
        {
            case "Walk Up":
                return "Up Idle";
            case "Walk Down":
                return "Down Idle";
            case "Walk Left":
                return "Left Idle";
            case "Walk right":
                return "Right Idle";
            default:
                return state;
        }
    }

    /// <summary>
    /// A square box of that side, centred on (x, y).
    /// </summary>
    static GameObject Box(string name, float x, float y, float size)
    {
        GameObject this_object = new GameObject(name);
        this_object.transform.position = new Vector2(x, y);
        this_object.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        return this_object;
    }

    static Text Text_Object(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    static Image Image_Prefab(string name, string sprite_name)
    {
        Image image = PlayerLoop.Prefab(name).AddComponent<Image>();
        image.sprite = new Sprite { name = sprite_name };
        return image;
    }

    static void Enemy(Enemies enemy, Image fight_enemy, int health, int min_damage, int max_damage)
    {
        enemy.fight_enemy = fight_enemy;
        enemy.health = health;
        enemy.min_damage = min_damage;
        enemy.max_damage = max_damage;
    }

    static void Teleporter(float x, float y, float exit_x, float exit_y)
    {
        Teleporter teleporter = Box("Teleporter", x, y, 1).AddComponent<Teleporter>();
        // The exit is a bare object with only a Transform, so nothing collides with it.
        teleporter.exit_pos = new GameObject("Teleporter Exit").transform;
        teleporter.exit_pos.position = new Vector2(exit_x, exit_y);
    }
}
