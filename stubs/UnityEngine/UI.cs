// Stand-in for Unity's UI, its events and TextMeshPro: components that hold their values. Nothing is drawn.
using UnityEngine.UI;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color;
        public Material material;
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
        public Font font;
        public string text;
        public int fontSize;
        public TextAnchor alignment;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class CanvasScaler : MonoBehaviour
    {
    }

    public class GraphicRaycaster : MonoBehaviour
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.Rendering
{
    // Only imported by the scripts; the namespace needs a type to exist.
    class RenderingNamespace
    {
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text;
    }
}
