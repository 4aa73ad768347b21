// Stand-in for the Supersonic rewarded-video SDK (ad service, not rebuilt): a video "plays" at once and its events fire.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public interface SupersonicIAgent {
    void start();
    void onPause();
    void onResume();
    void initRewardedVideo(string appKey, string userId);
    bool isRewardedVideoAvailable();
    void showRewardedVideo();
}

public class Supersonic {
    class LocalAgent : SupersonicIAgent {
        bool ready;
        public void start() { }
        public void onPause() { }
        public void onResume() { }
        /// <summary>
        /// Becomes available at once and fires the init and availability events before returning,
        /// unlike the SDK, which reports them later.
        /// </summary>
        public void initRewardedVideo(string appKey, string userId) { ready = true; SupersonicEvents.InitDone(); }
        public bool isRewardedVideoAvailable() { return ready; }
        /// <summary>
        /// Fires opened, rewarded and closed at once with no video shown; the SDK rewards only
        /// after a video is watched.
        /// </summary>
        public void showRewardedVideo() {
            if (!ready) { EngineHost.Print("Ad: no rewarded video"); return; }
            EngineHost.Print("Ad: rewarded video");
            SupersonicEvents.PlayVideo();
        }
    }
    static readonly SupersonicIAgent agent = new LocalAgent();
    public static SupersonicIAgent Agent { get { return agent; } }
}

public class SupersonicError {
    readonly int code; readonly string description;
    public int getCode() { return code; }
    public string getDescription() { return description; }
}

public class SupersonicPlacement { }

public static class SupersonicEvents {
    public static event Action onRewardedVideoInitSuccessEvent;
    public static event Action<SupersonicError> onRewardedVideoInitFailEvent;
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<bool> onVideoAvailabilityChangedEvent;
    public static event Action onVideoStartEvent;
    public static event Action onVideoEndEvent;

    // Handlers whose behaviour was destroyed (an earlier scene or run) are skipped.
    static IEnumerable<T> Live<T>(T d) where T : Delegate {
        return d == null ? new T[0] : d.GetInvocationList().Where(h => !(h.Target is UnityEngine.Object o && o == null)).Cast<T>();
    }
    internal static void InitDone() {
        foreach (var h in Live(onRewardedVideoInitSuccessEvent)) h();
        foreach (var h in Live(onVideoAvailabilityChangedEvent)) h(true);
    }
    internal static void PlayVideo() {
        foreach (var h in Live(onRewardedVideoAdOpenedEvent)) h();
        foreach (var h in Live(onRewardedVideoAdRewardedEvent)) h(new SupersonicPlacement());
        foreach (var h in Live(onRewardedVideoAdClosedEvent)) h();
    }
}
