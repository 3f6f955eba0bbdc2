/*
 * Opens on any trigger entry. Open removes the box collider and the closed model, spawns the open
 * model, fires its "Open" animation trigger and a sound, and after 0.14 s puts a blank panel under
 * the same parent and destroys this panel. OnRidden is empty, so riding has no effect here.
 */
using UnityEngine;
using System.Collections;

public class PanelPitfall : Panel {
	
  	public GameObject modelPitfallOpen;
  	public GameObject prefabPanelBlank;
    public GameObject closedPitfall;
    [SerializeField] private GameObject sePlayer;
  	
	private void Start () {
		kind = KIND.PITFALL;
	}
	
  	private void OnTriggerEnter( Collider player ) {
      StartCoroutine ( "Open" );
  	}
  
  	private IEnumerator Open () {
      	// Removing the box collider first stops later trigger entries from starting Open again
      	// during the wait.
      	Destroy(GetComponent<BoxCollider>());
        Destroy(closedPitfall.gameObject);
		GameObject panel = Instantiate ( modelPitfallOpen, gameObject.transform.position, Quaternion.identity ) as GameObject;
		panel.transform.parent = transform.parent;
		Animator panel_animator = panel.GetComponentInChildren<Animator>();
        panel_animator.SetTrigger("Open");
        sePlayer.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds ( 0.14f );
        Destroy(panel.gameObject);
		GameObject blank = Instantiate ( prefabPanelBlank, gameObject.transform.position, Quaternion.identity ) as GameObject;
		blank.transform.parent = transform.parent;
        Destroy(gameObject);
  	}

  	public override void OnRidden ( GameObject player ) {}

}
