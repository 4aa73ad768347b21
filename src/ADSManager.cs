/*
 * Wraps two ad services behind one persistent singleton: Supersonic rewarded videos and AdMob
 * interstitials, plus a Google Analytics session that opens in Start and closes on quit. Start
 * subscribes the private handlers to SupersonicEvents, initializes rewarded video with the Android
 * key and the device identifier, and loads the first interstitial. A reward reaches the caller in
 * three steps: ShowRewardVideo stores the callback, the rewarded event marks the video as watched,
 * and the closed event runs the callback only if that mark is set. isAdmobShowTiming is a separate
 * counter that callers use to decide when to show an interstitial.
 */
using System;
using UnityEngine;

public class ADSManager : MonoBehaviour {
    public const string SuperSonicIOS = "YOUR_SUPERSONIC_IOS_APP_KEY";
    public const string SuperSonicAndroid = "YOUR_SUPERSONIC_ANDROID_APP_KEY";

    public const string admobIOS = "YOUR_ADMOB_IOS_INTERSTITIAL_UNIT_ID";
    public const string admobAndroid = "YOUR_ADMOB_ANDROID_INTERSTITIAL_UNIT_ID";

    public const bool RESPAWN_REWARD = true;
    public const bool COIN_REWARD = false;

    public GoogleAnalyticsV3 analytics;

    public EventDelegate onReward;

    /// <summary>
    /// Static, so every ADSManager in the process shares it; the first Awake sets it, and every
    /// later copy destroys its own GameObject.
    /// </summary>
    private static bool created = false;
    public static ADSManager Instance;

    private GoogleMobileAds.Api.InterstitialAd interstitial;

    public int admobFrequency = 3;
    /// <summary>
    /// Counts calls to isAdmobShowTiming in the range 1 to admobFrequency; starting at 1 makes the
    /// admobFrequency-th call the one that returns true.
    /// </summary>
    private int currentAdmobShowCount = 1;
    private string uniqueUserId;
    private bool isRewardRespawn = false;
    private bool isSeeVideoToTheEnd = false;

    private static ADSManager CurrentInstance {
        get {
            return Instance;
        }
    }
    private void Awake() {
        if (!created) {
            DontDestroyOnLoad(this.gameObject);
            created = true;
        }
        else {
            Destroy(this.gameObject);
            return;
        }
        // Only the surviving object reaches this line, because a duplicate returns right after
        // Destroy, so Instance keeps pointing at the first manager.
        Instance = GetComponent<ADSManager>();
    }
    // Use this for initialization
    void Start () {
        uniqueUserId = SystemInfo.deviceUniqueIdentifier;
        analytics.StartSession();
        Supersonic.Agent.start();

        RequestInterstitial();

        SupersonicEvents.onRewardedVideoInitSuccessEvent +=
            RewardedVideoInitSuccessEvent;

        SupersonicEvents.onRewardedVideoInitFailEvent +=
            RewardedVideoInitFailEvent;

        SupersonicEvents.onRewardedVideoAdOpenedEvent +=
            RewardedVideoAdOpenedEvent;

        SupersonicEvents.onRewardedVideoAdClosedEvent +=
            RewardedVideoAdClosedEvent;
        SupersonicEvents.onRewardedVideoAdRewardedEvent += 
            RewardedVideoAdRewardedEvent;

        SupersonicEvents.onVideoAvailabilityChangedEvent +=
            VideoAvailabilityChangedEvent;

        SupersonicEvents.onVideoStartEvent +=
            VideoStartEvent;

        SupersonicEvents.onVideoEndEvent +=
            VideoEndEvent;


        Supersonic.Agent.initRewardedVideo(SuperSonicAndroid, uniqueUserId);
    }

    private void OnLevelWasLoaded() {
    }
    /// <summary>
    /// Forwards Unity's pause and resume to the Supersonic agent.
    /// </summary>
    void OnApplicationPause(bool isPaused) {
        if (isPaused) {
            Supersonic.Agent.onPause();
        }
        else {
            Supersonic.Agent.onResume();
        }
    }

    /// <summary>
    /// The callback is stored before any video is shown, and a later call replaces it, so only the
    /// most recent caller is rewarded.
    /// </summary>
    public void ShowRewardVideo(EventDelegate onSuccess) {
        onReward = onSuccess;
        if (Supersonic.Agent.isRewardedVideoAvailable()) {
            Supersonic.Agent.showRewardedVideo();
        }
        else {
            Supersonic.Agent.initRewardedVideo(SuperSonicAndroid, uniqueUserId);
            Supersonic.Agent.showRewardedVideo();
        }
    }


    private void RewardedVideoAdRewardedEvent(SupersonicPlacement placement) {
        // The reward is only recorded here; it is paid out when the ad closes, so the callback
        // runs after the video UI is gone.
        isSeeVideoToTheEnd = true;
        Debug.Log("ready reward");
    }
    private void RewardedVideoAdClosedEvent() {
        // Clearing the flag before Execute makes each rewarded view pay out at most once, even if
        // another closed event follows.
        if (isSeeVideoToTheEnd) {
            isSeeVideoToTheEnd = false;
            onReward.Execute();
        }
    }

    private void RewardedVideoInitSuccessEvent() {
        Debug.Log("RewardedVideoInitSuccessEvent");
    }
    private void RewardedVideoInitFailEvent(SupersonicError error) {
        Debug.Log("InterstitialLoadFailedEvent, code: " + error.getCode() + ", description : " + error.getDescription());
    }
    private void RewardedVideoAdOpenedEvent() {
        Debug.Log("RewardedVideoAdOpenedEvent");
    }

    private void VideoAvailabilityChangedEvent(bool available) {
        bool isVideoAvailable = available;
    }
    private void VideoStartEvent() {
        Debug.Log("VideoStartEvent");
    }

    private void VideoEndEvent() {
        Debug.Log("VideoEndEvent");
    }

    public void RequestInterstitial() {

        string adUnitId = admobAndroid;

        // Create an interstitial.
        interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);
       
        // Create an empty ad request.
        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);

        Debug.Log("I LOVE JORDAN\t"+interstitial.IsLoaded());
    }


    public void ShowInterstitial() {
        if (interstitial.IsLoaded()) {
            interstitial.Show();
            Debug.Log("show admob interstitial success");
            // A new interstitial is requested right after showing and replaces the field, so the
            // next ShowInterstitial has a fresh ad loading.
            RequestInterstitial();
        }
        else {
            RequestInterstitial();
            interstitial.Show();
            Debug.Log("show admob interstitial success!!!!");
        }
    }

    private void OnApplicationQuit() {
        analytics.StopSession();
    }

    /// <summary>
    /// With admobFrequency 3, calls return false, false, true, then the counter resets to 1 and the
    /// cycle repeats; with a frequency of 1, every call returns true.
    /// </summary>
    public bool isAdmobShowTiming() {
        if (currentAdmobShowCount.Equals(admobFrequency)) {
            currentAdmobShowCount = 1;
            return true;
        }
        else {
            currentAdmobShowCount++;
            return false;
        }
    }



}
