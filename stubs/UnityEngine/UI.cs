// A plain stand-in of the Unity engine's UI: only the members the game calls.
namespace UnityEngine.UI
{
    /// <summary>
    /// What the UI draws; as in the engine, an object holds one.
    /// </summary>
    public class Graphic : Behaviour
    {
    }

    public class Image : Graphic
    {
        public Color color = Color.white;
        public Sprite sprite;
        public Sprite overrideSprite;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}
