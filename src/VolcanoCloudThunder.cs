/*
 * Sets the thunder cloud's rotation to a fixed orientation: identity for 1 and 4, 180° about Z for
 * 2, and 180° about Y for 3.
 */
using UnityEngine;

public class VolcanoCloudThunder : MonoBehaviour {

	public GameObject volcanoCloudThunder;

	public void VolcanoCloudThunderRote1(){
		volcanoCloudThunder.transform.rotation = Quaternion.Euler(0,0,0);
	}
	public void VolcanoCloudThunderRote2(){
		volcanoCloudThunder.transform.rotation = Quaternion.Euler(0,0,180);
	}
	public void VolcanoCloudThunderRote3(){
		volcanoCloudThunder.transform.rotation = Quaternion.Euler(0,180,0);
	}
	public void VolcanoCloudThunderRote4(){
		volcanoCloudThunder.transform.rotation = Quaternion.Euler(0,0,0);
	}
}
