// Stand-in for Unity's UI package (UnityEngine.UI): only the members that the scripts in src/ call
// and the example reads.
namespace UnityEngine.UI {
    public class Button : Component {
        public bool interactable { get; set; } = true;

        // As in Unity, the button's image is the Image on its own GameObject.
        public Image image => GetComponent<Image>();
    }

    public class Image : Component {
        public Sprite sprite { get; set; }
        public bool raycastTarget { get; set; } = true;
    }

    public class Text : Component {
        public string text { get; set; } = "";
    }
}
