// Stand-in for EZ Camera Shake (renderer effect, not rebuilt): ShakeOnce records and prints the shake.
using System.Globalization;
using UnityEngine;

namespace EZCameraShake {
    public class CameraShakeInstance { }

    public class CameraShaker : MonoBehaviour {
        public static CameraShaker Instance;
        public int shakeCount;

        void Awake() { Instance = this; }

        public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime) {
            shakeCount++;
            EngineHost.Print("CameraShake " + magnitude.ToString(CultureInfo.InvariantCulture));
            return new CameraShakeInstance();
        }
    }
}
