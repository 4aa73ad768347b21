/*
 * Keeps the coin count in memory, loads it from prefs at Start, and writes it to every label in
 * displayedLabels on each change. addRandomCoin adds coins and saves at once. addCoinWithoutSave
 * leaves storing to a later saveData call. The first instance to wake becomes the static instance.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour {

    private const string COIN_PREF_NAME = "coin";

    public static CoinManager instance { get; set; }

    public UILabel[] displayedLabels;

    private int currentCoin;

    public int minRandomGetCoin = 900;
    public int maxRandomGetCoin = 1100;

    private void Awake()
    {
        if (instance == null)
        {
            instance = GetComponent<CoinManager>();
        }
    }

    private void Start()
    {
        loadData();
        refreshDisplayedCoinLabel();
    }

    private void loadData()
    {
        currentCoin = PrefManager.instance.getIntValue(COIN_PREF_NAME);
    }

    public void saveData()
    {
        PrefManager.instance.setIntValue(COIN_PREF_NAME, currentCoin);
    }

    public void addCoinWithoutSave(int coinValue)
    {
        currentCoin += coinValue;
        refreshDisplayedCoinLabel();
    }

    public void addRandomCoin()
    {
        // Random.Range on ints excludes the maximum, so with 900 and 1100 the gain runs from 900
        // to 1099.
        currentCoin += Random.Range(minRandomGetCoin, maxRandomGetCoin);
        refreshDisplayedCoinLabel();
        saveData();
    }

    public void refreshDisplayedCoinLabel()
    {
        for (int i = 0; i < displayedLabels.Length; i++)
        {
            displayedLabels[i].text = currentCoin.ToString();
        }
    }
}
