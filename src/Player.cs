/*
 * Controls the player's eight magic slots, their charge buttons and animations, and the tutorial
 * tied to the first slot. Awake builds each slot from the slotN prefs, and chargeMagic fills every
 * slot and enables its button once it is full. A spellXMagic handler arms one slot by storing it
 * in currentMagic and setting isSpellStart. fireMagic then releases the armed slot, or cancelSpell
 * aborts it. isSpellStart and isEternalBladeSpelling stop a second spell from being armed while
 * one is active.
 */
using UnityEngine;
using System;

public class Player : MonoBehaviour {

	private const string ANIM_PLAYER_IDLE = "player_idle";
	private const string ANIM_PLAYER_NORMAL = "player_normal";
	private const string ANIM_PLAYER_LEGEND = "player_legend";
	private const string ANIM_PLAYER_LEGEND_FIRE = "player_legend_fire";
	private const string ANIM_PLAYER_PRIMARY_ATTACK = "player_attack";
	private const string ANIM_PLAYER_DEAD = "player_dead";

	private const string MESSEAGE_STILL_CHARGING = "Charging..";

	public Magic[] magics;
	public GameObject[] allMagicList;
	public UISprite[] magicButtonSprites;
	public UIButton[] magicButton;
	public UISprite[] magicButtonIconSprites;
	public TweenScale[] magicButtonScaleTween;
	public UISpriteAnimation[] chargeAnim;
	public Animator anim;

	public bool isEternalBladeSpelling;

	public ChangeSpriteToPressed firstVisualGuide;
	public GameObject secondVisualGuide;
	public GameObject thirdVisualGuide;

	public GameObject[] spellingAnim;

	public CountDown tutorialButtonPressingCountDown;

	[HideInInspector]
	public bool isSpellStart;
	private int currentMagic;
	private bool isLegendMagicFire = false;
	/// <summary>
	/// Per-slot flags filled in Awake. The eight-slot loop means magics and every per-slot UI array
	/// need at least eight entries.
	/// </summary>
	private bool[] isMagicLegend = new bool[8];
	private bool[] isMagicSlotAvailable = new bool[8];
	/// <summary>
	/// False only while the tutorial hold is running. fireMagic drops the armed spell while it is
	/// false.
	/// </summary>
	private bool userPressEnough = true;

	/// <summary>
	/// Set from didVisualGuide == 1 when the first slot is armed. The next fireMagic that passes
	/// the hold check shows the third guide and clears it.
	/// </summary>
	private bool isTimingToShow;
	
	void Awake(){
		GameDataManager gameData = GameDataManager.instance;
		for(int i=0; i<8; i++){
			// A slot value of 0 or more indexes allMagicList and magicInfos, -2 shows the lock
			// icon, and any other value shows the empty icon. Only the first case makes a slot
			// usable.
			int magicIndex = PrefManager.instance.getIntValue("slot"+(i+1));
			isMagicLegend[i] = false;
			if(magicIndex >= 0){
				magics[i] = allMagicList[magicIndex].GetComponent<Magic>();
				magicButtonIconSprites[i].spriteName = gameData.magicInfos[magicIndex].spriteName;
				magicButtonIconSprites[i].MakePixelPerfect();
				if(gameData.isLegendMagic(gameData.magicInfos[magicIndex].name)){
					isMagicLegend[i] = true;
				}
				isMagicSlotAvailable[i] = true;
			}else if(magicIndex.Equals(-2)){
				magicButtonIconSprites[i].spriteName = "ui_icon_lock";
				magicButtonIconSprites[i].MakePixelPerfect();
				isMagicSlotAvailable[i] = false;
			}else{
				magicButtonIconSprites[i].spriteName = "ui_icon_empty";
				magicButtonIconSprites[i].MakePixelPerfect();
				isMagicSlotAvailable[i] = false;
			}
		}
		SoundManager.instance.playEffect ("playerCome", false,false);
		// Intro sequence: the sound plays now, the come animation after 0.7 s, and the camera
		// shake 0.2 s after that, 0.9 s after Awake.
		Invoke ("playPlayerCome", 0.7f);
	}
	private void playPlayerCome(){
		Invoke ("shakeCamera", 0.2f);
		anim.Play ("player_come", 0);
	}
	private void shakeCamera(){
		EZCameraShake.CameraShaker.Instance.ShakeOnce (3f, 35f, 1f, 2f);
	}
	
	
	public void onMagicFire(){
		Debug.Log ("hello");
	}

	public void fireMagic(){
		// Firing before the tutorial hold completes resets and pauses the countdown and clears
		// isSpellStart, so the spell is dropped without firing.
		if (!userPressEnough) {
			tutorialButtonPressingCountDown.reset ().pause();
			spellingAnim[currentMagic].SetActive(false);
			isSpellStart = false;
			return;
		}
		if (isEternalBladeSpelling) {
			return;
		}

		// Runs even when the magic is not charged, recording tutorial step 3 under didVisualGuide.
		if (isTimingToShow) {
			secondVisualGuide.SetActive(false);
			thirdVisualGuide.SetActive(true);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("didVisualGuide", 3);
			isTimingToShow = false;
		}

		// Fires only when the armed slot is exactly full. The button stays disabled until
		// chargeMagic sees the rate reach 1 again.
		if (magics[currentMagic].getChargeRate().Equals(1f)) {
			if(isSpellStart){
				spellingAnim[currentMagic].SetActive(false);
				chargeAnim[currentMagic].Play();
				magics[currentMagic].fireMagic();
				magicButton[currentMagic].isEnabled = false;
				isSpellStart = false;
				if(isLegendMagicFire){
					anim.Play(ANIM_PLAYER_LEGEND_FIRE,0);
					isLegendMagicFire = false;
				}else{
					anim.Play(ANIM_PLAYER_IDLE, 0);
				}
			
			}

		}
	}

	
	public void chargeMagic(){
		// Null slots are skipped. The prev check makes becoming full a one-time event: the button
		// enable, tween, charge animation and sound happen only on the call where the rate changes
		// to exactly 1f. Because Equals is used, the rate must land on 1f exactly.
		for (int i=0; i<magics.Length; i++) {
			if(magics[i] != null){
				float prev = magics[i].getChargeRate();
				magics[i].charge(0.02f);
				magicButtonSprites[i].fillAmount = magics[i].getChargeRate();
				if(!prev.Equals(1f)){
					if(magics[i].getChargeRate().Equals(1f)){
						magicButton[i].isEnabled = true;
						magicButtonScaleTween[i].ResetToBeginning();
						magicButtonScaleTween[i].PlayForward();
						chargeAnim[i].Play();
						SoundManager.instance.playEffect("chargeComplete",false, false);
					}
				}
			}
		}
	}
	
	public void playDeadAnim(){
		anim.Play(ANIM_PLAYER_DEAD, 0);
	}
	public void playPrimaryAttackAnim(){
		anim.Play (ANIM_PLAYER_PRIMARY_ATTACK,0);
	}
	private void playSpellAnim(int slotIndex){
		// Legend slots also set isLegendMagicFire, so fireMagic plays the legend fire animation.
		// cancelSpell clears it.
		if (isMagicLegend [slotIndex]) {
			SoundManager.instance.playEffect("holding",true,true);
			anim.Play (ANIM_PLAYER_LEGEND, 0);
			isLegendMagicFire = true;
		} else {
			anim.Play (ANIM_PLAYER_NORMAL, 0);
		}
	}
	
	public void spellFirstMagic(){
		if(isSpellStart){
			return;
		}
		if (isEternalBladeSpelling) {
			return;
		}
		if (!isMagicSlotAvailable [0]) {
			return;
		}

		// Only the first slot checks the tutorial. When didVisualGuide is 1, the hold countdown
		// starts and firing stays blocked until moveSecondTutorialText sets userPressEnough back
		// to true.
		isTimingToShow = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("didVisualGuide").Equals (1) ? true : false;
		if (isTimingToShow) {
			tutorialButtonPressingCountDown.start ();
			userPressEnough = false;
		}

		currentMagic = 0;
		// The spelling animation is shown before the charge check, so it also appears when the
		// toast reports charging.
		spellingAnim [currentMagic].SetActive (true);
		if(magics[currentMagic].getChargeRate().Equals(1f)){
			magics[currentMagic].gameObject.SetActive(true);
			isSpellStart = true;
			playSpellAnim(0);
		}else{
			ToastMessenger.instance.toast(MESSEAGE_STILL_CHARGING," ");
			SoundManager.instance.playEffect("inputWrong",false, false);
		}
	}

	public void moveSecondTutorialText(){
		// Ends the hold step: shows the second guide, pauses the countdown and allows firing
		// again.
		firstVisualGuide.quit ();
		secondVisualGuide.SetActive (true);
		tutorialButtonPressingCountDown.pause ();
		userPressEnough = true;
	}

	/// <summary>
	/// Slots 2 to 8 follow spellFirstMagic without the tutorial step; only the slot number differs.
	/// </summary>
	public void spellSecondMagic(){
		if(isSpellStart){
			return;
		}
		if (isEternalBladeSpelling) {
			return;
		}
		if (!isMagicSlotAvailable [1]) {
			return;
		}
		currentMagic = 1;
		spellingAnim [currentMagic].SetActive (true);
		if(magics[currentMagic].getChargeRate().Equals(1f)){
			magics[currentMagic].gameObject.SetActive(true);
			isSpellStart = true;
			playSpellAnim(1);
		}else{
			ToastMessenger.instance.toast(MESSEAGE_STILL_CHARGING," ");
			SoundManager.instance.playEffect("inputWrong",false, false);
		}
	}
	public void spellThirdMagic(){
		if(isSpellStart){
			return;
		}
		if (isEternalBladeSpelling) {
			return;
		}
		if (!isMagicSlotAvailable [2]) {
			return;
		}

		currentMagic = 2;
		spellingAnim [currentMagic].SetActive (true);
		if(magics[currentMagic].getChargeRate().Equals(1f)){
			magics[currentMagic].gameObject.SetActive(true);
			isSpellStart = true;
			playSpellAnim(2);

		}else{
			ToastMessenger.instance.toast(MESSEAGE_STILL_CHARGING," ");
			SoundManager.instance.playEffect("inputWrong",false, false);
		}
	}
	public void spellFourthMagic(){
		if(isSpellStart){
			return;
		}
		if (isEternalBladeSpelling) {
			return;
		}
		if (!isMagicSlotAvailable [3]) {
			return;
		}

		currentMagic = 3;
		spellingAnim [currentMagic].SetActive (true);
		if(magics[currentMagic].getChargeRate().Equals(1f)){
			magics[currentMagic].gameObject.SetActive(true);
			isSpellStart = true;
			playSpellAnim(3);

		}else{
			ToastMessenger.instance.toast(MESSEAGE_STILL_CHARGING," ");
			SoundManager.instance.playEffect("inputWrong",false, false);
		}
	}
	public void spellFifthMagic(){
		if(isSpellStart){
			return;
		}
		if (isEternalBladeSpelling) {
			return;
		}
		if (!isMagicSlotAvailable [4]) {
			return;
		}
		currentMagic = 4;
		spellingAnim [currentMagic].SetActive (true);
		if(magics[currentMagic].getChargeRate().Equals(1f)){
			magics[currentMagic].gameObject.SetActive(true);
			isSpellStart = true;
			playSpellAnim(4);

		}else{
			ToastMessenger.instance.toast(MESSEAGE_STILL_CHARGING," ");
			SoundManager.instance.playEffect("inputWrong",false, false);
		}
	}
	public void spellSixthMagic(){
		if(isSpellStart){
			return;
		}
		if (isEternalBladeSpelling) {
			return;
		}
		if (!isMagicSlotAvailable [5]) {
			return;
		}

		currentMagic = 5;
		spellingAnim [currentMagic].SetActive (true);
		if(magics[currentMagic].getChargeRate().Equals(1f)){
			magics[currentMagic].gameObject.SetActive(true);
			isSpellStart = true;
			playSpellAnim(5);

		}else{
			ToastMessenger.instance.toast(MESSEAGE_STILL_CHARGING," ");
			SoundManager.instance.playEffect("inputWrong",false, false);
		}
	}
	public void spellSeventhMagic(){
		if(isSpellStart){
			return;
		}
		if (isEternalBladeSpelling) {
			return;
		}
		if (!isMagicSlotAvailable [6]) {
			return;
		}

		currentMagic = 6;
		spellingAnim [currentMagic].SetActive (true);
		if(magics[currentMagic].getChargeRate().Equals(1f)){
			magics[currentMagic].gameObject.SetActive(true);
			isSpellStart = true;
			playSpellAnim(6);

		}else{
			ToastMessenger.instance.toast(MESSEAGE_STILL_CHARGING," ");
			SoundManager.instance.playEffect("inputWrong",false, false);
		}
	}
	public void spellEighthMagic(){
		if(isSpellStart){
			return;
		}
		if (isEternalBladeSpelling) {
			return;
		}
		if (!isMagicSlotAvailable [7]) {
			return;
		}
		currentMagic = 7;
		spellingAnim [currentMagic].SetActive (true);
		if(magics[currentMagic].getChargeRate().Equals(1f)){
			magics[currentMagic].gameObject.SetActive(true);
			isSpellStart = true;
			playSpellAnim(7);

		}else{
			ToastMessenger.instance.toast(MESSEAGE_STILL_CHARGING," ");
			SoundManager.instance.playEffect("inputWrong",false, false);
		}
	}
	
	
	public void cancelSpell(){
		// Acts only on an armed spell. Clearing isLegendMagicFire keeps a later normal fire from
		// playing the legend animation.
		if (isSpellStart) {
			ToastMessenger.instance.toast("Cancel..", " ");
			magics[currentMagic].gameObject.GetComponent<Magic> ().quitMagic ();
			isSpellStart = false;
			isLegendMagicFire = false;
			anim.Play (ANIM_PLAYER_IDLE, 0);
			SoundManager.instance.playEffect ("cancelMagic",true,false);
			spellingAnim [currentMagic].SetActive (false);
		}
	}
}
