/*
 * Plays background music and named effect clips through two AudioSources and applies the player's
 * on/off settings. Awake makes the first instance the shared one. Start assigns the bgm clip,
 * reads bgmPrefName and effectPrefName from PrefManager, mutes any channel whose pref is not TRUE,
 * and plays the bgm when playOnAwake is set. Unknown effect names are ignored.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	private const int NULL = -1;

	public AudioSource bgmAudioSource;
	public AudioSource effectAudioSource;

	public AudioClip bgm;
	public EffectAudio[] effects;

	public bool playOnAwake = true;
	public string bgmPrefName = "bgmOn";
	public string effectPrefName = "effectOn";

	public static SoundManager instance {set;get;}
	
	void Awake(){
		// create singleton object
		if(instance == null){
			instance =  this.GetComponent<SoundManager>();
		}
	}

	void Start(){
		bgmAudioSource.clip = bgm;
		// Reading prefs in Start, not Awake, relies on Unity running every Awake before any Start,
		// so PrefManager.instance is already set.
		loadSoundStateAndApply ();

		if(playOnAwake){
			playBgm ();
		}
	}

	// restore sound setting from pref whether it was set mute or not
	private void loadSoundStateAndApply(){
		if(PrefManager.instance.getIntValue(bgmPrefName).Equals(PrefManager.TRUE)){
			unmuteBgm ();
		}else{
			muteBgm ();
		}
		if(PrefManager.instance.getIntValue(effectPrefName).Equals(PrefManager.TRUE)){
			unmuteEffect ();
		}else{
			muteEffect ();
		}
	}
	
	public void playEffect(string name, bool cancelPlaying=false, bool isLoop=false){
		int index = indexOf (name);
		if(index.Equals(NULL)){
			return;
		}

		// One-shot clips can overlap unless cancelPlaying stops the source first. With isLoop the
		// clip is assigned to the source and played, replacing what it held, and cancelPlaying is
		// not used.
		if(!isLoop){
			if(cancelPlaying){
				stopEffect ();
				effectAudioSource.PlayOneShot (effects[index].clip, effects[index].volume);
			}else{
				effectAudioSource.PlayOneShot (effects[index].clip, effects[index].volume);
			}
		}else{
			effectAudioSource.clip = effects[index].clip;
			effectAudioSource.Play();
		}
	}

	public void playEffect(string name, float playOncePer){
		int index = indexOf (name);
		if(index.Equals(NULL)){
			return;
		}

		// Per-effect call counter. With playOncePer 3 the counter goes 1, 2, 0, so the clip plays
		// on every third call, starting with the third. A value of 1 or less plays on every call.
		effects [index].playOncePerCount++;
		if(effects[index].playOncePerCount >= playOncePer){
			effects [index].playOncePerCount = 0;
		}

		if(effects[index].playOncePerCount.Equals(0)){
			effectAudioSource.PlayOneShot (effects[index].clip, effects[index].volume);
		}
	}
	
	public void stopEffect(){
		effectAudioSource.Stop ();
		// Clears the clip, so a later Play on this source has nothing to play until a new clip is
		// set.
		effectAudioSource.clip = null;
		effectAudioSource.Play ();
	}
	
	private int indexOf(string name){
		for(int i = 0 ; i < effects.Length ; i++){
			if(effects[i].name.Equals(name)){
				return i;
			}
		}
		return NULL;
	}
	
	public void muteEffect(){
		// Also sets the shared GlobalConstants.UI_VOLUME, to 0 here and to 1 in unmuteEffect.
		GlobalConstants.UI_VOLUME = 0;
		effectAudioSource.mute = true;
	}
	
	public void unmuteEffect(){
		GlobalConstants.UI_VOLUME = 1;
		effectAudioSource.mute = false;
	}

	public void playBgm(){
		bgmAudioSource.Play();
	}
	
	public void stopBgm(){
		bgmAudioSource.Stop ();
	}
	
	public void muteBgm(){
		bgmAudioSource.mute = true;
	}
	
	public void unmuteBgm(){
		bgmAudioSource.mute = false;
	}



}
