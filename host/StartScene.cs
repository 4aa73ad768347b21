// The `start` scene: the Managers object that lives for the whole run, then on to the lobby.
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Builds the start scene: one Managers object that carries every manager component with its
	/// data from GameData, and a GoTo object that moves on to the lobby.
	/// </summary>
	public static class StartScene
	{
		public static void Build()
		{
			GameObject managers = new GameObject("Managers");
			PrefManager pref = managers.AddComponent<PrefManager>();
			pref.prefs = GameData.PrefList();
			pref.numOfCharacter = GameData.NumOfCharacter;
			managers.AddComponent<GameDataManager>().magicInfos = GameData.MagicInfoList();
			managers.AddComponent<StageManager>().bossSequence = GameData.BossSequence();

			SoundManager sound = managers.AddComponent<SoundManager>();
			sound.bgmAudioSource = Child(managers, "BGM").AddComponent<AudioSource>();
			sound.effectAudioSource = Child(managers, "Effect").AddComponent<AudioSource>();
			// Background music gets an empty AudioClip that only has a name.
			sound.bgm = new AudioClip { name = "bgm" };
			sound.effects = GameData.Effects();

			LanguageManager language = managers.AddComponent<LanguageManager>();
			language.words = GameData.WordList();
			language.fonts = GameData.FontList();
			language.defaultLanguage = SystemLanguage.English;

			ADSManager ads = managers.AddComponent<ADSManager>();
			ads.analytics = managers.AddComponent<GoogleAnalyticsV3>();
			ads.admobFrequency = 3;

			IapManager iap = managers.AddComponent<IapManager>();
			iap.publicKey = "";
			// The item list is built by GameData with the manager passed in; iOS gets an empty
			// item list.
			iap.android = GameData.IapItems(iap);
			iap.ios = new IapManager.IapItem[0];
			// A failed purchase calls show on a PurchaseFailToast on Managers, which toasts
			// through ToastMessenger.instance on whatever screen is current.
			iap.OnPurchaseFail = Make.Call(managers.AddComponent<PurchaseFailToast>(), "show");

			SocialPlatformManager social = managers.AddComponent<SocialPlatformManager>();
			social.android = GameData.Achievements();
			social.ios = GameData.Achievements();
			social.androidLeaderBoardId = GameData.LeaderboardId;
			social.iosLeaderBoardId = GameData.LeaderboardId;

			GameObject loader = new GameObject("GoTo");
			GoTo goTo = loader.AddComponent<GoTo>();
			// With goOnStart set, GoTo loads the lobby as soon as the scene starts.
			goTo.targetScene = GlobalConstants.SCENE_LOBBY;
			goTo.goOnStart = true;
			loader.AddComponent<ApplicationConfig>().targetFrame = 60;
		}

		/// <summary>
		/// Parents a new object under Managers so that each AudioSource sits on its own child.
		/// </summary>
		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}
	}
}
