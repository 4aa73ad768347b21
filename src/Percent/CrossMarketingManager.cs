using UnityEngine;

namespace Percent {

	/// <summary>
	/// Lobby cross-marketing popup, shown once per run: loads the marketing data, then its
	/// textures, and shows the popup when all of them are set.
	/// </summary>
	public class CrossMarketingManager : MonoBehaviour {
		public static CrossMarketingManager Instance { get; private set; }
		public static bool DidShowed { get; private set; }

		public string url;
		public TextureLoader textureLoader;
		public ViewManager viewManager;
		public GameObject popup;

		private MarketingDataLoader dataLoader = new MarketingDataLoader ();

		private void Awake () {
			if (null == Instance) {
				Instance = this;
			}
		}

		public void show () {
			if (DidShowed) {
				return;
			}
			DidShowed = true;
			StartCoroutine (dataLoader.load (url, onDataLoad));
		}

		private void onDataLoad (bool isSuccess) {
			if (isSuccess) {
				textureLoader.loadImageTexture (dataLoader.json, dataLoader.marketDatas, onTextureLoad);
			}
		}

		private void onTextureLoad (bool isSuccess) {
			if (false == isSuccess) {
				Logger.error ("Load cross marketing textures FAIL.");
				return;
			}
			viewManager.showTexture ();
			popup.SetActive (true);
		}
	}
}
