using UnityEngine;

public class Teleporter : MonoBehaviour
{
    public Transform exit_pos;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only colliders tagged Player are moved, straight to exit_pos's position.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            collision.transform.position = exit_pos.position;
        }
    }
}
