/*
 * At start, picks this mesh's shader from the device model: if SystemInfo.deviceModel contains any
 * listed name, the unlit lightmap mobile shader is used, otherwise the toon outline shader. Update
 * is empty.
 */
using UnityEngine;

public class ShaderSwitchMeshRenderer : MonoBehaviour {

	private MeshRenderer meshRenderer;

	/// <summary>
	/// Matched with Contains, so an entry also matches longer model strings containing it; "N-02E"
	/// already matches "N-02E ONE PIECE".
	/// </summary>
	private string[] DEVICE_MODEL = {"L-05D", "L-02E", "N-07D", "N-08D", "N-02E", "N-02E ONE PIECE", "N-05E","CAL21", "201K", "202K", "DM015K", "KYL21", "L01", "L02", "SKT01", "SC-06D", "SCL21", "ASH-09D", "SH-10D", "SH-01E", "SH-01E Vivienne Westwood", "SH-05E", "200SH", "205SH", "DM014SH", "SHL21", "SHT21", "SH-03F", "SO-04D", "SO-05D", "SO-01E", "SOL21", "T-02D", "F-03E", "101F", "FJL21", "P-07D", "PTL21", "HW-01E", "201HW", "201M", "ISW13F"};

	// Use this for initialization
	void Start () {

		var modelName = SystemInfo.deviceModel;
		var flag = false;
		for (int i = 0; i < DEVICE_MODEL.Length; i++) {
			if(modelName.Contains(DEVICE_MODEL[i])){
				flag = true;
			}
		}
		if(flag){
			meshRenderer = GetComponent<MeshRenderer>();
			// Shader.Find only locates shaders included in the build; reading .material gives this
			// renderer its own material instance.
			meshRenderer.material.shader = Shader.Find("Mobile/Unlit (Supports Lightmap)");
		}else{
			meshRenderer = GetComponent<MeshRenderer>();
			meshRenderer.material.shader = Shader.Find("Toon/Lit Outline");
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
