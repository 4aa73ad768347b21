/*
 * Downloads the marketing JSON in a coroutine and turns it into MarketData entries with absolute
 * urls. load passes false to its callback on a request error, an unparsable body or too few games.
 * It passes true only after json and marketDatas are both set, so callers should read them only
 * after a true callback. The games are read only after the title urls have been fixed in the text
 * and the text has been parsed again.
 */
using System;
using System.Collections;
using Boomlagoon.JSON;
using UnityEngine;
using UnityEngine.Events;

namespace Percent {

	/// <summary>
	/// Loads the marketing JSON: the title image urls and the games, main first, then the subs.
	/// </summary>
	public class MarketingDataLoader {
		public const int DATA_MAIN = 0;

		internal JSONObject json;
		internal MarketData[] marketDatas;

		internal IEnumerator load (string url, UnityAction<bool> onLoadAction) {
			WWW www = new WWW (url);
			yield return www;

			if (PercentHttp.isRequestError (www)) {
				onLoadAction.Invoke (false);
				yield break;
			}

			string text = www.text;
			www.Dispose ();

			json = JSONObject.Parse (text);
			if (null == json) {
				Logger.error ("Parse marketing data FAIL.");
				onLoadAction.Invoke (false);
				yield break;
			}

			// TextureLoader reads the title urls from the json itself, so relative ones are made
			// absolute (against the json's url) in its text.
			text = makeAbsoluteInText (text, url, json.GetString (PercentHttp.RES_PARAM_HEAD_TITLE_IMG_URL));
			text = makeAbsoluteInText (text, url, json.GetString (PercentHttp.RES_PARAM_SUB_TITLE_IMG_URL));
			// Parsed again because the rewrite changed only the text, not the parsed object.
			json = JSONObject.Parse (text);

			JSONArray games = json.GetArray (PercentHttp.RES_PARAM_GAMES);
			// One main game plus the subs: with 3 subs, the first 4 games are read and any later
			// ones are ignored.
			int numOfData = ViewManager.VALUE_NUM_OF_SUB + 1;
			if (null == games || games.Length < numOfData) {
				Logger.error ("Marketing data has too few games.");
				onLoadAction.Invoke (false);
				yield break;
			}

			marketDatas = new MarketData[numOfData];
			for (int i = 0; i < numOfData; i++) {
				JSONObject game = games [i].Obj;
				marketDatas [i] = new MarketData ((int)game.GetNumber (PercentHttp.RES_PARAM_GAME_ID),
					toAbsolute (url, game.GetString (PercentHttp.RES_PARAM_IMAGE_URL)),
					toAbsolute (url, game.GetString (PercentHttp.RES_PARAM_ICON_URL)));
			}

			onLoadAction.Invoke (true);
		}

		private static string toAbsolute (string baseUrl, string url) {
			if (string.IsNullOrEmpty (url)) {
				return url;
			}
			// Resolved against the json's own url: a relative img/x.png next to a file in folder
			// /a/ becomes /a/img/x.png on the same host, while an absolute url stays as given.
			return new Uri (new Uri (baseUrl), url).AbsoluteUri;
		}

		private static string makeAbsoluteInText (string text, string baseUrl, string url) {
			if (string.IsNullOrEmpty (url)) {
				return text;
			}
			return text.Replace ("\"" + url + "\"", "\"" + toAbsolute (baseUrl, url) + "\"");
		}
	}
}
