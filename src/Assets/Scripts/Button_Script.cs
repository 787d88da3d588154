using UnityEngine;

/// <summary>
/// Holds a sprite and a time value. It has no behaviour of its own.
/// </summary>
public class Button_Script : MonoBehaviour
{
    public Sprite sprite;
    public float time;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
