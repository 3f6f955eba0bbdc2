/*
 * When a collider tagged "Panel" enters this beam's trigger, clears the stored recovery position
 * and passes this beam object to that panel's OnRidden.
 */
using UnityEngine;

public class PanelBeamMove : MonoBehaviour {
	
	private bool setActiv;
	public Vector3 recoveryPanelPosition = new Vector3(0,0,0);
	
	private void Start () {
		recoveryPanelPosition = Vector3.zero;
	}

	private void FixedUpdate () {}
	
	//床ビームの当たり判定
	private void OnTriggerEnterPanel ( Collider floor ) {
		recoveryPanelPosition = Vector3.zero;
		// Assumes every object tagged "Panel" carries a Panel component.
		Panel panel = floor.gameObject.GetComponent<Panel>();
		panel.OnRidden ( gameObject );
	}
	
	private void OnTriggerEnter (Collider c) {
		if( c.gameObject.CompareTag ( "Panel" ) ) {
			OnTriggerEnterPanel( c );
		}
	}
}
