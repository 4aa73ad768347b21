// Replacement for Anti-Cheat Toolkit's ObscuredPrefs: plain PlayerPrefs (long kept as decimal text), no obscuring.
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes {
    public static class ObscuredPrefs {
        public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
        public static int GetInt(string key) { return PlayerPrefs.GetInt(key, 0); }
        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
        public static void SetLong(string key, long value) { PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static long GetLong(string key) {
            long v;
            return long.TryParse(PlayerPrefs.GetString(key, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : PlayerPrefs.GetInt(key, 0);
        }
    }
}
