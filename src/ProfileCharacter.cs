/*
 * Gives a profile character its outline width and switches the profile view on and off. Start
 * caches the animator, audio source, the darkening overlay, the boards and the exit button, so Up
 * and Back only work after it has run. Up plays the "Up" trigger, darkens the rest, shows this
 * character's boards, locks the exit button and plays the sound. Back undoes each of these except
 * the sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileCharacter : MonoBehaviour {

    private Animator animator;               // 背景のキャンバスのアニメーター
    private ProfileBlack profileBlack;       // モデル以外の部分を暗くするスクリプト
    private ProfileBoardManager profileBoardManager;  // ユーザー行動記録や満足度を表示させるスクリプト
    private Button exitButton;               // 画面下の「戻る」のボタン。プロフ画面表示の間は操作禁止

    private AudioSource audioSource; // ロゴの音声をつなげておく

    // inspector 上で shader の outline width を調整
    // 各キャラ毎のアウトラインのズレが気になったのではみだしの無いパラメータに任意設定できるようにした
    [SerializeField]
    private float outlineWidth = 0.001f;


    // Use this for initialization
    void Start() {

        animator = GetComponent<Animator>();
        // GameObject.Find matches the exact scene object name, and a missing object leaves null,
        // so the GetComponent call throws.
        profileBlack = GameObject.Find("profile_black").GetComponent<ProfileBlack>();
        profileBoardManager = GameObject.Find("Boards").GetComponent<ProfileBoardManager>();
        exitButton = GameObject.Find("ExitButton").GetComponent<Button>();
        audioSource = GetComponent<AudioSource>();

        MeshRenderer[] renderers = transform.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer renderer in renderers){
            // Reading renderer.material makes a per-renderer copy, so the width change leaves the
            // shared material asset untouched.
            Material m = renderer.material;
            Shader s = m.shader;
            if (s.name == "Toon/Lit Outline"){
                m.SetFloat("_Outline", outlineWidth);
            }
        }


        // SkinnedMeshRenderer does not derive from MeshRenderer, so the skinned parts need their
        // own pass.
        SkinnedMeshRenderer[] sMeshRenderers = transform.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer renderer in sMeshRenderers){
            Material m = renderer.material;
            Shader s = m.shader;
            if (s.name == "Toon/Lit Outline"){
                m.SetFloat("_Outline", outlineWidth);
            }
        }


    }

    public void Up() {
        animator.SetTrigger("Up");
        profileBlack.Show();
        // The boards are chosen by this GameObject's name, and Back passes the same name to hide
        // them.
        profileBoardManager.Show(name);
        exitButton.interactable = false;
        audioSource.Play();

    }

    public void Back() {
        animator.SetTrigger("Back");
        profileBlack.Hide();
        profileBoardManager.Hide(name);
        exitButton.interactable = true;
    }
}
