/*
 * Holds the RawImages that TextureLoader fills and reveals them once loaded: showTexture turns
 * every image white and makes the background catch raycasts, while Awake leaves the background
 * passing raycasts through.
 */
using Boomlagoon.JSON;
using UnityEngine;
using UnityEngine.UI;

namespace Percent {
	public class ViewManager : MonoBehaviour {
		public RawImage title;
		public RawImage main;
		public RawImage subTitle;
		public RawImage[] sub;
		public RawImage background;
		public RawImage[] buttons;

		internal static int VALUE_NUM_OF_SUB = 4;
		/// <summary>
		/// Three single images plus the VALUE_NUM_OF_SUB icons; TextureLoader sizes its job count
		/// and its flags from this value.
		/// </summary>
		internal static int VALUE_NUM_OF_LOAD_TEXTURE = 7;

		private void Awake () {
			enableNonCrossMarketingUI ();
		}

		internal void showTexture () {
			title.color = Color.white;
			main.color = Color.white;
			subTitle.color = Color.white;

			for (int i = 0; i < sub.Length; i++) {
				sub [i].color = Color.white;
			}

			for (int i = 0; i < buttons.Length; i++) {
				buttons [i].color = Color.white;
			}

			disableNonCrossMarketingUI ();
		}

		internal void enableNonCrossMarketingUI () {
			background.raycastTarget = false;
		}

		private void disableNonCrossMarketingUI () {
			background.raycastTarget = true;
		}
	}
}
