using UnityEngine;

public class Sprite_Layer_Controller : MonoBehaviour
{
    SpriteRenderer hero_sprite;
    SpriteRenderer this_sprite;

    // Start is called before the first frame update
    void Start()
    {
        hero_sprite = FindObjectOfType<Player_Controller>().gameObject.GetComponent<SpriteRenderer>();
        this_sprite = gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // An object lower on screen than the hero draws at sorting order 1, otherwise at -1. This
        // gives a top-down depth effect as the hero walks past.
        if (hero_sprite.gameObject.transform.position.y > gameObject.transform.position.y)
        {
            this_sprite.sortingOrder = 1;
        }
        else
        {
            this_sprite.sortingOrder = -1;
        }
    }
}
