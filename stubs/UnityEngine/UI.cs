// A plain stand-in for the Unity engine, written for this game's scripts: the UI's images and texts.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Behaviour
    {
        public string text { get; set; }
    }
}
