/*
 * Drives the hero. In MOVE it reads the axes to animate and move, and on A it raycasts in the
 * facing direction and sends Interact to whatever is hit; in DEAD it quits on B. Enemies call
 * Take_Damage during fights, and its return value tells them whether the fight continues.
 */
using UnityEngine.UI;
using UnityEngine;

public class Player_Controller : MonoBehaviour
{
    Animator anim;
    int v_val;
    int h_val;
    Vector2 movement_vector;
    public float movement_speed;
    public float deadzone;
    public float interact_distance;
    public int player_gold;
    public int health;
    public Text health_text;
    public Text fight_health_text;
    State_Manager state_manager;
    public Rhythm rhythm_manager;
    public Image dead_image;

    // Start is called before the first frame update
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
        state_manager = FindObjectOfType<State_Manager>();
        rhythm_manager = FindObjectOfType<Rhythm>();
        player_gold = 0;
        health_text.text = health.ToString();
        fight_health_text.text = health.ToString();
        Screen.SetResolution(1280, 720, true);
    }

    // Update is called once per frame
    void Update()
    {
        // Input is ignored in FIGHT, ENEMY and MENU, where Rhythm or Quest_Board reads the buttons
        // instead.
        switch (state_manager.Get_State())
        {
            case "MOVE":
                Move_Update();
                break;

            case "DEAD":
                if (Input.GetButton("B"))
                {
                    Application.Quit();
                }
                break;

            default:
                break;
        }
    }

    void Move_Update()
    {
        if (Input.GetAxis("Vertical") > 0.1)
        {
            v_val = 1;
        }
        else if (Input.GetAxis("Vertical") < -0.1)
        {
            v_val = -1;
        }
        else
        {
            v_val = 0;
        }

        // Vertical input wins for the animation: when both axes are pushed, h_val is forced to 0,
        // so the animator sees only one direction.
        if (v_val == 0)
        {
            if (Input.GetAxis("Horizontal") > 0.1)
            {
                h_val = 1;
            }
            else if (Input.GetAxis("Horizontal") < -0.1)
            {
                h_val = -1;
            }
            else
            {
                h_val = 0;
            }
        }
        else
        {
            h_val = 0;
        }

        anim.SetFloat("HSpeed", h_val);
        anim.SetFloat("VSpeed", v_val);

        // Movement is checked per axis against deadzone, and both axes can apply at once, so
        // diagonal travel works even though the animation shows a single direction.
        movement_vector = Vector2.zero;

        if (Mathf.Abs (Input.GetAxis ("Horizontal")) > deadzone)
        {
            movement_vector.x = Input.GetAxis("Horizontal");
        }

        if (Mathf.Abs(Input.GetAxis("Vertical")) > deadzone)
        {
            movement_vector.y = Input.GetAxis("Vertical");
        }

        transform.Translate(movement_vector * movement_speed * Time.deltaTime);

        if (Input.GetButtonDown("A"))
        {
            // The facing direction comes from the name of the clip on animator layer 0, so these
            // strings must match the clip names exactly; any other clip means no interaction.
            AnimatorClipInfo[] info = anim.GetCurrentAnimatorClipInfo(0);
            string this_state = info[0].clip.name;

            if (this_state == "Down Idle" || this_state == "Walk Down")
            {
                RaycastHit2D this_hit = Physics2D.Raycast(transform.position, Vector2.down, interact_distance);
                if (this_hit)
                {
                    // Give_Gold and Quest_Board both react to this message.
                    this_hit.collider.gameObject.SendMessage("Interact");
                }
            }
            else if (this_state == "Up Idle" || this_state == "Walk Up")
            {
                RaycastHit2D this_hit = Physics2D.Raycast(transform.position, Vector2.up, interact_distance);
                if (this_hit)
                {
                    this_hit.collider.gameObject.SendMessage("Interact");
                }
            }
            else if (this_state == "Left Idle" || this_state == "Walk Left")
            {
                RaycastHit2D this_hit = Physics2D.Raycast(transform.position, Vector2.left, interact_distance);
                if (this_hit)
                {
                    this_hit.collider.gameObject.SendMessage("Interact");
                }
            }
            else if (this_state == "Right Idle" || this_state == "Walk right")
            {
                RaycastHit2D this_hit = Physics2D.Raycast(transform.position, Vector2.right, interact_distance);
                if (this_hit)
                {
                    this_hit.collider.gameObject.SendMessage("Interact");
                }
            }
        }
    }

    /// <summary>
    /// Returns false once health reaches zero or below, after switching to DEAD and showing
    /// dead_image, and the enemy then stops its turn. On survival both health texts update; for
    /// example, 150 health and 12 damage show 138.
    /// </summary>
    public bool Take_Damage(int damage)
    {
        health -= damage;
        if (health <= 0)
        {
            state_manager.Set_State("DEAD");
            dead_image.enabled = true;
            return false;
        }
        else
        {
            health_text.text = health.ToString();
            fight_health_text.text = health.ToString();
            return true;
        }
    }
}
