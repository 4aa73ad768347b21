// Replacement for QbRollingNumbers (QbRollingNumbers, QbRollingNumberFloat): MoveToTime writes the value into the UILabel at once.
using System.Globalization;
using UnityEngine;

public class QbRollingNumbers : MonoBehaviour {
    public void MoveToTime(float time, long value) { GetComponent<UILabel>().text = value.ToString(CultureInfo.InvariantCulture); }
}

public class QbRollingNumberFloat : MonoBehaviour {
    public void MoveToTime(float time, float value) { GetComponent<UILabel>().text = value.ToString("0.00", CultureInfo.InvariantCulture); }
}
