/*
 * Lobby stage picker. The arrow handlers move StageManager.CurrentStage between 1 and
 * ChallengeStage, and updateUI redraws the title, its color, the magic slot thumbnails, the arrow
 * buttons and the enemy thumbnails. Stages below 100 read NIGHT n with a color that cycles every
 * five stages; from 100 on they read APORIA n-99 in dark red.
 */
using UnityEngine;

public class HomeEventHandler : MonoBehaviour {

	const string STR_NIGHT = "NIGHT ";
	const string STR_APORIA = "APORIA ";

	const string STR_ACTICATED = "ui_left_point_activate";
	const string STR_DEACTIVATED = "ui_left_point_deactivated";

    public UILabel stageText;
	public MagicSlotThumbSync magicSlotThumbSync;
	public LobbyEnemyThumGen lobbyEnemyThumbGen;

	public SceneAnimationManager sceneAnim;

    public GameObject previousStage;
    public UIButton previousStageButton;

    public GameObject nextStage;
    public UIButton nextStageButton;

	void Start() {
        updateUI();
		lobbyEnemyThumbGen.gen ();
	} 

	void OnEnable() {
        updateUI();
		lobbyEnemyThumbGen.gen ();
	}

    /// <summary>
    /// ChallengeStage is the highest stage that can be picked.
    /// </summary>
    public void goNextStage() {
        if(isNextStageAvailable() == false) {
            return;
        }
        StageManager.instance.CurrentStage++;
        updateUI();
    }
    public void goPreviousStage() {
        // Stage 1 is the lower bound.
        if (StageManager.instance.CurrentStage.Equals(1)) {
            return;
        }
		StageManager.instance.CurrentStage--;
        updateUI();
    }
	void updateEnemyThumb() {
		lobbyEnemyThumbGen.gen ();
	}

	void updateUI() {
    
		if(StageManager.instance.CurrentStage < 100) {
			stageText.text = STR_NIGHT + StageManager.instance.CurrentStage.ToString();
			setStageColorByStage ();
		} else {
			// Stage 100 shows APORIA 1, and 101 shows APORIA 2.
			stageText.text = STR_APORIA + (StageManager.instance.CurrentStage - 99).ToString();
			stageText.color = new Color (0.490f, 0f, 0f);
		}

		magicSlotThumbSync.updateUI();

        int stage = StageManager.instance.CurrentStage;
        int challengeStage = StageManager.instance.ChallengeStage;

        previousStage.SetActive(true);

        // At the challenge stage the next arrow is hidden; otherwise both arrows show.
        if (stage.Equals(challengeStage)) {
            previousStageButton.normalSprite = STR_ACTICATED;
            nextStageButton.normalSprite = STR_DEACTIVATED;

            nextStage.SetActive(false);


        } else {

            previousStageButton.normalSprite = STR_ACTICATED;
            nextStageButton.normalSprite = STR_ACTICATED;

            nextStage.SetActive(true);

        }



        // Runs after the branch above, so stage 1 always hides the previous arrow.
        if (stage.Equals(1)) {
            previousStage.SetActive(false);
        }

		updateEnemyThumb ();
      
    }

	/// <summary>
	/// Keyed on the stage mod 5: stage 7 gives 2, and stage 10 gives 0. Case 0 appends BOSS to the
	/// title that updateUI has already set, so this must run after the text is written.
	/// </summary>
	void setStageColorByStage() {
		int realStage = StageManager.instance.CurrentStage % 5;
		switch (realStage) {
			case 1:
			stageText.color = new Color (0.75f, 0.81f, 0.84f);
			break;
		case 2:
			stageText.color = new Color (0.77f, 0.39f, 0.39f);
			break;
		case 3:
			stageText.color = new Color (0.75f, 0.21f, 0.21f);
			break;
		case 4:
			stageText.color = new Color (0.580f, 0.05f, 0.05f);
			break;
		case 0:
			stageText.color = new Color(0.33f, 0f, 0f);
			stageText.text = stageText.text + " BOSS";
			break;
		}
	}

    bool isNextStageAvailable() {
        int currentStage =  StageManager.instance.CurrentStage;
        int challengeStage = StageManager.instance.ChallengeStage;
        if (currentStage.Equals(challengeStage))
            return false;
        else
            return true;
    }
}
