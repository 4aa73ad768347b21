/*
 * Names the JSON keys the marketing loader reads, and checks a WWW request, logging its error and
 * returning true when one is set.
 */
using UnityEngine;

namespace Percent {
	public class PercentHttp {
		internal const string RES_PARAM_HEAD_TITLE_IMG_URL = "headTitleImgUrl";
		internal const string RES_PARAM_SUB_TITLE_IMG_URL = "subTitleImgUrl";
		internal const string RES_PARAM_GAMES = "games";
		internal const string RES_PARAM_GAME_ID = "gameId";
		internal const string RES_PARAM_IMAGE_URL = "imageUrl";
		internal const string RES_PARAM_ICON_URL = "iconUrl";

		internal static bool isRequestError (WWW www) {
			// A null or empty error counts as success.
			if (false == string.IsNullOrEmpty (www.error)) {
				Logger.error ("Request FAIL : " + www.error);
				return true;
			}
			return false;
		}
	}
}
