/*
 * Runs the fight minigame. Use_Pattern lays out button sprites to the right of start_zone and
 * enters FIGHT, and Update scrolls them left and scores presses against the button inside this
 * object's trigger. When no buttons remain, it switches to ENEMY and applies the score to the
 * enemy given by Set_Enemy, while the trigger callbacks track which button is in the end zone.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Rhythm : MonoBehaviour
{
    public GameObject start_zone;
    public GameObject button_prefab;
    /// <summary>
    /// Converts pattern seconds into position units; a timing of 2.5 places a button 112.5 units to
    /// the right of start_zone.
    /// </summary>
    float button_scale = 45;
    public List<GameObject> button_object;
    GameObject in_end;
    Sprite end_sprite;
    public Sprite a;
    public Sprite b;
    public Sprite up;
    public Sprite down;
    public Sprite left;
    public Sprite right;
    public float speed;
    public int atk_val;
    State_Manager state_manager;
    Transform fight_canvas;
    /// <summary>
    /// Armed only while the stick is back near the center, so holding a direction counts as one
    /// press.
    /// </summary>
    bool d_pad_active;
    /// <summary>
    /// Delays input and scrolling for one second after each pattern starts, and is reset only when
    /// the pattern is cleared.
    /// </summary>
    float atk_timer;
    Enemies current_enemy;

    // Start is called before the first frame update
    void Start()
    {
        state_manager = FindObjectOfType<State_Manager>();
        fight_canvas = GameObject.Find("Fight_Canvas").GetComponent<Transform>();
        atk_timer = 0;
    }

    public void Use_Pattern(Pattern this_pattern)
    {
        for(int i = 0; i < this_pattern.pattern.Length; i++)
        {
            GameObject this_button = Instantiate(button_prefab, fight_canvas);
            // Distance follows timing: with speed 1 the buttons scroll button_scale units per
            // second, so each reaches start_zone its timing in seconds after scrolling begins.
            this_button.transform.position = start_zone.transform.position + Vector3.right * this_pattern.timings[i] * button_scale;
            switch(this_pattern.pattern[i])
            {
                case Pattern.Button_Type.A:
                    this_button.GetComponent<Image>().sprite = a;
                    break;
                case Pattern.Button_Type.B:
                    this_button.GetComponent<Image>().sprite = b;
                    break;
                case Pattern.Button_Type.UP:
                    this_button.GetComponent<Image>().sprite = up;
                    break;
                case Pattern.Button_Type.DOWN:
                    this_button.GetComponent<Image>().sprite = down;
                    break;
                case Pattern.Button_Type.RIGHT:
                    this_button.GetComponent<Image>().sprite = right;
                    break;
                case Pattern.Button_Type.LEFT:
                    this_button.GetComponent<Image>().sprite = left;
                    break;

                default:
                    print("not working");
                    break;
            }
            button_object.Add(this_button);
        }
        // Resets the score and enters FIGHT, which stops hero movement and starts the scoring in
        // Update.
        atk_val = 0;
        state_manager.Set_State("FIGHT");
    }

    // Update is called once per frame
    void Update()
    {
        if (state_manager.Get_State() == "FIGHT")
        {
            atk_timer += Time.deltaTime;
            if (atk_timer >= 1)
            {
                if (Mathf.Abs(Input.GetAxis("Vertical")) < 0.2f && Mathf.Abs(Input.GetAxis("Horizontal")) < 0.2f)
                {
                    d_pad_active = true;
                }

                // At most one input is scored per frame, checked in the order A, B, up, down,
                // left, right. A press that matches the button in the end zone adds 10 and removes
                // that button, while any other press, including one with nothing in the zone,
                // subtracts 5.
                if (Input.GetButtonDown("A"))
                {
                    if (end_sprite == a)
                    {
                        atk_val += 10;
                        button_object.Remove(in_end);
                        Destroy(in_end);
                        in_end = null;
                        end_sprite = null;
                    }
                    else
                    {
                        atk_val -= 5;
                    }
                }
                else if (Input.GetButtonDown("B"))
                {
                    if (end_sprite == b)
                    {
                        atk_val += 10;
                        button_object.Remove(in_end);
                        Destroy(in_end);
                        in_end = null;
                        end_sprite = null;
                    }
                    else
                    {
                        atk_val -= 5;
                    }
                }
                else if (Input.GetAxis("Vertical") > 0.2f && d_pad_active == true)
                {
                    d_pad_active = false;
                    if (end_sprite == up)
                    {
                        atk_val += 10;
                        button_object.Remove(in_end);
                        Destroy(in_end);
                        in_end = null;
                        end_sprite = null;
                    }
                    else
                    {
                        atk_val -= 5;
                    }
                }
                else if (Input.GetAxis("Vertical") < -0.2f && d_pad_active == true)
                {
                    d_pad_active = false;
                    if (end_sprite == down)
                    {
                        atk_val += 10;
                        button_object.Remove(in_end);
                        Destroy(in_end);
                        in_end = null;
                        end_sprite = null;
                    }
                    else
                    {
                        atk_val -= 5;
                    }
                }
                else if (Input.GetAxis("Horizontal") < -0.2f && d_pad_active == true)
                {
                    d_pad_active = false;
                    if (end_sprite == left)
                    {
                        atk_val += 10;
                        button_object.Remove(in_end);
                        Destroy(in_end);
                        in_end = null;
                        end_sprite = null;
                    }
                    else
                    {
                        atk_val -= 5;
                    }
                }
                else if (Input.GetAxis("Horizontal") > 0.2f && d_pad_active == true)
                {
                    d_pad_active = false;
                    if (end_sprite == right)
                    {
                        atk_val += 10;
                        button_object.Remove(in_end);
                        Destroy(in_end);
                        in_end = null;
                        end_sprite = null;
                    }
                    else
                    {
                        atk_val -= 5;
                    }
                }

                // Scrolling is scaled by the frame time, so the speed is the same at any frame
                // rate.
                for (int i = 0; i < button_object.Count; i++)
                {
                    button_object[i].transform.Translate(Vector3.left * Time.deltaTime * speed * button_scale);
                }
                // The list empties as buttons are hit or leave the trigger. ENEMY is set before
                // Take_Damage, so the MOVE state set by a killing blow is the one that remains. A
                // negative score deals 0; for example, two hits and five misses give 20 - 25 = -5,
                // which is clamped to 0.
                if (button_object.Count <= 0)
                {
                    atk_timer = 0;
                    state_manager.Set_State("ENEMY");
                    print(atk_val);
                    if (atk_val < 0)
                        atk_val = 0;
                    current_enemy.Take_Damage(atk_val);
                    atk_val = 0;
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Whichever button enters last becomes the target, replacing any earlier one.
        in_end = collision.gameObject;
        end_sprite = in_end.GetComponent<Image>().sprite;
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // A button that leaves the zone unpressed is discarded without a penalty and still counts
        // toward emptying the list.
        button_object.Remove(collision.gameObject);
        Destroy(collision.gameObject);
        in_end = null;
        end_sprite = null;
        
    }

    /// <summary>
    /// The final score goes to this enemy, so it must be set before the fight ends; Enemies calls
    /// it on contact.
    /// </summary>
    public void Set_Enemy(Enemies enemy)
    {
        current_enemy = enemy;
    }
}
