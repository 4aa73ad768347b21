// Stand-in for GoogleAnalyticsV3 (analytics service, not rebuilt): sessions print.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
    public void StartSession() { EngineHost.Print("Analytics: start session"); }
    public void StopSession() { EngineHost.Print("Analytics: stop session"); }
}
