// Stand-in for the Unity engine's UI pieces (namespace UnityEngine.UI): text, image and toggle.
// A plain replacement written from the scripts' calls, not the engine itself.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}
