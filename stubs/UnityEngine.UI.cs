// Stand-in for Unity's UI components (namespace UnityEngine.UI): the fields the game's scripts set.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
