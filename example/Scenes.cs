// Host part: builds each scene that the game's scripts run in, with the objects, components and
// inspector values that the scripts read (Unity would load these from its scene files).
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Registers every scene's builder with the stand-in engine.</summary>
	public static void RegisterAll()
	{
		Register("ScenePlayingGame", PlayingGame);
		Register("SceneWorld", World);
		Register("SceneKohaneRoom", Room);
		Register("SceneTitle", SceneTitle);
		Register("SceneOption", SceneOption); Register("SceneProfile", SceneProfile); Register("SceneCredit", SceneCredit); Register("SceneDebugRoomGroomParameter", SceneDebugRoomGroomParameter);
	}

	static void Register(string name, Action builder)
	{
		if (!Application.Scenes.Contains(name)) Application.Scenes.Add(name);
		Engine.RegisterScene(name, builder);
	}

	// helpers shared by the builders
	public static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		var go = new GameObject(name, components);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}
	public static GameObject Ui(string name, Transform parent, params Type[] components)
	{
		var types = new Type[components.Length + 1];
		types[0] = typeof(RectTransform);
		components.CopyTo(types, 1);
		return Obj(name, parent, types);
	}
	public static T Add<T>(string name, Transform parent) where T : Component
	{
		return Obj(name, parent, typeof(T)).GetComponent<T>();
	}
	public static T[] Many<T>(int n, Func<int, T> make)
	{
		var a = new T[n];
		for (int i = 0; i < n; i++) a[i] = make(i);
		return a;
	}
	static readonly Sprite[] digitArt = Many(10, i => Art("number_" + i));
	/// <summary>A number shown as digit images: one Image per place, ones first, and the ten digit sprites.</summary>
	public static PictureNumber Number(string name, Transform parent) { return Digits<PictureNumber>(Ui(name, parent), 9); }
	public static T Digits<T>(GameObject go, int places) where T : PictureNumber
	{
		var number = go.AddComponent<T>();
		Set(number, "numberSprites", digitArt);
		Set(number, "digits", Many(places, i => Ui("Digit" + i, go.transform, typeof(Image)).GetComponent<Image>()));
		return number;
	}
	public static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	public static Sprite Art(string name) { return new Sprite { name = name }; }
	/// <summary>Sets a field the inspector would set, public or [SerializeField] private.</summary>
	public static void Set(object target, string field, object value)
	{
		for (var t = target.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(target, value); return; }
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}
}
