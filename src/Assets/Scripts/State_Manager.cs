/*
 * Holds the single game state that every script shares. Callers pass and compare state names as
 * strings, which Set_State maps onto Game_States and Get_State returns as the enum name.
 */
using UnityEngine;

public class State_Manager : MonoBehaviour
{
    public enum Game_States
    {
        MOVE,
        FIGHT,
        ENEMY,
        MENU,
        DEAD
    }

    /// <summary>
    /// Until a script sets it, this holds the inspector value, which is MOVE by default as the
    /// first member.
    /// </summary>
    public Game_States current_state;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Set_State(string new_state)
    {
        // A string with no matching case, such as "move" in lower case, leaves the state
        // unchanged.
        switch (new_state)
        {
            case "MOVE":
                current_state = Game_States.MOVE;
                break;
            case "FIGHT":
                current_state = Game_States.FIGHT;
                break;
            case "ENEMY":
                current_state = Game_States.ENEMY;
                break;
            case "MENU":
                current_state = Game_States.MENU;
                break;
            case "DEAD":
                current_state = Game_States.DEAD;
                break;

            default:
                break;

        }
    }

    public string Get_State()
    {
        return current_state.ToString();
    }
}
