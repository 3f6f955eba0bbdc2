/*
 * Start must run first, since it fetches the Image on this object that Show and Hide switch.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileBlack : MonoBehaviour {

    private Image image;    // モデル以外を覆う黒い画像

    // Use this for initialization
    void Start() {
        image = GetComponent<Image>();
    }

    public void Show() {
        image.enabled = true;
    }

    public void Hide() {
        image.enabled = false;
    }
}
