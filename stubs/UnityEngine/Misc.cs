// Stand-in for the rest of the Unity engine that the game touches: Debug, Screen, Camera with a
// plain orthographic mapping, GUI buttons clicked by the host, keys, and audio, animation and
// renderer components that keep their state only (there is no sound or graphics device).
using System;

namespace UnityEngine
{
	public class UnityException : Exception { public UnityException(string message = null) : base(message) { } }

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 100f;
		/// <summary>The first live camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.Objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() != null) return g.GetComponent<Camera>();
				return null;
			}
		}
		float PixelsPerUnit { get { return Screen.height / 2f / orthographicSize; } }
		/// <summary>Orthographic: the camera's right and up axes give x and y, its forward gives z.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(Screen.width / 2f + l.x * PixelsPerUnit, Screen.height / 2f + l.y * PixelsPerUnit, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			var l = new Vector3((s.x - Screen.width / 2f) / PixelsPerUnit, (s.y - Screen.height / 2f) / PixelsPerUnit, s.z);
			return transform.position + transform.rotation * l;
		}
	}

	public static class GUI
	{
		/// <summary>The label that the host clicks in this frame.</summary>
		public static string clicked;
		public static bool Button(Rect position, string text) { return text == clicked; }
	}

	public class AudioClip : Object { public float length; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public static int clipsPlayed;
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { clipsPlayed++; }
	}

	public class AnimationClip : Object { public float length; }

	public class Animation : Behaviour
	{
		public string playing;
		public bool Play(string animation) { playing = animation; return true; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class Animator : Behaviour
	{
		public string playing;
		public void Play(string stateName) { playing = stateName; }
	}

	public class Material : Object { public Color color = Color.white; }

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>Shared by the copies of a prefab; material is this renderer's own copy of it, made on first use, as in Unity.</summary>
		public Material sharedMaterial = new Material();
		Material own;
		public Material material { get { return own ?? (own = new Material { color = sharedMaterial.color }); } set { own = value; } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
	}
}
