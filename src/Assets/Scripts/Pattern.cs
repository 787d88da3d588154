/*
 * Builds one random fight sequence for Rhythm. Generate_Random fills pattern with button types and
 * timings with matching start times in seconds, and Rhythm places one sprite per entry at a
 * distance proportional to its timing.
 */
using UnityEngine.UI;
using UnityEngine;

public class Pattern : MonoBehaviour
{
    public enum Button_Type
    {
        A,
        B,
        UP,
        DOWN,
        RIGHT,
        LEFT
    }

    public Button_Type[] pattern;
    public float[] timings;
    float total_time;
    Rhythm rhythm_manager;

    // Start is called before the first frame update
    void Start()
    {
        rhythm_manager = FindObjectOfType<Rhythm>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Generate_Random()
    {
        // Integer Random.Range excludes its upper bound, so a pattern has 4 to 7 buttons, and the
        // switch below draws 0 to 5, one case per button type.
        int rand_val = Random.Range(4, 8);
        pattern = new Button_Type[rand_val];
        timings = new float[rand_val];

        for (int i = 0; i < rand_val; i++)
        {
            switch(Random.Range(0, 6))
            {
                case 0:
                    pattern[i]= Button_Type.A;
                    break;
                case 1:
                    pattern[i] = Button_Type.B;
                    break;
                case 2:
                    pattern[i] = Button_Type.DOWN;
                    break;
                case 3:
                    pattern[i] = Button_Type.LEFT;
                    break;
                case 4:
                    pattern[i] = Button_Type.RIGHT;
                    break;
                case 5:
                    pattern[i] = Button_Type.UP;
                    break;
            }
            // The first button starts at 0, and each later one adds 2 to 4 seconds to the running
            // total; gaps of 2.5 and 3 give timings 0, 2.5 and 5.5.
            if (i == 0)
            {
                timings[i] = 0;
                total_time = 0;
            }
            else
            {
                float rand_time = Random.Range(2f, 4f);
                timings[i] = total_time + rand_time;
                total_time += rand_time;
            }
        }
    }
}
