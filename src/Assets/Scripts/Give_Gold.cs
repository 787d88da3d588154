/*
 * Deposit point for the player's gold: Interact, reached through the player's raycast SendMessage,
 * moves all carried gold into house_gold and restores health.
 */
using UnityEngine.UI;
using UnityEngine;

public class Give_Gold : MonoBehaviour
{
    private Player_Controller player_;
    public int house_gold;
    public Text house_gold_text;
    public Text player_gold_text;
    public Text player_health_text;
    // Start is called before the first frame update
    void Start()
    {
        house_gold = 0;
        player_ = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Controller>();
        house_gold_text.text = house_gold.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Interact()
    {
        if (player_.player_gold > 0)
        {
            // This runs only when gold is positive. For example, with 100 carried and 0 stored,
            // the result is 100 stored, 0 carried and health reset to 150.
            house_gold += player_.player_gold;
            player_.player_gold = 0;
            house_gold_text.text = house_gold.ToString();
            player_gold_text.text = "0";
            player_.health = 150;
            player_health_text.text = "150";
        }
    }
}
