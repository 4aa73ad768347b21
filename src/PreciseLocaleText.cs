using UnityEngine;
using UnityEngine.UI;

// Example script showing how to invoke the Precise Locale Plugin
public class PreciseLocaleText : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		// Shows language id, language, region, currency code and currency symbol from the plugin,
		// one per line.
		GetComponent<Text>().text = string.Format("LANGUAGE ID: {0} \nLANGUAGE: {1} \n REGION: {2} \n CURRENCY CODE: {3} \n CURRENCY SYMBOL: {4}", PreciseLocale.GetLanguageID(), PreciseLocale.GetLanguage(), PreciseLocale.GetRegion(), PreciseLocale.GetCurrencyCode(), PreciseLocale.GetCurrencySymbol());
	}
}
