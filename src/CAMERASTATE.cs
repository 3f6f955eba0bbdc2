/// <summary>
/// Camera modes of WithCamera.
/// </summary>
public enum CAMERASTATE {
	NORMAL,
	ROTATE,
}
