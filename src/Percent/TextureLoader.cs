/*
 * Fills the seven RawImages of a ViewManager found among the children: the head title, the main
 * game image, the sub title and four sub icons. For each image it uses the ImageManager cache when
 * a cached texture exists and loads. Otherwise it downloads the URL with WWW in a coroutine and
 * saves the result to the cache. Every finished job, whether it succeeded or not, goes through
 * ifDoneJobAboutAllTextureThenCallBack. That method counts down numOfJob and, on the last job,
 * passes the callback true only if all seven isLoad flags are set.
 */
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;
using Percent;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Percent {

	public class TextureLoader : MonoBehaviour {
		/// <summary>
		/// Counts the jobs still pending; it is set in Awake and never reset, so the countdown
		/// covers one loadImageTexture call, and any completion after it reaches zero invokes the
		/// callback again.
		/// </summary>
		private int numOfJob;
		/// <summary>
		/// One flag per image: 0 is the head title, 1 the main image, 2 the sub title, and 3 to 6
		/// the sub icons.
		/// </summary>
		private bool[] isLoad;
		private UnityAction<bool> onTextureLoadAction;
		private ImageManager imgManager;
		private ViewManager viewManager;

		private void Awake() {
			imgManager = new ImageManager ();
			viewManager = GetComponentInChildren<ViewManager> ();

			numOfJob = ViewManager.VALUE_NUM_OF_LOAD_TEXTURE;
			isLoad = new bool[ViewManager.VALUE_NUM_OF_LOAD_TEXTURE];
		}

		internal void loadImageTexture (JSONObject json, MarketData[] marketDatas, UnityAction<bool> onTextureLoadAction) {
			// Stored before any job starts because cached images finish synchronously; if all
			// seven are cached, the callback runs before this method returns.
			this.onTextureLoadAction = onTextureLoadAction;

			loadHeadTitleTexture (json);
			loadMainTexture (marketDatas);
			loadSubTitleTexture (json);
			loadSubTextures (marketDatas);
		}

		private void loadHeadTitleTexture (JSONObject json) {
			
			if (false == imgManager.isCacheExist ("percentMainTitleImgUrl", "percentMainTitleImgFileName",
				    json.GetString (PercentHttp.RES_PARAM_HEAD_TITLE_IMG_URL))) {
				StartCoroutine (getHeadTitleTexture (json.GetString (PercentHttp.RES_PARAM_HEAD_TITLE_IMG_URL)));
			} else {

				Texture2D cachedTexture = imgManager.loadTextureFromCache ("percentMainTitleImgFileName");
				if (null == cachedTexture) {
					StartCoroutine (getHeadTitleTexture (json.GetString (PercentHttp.RES_PARAM_HEAD_TITLE_IMG_URL)));
				} else {
					viewManager.title.texture = cachedTexture;

					isLoad [0] = true;
					ifDoneJobAboutAllTextureThenCallBack ();
				}
			}
		}

		private IEnumerator getHeadTitleTexture(string url) {
			WWW www = new WWW(url);
			yield return www;

			if (false == PercentHttp.isRequestError (www)) {
				viewManager.title.texture = www.texture;
				viewManager.title.SetNativeSize ();

				imgManager.saveTexture ("percentMainTitleImgUrl", "percentMainTitleImgFileName", www.texture, url);

				isLoad [0] = true;
			} else {
				Logger.error ("Get main title image FAIL.");
				yield return null;
			}

			// Reached on success and failure alike; a failure leaves isLoad[0] false, so the final
			// callback gets false.
			ifDoneJobAboutAllTextureThenCallBack ();

			// Disposed only after the texture has been assigned and saved and the countdown
			// updated.
			www.Dispose ();
		}

		private void loadMainTexture (MarketData[] marketDatas) {
			
			// The cache file name for the main image includes the gameId, matching the name
			// getMainTexture saves under.
			if (false == imgManager.isCacheExist (marketDatas [MarketingDataLoader.DATA_MAIN].gameId, marketDatas [MarketingDataLoader.DATA_MAIN].imageUrl)) {
				StartCoroutine (getMainTexture (marketDatas [MarketingDataLoader.DATA_MAIN].gameId, marketDatas [MarketingDataLoader.DATA_MAIN].imageUrl));
			} else {

				Texture2D cachedTexture = imgManager.loadTextureFromCache ("percentGameImgFileName" + marketDatas [MarketingDataLoader.DATA_MAIN].gameId);
				if (null == cachedTexture) {
					StartCoroutine (getMainTexture (marketDatas [MarketingDataLoader.DATA_MAIN].gameId, marketDatas [MarketingDataLoader.DATA_MAIN].imageUrl));
				} else {
					viewManager.main.texture = cachedTexture;

					isLoad [1] = true;
					ifDoneJobAboutAllTextureThenCallBack ();
				}
			}
		}

		private IEnumerator getMainTexture(int gameID, string url) {
			WWW www = new WWW(url);
			yield return www;

			if (false == PercentHttp.isRequestError (www)) {
				viewManager.main.texture = www.texture;

				imgManager.saveTexture ("percentGameImgUrl" + gameID, "percentGameImgFileName" + gameID, www.texture, url);

				isLoad [1] = true;
			} else {
				Logger.error ("Get main image FAIL.");
				yield return null;
			}

			ifDoneJobAboutAllTextureThenCallBack ();

			www.Dispose ();
		}

		private void loadSubTitleTexture (JSONObject json) {

			if (false == imgManager.isCacheExist ("percentSubTitleImgUrl", "percentSubTitleImgFileName",
				    json.GetString (PercentHttp.RES_PARAM_SUB_TITLE_IMG_URL))) {
				StartCoroutine (getSubTitleTexture (json.GetString (PercentHttp.RES_PARAM_SUB_TITLE_IMG_URL)));
			} else {

				Texture2D cachedTexture = imgManager.loadTextureFromCache ("percentSubTitleImgFileName");
				if (null == cachedTexture) {
					StartCoroutine (getSubTitleTexture (json.GetString (PercentHttp.RES_PARAM_SUB_TITLE_IMG_URL)));
				} else {
					viewManager.subTitle.texture = cachedTexture;

					isLoad [2] = true;
					ifDoneJobAboutAllTextureThenCallBack ();
				}
			}
		}

		private IEnumerator getSubTitleTexture(string url) {
			WWW www = new WWW(url);
			yield return www;
			
			if (false == PercentHttp.isRequestError (www)) {
				viewManager.subTitle.texture = www.texture;
				viewManager.subTitle.SetNativeSize ();

				imgManager.saveTexture ("percentSubTitleImgUrl", "percentSubTitleImgFileName", www.texture, url);

				isLoad [2] = true;
			} else {
				Logger.error ("Get sub title image FAIL.");
				yield return null;
			}

			ifDoneJobAboutAllTextureThenCallBack ();

			www.Dispose ();
		}

		private void loadSubTextures (MarketData[] marketDatas) {
			
			// i walks marketDatas from 1 to VALUE_NUM_OF_SUB; for i = 1 the icon goes to sub[0]
			// and flag isLoad[3], and getSubTexture receives i - 1, so its viewerID + 3 is the
			// same flag.
			for (int i = 1; i <= ViewManager.VALUE_NUM_OF_SUB; i++) { //4
				
				if (false == imgManager.isCacheExist (marketDatas [i].gameId, marketDatas [i].iconUrl)) {
					StartCoroutine (getSubTexture (marketDatas [i].gameId, marketDatas [i].iconUrl, i - 1));
				} else {

					Texture2D cachedTexture = imgManager.loadTextureFromCache ("percentGameIconImgFileName" + marketDatas [i].gameId);
					if (null == cachedTexture) {
						StartCoroutine (getSubTexture (marketDatas [i].gameId, marketDatas [i].iconUrl, i - 1));
					} else {
						viewManager.sub [i - 1].texture = cachedTexture;

						isLoad [i + 2] = true;
						ifDoneJobAboutAllTextureThenCallBack ();
					}
				}
			}
		}

		private IEnumerator getSubTexture(int gameID, string url, int viewerID) {
			WWW www = new WWW(url);
			yield return www;

			if (false == PercentHttp.isRequestError (www)) {
				viewManager.sub [viewerID].texture = www.texture;

				imgManager.saveTexture ("percentGameIconImgUrl" + gameID, "percentGameIconImgFileName" + gameID, www.texture, url);

				isLoad [viewerID + 3] = true;
			} else {
				Logger.error ("Get icon image FAIL.");
				yield return null;
			}

			ifDoneJobAboutAllTextureThenCallBack ();

			www.Dispose ();
		}

		private void ifDoneJobAboutAllTextureThenCallBack () {
			// Pre-decrement: with seven jobs, the seventh finished job brings the count to 0 and
			// is the one that reports.
			if (--numOfJob > 0)
				return;
			
			if (isAllTextureSetSuccess ()) {
				if (null != onTextureLoadAction) {
					onTextureLoadAction.Invoke (true);
				}
			} else if (null != onTextureLoadAction) {
				onTextureLoadAction.Invoke (false);
			}
		}

		private bool isAllTextureSetSuccess () {
			
			bool isAllSetSuccess = true;

			// Any false flag makes the result false; the loop does not stop early.
			for (int i = 0; i < isLoad.Length; i++) {
				if (isLoad [i].Equals (false))
					isAllSetSuccess = false;
			}
			
			return isAllSetSuccess;
		}
	}
}
