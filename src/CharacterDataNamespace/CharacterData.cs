using UnityEngine;

namespace CharacterDataNamespace
{
	/// <summary>
	/// Names and grades of the selectable characters, indexed as the character scroll view.
	/// </summary>
	public class CharacterData : MonoBehaviour
	{
		public static CharacterData instance { get; set; }

		public Info[] infos;
		public Color normal;
		public Color unique;
		public Color legend;

		[System.Serializable]
		public class Info
		{
			public string characterName;
			public CharacterType type;
		}

		void Awake ()
		{
			if (instance == null) {
				instance = GetComponent<CharacterData> ();
			}
		}
	}
}
