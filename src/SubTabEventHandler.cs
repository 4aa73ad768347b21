/*
 * Switches between the active and passive magic tabs. Each show method first hides both tab groups
 * and gives both buttons the unfocused sprite. It then activates its own group, gives its own
 * button the focused sprite, highlights its label and blur, dims the other label and plays the tab
 * fade-in. Only showActiveTab also refreshes the SelectItem list.
 */
using UnityEngine;

public class SubTabEventHandler : MonoBehaviour 
{
    /// <summary>
    /// The focused state uses the normal sprite and the unfocused state uses the pressed sprite,
    /// and active and passive share the same pair.
    /// </summary>
    const string FOCUS_ON_ACTIVE ="ui_magic_tab_normal";
    const string FOCUS_OFF_ACTIVE ="ui_magic_tab_pressed";
     
    const string FOCUS_ON_PASSIVE ="ui_magic_tab_normal";
    const string FOCUS_OFF_PASSIVE ="ui_magic_tab_pressed";
    public GameObject[] activeTab;
     public GameObject[] passiveTab;
     public SceneAnimationManager sceneAnim;
     public UIButton active;
     public UIButton passive;
     public UILabel activeLabel;
     public UILabel passiveLabel;
     public GameObject activeBlur;
     public GameObject passiveBlur;
     
     public SelectItem selecItem;

     public void showActiveTab()
     {
         hideAll();
         
         for (int i = 0; i < activeTab.Length; i++)
         {
             activeTab[i].SetActive(true);
         }

         active.normalSprite = FOCUS_ON_ACTIVE;
         // 0.76 is about 194/255, so the highlight is roughly (0, 202, 194) in 0–255 terms.
         activeLabel.color = new Color(0, 202f / 255f, 0.76f);
         activeBlur.SetActive(true);
         passiveBlur.SetActive(false);
         // This dims the other tab's label.
         passiveLabel.color = new Color(74 / 255f, 100/ 255f, 125 / 255f);
          sceneAnim.fadeInTab();
          selecItem.updateUI();
     }
     
     public void showPassiveTab()
     {
         hideAll();
         
         for (int i = 0; i < passiveTab.Length; i++)
         {
             passiveTab[i].SetActive(true); 
         }
                
         passive.normalSprite = FOCUS_ON_PASSIVE;
         passiveLabel.color = new Color(0, 202f / 255f, 0.76f);
         activeLabel.color =   new Color(74 / 255f, 100/ 255f, 125 / 255f);
         activeBlur.SetActive(false);
         passiveBlur.SetActive(true);
         sceneAnim.fadeInTab();
     }
     
     void hideAll()
     {
         // Both buttons are reset here, so each show method only needs to set its own button's
         // sprite.
         eraseFocusAllTab();
         
         for (int i = 0; i < activeTab.Length; i++)
         {
             activeTab[i].SetActive(false); 
         }
         
         for (int i = 0; i < passiveTab.Length; i++)
         {
             passiveTab[i].SetActive(false); 
         }
     }
     
     void eraseFocusAllTab()
    {
        active.normalSprite = FOCUS_OFF_ACTIVE;
        passive.normalSprite = FOCUS_OFF_PASSIVE;
    }
}
