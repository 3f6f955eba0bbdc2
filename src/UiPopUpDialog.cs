/*
 * Pops a UI dialog in and out. Start stores the panel's anchored position and parks it far
 * off-screen at 10000, 10000. Show moves it back and tweens the inner window's scale from zero to
 * one with an overshoot ease. Hide tweens the scale back to zero and, once that finishes, parks
 * the panel off-screen again. Show and Hide need Start to have run first.
 */
using UnityEngine;

public class UiPopUpDialog : MonoBehaviour {
    RectTransform self;
    [SerializeField]
    RectTransform window;

	// Use this for initialization
	void Start () {
        this.self = this.GetComponent<RectTransform>();
        selfOriginAnchorPosition = this.self.anchoredPosition;
        // Parking off-screen keeps the dialog hidden without deactivating the object.
        this.self.anchoredPosition = new Vector2(10000, 10000);
	}

    Vector2 selfOriginAnchorPosition;


    public void Show() {
        this.self.anchoredPosition = selfOriginAnchorPosition;
        window.localScale = Vector3.zero;
        // The tween runs on the window but sends its updates to this object, where Popping applies
        // the scale.
        iTween.ValueTo (window.gameObject, iTween.Hash (
            "from", Vector3.zero,
            "to", Vector3.one,
            "time", 0.3f,
            "easetype", iTween.EaseType.easeOutBack,
            "onupdatetarget", base.gameObject,
            "onupdate", "Popping"
        ));

    }

    public void Hide() {
        // The scale is forced to one first, so Hide always shrinks from full size even if a Show
        // tween was still running.
        window.localScale = Vector3.one;
        iTween.ValueTo (window.gameObject, iTween.Hash (
            "from", Vector3.one,
            "to", Vector3.zero,
            "time", 0.3f,
            "easetype", iTween.EaseType.easeInBack,
            "onupdatetarget", base.gameObject,
            "onupdate", "Popping",
            "oncompletetarget", base.gameObject,
            "oncomplete", "OnHideComplete"
        ));
    }

    void Popping(Vector3 v) {
        window.localScale = v;
    }

    void OnHideComplete() {
        this.self.anchoredPosition = new Vector2(10000, 10000);
    }
}
