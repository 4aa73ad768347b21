/*
 * Holds the scene's GameState and switches it for start, pause, restore, restart and end, setting
 * Time.timeScale and asking WindowManager to show or hide windows. Other scripts reach it through
 * the static instance and check it for null first. Delayed steps run through Invoke by method
 * name, so those methods must keep their names.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public GameState gameState;
	public bool doingTutorial;
	public GameObject dummyEnemy;
	public StartStageText startStageText;
	public AudioClip bgm;

	public static GameManager instance { get; set; }

	private GameState previousGameState;

	bool isFirstDead = true;

	void Awake ()
	{
		if (instance == null) {
			instance = GetComponent<GameManager> ();	
		}
	}

	void Start ()
	{
		SoundManager.instance.bgmAudioSource.clip = bgm;
		SoundManager.instance.playBgm ();

		ifDidNotDoVisualGuideThenDontStartGame ();
	}

	private void ifDidNotDoVisualGuideThenDontStartGame ()
	{
		int result = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("didVisualGuide");
		bool check = result.Equals (1) ? true : false;

		// Unless the stored flag equals 1, the dummy enemy is hidden and the state becomes IDLE
		// after 3.5 seconds. When the flag is 1, nothing here starts the game.
		if (!check) {
			dummyEnemy.SetActive (false);

			startGame (3.5f);
		}
	}

	public void startGame (float after = 0)
	{
		startStageText.startAnim ();

		if (after.Equals (0)) {
			startGameIdle ();
		} else {
			Invoke ("startGameIdle", after);
		}
	}

	private void startGameIdle ()
	{
		gameState = GameState.IDLE;
	}

	public void pauseGame (bool withoutPauseWindow = false)
	{
		// The state before pausing is saved so restoreGame can put it back. A timeScale of 0 also
		// holds Invoke timers and any movement scaled by Time.deltaTime.
		previousGameState = gameState;
		gameState = GameState.PAUSE;
		Time.timeScale = 0;

		if (!withoutPauseWindow) {
			WindowManager.instance.show (WindowManager.PAUSE);
		}
	}

	public void restartGame (bool isHideAll = true)
	{
		gameState = GameState.IDLE;
		Time.timeScale = 1;

		if (isHideAll) {
			WindowManager.instance.hideAll ();
		}
	}

	public void restoreGame ()
	{
		gameState = previousGameState;
		Time.timeScale = 1;
	}

	public void endGame ()
	{
		// timeScale is left as it is here so the 2.7 second Invoke still fires.
		gameState = GameState.PAUSE;

		SoundManager.instance.playEffect ("dead", false, false);
		
		Invoke ("showProperWindow", 2.7f);
	}

	public void onGameSceneChange ()
	{
		GameObject.FindGameObjectWithTag ("PoolManager").GetComponent<PoolManager> ().resetPool ();
	}

	void showProperWindow ()
	{
		WindowManager.instance.show(WindowManager.RESULT);
	}

	public void continueGame ()
	{
		WindowManager.instance.hideAll ();
		gameState = GameState.IDLE;
	}

	public bool isGameStateIdle ()
	{
		if (gameState.Equals(GameState.IDLE)) {
			return true;
		}

		return false;
	}


	#region - admob -

	public void onOneMoreChanceRewardVideoEnd ()
	{
		continueGame ();
	}

	public void onCoinRewardVidioEnd ()
	{
		CoinManager.instance.addRandomCoin ();
	}

	#endregion

	private void OnApplicationPause (bool pauseStaus)
	{
	}
}
