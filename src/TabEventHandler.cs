using UnityEngine;

/// <summary>
/// The lobby's bottom tabs: showing one tab hides every tab's objects, then shows that tab's.
/// </summary>
public class TabEventHandler : MonoBehaviour
{
	[System.Serializable]
	public class Tab
	{
		public GameObject[] objects;
	}

	public Tab[] tabs;
	public int storeTabIndex = 1;

	public void showTab(int index)
	{
		for (int i = 0; i < tabs.Length; i++)
		{
			for (int j = 0; j < tabs[i].objects.Length; j++)
			{
				tabs[i].objects[j].SetActive(false);
			}
		}

		for (int j = 0; j < tabs[index].objects.Length; j++)
		{
			tabs[index].objects[j].SetActive(true);
		}
	}

	public void showStoreTab()
	{
		showTab(storeTabIndex);
	}
}
