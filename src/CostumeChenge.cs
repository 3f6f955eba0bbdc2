/*
 * Loads the saved costume, instantiates its prefab from Resources as a child named "Model", and
 * gives it the shared animator controller. A change is requested by storing the new value in the
 * static costumeChange and setting ChangePause.isCostumeChangeTiming. The next FixedUpdate then
 * destroys the old child, builds the new one and hides the touch panel. Recreate rebuilds the
 * current costume without reading costumeChange.
 */
using UnityEngine;

public class CostumeChenge : MonoBehaviour
{
	public 	TreasureButton.COSTUME costume;
	private Animator animator;
	private SkinnedMeshRenderer skinnedMeshRenderer;
	private SkinnedMeshRenderer skinnedMeshRendererFace;
	public RuntimeAnimatorController kohaneAnimator;

	/// <summary>
	/// Pending costume set by other code; it only becomes costume inside CostumeChange.
	/// </summary>
	public static TreasureButton.COSTUME costumeChange;

	private TouchCostumeButton touchCostumeButton;

	//TreasureButtonと同じタイミングで呼ばれるStart()なので、実行順が不明になる
	//オンリーワンが実行される前にCostumeChengeのStart()が呼ばれた場合、再度OnlyOneの前に表示コスチュームを入れ替える必要がある
	public static bool shaderSwitch;

	/// <summary>
	/// Indexed by the COSTUME enum's integer value, so entries must stay in enum order; the first
	/// two share a path.
	/// </summary>
	private string[] COSTUMES =
	{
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
		"KohaneModels/KohaneModelIdol",
	};

	void Start()
	{
		//口パクが値を参照すしてるGameManagerを整理したら、これは必要なくなるはずだが
		//現在の場所は変えない方がいいため現状維持
		costume = SaveManager.loadCurrentCostume();

		costumeChange = SaveManager.loadCurrentCostume();

		//コストーム切り替え動作に使用
		touchCostumeButton = FindObjectOfType<TouchCostumeButton>();

		Create();
	}



	private void Create()
	{
		// Returns without adding a child if the path does not load.
		if( Resources.Load( COSTUMES[ (int)costume ] ) == null )
		{
			return;
		}
		var newObj   = Instantiate( Resources.Load( COSTUMES[ (int)costume ] ), Vector3.zero, Quaternion.identity ) as GameObject;
		// ChangePause finds the model by this name and the rebuild methods remove it by it.
		newObj.name  = "Model";
		newObj.transform.parent = transform;
		newObj.transform.localPosition = Vector3.zero;

		animator                           = newObj.GetComponent<Animator>();
		animator.runtimeAnimatorController = kohaneAnimator;
	}



	/// <summary>オールして帰ってきた時などはこっちで再生成する</summary>
	public void Recreate()
	{
		Transform oldModel = transform.FindChild( "Model" );
		if( oldModel != null )
		{
			Destroy( oldModel.gameObject );
		}
		Create();
	}



	public void CostumeChange()
	{
		//前のやつは容赦なく削除
		Transform oldModel = transform.FindChild( "Model" );
		// Destroy takes effect at the end of the frame, so both models exist briefly.
		if( oldModel != null )
		{
			Destroy( oldModel.gameObject );
		}
		costume = costumeChange;
		Create();
	}




	void FixedUpdate()
	{
		if( ChangePause.isCostumeChangeTiming )
		{
			CostumeChange();
			//コストーム切り替え動作
			touchCostumeButton.transparencyPanelHide();

			// Cleared after the swap so each request rebuilds the model only once.
			ChangePause.isCostumeChangeTiming = false;
		}
	}
}
