/*
 * Shows a stage's S–D score thresholds, read from the rank object of that stage's mapData JSON
 * resource, on a panel over the stage dialog. Show hides the dialog's close button and OnFinishOut
 * brings it back, so the panel has to be closed before the dialog can be. Stage 12, for example,
 * reads the resource mapData12.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON; // MiniJSONの読み込み

public class StageSelectDialogRankProvision : MonoBehaviour
{
	[SerializeField]
	private PictureNumber scoreS;
	[SerializeField]
	private PictureNumber scoreA;
	[SerializeField]
	private PictureNumber scoreB;
	[SerializeField]
	private PictureNumber scoreC;
	[SerializeField]
	private PictureNumber scoreD;

	[SerializeField]
	private GameObject baseDialogCloseButton;

	private Animator animator;

	void Start ()
	{
		this.animator = GetComponent<Animator>();
	}

	public void Show (int stageNumber)
	{
		string mapData = "mapData" + stageNumber;

		TextAsset textAsset = Instantiate(Resources.Load(mapData)) as TextAsset;
		string jsonString = textAsset.text;
		Destroy(textAsset);

		// MiniJSON returns whole numbers as long, so each value is unboxed to long before it is
		// narrowed to int; without a rank object, S–C show 99999 and D shows 0.
		var dict = (Dictionary<string, object>)Json.Deserialize(jsonString);
		if(dict.ContainsKey("rank")){
			var rank = dict["rank"] as Dictionary<string, object>;
			scoreS.SetValue((int)(long)rank["S"]);
			scoreA.SetValue((int)(long)rank["A"]);
			scoreB.SetValue((int)(long)rank["B"]);
			scoreC.SetValue((int)(long)rank["C"]);
			scoreD.SetValue((int)(long)rank["D"]);
		} else {
			scoreS.SetValue(99999);
			scoreA.SetValue(99999);
			scoreB.SetValue(99999);
			scoreC.SetValue(99999);
			scoreD.SetValue(0);
		}

		this.baseDialogCloseButton.SetActive(false);
		this.animator.SetTrigger("In");
	}

	public void OnClickCloseButton ()
	{
		this.animator.SetTrigger("Out");
	}

	public void OnFinishOut()
	{
		this.baseDialogCloseButton.SetActive(true);
	}
}
