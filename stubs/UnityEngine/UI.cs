// Stand-in for Unity's engine (not rebuilt): uGUI components that hold their values, and UnityAction.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        Color col = Color.white;
        public virtual Color color { get { return col; } set { col = value; } }
        public bool raycastTarget { get; set; } = true;
        public virtual void SetNativeSize() { }
    }

    public class RawImage : Graphic
    {
        Texture tex;
        public Texture texture { get { return tex; } set { tex = value; } }
        public int nativeWidth, nativeHeight;
        /// <summary>
        /// Stores the texture's size in fields instead of resizing the RectTransform as Unity does.
        /// </summary>
        public override void SetNativeSize() { if (tex != null) { nativeWidth = tex.width; nativeHeight = tex.height; } }
    }

    public class Text : Graphic
    {
        string txt = "";
        public virtual string text { get { return txt; } set { txt = value; } }
    }

    public class Slider : MonoBehaviour
    {
        float val;
        public float minValue = 0f, maxValue = 1f;
        public float value { get { return val; } set { val = Mathf.Clamp(value, minValue, maxValue); } }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
}
