/*
 * Routes each button in targetItem to the virtual onItemClick and passes the clicked object, so
 * subclasses override onItemClick to react. indexOf finds an item's position by name and returns
 * -1 when nothing matches.
 */
using UnityEngine;

public class ItemClickListener : MonoBehaviour {
    public GameObject[] targetItem;
    protected virtual void Awake()
    {
        for (int i = 0; i < targetItem.Length; i++)
        {
            // Each item gets its own delegate carrying its own parameter. EventDelegate.Set
            // replaces the button's existing onClick list, and every item must have a UIButton.
            EventDelegate onItemClickEventDelegate = new EventDelegate(this, "onItemClick");
            onItemClickEventDelegate.parameters[0].value = targetItem[i];
            EventDelegate.Set(targetItem[i].GetComponent<UIButton>().onClick, onItemClickEventDelegate);
        }
    }

    public int indexOf(GameObject item)
    {
        for (int i = 0; i < targetItem.Length; i++)
        {
            // Matching is by name, so two items with the same name both resolve to the first
            // index.
            if(targetItem[i].name.Equals(item.name))
            {
                return i;
            }
        }
        return -1;
    }
    public int indexOf(string itemName)
    {
        for (int i = 0; i < targetItem.Length; i++)
        {
            if (targetItem[i].name.Equals(itemName))
            {
                return i;
            }
        }
        return -1;
    }
    public virtual void onItemClick(GameObject item)
    {

    }
}
