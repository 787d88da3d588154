/*
 * Runs the game from the console: Village.Build lays out the scene once, then each input line
 * becomes held axes and buttons plus a frame count, which Input.Hold and PlayerLoop.Frame play out
 * before Print_Screen reports the scene. Print_Screen finds everything by type or by the names
 * Village gives, and reads whatever the game scripts last wrote to texts, canvases, the animator
 * and the audio sources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine;

// The host: builds the village, then reads a line at a time (up, down, left, right, A, B and a number of frames)
// and runs those frames at 60 a second with that input held, printing what the screen shows after each line.
public static class Program
{
    public static void Main()
    {
        Village.Build();
        string line;
        // Ends at the end of input or once Application.Quit has cleared isPlaying.
        while (Application.isPlaying && (line = Console.ReadLine()) != null)
        {
            float horizontal = 0;
            float vertical = 0;
            int frames = 1;
            List<string> buttons = new List<string>();
            string unknown = null;
            // Later words override earlier ones: "up down 10" holds vertical -1 for 10 frames, and
            // with two numbers the last one counts.
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                switch (word.ToLowerInvariant())
                {
                    case "up":
                        vertical = 1;
                        break;
                    case "down":
                        vertical = -1;
                        break;
                    case "left":
                        horizontal = -1;
                        break;
                    case "right":
                        horizontal = 1;
                        break;
                    case "a":
                    case "b":
                        buttons.Add(word.ToUpperInvariant());
                        break;
                    default:
                        // TryParse sets frames to 0 when it fails, but the unknown word then
                        // discards the whole line; a number of 0 or below runs no frame and only
                        // prints the screen.
                        if (!int.TryParse(word, out frames))
                        {
                            unknown = word;
                        }
                        break;
                }
            }
            if (unknown != null)
            {
                Console.WriteLine("Unknown word: " + unknown + " (up, down, left, right, A, B or a number of frames)");
                // A line with an unknown word changes no input and runs no frame.
                continue;
            }
            Input.Hold(horizontal, vertical, buttons.ToArray());
            // Checking isPlaying here stops the remaining frames as soon as a frame quits the
            // game.
            for (int i = 0; i < frames && Application.isPlaying; i++)
            {
                PlayerLoop.Frame();
            }
            Print_Screen();
        }
    }

    static void Print_Screen()
    {
        Player_Controller player = UnityEngine.Object.FindObjectOfType<Player_Controller>();
        Quest_Board quest_board = UnityEngine.Object.FindObjectOfType<Quest_Board>();
        Vector3 position = player.transform.position;
        // The two audio sources are told apart only by their order on Audio_Manager: index 0
        // prints as walking, index 1 as fight.
        AudioSource[] music = GameObject.Find("Audio_Manager").GetComponents<AudioSource>();
        Console.WriteLine(quest_board.state_manager.Get_State() + " | hero (" + position.x.ToString("0.00") + ", " + position.y.ToString("0.00") + ") "
            + player.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name
            + " | health " + player.health_text.text + " | gold " + quest_board.player_gold_text.text
            + " | house " + UnityEngine.Object.FindObjectOfType<Give_Gold>().house_gold_text.text + " | " + quest_board.active_quest_text.text
            + " | music " + (music[0].isPlaying ? "walking" : music[1].isPlaying ? "fight" : "none")
            + " | tree order " + GameObject.Find("Tree").GetComponent<SpriteRenderer>().sortingOrder);
        if (quest_board.quest_board_canvas.enabled)
        {
            Console.WriteLine("Quest board: " + quest_board.quest_board_text.text);
        }
        if (GameObject.Find("Fight_Canvas").GetComponent<Canvas>().enabled)
        {
            Rhythm rhythm = UnityEngine.Object.FindObjectOfType<Rhythm>();
            // Offsets are from the hit zone, so a button just spawned at the start zone prints
            // 200, as Village puts the start zone at x 200 and the hit zone at x 0.
            Console.WriteLine("Fight: enemy " + GameObject.Find("Skull Text").GetComponent<Text>().text + " | hero " + player.fight_health_text.text
                + " | buttons (x from the hit zone): " + string.Join(", ", rhythm.button_object.Select(button => button.GetComponent<Image>().sprite.name
                + " " + (button.transform.position.x - rhythm.transform.position.x).ToString("0"))));
        }
        if (player.dead_image.enabled)
        {
            Console.WriteLine("You died. B quits.");
        }
    }
}
