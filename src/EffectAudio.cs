/*
 * Serializable inspector entry that pairs a named audio clip with its 0 to 1 playback volume.
 */
using UnityEngine;

[System.Serializable]
public class EffectAudio
{
	public string name;
	public AudioClip clip;
	[Range (0, 1)]
	public float volume;
	[HideInInspector]
	public int playOncePerCount;
}
