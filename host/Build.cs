using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The compact prefab builder: blank objects with the components, buttons and widgets that the
/// scripts' fields and FindChild calls need. Art is blank.
/// </summary>
public static class Build
{
	static GameObject holder;

	/// <summary>Prefabs sit under an inactive holder kept across loads, so only their copies run.</summary>
	public static GameObject Prefab(string name)
	{
		if (holder == null)
		{
			holder = new GameObject("Prefabs");
			holder.SetActive(false);
			Object.DontDestroyOnLoad(holder);
		}
		return Go(name, holder);
	}

	/// <summary>Whether a prefab of this name was made; its copies carry the same name.</summary>
	public static bool IsPrefab(string name) { return holder != null && holder.transform.Find(name) != null; }

	public static GameObject Go(string name, GameObject parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	public static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Go(name, parent).AddComponent<T>();
	}

	public static T[] Many<T>(GameObject parent, string name, int count) where T : Component
	{
		return Enumerable.Range(1, count).Select(i => Add<T>(parent, name + i)).ToArray();
	}

	/// <summary>A button whose click sends ButtonMessage with itself to screen, as NGUI's button message does.</summary>
	public static GameObject Button(GameObject screen, string name, GameObject parent = null)
	{
		GameObject b = Go(name, parent ?? screen);
		b.AddComponent<UIButton>();
		UIButtonMessage message = b.AddComponent<UIButtonMessage>();
		message.target = screen;
		message.functionName = "ButtonMessage";
		return b;
	}

	/// <summary>A screen prefab with its component and buttons; myButton gets the buttons, in order.</summary>
	public static T Screen<T>(string name, params string[] buttons) where T : Component
	{
		GameObject root = Prefab(name);
		T screen = root.AddComponent<T>();
		GameObject[] made = buttons.Select(b => Button(root, b)).ToArray();
		FieldInfo field = typeof(T).GetField("myButton");
		if (field != null)
			field.SetValue(screen, field.FieldType == typeof(GameObject) ? (object)made[0] : made);
		return screen;
	}

	/// <summary>A tween that reports to the screen when it ends; it plays at once if enabled.</summary>
	public static TweenScale Tween(GameObject screen, string callWhenFinished, bool enabled)
	{
		TweenScale tween = Add<TweenScale>(screen, "Tween");
		tween.duration = 0.3f;
		tween.eventReceiver = screen;
		tween.callWhenFinished = callWhenFinished;
		tween.enabled = enabled;
		return tween;
	}

	public static UISlider[] Sliders(GameObject screen)
	{
		UISlider sound = Add<UISlider>(screen, "Sound"), music = Add<UISlider>(screen, "Music");
		sound.eventReceiver = music.eventReceiver = screen;
		sound.functionName = "SoundChange";
		music.functionName = "MusicChange";
		return new[] { sound, music };
	}
}
