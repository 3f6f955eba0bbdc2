/*
 * While mouse button 0 is held, each physics step averages the pointer with a fixed screen point,
 * puts this camera at a scaled copy and obj at the raw point offset by center.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

	private float touchLength;

	private float touchCenterX;
	private float touchCenterY;

	Vector3 center;

	public GameObject obj;
	// Use this for initialization
	void Start () {
		center = transform.localPosition;
	}
	
	// Called every fixed framerate frame
	void FixedUpdate () {	
		if (Input.GetMouseButton (0)) {
			touchCenterX = (365.5f + Input.mousePosition.x)/ 2;
			touchCenterY = (228.5f + Input.mousePosition.y)/ 2;

			Vector3 objPosi = new Vector3 (touchCenterX, touchCenterY, 1.5f);

			// Pointer x 100 gives 232.75, so camera x is 0.23275 - 0.3 = -0.06725.
			Vector3 pos = new Vector3 (touchCenterX * 0.001f - 0.3f, touchCenterY * 0.001f + 1.0f, 1.5f);

			transform.localPosition = pos;
			obj.transform.position = objPosi + center;
		}
	}
}
