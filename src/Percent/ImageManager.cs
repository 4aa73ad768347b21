using System.IO;
using UnityEngine;

namespace Percent {

	/// <summary>
	/// Texture cache: the url and file name under PlayerPrefs keys, the PNG bytes in a file under
	/// persistentDataPath.
	/// </summary>
	public class ImageManager {

		internal bool isCacheExist (string urlKey, string fileNameKey, string url) {
			if (false == PlayerPrefs.HasKey (urlKey) || false == PlayerPrefs.HasKey (fileNameKey)) {
				return false;
			}
			if (false == PlayerPrefs.GetString (urlKey).Equals (url)) {
				return false;
			}
			return File.Exists (getPath (PlayerPrefs.GetString (fileNameKey)));
		}

		// A game's cache is either its main image or its icon, whichever url is given.
		internal bool isCacheExist (int gameId, string url) {
			return isCacheExist ("percentGameImgUrl" + gameId, "percentGameImgFileName" + gameId, url)
				|| isCacheExist ("percentGameIconImgUrl" + gameId, "percentGameIconImgFileName" + gameId, url);
		}

		internal Texture2D loadTextureFromCache (string fileNameKey) {
			if (false == PlayerPrefs.HasKey (fileNameKey)) {
				return null;
			}
			string path = getPath (PlayerPrefs.GetString (fileNameKey));
			if (false == File.Exists (path)) {
				return null;
			}
			Texture2D texture = new Texture2D (2, 2);
			texture.LoadImage (File.ReadAllBytes (path));
			return texture;
		}

		internal void saveTexture (string urlKey, string fileNameKey, Texture2D texture, string url) {
			string fileName = fileNameKey + ".png";
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllBytes (getPath (fileName), texture.EncodeToPNG ());
			PlayerPrefs.SetString (urlKey, url);
			PlayerPrefs.SetString (fileNameKey, fileName);
			PlayerPrefs.Save ();
		}

		private string getPath (string fileName) {
			return Path.Combine (Application.persistentDataPath, fileName);
		}
	}
}
