using UnityEngine;


public class PanelBlank : Panel {
	//アウトする床
	// Use this for initialization
	void Start () {
		kind = KIND.BLANK;
	}

	/// <summary>
	/// Does nothing when ridden; the falling is handled elsewhere.
	/// </summary>
	override public void OnRidden(GameObject player){
	}
}
