// Replacement for NGUI's widgets (UIWidget, UILabel, UISprite, UISlider): hold text, sprite name, colour, alpha, size, value.
using UnityEngine;

public class UIWidget : MonoBehaviour {
    public Color color = Color.white;
    public int width = 100, height = 100;
    public float alpha {
        get { return color.a; }
        set { color = new Color(color.r, color.g, color.b, value); }
    }
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget {
    public string text = "";
    public Font trueTypeFont;
}

public class UISprite : UIWidget {
    public string spriteName;
    public float fillAmount = 1f;
}

public class UISlider : UIWidget {
    [SerializeField] float mValue = 1f;
    public float value {
        get { return mValue; }
        set { mValue = value < 0f ? 0f : value > 1f ? 1f : value; }
    }
}
