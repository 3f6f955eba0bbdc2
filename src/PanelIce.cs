/*
 * On any rider, beams included, plays the effect and runs Break. Break strips the child objects,
 * plays a break animation for 0.17 s, then puts a blank panel under the same parent and destroys
 * this panel.
 */
using UnityEngine;
using System.Collections;

public class PanelIce : Panel {

	public GameObject modelIceBreak;
	public GameObject prefabPanelBlank;
	
	private void Start () {
		kind = KIND.Ice;
	}
	
	public override void OnRidden ( GameObject player ) {
		PlayEffect();
		StartCoroutine ( "Break" );
	}

	private IEnumerator Break () {
        // GetComponentsInChildren also returns this transform, so the check keeps the root alive
        // until the end.
        foreach(Transform child in transform.GetComponentsInChildren<Transform>()) {
            if(child != gameObject.transform) {
                Destroy(child.gameObject);
            }
        }

		GameObject panel = Instantiate ( modelIceBreak, gameObject.transform.position, Quaternion.identity ) as GameObject;
		panel.transform.parent = transform.parent;
		Animator panel_animator = panel.GetComponentInChildren<Animator>();
		panel_animator.SetBool("Break", true);
		yield return new WaitForSeconds ( 0.17f );
        Destroy(panel.gameObject);
		GameObject blank = Instantiate ( prefabPanelBlank, gameObject.transform.position, Quaternion.identity ) as GameObject;
		blank.transform.parent = transform.parent;
        Destroy(gameObject);
    }
}
