/*
 * Lets the player drag a costume icon onto the character to change outfits, then plays the change
 * effects and shows that costume's stat bonuses. A TouchCostumeNN handler records which costume is
 * held and stages its stat levels and badge sprites in shared fields. On each fixed step,
 * ButtonPushWhile makes the icon follow the pointer and signals when it is over the drop area,
 * while Update notes the button release for ButtonPushUp to act on. On a valid drop, ButtonPushUp
 * commits the costume, passes it on through CostumeChenge.costumeChange and calls CostumePowreShow
 * to render the staged badges.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TouchCostumeButton : MonoBehaviour
{
	/// <summary>
	/// Draggable costume icons indexed by costume number; each needs child 0 holding the Image that
	/// gets dimmed and child 1 holding the comment shown over the drop area.
	/// </summary>
	public GameObject[] TouchObject;
	/// <summary>
	/// These four markers bound the drop rectangle: x must lie between RengLeft and RengRight, and
	/// y between RengDoun and RengUp, with both ends exclusive.
	/// </summary>
	public GameObject RengLeft;
	public GameObject RengRight;
	public GameObject RengUp;
	public GameObject RengDoun;
	/// <summary>
	/// Second digit on the first badge, taken from child 1 of Powre[0]; it is shown only when time
	/// is 10 or more.
	/// </summary>
	GameObject digit2;
	public GameObject digit1_1;
	public GameObject digits1_2;
	public GameObject digits1_3;
	/// <summary>
	/// Up to three stat badges; each needs an Animator and an Image, and CostumePowreShow fills
	/// them from index 0 upward.
	/// </summary>
	public GameObject[] Powre;
	public GameObject transparencyPanel;

	/// <summary>
	/// Static press state: a TouchCostumeNN handler raises isPush, Update raises isPushUp on
	/// release, and ButtonPushUp clears both.
	/// </summary>
	public static bool isPush = false;
	public static bool isPushUp = false;
	/// <summary>
	/// Costume currently held by the pointer; it keeps its last value after release, so
	/// ButtonPushWhile keeps snapping that icon home.
	/// </summary>
	int touchCostumeNum;
	GameObject costumeObject;
	GameObject commentObject;
	GameObject commentObject01;
	/// <summary>
	/// Selection markers, one per costume; Start walks indexes 0 to 25, so at least 26 entries are
	/// needed.
	/// </summary>
	public GameObject[] nowSelectObject;
	/// <summary>
	/// Equipped costume index, loaded from the save in Start and replaced on each valid drop.
	/// </summary>
	public int costume;
	/// <summary>
	/// Static stat levels of the last costume picked up, written by the TouchCostumeNN handlers
	/// before anyone knows whether the drop will be valid.
	/// </summary>
	public static int jumpLevel = 0;
	public static int speedLevel = 0;
	public static int life = 0;
	public static int time = 0;
	/// <summary>
	/// Drawn from 0 to 2 on each valid drop.
	/// </summary>
	public static int changePauseLot = 0;
	/// <summary>
	/// Badge count from 0 to 3, staged for CostumePowreShow; 0 means one badge with the no-bonus
	/// sprite and no digits.
	/// </summary>
	public static int costumePowreShowNum = 0;

	Animator Powre1Animator;
	Animator Powre2Animator;
	Animator Powre3Animator;

	public Sprite costumePowreJump;
	public Sprite[] costumePowreJumpNum;
	public Sprite costumePowreSpeed;
	public Sprite[] costumePowreSpeedNum;
	public Sprite costumePowreTime;
	public Sprite[] costumePowreTimeNum;
	public Sprite costumePowreLife;
	public Sprite[] costumePowreLifeNum;
	public Sprite costumePowreNon;
	Image powre1Image;
	Image powre2Image;
	Image powre3Image;
	Image digits1Image;
	Image digits2Image;
	Image digits3Image;

	/// <summary>
	/// Name and number sprites staged by the TouchCostumeNN handlers; slots beyond the current
	/// count keep older sprites but stay hidden.
	/// </summary>
	public Sprite[] costumePowreShowNameList;
	public Sprite[] costumePowreShowNumList;

	/// <summary>
	/// Normalized vertical scroll position per costume index. Index 1 is the top (1), and each step
	/// moves 0.05 down, so costume 3 gives 0.9 and costume 21 reaches the bottom (0); index 0 and
	/// indexes 22 to 25 also map to 0.
	/// </summary>
	private float[] ScrollPosTable =new float[]{0f,1f,0.95f,0.9f,0.85f,0.8f,0.75f,0.7f,0.65f,0.6f,0.55f,0.5f,0.45f,0.4f,0.35f,0.3f,0.25f,0.2f,0.15f,0.1f,0.05f,0f,0,0,0,0};

	public GameObject circle;
	public GameObject cylinder;
	public GameObject changeEff;

	Animator circleAnimator;
	Animator cylinderAnimator;
	Animator changeEffAnimator;

	public GameObject seCostumeChenge;
	AudioSource costumeChengeAudioSource;

	public GameObject voice;
	AudioSource voiceAudioSource;
	public AudioClip[] voiceAudioClip;

	public GameObject CostumeRectTransform;
	
	void Start()
	{
		costumeChengeAudioSource = seCostumeChenge.GetComponent<AudioSource>();
		// The saved costume is read before the marker loop and the scroll lookup, because both
		// index by it.
		costume = (int)SaveManager.loadCurrentCostume ();
		digit2 = Powre[0].transform.GetChild(1).gameObject;

		circleAnimator =circle.GetComponent<Animator>();
		cylinderAnimator =cylinder.GetComponent<Animator>();
		changeEffAnimator =changeEff.GetComponent<Animator>();

		digits1Image = digit1_1.GetComponentInChildren<Image>();
		digits2Image = digits1_2.GetComponentInChildren<Image>();
		digits3Image = digits1_3.GetComponentInChildren<Image>();
		
		// Only the equipped costume's marker is shown; for costume 4, nowSelectObject[4] turns on
		// and the other 25 turn off.
		for(int i=0;i<=25;i++){
			if(i==costume){
				nowSelectObject[i].SetActive(true);
			}else{
				nowSelectObject[i].SetActive(false);
			}
		}

		voiceAudioSource =voice.GetComponent<AudioSource>();
		// The greeting plays after PlayVoiceInit's half-second delay, not at once.
		StartCoroutine("PlayVoiceInit");

		// Scrolls the list so the equipped costume is in view, using ScrollPosTable.
		CostumeScrollPos(ScrollPosTable[costume]);
	}


	/// <summary>
	/// Sets the ScrollRect on CostumeRectTransform, where 1 is the top of the list and 0 is the
	/// bottom.
	/// </summary>
	public void CostumeScrollPos(float scrollPos){

		ScrollRect scroll = CostumeRectTransform.GetComponent<ScrollRect>();
		scroll.verticalNormalizedPosition = scrollPos;

	}

	IEnumerator PlayVoiceInit()
	{	
		// Clip 0 is the greeting; clips 1 and 2 are the lines picked after a costume change.
		yield return new WaitForSeconds(0.5f);  
		
		voiceAudioSource.clip =voiceAudioClip[0];
		voiceAudioSource.Play();
		
		yield return null;
	}


	/// <summary>
	/// Release is handled before dragging, so on the release tick the drop is judged at the current
	/// pointer, and ButtonPushWhile, now seeing isPush false, snaps the icon back in the same tick.
	/// </summary>
	void FixedUpdate()
	{
		ButtonPushUp();

		ButtonPushWhile();
	}
	void Update(){
		// Button-up lasts only one frame, and FixedUpdate may not run in that frame, so the flag
		// is set here and waits for the next fixed step.
		if(Input.GetMouseButtonUp(0)){
			isPushUp =true;
		}
	}
	public void ButtonPushUp(){
		// Runs after any release, even when no costume is held.
		if(isPushUp){
			// A drop counts only if a costume was being dragged and KohaneRoom is in its
			// costume-change state.
			if(isPush && KohaneRoom.currentState == (int)KohaneRoom.ROOM_STATE.COSTUME_CHANGE ){
			
				// Same exclusive rectangle test as ButtonPushWhile, using the pointer position at
				// release; the markers' positions are compared as screen coordinates.
				if(Input.mousePosition.x > RengLeft.transform.position.x &&Input.mousePosition.x < RengRight.transform.position.x&&Input.mousePosition.y < RengUp.transform.position.y&&Input.mousePosition.y > RengDoun.transform.position.y){

					circleAnimator.SetTrigger("circle_trigger");
					cylinderAnimator.SetTrigger("cylinder_trigger");
					changeEffAnimator.SetTrigger("change_eff_trigger");

					costumeChengeAudioSource.Play();

					// The panel stays up until transparencyPanelHide is called.
					transparencyPanel.SetActive(true);

					// All badges are hidden first, so CostumePowreShow re-enables only as many as
					// the new costume has.
					Powre[0].SetActive(false);
					Powre[1].SetActive(false);
					Powre[2].SetActive(false);

					// The selection marker moves from the old costume to the new one before
					// costume is overwritten.
					nowSelectObject[costume].SetActive(false);
					nowSelectObject[touchCostumeNum].SetActive(true);

					commentObject =TouchObject[touchCostumeNum].transform.GetChild(1).gameObject;
					commentObject.SetActive(false);

					costume =touchCostumeNum;

					// The index is cast straight to TreasureButton.COSTUME, so that enum's values
					// must follow the same numbering.
					CostumeChenge.costumeChange = (TreasureButton.COSTUME)touchCostumeNum;
					
					// Renders the badges staged by the TouchCostumeNN handler that started this
					// drag.
					CostumePowreShow();
					changePauseLot = Random.Range(0,3);
					// Random.Range with ints excludes the upper bound, so rand is 0 or 1 and picks
					// voice clip 1 or 2 with equal odds.
					var rand = Random.Range(0,2);
					switch(rand){
					case 0:
						voiceAudioSource.clip =voiceAudioClip[1];
						voiceAudioSource.Play();
						break;
					case 1:
						voiceAudioSource.clip =voiceAudioClip[2];
						voiceAudioSource.Play();
						break;
					}
				}
			}

			// Full opacity is restored whether or not the drop was valid, and then both flags are
			// cleared so the release is handled only once.
			costumeObject = TouchObject [touchCostumeNum].transform.GetChild(0).gameObject;
			costumeObject.GetComponent<Image>().color = new Color (1f, 1f, 1f, 1f);
			
			isPush = false;
			isPushUp =false;
		}
	}

	/// <summary>
	/// The only method in this class that hides the overlay raised on a valid drop.
	/// </summary>
	public void transparencyPanelHide(){
		transparencyPanel.SetActive(false);
	}

	/// <summary>
	/// Turns on badges 0 through costumePowreShowNum minus one, fires each badge's trigger and
	/// copies in the staged name and number sprites. A count of 0 shows badge 0 with only the
	/// no-bonus name sprite.
	/// </summary>
	public void CostumePowreShow(){
		if(costumePowreShowNum == 1){
			Powre[0].SetActive(true);
			
			Powre1Animator = Powre[0].GetComponent<Animator>();
			Powre1Animator.SetTrigger("Powre0");
			
			powre1Image = Powre[0].GetComponent<Image>();
			powre1Image.sprite = costumePowreShowNameList[0];
			digits1Image.sprite = costumePowreShowNumList[0];
		}else if(costumePowreShowNum == 2){
			Powre[0].SetActive(true);
			Powre[1].SetActive(true);

			Powre1Animator = Powre[0].GetComponent<Animator>();
			Powre1Animator.SetTrigger("Powre0");
			
			powre1Image = Powre[0].GetComponent<Image>();
			powre1Image.sprite = costumePowreShowNameList[0];
			digits1Image.sprite = costumePowreShowNumList[0];
			
			Powre2Animator = Powre[1].GetComponent<Animator>();
			Powre2Animator.SetTrigger("Powre1");
			
			powre2Image = Powre[1].GetComponent<Image>();
			powre2Image.sprite = costumePowreShowNameList[1];
			digits2Image.sprite = costumePowreShowNumList[1];
		}else if(costumePowreShowNum == 3){
			Powre[0].SetActive(true);
			Powre[1].SetActive(true);
			Powre[2].SetActive(true);
			
			Powre1Animator = Powre[0].GetComponent<Animator>();
			Powre1Animator.SetTrigger("Powre0");
			
			powre1Image = Powre[0].GetComponent<Image>();
			powre1Image.sprite = costumePowreShowNameList[0];
			digits1Image.sprite = costumePowreShowNumList[0];
			
			Powre2Animator = Powre[1].GetComponent<Animator>();
			Powre2Animator.SetTrigger("Powre1");
			
			powre2Image = Powre[1].GetComponent<Image>();
			powre2Image.sprite = costumePowreShowNameList[1];
			digits2Image.sprite = costumePowreShowNumList[1];
			
			Powre3Animator = Powre[2].GetComponent<Animator>();
			Powre3Animator.SetTrigger("Powre2");
			
			powre3Image = Powre[2].GetComponent<Image>();
			powre3Image.sprite = costumePowreShowNameList[2];
			digits3Image.sprite = costumePowreShowNumList[2];
		}else if(costumePowreShowNum == 0){
			Powre[0].SetActive(true);

			Powre1Animator = Powre[0].GetComponent<Animator>();
			Powre1Animator.SetTrigger("Powre0");
			
			powre1Image = Powre[0].GetComponent<Image>();
			powre1Image.sprite = costumePowreShowNameList[0];
		}

		// Second digit only for two-digit times: a time of 10 or 30 shows it, and a time of 5 or 0
		// hides it.
		if(time >=10){
			digit2.SetActive(true);
		}else{
			digit2.SetActive(false);
		}

		// The first digit is hidden when there is no bonus number to show.
		if(costumePowreShowNum == 0){
			digit1_1.SetActive(false);
		}else{
			digit1_1.SetActive(true);
		}
	}

	/// <summary>
	/// Makes the held icon follow the pointer and signals whether it is over the drop area. With no
	/// costume held, or with two or more touches, it instead returns the current icon to its
	/// parent's origin at full opacity.
	/// </summary>
	public void ButtonPushWhile(){
		// Zero touches covers mouse input; a second finger cancels the drag.
		if(Input.touchCount ==1 ||Input.touchCount ==0 ){
			if(isPush ){
				TouchObject [touchCostumeNum].transform.position = Input.mousePosition;
				commentObject =TouchObject[touchCostumeNum].transform.GetChild(1).gameObject;

				// Over the drop area during KohaneRoom's costume change, the comment shows and the icon dims
				// to 0.7 alpha. Anywhere else the comment hides, but the dimming stays until
				// release.
				if(Input.mousePosition.x > RengLeft.transform.position.x &&Input.mousePosition.x < RengRight.transform.position.x&&Input.mousePosition.y < RengUp.transform.position.y&&Input.mousePosition.y > RengDoun.transform.position.y && KohaneRoom.currentState == (int)KohaneRoom.ROOM_STATE.COSTUME_CHANGE){
					costumeObject = TouchObject [touchCostumeNum].transform.GetChild(0).gameObject;

					commentObject.SetActive(true);
					
					if(costumeObject.GetComponent<Image>().color.a !=0.8f){
						costumeObject.GetComponent<Image>().color = new Color (1f, 1f, 1f, 0.7f);
					}
				}else{
					commentObject.SetActive(false);
				}
			}else{
				commentObject =TouchObject[touchCostumeNum].transform.GetChild(1).gameObject;
				
				TouchObject[touchCostumeNum].transform.localPosition = new Vector3(0f,0f,0f);
				
				commentObject.SetActive(false);
				
				costumeObject = TouchObject [touchCostumeNum].transform.GetChild(0).gameObject;
				
				costumeObject.GetComponent<Image>().color = new Color (1f, 1f, 1f, 1f);
			}
		}else{
			commentObject =TouchObject[touchCostumeNum].transform.GetChild(1).gameObject;
			
			TouchObject[touchCostumeNum].transform.localPosition = new Vector3(0f,0f,0f);
			
			commentObject.SetActive(false);
			
			costumeObject = TouchObject [touchCostumeNum].transform.GetChild(0).gameObject;
			
			costumeObject.GetComponent<Image>().color = new Color (1f, 1f, 1f, 1f);
		}
	}

	/// <summary>
	/// Each TouchCostumeNN handler starts a drag for one costume. It sets the held index and
	/// isPush, writes that costume's speed, jump, life and time to the static fields, and stages
	/// the badge count and sprites. The level also indexes the number sprite arrays, so a speed of
	/// 3 reads costumePowreSpeedNum[3].
	/// </summary>
	public void TouchCostume01(){
		touchCostumeNum =1;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 0;
		life = 0;
		time = 0;
		costumePowreShowNum =0;
		costumePowreShowNameList[0] =costumePowreNon;
	}
	
	/// <summary>
	/// One speed badge at level 1.
	/// </summary>
	public void TouchCostume02(){
		touchCostumeNum =2;
		isPush = true;
		
		speedLevel = 1;
		jumpLevel = 0;
		life = 0;
		time = 0;
		costumePowreShowNum =1;
		costumePowreShowNameList[0] =costumePowreSpeed;
		costumePowreShowNumList[0] =costumePowreSpeedNum[speedLevel];
	}
	public void TouchCostume03(){
		touchCostumeNum =3;
		isPush = true;
		
		speedLevel = 2;
		jumpLevel = 0;
		life = 0;
		time = 0;
		costumePowreShowNum =1;
		costumePowreShowNameList[0] =costumePowreSpeed;
		costumePowreShowNumList[0] =costumePowreSpeedNum[speedLevel];
	}
	/// <summary>
	/// Three badges in the order speed, jump, life; each number array needs an entry at the level
	/// used, here indexes 3, 3 and 1.
	/// </summary>
	public void TouchCostume04(){
		touchCostumeNum =4;
		isPush = true;
		
		speedLevel = 3;
		jumpLevel = 3;
		life = 1;
		time = 0;
		costumePowreShowNum =3;
		costumePowreShowNameList[0] =costumePowreSpeed;
		costumePowreShowNameList[1] =costumePowreJump;
		costumePowreShowNameList[2] =costumePowreLife;
		
		costumePowreShowNumList[0] =costumePowreSpeedNum[speedLevel];
		costumePowreShowNumList[1] =costumePowreJumpNum[jumpLevel];
		costumePowreShowNumList[2] =costumePowreLifeNum[life];
	}
	public void TouchCostume05(){
		touchCostumeNum =5;
		isPush = true;
		
		speedLevel = 1;
		jumpLevel = 3;
		life = 2;
		time = 0;
		costumePowreShowNum =3;
		costumePowreShowNameList[0] =costumePowreSpeed;
		costumePowreShowNameList[1] =costumePowreJump;
		costumePowreShowNameList[2] =costumePowreLife;
		
		costumePowreShowNumList[0] =costumePowreSpeedNum[speedLevel];
		costumePowreShowNumList[1] =costumePowreJumpNum[jumpLevel];
		costumePowreShowNumList[2] =costumePowreLifeNum[life];
	}
	public void TouchCostume06(){
		touchCostumeNum =6;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 0;
		life = 0;
		time = 0;
		costumePowreShowNum =0;
		costumePowreShowNameList[0] =costumePowreNon;
	}
	public void TouchCostume07(){
		touchCostumeNum =7;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 0;
		life = 0;
		time = 0;
		costumePowreShowNum =0;
		costumePowreShowNameList[0] =costumePowreNon;
	}
	/// <summary>
	/// A time of 5 is shown with costumePowreTimeNum[3]; time sprites are picked by a fixed index,
	/// not by the time value.
	/// </summary>
	public void TouchCostume08(){
		touchCostumeNum =8;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 0;
		life = 0;
		time = 5;
		costumePowreShowNum =1;
		costumePowreShowNameList[0] =costumePowreTime;
		costumePowreShowNumList[0] =costumePowreTimeNum[3];
	}
	public void TouchCostume09(){
		touchCostumeNum =9;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 0;
		life = 0;
		time = 0;
		costumePowreShowNum =0;
		costumePowreShowNameList[0] =costumePowreNon;
	}
	public void TouchCostume10(){
		touchCostumeNum =10;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 2;
		life = 0;
		time = 0;
		costumePowreShowNum =1;
		costumePowreShowNameList[0] =costumePowreJump;
		
		costumePowreShowNumList[0] =costumePowreJumpNum[jumpLevel];
	}
	public void TouchCostume11(){
		touchCostumeNum =11;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 2;
		life = 0;
		time = 0;
		costumePowreShowNum =1;
		costumePowreShowNameList[0] =costumePowreJump;
		
		costumePowreShowNumList[0] =costumePowreJumpNum[jumpLevel];
	}
	public void TouchCostume12(){
		touchCostumeNum =12;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 2;
		life = 0;
		time = 0;
		costumePowreShowNum =1;
		costumePowreShowNameList[0] =costumePowreJump;

		costumePowreShowNumList[0] =costumePowreJumpNum[jumpLevel];
	}
	public void TouchCostume13(){
		touchCostumeNum =13;
		isPush = true;
		
		speedLevel = 1;
		jumpLevel = 0;
		life = 0;
		time = 0;
		costumePowreShowNum =1;
		costumePowreShowNameList[0] =costumePowreSpeed;

		costumePowreShowNumList[0] =costumePowreSpeedNum[speedLevel];
	}
	public void TouchCostume14(){
		touchCostumeNum =14;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 1;
		life = 0;
		time = 0;
		costumePowreShowNum =1;
		costumePowreShowNameList[0] =costumePowreJump;

		costumePowreShowNumList[0] =costumePowreJumpNum[jumpLevel];
	}
	public void TouchCostume15(){
		touchCostumeNum =15;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 2;
		life = 0;
		time = 0;
		costumePowreShowNum =1;
		costumePowreShowNameList[0] =costumePowreJump;

		costumePowreShowNumList[0] =costumePowreJumpNum[jumpLevel];
	}
	public void TouchCostume16(){
		touchCostumeNum =16;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 0;
		life = 0;
		time = 0;
		costumePowreShowNum =0;
		costumePowreShowNameList[0] =costumePowreNon;
	}
	public void TouchCostume17(){
		touchCostumeNum =17;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 0;
		life = 2;
		time = 0;
		costumePowreShowNum =1;
		costumePowreShowNameList[0] =costumePowreLife;

		costumePowreShowNumList[0] =costumePowreLifeNum[life];
	}
	public void TouchCostume18(){
		touchCostumeNum =18;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 1;
		life = 0;
		time = 0;
		costumePowreShowNum =1;
		costumePowreShowNameList[0] =costumePowreJump;

		costumePowreShowNumList[0] =costumePowreJumpNum[jumpLevel];
	}
	public void TouchCostume19(){
		touchCostumeNum =19;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 1;
		life = 0;
		time = 0;
		costumePowreShowNum =1;
		costumePowreShowNameList[0] =costumePowreJump;

		costumePowreShowNumList[0] =costumePowreJumpNum[jumpLevel];
	}
	public void TouchCostume20(){
		touchCostumeNum =20;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 0;
		life = 0;
		// A time of 10 turns on the second digit in CostumePowreShow.
		time = 10;
		costumePowreShowNum =1;
		costumePowreShowNameList[0] =costumePowreTime;
		
		costumePowreShowNumList[0] =costumePowreTimeNum[1];
	}
	public void TouchCostume21(){
		touchCostumeNum =21;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 0;
		life = 0;
		time = 5;
		costumePowreShowNum =1;
		costumePowreShowNameList[0] =costumePowreTime;
		
		costumePowreShowNumList[0] =costumePowreTimeNum[3];
	}
	public void TouchCostume22(){
		touchCostumeNum =22;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 0;
		life = 0;
		// A time of 30 uses costumePowreTimeNum[2] and also shows the second digit.
		time = 30;
		costumePowreShowNum =1;
		costumePowreShowNameList[0] =costumePowreTime;
		
		costumePowreShowNumList[0] =costumePowreTimeNum[2];
	}
	public void TouchCostume23(){
		touchCostumeNum =23;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 0;
		life = 2;
		time = 0;
		costumePowreShowNum =1;
		costumePowreShowNameList[0] =costumePowreLife;

		costumePowreShowNumList[0] =costumePowreLifeNum[life];
	}
	public void TouchCostume24(){
		touchCostumeNum =24;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 0;
		life = 2;
		time = 0;
		costumePowreShowNum =1;
		costumePowreShowNameList[0] =costumePowreLife;

		costumePowreShowNumList[0] =costumePowreLifeNum[life];
	}
	/// <summary>
	/// Index 25 is the highest that ScrollPosTable and the marker loop cover.
	/// </summary>
	public void TouchCostume25(){
		touchCostumeNum =25;
		isPush = true;
		
		speedLevel = 0;
		jumpLevel = 0;
		life = 1;
		time = 0;
		costumePowreShowNum =1;
		costumePowreShowNameList[0] =costumePowreLife;

		costumePowreShowNumList[0] =costumePowreLifeNum[life];
	}
}
