/*
 * Loads the saved costume's model prefab from Resources and attaches it as a child named "Model".
 * It also keeps that model's Animator. Start reads the costume from SaveManager and builds the
 * model. Recreate removes the current "Model" child and builds again from whatever is in costume
 * at that moment.
 */
using UnityEngine;

// 選択中の衣装のモデルをロードし、子オブジェクトとして配置する
public class KohaneModelSwitcher : MonoBehaviour {

	public TreasureButton.COSTUME costume;
	public Animator animator;
	SkinnedMeshRenderer skinnedMeshRenderer;
	/// <summary>
	/// Indexed by the integer value of costume, so entry order must follow the COSTUME enum; the
	/// first two entries are the same path, so enum values 0 and 1 give the same model.
	/// </summary>
	string[] COSTUMES = {
		"KohaneModels/KohaneModelBouken",
		"KohaneModels/KohaneModelBouken",
		"KohaneModels/kohaneModelSailor",
		"KohaneModels/kohaneModelTaisou",
		"KohaneModels/kohaneModelDevil",
		"KohaneModels/kohaneModelButterfly",
		"KohaneModels/KohaneModelShifuku",
		"KohaneModels/kohaneModelOnepiece",
		"KohaneModels/KohaneModelOnepiecePink",
		"KohaneModels/kohaneModelMizugi",
		"KohaneModels/KohaneModelMizugiRed",
		"KohaneModels/kohaneModelKaeru",
		"KohaneModels/KohaneModelKaeruPink",
		"KohaneModels/kohaneModelAngel",
		"KohaneModels/KohaneModelWitch",
		"KohaneModels/kohaneModelWafuku",
		"KohaneModels/KohaneModelWafukuYellow",
		"KohaneModels/kohaneModelKeisan",
		"KohaneModels/kohaneModelBunny",
		"KohaneModels/KohaneModelBunnyRed",
		"KohaneModels/kohaneModelSukumizu",
		"KohaneModels/KohaneModelSukumizuWhite",
		"KohaneModels/KohaneModelOuka",
		"KohaneModels/KohaneModelMaid",
		"KohaneModels/KohaneModelMaidPink",
		"KohaneModels/KohaneModelIdol"};
	
	void Start () {
		costume = SaveManager.loadCurrentCostume();
		Create();
	}

	// 選択中のコスチュームのモデルを生成
	void Create(){
		// A path with no asset leaves no model and keeps the previous animator value. A costume
		// value past the array's end throws here instead.
		if(Resources.Load(COSTUMES[(int)costume]) == null){
			return;
		}
		GameObject kohane = Instantiate(Resources.Load(COSTUMES[(int)costume]), new Vector3(0f, 0f, 0f),Quaternion.identity) as GameObject;
		kohane.name = "Model";
		// Assigning parent keeps the world position, so localPosition is reset afterwards to put
		// the model exactly on this object.
		kohane.transform.parent = this.transform;
		kohane.transform.localPosition = Vector3.zero;
		// Other code reading animator gets the new model's Animator, or null if the prefab has
		// none.
		animator = kohane.GetComponent<Animator>();
	}

	// ゲーム中に衣装を変更する場合、これを呼んでモデルを変更する
	public void Recreate(){
		Transform model = transform.FindChild("Model");
		if(model != null){
			// Destroy takes effect only after the current frame's update, so the old model is
			// still present as a "Model" child until then, alongside the new one.
			Destroy(model.gameObject);
		}
		Create();
	}
}
