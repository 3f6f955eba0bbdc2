/*
 * Marks one world-map stage button as open or locked, shows its saved clear rank, and passes
 * clicks on open stages to StageSelectDialog.Show. Stage 1 is always open; any later stage opens
 * once the previous stage's record gives a non-empty rank string.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSymbol : MonoBehaviour
{
	public int number = 1;

	private Button button;
	private GameObject lockerIcon;
	private GameObject clearRankIcon;
	public Sprite rankIconS;
	public Sprite rankIconA;
	public Sprite rankIconB;
	public Sprite rankIconC;
	public Sprite rankIconD;

	private bool locked = true;

	[SerializeField]
	private StageSelectDialog stageSelectDialog;

	void Start ()
{
		button = transform.FindChild("Button").GetComponent<Button>();
		lockerIcon = transform.FindChild("Locker").gameObject;
		clearRankIcon = transform.FindChild("ClearRank").gameObject;

		// E.g. number 5 checks stage 4's record; while a stage is locked, the locker icon and the
		// button's interactable state stay as the scene set them.
		if (number <= 1) {
			this.locked = false;
		} else {
			StagePlayRecord before = SaveManager.loadStageRecord(number-1);
			string rankStr = StagePlayRecord.Rank2String (before.rank);
			if (rankStr != string.Empty) {
				this.locked = false;
			}
		}

		if(this.locked == false)
	{
		lockerIcon.SetActive(false);
		button.interactable = true;
	}


		StagePlayRecord current = SaveManager.loadStageRecord (number);
		// Any rank value other than S–D deactivates the rank icon.
		switch (current.rank) {
		case StagePlayRecord.Rank.S:
			clearRankIcon.GetComponent<Image> ().sprite = this.rankIconS;
			break;
		case StagePlayRecord.Rank.A:
			clearRankIcon.GetComponent<Image> ().sprite = this.rankIconA;
			break;
		case StagePlayRecord.Rank.B:
			clearRankIcon.GetComponent<Image> ().sprite = this.rankIconB;
			break;
		case StagePlayRecord.Rank.C:
			clearRankIcon.GetComponent<Image> ().sprite = this.rankIconC;
			break;
		case StagePlayRecord.Rank.D:
			clearRankIcon.GetComponent<Image> ().sprite = this.rankIconD;
			break;
		default:
			clearRankIcon.SetActive (false);
			break;
		}

	

	}

	/// <summary>
	/// Clicks on a locked stage are ignored.
	/// </summary>
	public void OnClick ()
	{
		if (this.locked == false) {
			this.stageSelectDialog.Show (this.number);
		}
	}
}
