/*
 * Settings screen that edits music, effect and voice volume and moves to other scenes. Start loads
 * the saved volumes into three sliders and keeps a single music player alive across scene loads.
 * The slider handlers push each value into the audio mixer at once and remember it, and
 * SaveProperties stores those values before every scene change except Cancel. Each change goes
 * through LoadScene, which shows a loading indicator and holds activation until the new scene has
 * loaded.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Audio;

public class SceneOption : MonoBehaviour
{
	//
	// フィールド
	//
	[SerializeField] private AudioMixer mixer;
	
	private float volumeBgm;
	
	private float volumeSe;
	
	private float volumeVoice;

	private Slider sliderVolumeBgm;
	
	private Slider sliderVolumeSe;
	
	private Slider sliderVolumeVoice;
	
	/// <summary>
	/// Static, so it outlives this object and is reused when the screen opens again; EraseBgm
	/// resets it to null.
	/// </summary>
	private static AudioSource bgmPlayer;

	[SerializeField] private TutorialWindow tutorialWindow;

	//
	// Unityイベント
	//
	void Start()
	{
		volumeBgm = SaveManager.loadSoundVolumeBgm();
		volumeSe = SaveManager.loadSoundVolumeSe();
		volumeVoice = SaveManager.loadSoundVolumeVoice();

		sliderVolumeBgm = GameObject.Find("SliderVolumeBgm").GetComponent<Slider>();
		sliderVolumeSe = GameObject.Find("SliderVolumeSe").GetComponent<Slider>();
		sliderVolumeVoice = GameObject.Find("SliderVolumeVoice").GetComponent<Slider>();

		sliderVolumeBgm.value = volumeBgm;
		sliderVolumeSe.value = volumeSe;
		sliderVolumeVoice.value = volumeVoice;
		
		// 初回呼び出し時はbgmPlayerを取得してDontDestroyOnLoad()を呼ぶ
		if (bgmPlayer == null) {
			bgmPlayer = GameObject.Find("BgmPlayer").GetComponent<AudioSource>();
			DontDestroyOnLoad(bgmPlayer.gameObject);
		}
		
		// "BgmPlayer"が複数存在した場合、保持している1つ以外をDestroy()する
		AudioSource[] sources = FindObjectsOfType<AudioSource>();
		foreach (AudioSource source in sources) {
			if (source.gameObject.name == "BgmPlayer" && source.gameObject != bgmPlayer.gameObject) {
				Destroy(source.gameObject);
			}
		}
	}
	
	//
	// UIイベント
	//
	public void OnClickOk()
	{
		SaveProperties();
		
		StartCoroutine(LoadScene("SceneTitle", EraseBgm));
	}
	
	/// <summary>
	/// Leaves the saved volumes untouched; the mixer keeps whatever the sliders set during this
	/// visit.
	/// </summary>
	public void OnClickCancel()
	{
		StartCoroutine(LoadScene("SceneTitle", EraseBgm));
	}
	
	public void OnClickNews()
	{
		SaveProperties();

		StartCoroutine(LoadScene("SceneShop"));
	}
	
	public void OnClickProfile()
	{
		SaveProperties();

		StartCoroutine(LoadScene("SceneProfile"));
	}
	
	public void OnClickCredit()
	{
		SaveProperties();

		StartCoroutine(LoadScene("SceneCredit"));
	}

	public void OnClickTutorial()
	{
		tutorialWindow.Open(false);
	}
		
	public void OnVolumeChangeBgm(float v)
	{
		volumeBgm = v;
		// The mixer must expose a parameter named Bgm; the slider value passes through
		// Utility.ConvertDb first.
		mixer.SetFloat("Bgm", Utility.ConvertDb(v));
	}

	public void OnVolumeChangeSe(float v)
	{
		volumeSe = v;
		mixer.SetFloat("Se", Utility.ConvertDb(v));
	}

	public void OnVolumeChangeVoice(float v)
	{
		volumeVoice = v;
		mixer.SetFloat("Voice", Utility.ConvertDb(v));
	}

	//
	// 内部メソッド
	//
	///<summary>
	/// プロパティを保存する.
	///</summary>
	private void SaveProperties()
	{
		SaveManager.saveSoundVolumeBgm(volumeBgm);
		SaveManager.saveSoundVolumeSe(volumeSe);
		SaveManager.saveSoundVolumeVoice(volumeVoice);
	}
	
	private delegate void OnFinishLoadScene();

	private IEnumerator LoadScene(string scene, OnFinishLoadScene proc = null)
	{
		NowLoadingSimple.Show();
		
		// While activation is held back, progress stops at 0.9, so the loop exits once loading has
		// finished.
		AsyncOperation async = Application.LoadLevelAsync(scene);
		async.allowSceneActivation = false;
		while (async.progress < 0.9f)
		{
			yield return new WaitForSeconds(0.1f);
		}
		
		yield return new WaitForSeconds(0.5f);
		
		if (proc != null)
		{
			// proc runs before the switch, so the title-bound paths destroy the music player while
			// this scene is still showing.
			proc();
		}
		
		async.allowSceneActivation = true;
		yield return async;
	}

	/// <summary>
	/// Destroys the persistent player and clears the static reference, so the next Start fetches a
	/// fresh one.
	/// </summary>
	private void EraseBgm()
	{
		DestroyObject(bgmPlayer.gameObject);
		bgmPlayer = null;
	}
}
