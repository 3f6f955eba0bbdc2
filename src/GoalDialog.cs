/*
 * Runs the stage-clear sequence. Show activates the GOAL telop objects and fires their triggers.
 * FinishGoalCall reserves the player's finish pose and opens the score board 1.9 seconds later.
 * The Set methods fill the PictureNumber displays and store the rank and new-record state that
 * PlaySeShowRank and ShowNewRecordBadge read later, so SetRank and SetNewRecord must come before
 * those calls. BGM volume is eased down and back up with iTween, which delivers each step through
 * UpdateBgmVolume.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class GoalDialog : MonoBehaviour
{
	/// <summary>
	/// Defaults to D, so PlaySeShowRank plays the ordinary sound if SetRank is never called.
	/// </summary>
	StagePlayRecord.Rank rank = StagePlayRecord.Rank.D;

	Animator animator;
	Animator goalTextAnimator;
	Animator goalCircleAnimator;

	public PlayerControl kohane;

	public PictureNumber lifeDisplay;
	public PictureNumber timeSecondDisplay;
	public PictureNumber timeThirdDisplay;
	public PictureNumber comboDisplay;

	public PictureNumber lifeScoreDisplay;
	public PictureNumber timeScoreDisplay;
	public PictureNumber comboScoreDisplay;
	public PictureNumber totalScoreDisplay;
	public Image rankDisplay;

	public Sprite rankIconS;
	public Sprite rankIconA;
	public Sprite rankIconB;
	public Sprite rankIconC;
	public Sprite rankIconD;

	public GameObject nextStageButton;

	public GameObject line;
	public GameObject goalKira;
	public GameObject goalText;
	public GameObject goalCircle;

	[SerializeField] AudioSource sePlayerShowScore;
	[SerializeField] AudioSource sePlayerShowRank;
	[SerializeField] AudioSource sePlayerShowRankS;
	[SerializeField] AudioSource voicePlayerShowRankS;
	[SerializeField] Animator newRecordBadge;

	bool isNewRecord = false;

	[SerializeField] AudioSource sceneBgm;

	void Start()
	{
		animator = GetComponent<Animator>();
		// The telop objects start inactive, so nothing shows until Show.
		line.SetActive (false);
		goalKira.SetActive (false);
		goalText.SetActive (false);
		goalCircle.SetActive (false);
	}

	// Call GOAL telop animation.
	public void Show()
	{
		goalText.SetActive (true);
		goalCircle.SetActive (true);
		line.SetActive (true);
		goalKira.SetActive (true);

		// Looked up after activation; Show also relies on animator, which Start caches, so it must
		// run after Start.
		goalTextAnimator = goalText.GetComponent<Animator> ();
		goalCircleAnimator = goalCircle.GetComponent<Animator> ();

		animator.SetTrigger ("Open");
		goalTextAnimator.SetTrigger ("cleared_trigger");
		goalCircleAnimator.SetTrigger ("cleared_circler_tigger");

		GetComponent<AudioSource> ().Play ();
	}

	void FinishGoalCall()
	{
		// The pose is reserved first; the board itself opens through ShowScoreBoard after its 1.9
		// second wait.
		kohane.ReserveFinishPoseAnimation();

		StartCoroutine("ShowScoreBoard");

		// Stop animating GOAL telop (close scorePopup)
		transform.FindChild ("GoalCall").GetComponent<Image> ().enabled = false;
	}

	IEnumerator ShowScoreBoard()
	{
		yield return new WaitForSeconds(1.9f);
		animator.SetTrigger("ShowScoreBoard");
	}

	public void SetLife(int lifeCount, int lifeScore)
	{
		lifeDisplay.SetValue(lifeCount);
		lifeScoreDisplay.SetValue(lifeScore);
	}

	public void SetTime(float time, int timeScore)
	{
		// Splits the time into whole seconds and one tenths digit: 12.37 shows 12 and 3, because
		// the tenths are truncated, not rounded.
		timeSecondDisplay.SetValue((int)System.Math.Truncate(time));
		timeThirdDisplay.SetValue((int)((time % 1d) * 10d));
		timeScoreDisplay.SetValue(timeScore);
	}

	public void SetCombo(int combo, int comboScore)
	{
		comboDisplay.SetValue(combo);
		comboScoreDisplay.SetValue(comboScore);
	}

	public void SetTotalScore(int score)
	{
		totalScoreDisplay.SetValue(score);
	}

	public void SetRank(string rank)
	{
		// Unrecognised text becomes None, which the default case shows with the D icon.
		this.rank = StagePlayRecord.String2Rank(rank);

		switch(this.rank)
		{
		case StagePlayRecord.Rank.S:
			rankDisplay.sprite = rankIconS;
			break;

		case StagePlayRecord.Rank.A:
			rankDisplay.sprite = rankIconA;
			break;

		case StagePlayRecord.Rank.B:
			rankDisplay.sprite = rankIconB;
			break;

		case StagePlayRecord.Rank.C:
			rankDisplay.sprite = rankIconC;
			break;

		case StagePlayRecord.Rank.D:
			rankDisplay.sprite = rankIconD;
			break;

		default:
			rankDisplay.sprite = rankIconD;
			break;
		}
	}

	public void SetNewRecord(bool isNewRecord)
	{
		this.isNewRecord = isNewRecord;
	}

	public void OnClickSkipButton()
	{
		animator.SetTrigger("FinishScoreBoard");
	}

	public void FadeInLifePoint()
	{
		transform.FindChild("GoalScoreBoard/Life/LifePoint").GetComponent<SpriteFader>().FadeIn(0.0f, 1.0f, 0.46666667f, true);
	}

	public void FadeInTimePoint()
	{
		transform.FindChild("GoalScoreBoard/Time/PointSecond").GetComponent<SpriteFader>().FadeIn(0.0f, 1.0f, 0.43333334f, true);
		transform.FindChild("GoalScoreBoard/Time/PointThird").GetComponent<SpriteFader>().FadeIn(0.0f, 1.0f, 0.43333334f, true);
	}

	public void FadeInComboPoint()
	{
		transform.FindChild("GoalScoreBoard/Combo/ComboPoint").GetComponent<SpriteFader>().FadeIn(0.0f, 1.0f, 0.43333334f, true);
	}

	public void ShowStageNumber()
	{
		transform.FindChild("GoalScoreBoard/StageNumberBoard").GetComponent<GoalStageNumberBoard>().Show(SaveManager.loadSelectedStageNumber());
	}

	public void ShowNewRecordBadge()
	{
		if (isNewRecord) {
			// The object is activated before the trigger is set, since an inactive Animator drops it;
			// the badge stays inactive if there is no new record.
			newRecordBadge.gameObject.SetActive(true);
			newRecordBadge.SetTrigger("In");
		}
	}

	public void ShowNextStageButton()
	{
		// Hidden from stage 10 up, matching OnClickNextStageButton in SceneHopping, which never
		// goes past stage 10.
		if (SaveManager.loadSelectedStageNumber() < 10) {
			nextStageButton.SetActive(true);
		}
	}

	public void PlaySeShowScore()
	{	
		sePlayerShowScore.Play();
	}

	public void PlaySeShowRank()
	{
		// Rank S plays its own sound plus a voice one second later; every other rank, including
		// None, shares one sound.
		switch(rank)
		{
		case StagePlayRecord.Rank.S:
			sePlayerShowRankS.Play();
			voicePlayerShowRankS.PlayDelayed(1.0f);
			break;

		default:
			sePlayerShowRank.Play();
			break;
		}
	}

	public void DownBgmVolume()
	{
		// iTween animates a float from the current volume to 0.05 over 0.2 seconds and calls
		// UpdateBgmVolume on this object at each update.
		iTween.ValueTo(sceneBgm.gameObject, iTween.Hash(
			"from", sceneBgm.volume,
			"to", 0.05f,
			"easeType", iTween.EaseType.easeInOutQuad,
			"time", 0.2f,
			"onupdatetarget", gameObject,
			"onupdate", "UpdateBgmVolume"));
		// from was read before this assignment, so the tween still starts at the old volume.
		sceneBgm.volume = 0.05f;
	}

	public void RecoverBgmVolume()
	{
		// Always returns to 0.3, not to whatever the volume was before DownBgmVolume.
		iTween.ValueTo(sceneBgm.gameObject, iTween.Hash(
			"from", sceneBgm.volume,
			"to", 0.3f,
			"easeType", iTween.EaseType.easeInOutQuad,
			"time", 0.2f,
			"onupdatetarget", gameObject,
			"onupdate", "UpdateBgmVolume"));
	}

	/// <summary>
	/// iTween finds this method by its name through the onupdate string, so renaming it breaks both
	/// tweens.
	/// </summary>
	public void UpdateBgmVolume(float value)
	{
		sceneBgm.volume = value;
	}
}
