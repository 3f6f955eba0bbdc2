// Stand-in for the Unity engine: animator, audio, renderers, particles, cameras, sprites and UI widgets.
// Plain objects that keep the values set on them; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	/// <summary>
	/// Every clip reports a length of one second in this stub, unlike Unity, where length is the
	/// clip's real duration.
	/// </summary>
	public class AudioClip : Object { public float length = 1f; }
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader in this stub, unlike Unity, which returns null for a shader
		/// it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class Material : Object
	{
		public Shader shader = new Shader();
		public Color color = Color.white;
		public Texture mainTexture;
		public readonly Dictionary<string, float> Floats = new Dictionary<string, float>();
		public void SetFloat(string name, float v) { Floats[name] = v; }
	}
	public class RuntimeAnimatorController : Object { }
	public class StateMachineBehaviour : ScriptableObject { }

	public struct AnimatorStateInfo
	{
		public int tagHash, shortNameHash, fullPathHash;
		public float normalizedTime;
		public bool IsTag(string tag) { return tagHash == Animator.StringToHash(tag); }
		public bool IsName(string name) { return shortNameHash == Animator.StringToHash(name) || fullPathHash == Animator.StringToHash(name); }
	}

	/// <summary>Records what the code sets; the current state (name and tag) is set by the host, as the clips would.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;
		public readonly List<string> Triggers = new List<string>();
		public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();
		public string PlayedState;
		[NonSerialized] public AnimatorStateInfo State;

		public void SetTrigger(string name) { Triggers.Add(name); }
		public void ResetTrigger(string name) { Triggers.Remove(name); }
		public void SetBool(string name, bool v) { Parameters[name] = v; }
		public void SetInteger(string name, int v) { Parameters[name] = v; }
		public void SetFloat(string name, float v) { Parameters[name] = v; }
		public bool GetBool(string name) { object v; return Parameters.TryGetValue(name, out v) && (bool)v; }
		public void Play(string state) { Play(state, 0); }
		public void Play(string state, int layer) { PlayedState = state; SetState(state, null); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return State; }
		/// <summary>Host side: the state the clip is in now.</summary>
		public void SetState(string name, string tag)
		{
			State = new AnimatorStateInfo { shortNameHash = StringToHash(name), fullPathHash = StringToHash("Base Layer." + name), tagHash = tag == null ? 0 : StringToHash(tag) };
		}
		// deterministic (FNV-1a)
		public static int StringToHash(string s)
		{
			uint h = 2166136261;
			foreach (char c in s) { h ^= c; h *= 16777619; }
			return (int)h;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute, playOnAwake = true;
		public bool isPlaying { get; private set; }
		public int PlayCount;
		public void Play() { isPlaying = true; PlayCount++; }
		/// <summary>
		/// The delay is ignored and the source counts as playing at once, unlike Unity, which
		/// starts after the given seconds.
		/// </summary>
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip c) { PlayCount++; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		/// <summary>
		/// Both properties give the same object here, unlike Unity, where reading material makes a
		/// per-renderer copy of the shared one.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); } }
	}
	public class Light : Behaviour { }
	public class CanvasGroup : Component { public float alpha = 1f; }

	namespace Audio
	{
		public class AudioMixer : Object
		{
			public readonly Dictionary<string, float> Values = new Dictionary<string, float>();
			public bool SetFloat(string name, float v) { Values[name] = v; return true; }
			public bool GetFloat(string name, out float v) { return Values.TryGetValue(name, out v); }
		}
	}

	namespace Analytics
	{
		public enum AnalyticsResult { Ok }
		public static class Analytics
		{
			public static AnalyticsResult CustomEvent(string name, IDictionary<string, object> data)
			{
				// The event is only logged and Ok is returned, unlike Unity, which sends it to its
				// analytics service.
				Debug.Log("Analytics " + name + " " + string.Join(",", data.Select(p => p.Key + "=" + p.Value)));
				return AnalyticsResult.Ok;
			}
		}
	}

	namespace Events
	{
		public class UnityEvent
		{
			readonly List<Action> calls = new List<Action>();
			public void AddListener(Action a) { calls.Add(a); }
			public void RemoveAllListeners() { calls.Clear(); }
			public void Invoke() { foreach (var a in calls.ToList()) a(); }
		}
		public class UnityEvent<T>
		{
			readonly List<Action<T>> calls = new List<Action<T>>();
			public void AddListener(Action<T> a) { calls.Add(a); }
			public void Invoke(T v) { foreach (var a in calls.ToList()) a(v); }
		}
	}

	namespace UI
	{
		public class Graphic : Behaviour
		{
			public Color color = Color.white;
			public RectTransform rectTransform { get { return transform as RectTransform; } }
		}
		public class Image : Graphic
		{
			public Sprite sprite;
			public float fillAmount = 1f;
		}
		public class RawImage : Graphic { public Texture texture; }
		public class Text : Graphic { public string text = ""; }
		public class Selectable : Behaviour { public bool interactable = true; }
		public class Button : Selectable
		{
			public class ButtonClickedEvent : Events.UnityEvent { }
			public ButtonClickedEvent onClick = new ButtonClickedEvent();
		}
		public class Toggle : Selectable { public bool isOn; }
		public class Slider : Selectable
		{
			public class SliderEvent : Events.UnityEvent<float> { }
			public float minValue, maxValue = 1f;
			float v;
			public SliderEvent onValueChanged = new SliderEvent();
			public float value
			{
				get { return v; }
				set { float c = Mathf.Clamp(value, minValue, maxValue); if (c == v) return; v = c; onValueChanged.Invoke(v); }
			}
		}
		public class InputField : Selectable { public string text = ""; }
		public class ScrollRect : Behaviour
		{
			public class ScrollRectEvent : Events.UnityEvent<Vector2> { }
			public RectTransform content;
			Vector2 position = new Vector2(0f, 1f);
			public ScrollRectEvent onValueChanged = new ScrollRectEvent();
			public float verticalNormalizedPosition { get { return position.y; } set { normalizedPosition = new Vector2(position.x, value); } }
			public float horizontalNormalizedPosition { get { return position.x; } set { normalizedPosition = new Vector2(value, position.y); } }
			public Vector2 normalizedPosition
			{
				get { return position; }
				set { if (value == position) return; position = value; onValueChanged.Invoke(position); }
			}
		}
		public class Canvas : Behaviour { }
	}
}
