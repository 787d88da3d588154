using UnityEngine;

public class Audio_Manager : MonoBehaviour
{
    AudioSource[] music;
    // Start is called before the first frame update
    void Start()
    {
        music = gameObject.GetComponents<AudioSource>();
        music[0].Play();
    }

    /// <summary>
    /// Stops the first two sources, then plays one. Callers pass 1 when a fight starts and 0 after
    /// it ends.
    /// </summary>
    public void Change_Music(int song_num)
    {
        for (int i = 0; i < 2; i++)
        {
            music[i].Stop();
        }

        music[song_num].Play();
    }
}
