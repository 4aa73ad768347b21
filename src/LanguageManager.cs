/*
 * Looks up UI text and a font for the device language. words holds each id with its per-language
 * strings, and fonts holds per-language fonts; both lookups try the system language first, then
 * defaultLanguage. A missing id or translation returns an empty string and logs a message. The log
 * helpers join every string of one language into one text.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
	public static LanguageManager instance { get; set; }
	
	public Word[] words;
	public SystemLanguage language;
	public SystemLanguage defaultLanguage;

	public Fonts [] fonts;
	private Font currentFont;

	void Awake ()
	{
		// The instance is set only when no GameManager exists and none was set before, so scenes
		// with a GameManager need the instance from an earlier scene.
		if(GameManager.instance == null && instance == null) {
			instance = GetComponent <LanguageManager>();
		}

		// The system language replaces any language set in the inspector.
		language = Application.systemLanguage;

		setCurrentFont ();
	}

	/// <summary>
	/// If neither language has an entry, currentFont stays as it was, which is null on a fresh
	/// component, and getLanguageFont returns that.
	/// </summary>
	private void setCurrentFont ()
	{
		for(int i = 0; i < fonts.Length; i++) {
			if(fonts[i].lang.Equals (language)) {
				currentFont = fonts[i].font;
				return;
			}
		}

		for(int i = 0; i < fonts.Length; i++) {
			if(fonts[i].lang.Equals (defaultLanguage)) {
				currentFont = fonts[i].font;
				return;
			}
		}

		Debug.Log("Set current font FAIL, Set Default font");
	}

	public string translate (string id)
	{
		int index = indexOf(id);
		
		if(index.Equals (-1)) {
			Debug.Log ("Invalid word ID");
			return string.Empty;
		}
		
		return getTranslated (index);
	}

	private int indexOf (string id)
	{
		for(int i = 0; i < words.Length; i++)
		{
			if(words[i].id.Equals (id))
			{
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// With language Korean and defaultLanguage English, a word with only an English entry returns
	/// the English string, and a word with neither returns string.Empty.
	/// </summary>
	private string getTranslated (int index) 
	{

		Word word = words[index];

		for(int i = 0; i < word.str.Length; i++)
		{
			if(word.str[i].lang.Equals (language))
			{
				return word.str[i].str;
			}
		}
		
		for(int i = 0; i < word.str.Length; i++)
		{
			if(word.str[i].lang.Equals (defaultLanguage))
			{
				return word.str[i].str;
			}
		}

		Debug.Log ("There is no translated default words");
		return string.Empty;
	}

	public Font getLanguageFont() {
		return currentFont;
	}

	public void logAllText (SystemLanguage lang)
	{

		Debug.Log ("All " + lang + " Text : " + getAllText(lang));
	}

	public void logAllTextUnique (SystemLanguage lang)
	{
		string allText = getAllText (lang);

		Debug.Log ("All " + lang + " Text Unique : " + TanUtil.RemoveDuplicates(allText));
	}

	private string getAllText (SystemLanguage lang)
	{
		string str = string.Empty;

		// Strings are appended in words order with no separator, so adjacent entries run together.
		for(int i = 0; i < words.Length; i++) {
			for(int j = 0; j < words[i].str.Length; j++) {
				if(words[i].str[j].lang.Equals (lang))
				{
					str += words[i].str[j].str;
				}
			}
		}

		return str;
	}
	
	[System.Serializable]
	public struct Fonts
	{
		public SystemLanguage lang;
		public Font font;
	}

	[System.Serializable]
	public struct Translated
	{
		public SystemLanguage lang;
		public string str;
	}

	[System.Serializable]
	public struct Word 
	{
		public string id;
		public Translated [] str;
	}
}
