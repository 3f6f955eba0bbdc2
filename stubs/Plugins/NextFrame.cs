// Part of the plug-in stand-ins: calls an action on the next frame, as an SDK's answer from the network or an ad's end arrives later.
using System;
using UnityEngine;

class NextFrame : MonoBehaviour
{
	Action call;

	// The object outlives a scene load, calls the action in its first Update and goes away.
	public static void Call(string name, Action call)
	{
		GameObject go = new GameObject(name);
		UnityEngine.Object.DontDestroyOnLoad(go);
		go.AddComponent<NextFrame>().call = call;
	}

	void Update()
	{
		UnityEngine.Object.Destroy(gameObject);
		call();
	}
}
