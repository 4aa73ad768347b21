// Replacement for NGUI's UIButton: click delegates, enabled state, sprite names (normalSprite drives the UISprite beside it).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour {
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public bool isEnabled = true;
    public string hoverSprite, pressedSprite, disabledSprite;
    [SerializeField] string mNormalSprite;
    public string normalSprite {
        get { return mNormalSprite; }
        set {
            mNormalSprite = value;
            UISprite s = GetComponent<UISprite>();
            if (s != null) s.spriteName = value;
        }
    }
}
