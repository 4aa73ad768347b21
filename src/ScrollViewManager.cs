/*
 * Runs the character carousel. UICenterOnChild calls scaleUp whenever a character snaps to the
 * center. scaleUp enlarges that character, starts its TweenPosition and resets the previous one.
 * It then shows the name, type and select button according to the character's unlock flag.
 * Unlocked characters are drawn white and locked ones black. getCenteredObjIndex maps the centered
 * object back to an index through each sprite's parent.
 */
using UnityEngine;
using CharacterDataNamespace;

public class ScrollViewManager : MonoBehaviour {

    private const string CHARACTER_SPRITE = "CharacterSprite";
    private const string QUESTION = "???";

    public UICenterOnChild uiCenterOnChild;
    public UILabel chracterName;
    public UILabel chracterType;

    public UIButton selectButton;
    
    private GameObject previousCenteredObj;

    public UISprite[] characterSprites;

    public float scaleUpSize = 1.3f;

	// Use this for initialization
	void Start () {
        uiCenterOnChild.onCenter = scaleUp;
        refreshFromPref();
	}

    public void refreshFromPref()
    {
        // Flags are read as "character0", "character1" and so on, one per entry in
        // characterSprites.
        for(int i=0; i<characterSprites.Length; i++)
        {
            if(PrefManager.instance.getIntValue("character" + i).Equals(PrefManager.TRUE))
            {
                characterSprites[i].color = Color.white;
            }
            else
            {
                characterSprites[i].color = Color.black;
            }
        }
    }

    private void scaleUp(GameObject centeredObj)
    {
        // Null only on the first centering. After that, the previous object's tween is stopped and
        // its scale set back to 1.
        if(previousCenteredObj != null)
        {
            previousCenteredObj.GetComponentInChildren<TweenPosition>().enabled = false;
            previousCenteredObj.transform.localScale = Vector2.one;
        }
        centeredObj.transform.localScale = new Vector2(scaleUpSize, scaleUpSize);
        centeredObj.GetComponentInChildren<TweenPosition>().enabled = true;

        // A locked character shows "???" and hides the select button; the type label is shown
        // either way.
        if(PrefManager.instance.getIntValue("character"+getCenteredObjIndex()).Equals(PrefManager.TRUE))
        {
            chracterName.text = CharacterData.instance.infos[getCenteredObjIndex()].characterName;
            selectButton.gameObject.SetActive(true);
        }
        else
        {
            chracterName.text = QUESTION;
			selectButton.gameObject.SetActive(false);
        }

        setChracterTypeLabel(CharacterData.instance.infos[getCenteredObjIndex()].type);

        previousCenteredObj = centeredObj;
    }

    private void setChracterTypeLabel(CharacterType type)
    {
        switch(type)
        {
            case CharacterType.NORMAL:
                chracterType.text = "NORMAL";
                chracterType.color = CharacterData.instance.normal;
                break;
            case CharacterType.UNIQUE:
                chracterType.text = "UNIQUE";
                chracterType.color = CharacterData.instance.unique;
                break;
            case CharacterType.LEGEND:
                chracterType.text = "LEGEND";
                chracterType.color = CharacterData.instance.legend;
                break;
        }
    }

    public int getCenteredObjIndex()
    {
        // Compares instance IDs of the centered object's transform with each sprite's parent
        // transform. Each sprite must therefore sit directly under the object being centered.
        // Returns -1 when nothing matches.
        int centerObjInstanceID = uiCenterOnChild.centeredObject.transform.GetInstanceID();
        for (int i=0; i < characterSprites.Length; i++)
        {
            if(characterSprites[i].transform.parent.transform.GetInstanceID().Equals(centerObjInstanceID))
            {
                return i;
            }
        }
        return -1;
    }

}
