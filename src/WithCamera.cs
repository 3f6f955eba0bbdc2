/*
 * Positions mainCamera from a player transform each time Stalk is called. In NORMAL it sits
 * camera_pos_Y above the ground point and camera_pos_Z behind it, pitched to defaultCameraAngle.
 * In ROTATE it orbits the player's ground point by 0.1 degree per call around this object's up
 * axis, so the orbit speed follows how often Stalk runs.
 */
using UnityEngine;

public class WithCamera : MonoBehaviour {
	
	/*------------------------------*/
	/* config                       */
	/*------------------------------*/
	public GameObject mainCamera;
	[SerializeField] float camera_pos_Y = 5.0f;
	[SerializeField] float camera_pos_Z = 2.0f;
	[SerializeField] float defaultCameraAngle = 35.0f;
	
	public CAMERASTATE cameraState {get; set;}
	Vector3 normal_camera_pos = new Vector3 ( 0.0f, 0.0f, 0.0f );
	/*------------------------------*/
	/* method							*/
	/*------------------------------*/
	void Start () {
		cameraState = CAMERASTATE.NORMAL;
	}
	
	/*------------------------*/
	/* 通常の描画             */
	/*------------------------*/
	public void Stalk ( Transform player ) {			
		var playerPosition = player.position;
		// Zeroing y keeps the camera height fixed at camera_pos_Y whatever the player's height.
		playerPosition.y = 0;
		// posision
		var currentAngles = mainCamera.transform.localRotation.eulerAngles;
		currentAngles.x = defaultCameraAngle;
		
		switch( cameraState ) {
		case CAMERASTATE.NORMAL:		
			// Player at (3, 2, 10) puts the camera at (3, 5, 8).
			normal_camera_pos.y = playerPosition.y + camera_pos_Y;
			normal_camera_pos.z = playerPosition.z - camera_pos_Z;
            normal_camera_pos.x = playerPosition.x;
			mainCamera.transform.position = normal_camera_pos;
			mainCamera.transform.localRotation = Quaternion.Euler( currentAngles );			
			break;
		case CAMERASTATE.ROTATE:
			mainCamera.transform.RotateAround(playerPosition, transform.up, 0.1f);
			break;
		}
	}
}
