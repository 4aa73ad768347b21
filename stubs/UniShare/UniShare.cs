// Stand-in for the UniShare plug-in (device share sheet, not rebuilt): prints what it would do.
using UnityEngine;

public class UniShare : MonoBehaviour {
    public void TakeScreenshot() { EngineHost.Print("UniShare: take screenshot"); }
    public void TakeScreenshotAndShare() { EngineHost.Print("UniShare: take screenshot and share"); }
    public void ShareScreenshot() { EngineHost.Print("UniShare: share screenshot"); }
}
