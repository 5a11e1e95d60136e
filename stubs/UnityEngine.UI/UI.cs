// Stand-in for the engine's UI components (UnityEngine.UI): graphics, images, texts, scroll views
// and canvas helpers that keep their state. Nothing is laid out or drawn.
namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        /// <summary>The element's canvas renderer; one is added when the element has none.</summary>
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();

        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
    }

    public class CanvasScaler : Behaviour
    {
        public float matchWidthOrHeight;
    }

    public class GraphicRaycaster : Behaviour { }
}
