// Stand-in for the iTween tweening library: ValueTo eases a float or Vector3 over time in the player loop and reports by method name.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInOutQuad,
		easeOutBack,
		easeInBack
	}

	Hashtable args;
	float elapsed;

	// Keys are kept in lower case, so "easeType" and "easetype" are the same key.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		}
		return hash;
	}

	// Tweens from "from" to "to" over "time" seconds, sending each value to "onupdate" and then "oncomplete";
	// the targets default to the tweened object.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().args = args;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = System.Math.Min(elapsed / (float)args["time"], 1f);
		float e = args.ContainsKey("easetype") ? Ease((EaseType)args["easetype"], t) : t;
		object value;
		if (args["from"] is Vector3)
		{
			Vector3 from = (Vector3)args["from"];
			value = from + ((Vector3)args["to"] - from) * e;
		}
		else
		{
			float from = (float)args["from"];
			value = from + ((float)args["to"] - from) * e;
		}
		if (args.ContainsKey("onupdate"))
		{
			Target("onupdatetarget").SendMessage((string)args["onupdate"], value);
		}
		if (t >= 1f)
		{
			Destroy(this);
			if (args.ContainsKey("oncomplete"))
			{
				Target("oncompletetarget").SendMessage((string)args["oncomplete"]);
			}
		}
	}

	GameObject Target(string key)
	{
		return args.ContainsKey(key) ? (GameObject)args[key] : gameObject;
	}

	static float Ease(EaseType type, float t)
	{
		const float s = 1.70158f;
		switch (type)
		{
		case EaseType.easeInOutQuad:
			return t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
		case EaseType.easeOutBack:
			return 1f + (s + 1f) * (t - 1f) * (t - 1f) * (t - 1f) + s * (t - 1f) * (t - 1f);
		default:
			return (s + 1f) * t * t * t - s * t * t;
		}
	}
}
