/*
 * Drives the game from standard input. Main picks the save folder, builds the start scene through
 * Scenes.Start and lets a tenth of a second of frames run, then hands each non-blank line to Do
 * until input ends or the application quits. Do echoes the line, has Run carry it out, and prints
 * the game state, the front screen and its hovered button. Most commands run one or two frames
 * afterwards so their effects show in that printed state. Screens, Top and ScreenOf choose which
 * of several same-named objects a command reaches: the one on the frontmost open screen.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: builds the start scene, then runs frames, reading one command a line from standard
/// input (a key name, click, slide, call, wait, show, pause, resume, quit).
/// </summary>
public static class Host
{
	public static void Main(string[] args)
	{
		// The first argument, if given, is the save folder; otherwise it is "save" under the
		// working directory, created at once because GameData saves UserData.xml there.
		Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "save");
		Directory.CreateDirectory(Application.persistentDataPath);
		Scenes.Start();
		Do("wait 0.1");
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
			if (line.Trim().Length > 0) Do(line.Trim());
		// Reached when input runs out as well, so Application.Quit is called in every ending of
		// the loop.
		Do("quit");
	}

	static void Frames(int count)
	{
		// Stops early once quitting starts, so a long wait after a quit runs no further frames.
		for (int i = 0; i < count && !Application.isQuitting; i++) Engine.RunFrame();
	}

	/// <summary>Runs one command and prints the state, the top screen and the highlighted button.</summary>
	public static void Do(string line)
	{
		Console.WriteLine("> " + line);
		// At most three words, with empty entries dropped so extra spaces add no words: "slide
		// Sound 0.5" gives slide, Sound and 0.5, and anything past the second space stays in the
		// third word.
		string fault = Run(line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries));
		if (fault != null) Console.WriteLine("could not do it: " + fault);
		GameObject top = TopScreen();
		UIButton hover = top == null ? null : top.GetComponentsInChildren<UIButton>().FirstOrDefault(b => b.isHovered);
		Console.WriteLine("state=" + UIManager.gameState + " screen=" + (top == null ? "-" : top.name) + " hover=" + (hover == null ? "-" : hover.name));
	}

	/// <summary>Carries out one command; answers why it could not, or null.</summary>
	static string Run(string[] words)
	{
		string arg = words.Length > 1 ? words[1] : null;
		float number;
		switch (words[0])
		{
			case "click":
				// Among active objects of that name that carry a UIButtonMessage, the one on the
				// front screen gets OnClick; with none found, the name is put in GUI.clicked
				// instead.
				GameObject button = Top(Engine.Objects.Where(g => g.name == arg && g.activeInHierarchy && g.GetComponent<UIButtonMessage>() != null));
				if (button != null) button.SendMessage("OnClick");
				else GUI.clicked = arg;
				Frames(2);
				break;
			case "slide":
				GameObject slider = Top(Engine.Objects.Where(g => g.name == arg && g.activeInHierarchy && g.GetComponent<UISlider>() != null));
				if (slider == null) return "no open screen has a slider named " + arg;
				if (words.Length < 3 || !float.TryParse(words[2], out number)) return "slide needs a number after the slider's name";
				slider.GetComponent<UISlider>().sliderValue = number;
				Frames(1);
				break;
			case "call":
				// SendMessage reaches an instance method with at most one parameter.
				MethodInfo m = typeof(UIManager).GetMethods().FirstOrDefault(x => x.Name == arg && !x.IsStatic && x.GetParameters().Length <= 1);
				if (m == null) return "UIManager has no message " + arg + " that takes at most one value";
				ParameterInfo[] parameters = m.GetParameters();
				object value = null;
				// A value is passed only when a third word exists and the method takes one
				// parameter; otherwise null is sent. Convert.ChangeType turns "3" into 3 for an
				// int parameter, and a word it cannot read is reported instead of sent.
				if (words.Length > 2 && parameters.Length == 1)
				{
					try { value = Convert.ChangeType(words[2], parameters[0].ParameterType); }
					catch (FormatException) { return arg + " takes a " + parameters[0].ParameterType.Name + ", not " + words[2]; }
				}
				UIManager.UIManagerScript.SendMessage(arg, value);
				Frames(2);
				break;
			case "wait":
				if (!float.TryParse(arg, out number)) return "wait needs a number of seconds";
				// Rounds up, so any positive wait runs at least one frame, while zero or a
				// negative number runs none.
				Frames((int)Math.Ceiling(number / Engine.FrameSeconds));
				break;
			case "show":
				Show();
				break;
			case "pause":
			case "resume":
				// Pause sends true and resume sends false to every object's OnApplicationPause.
				Engine.Broadcast("OnApplicationPause", words[0] == "pause");
				Frames(1);
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				// Any other first word is read as a KeyCode name, ignoring case, so "escape" means
				// KeyCode.Escape. The key goes into the first list for one frame, into the second
				// for the next, then both are cleared, so each change is seen in a frame of its
				// own.
				if (!Enum.TryParse(words[0], true, out KeyCode key)) return "no command or key named " + words[0];
				Input.SetKeys(new[] { key }, null);
				Frames(1);
				Input.SetKeys(null, new[] { key });
				Frames(1);
				Input.SetKeys(null, null);
				Frames(1);
				break;
		}
		return null;
	}

	/// <summary>The open screens: UIManager's children but the background and the scene's layers, front (lowest z) last.</summary>
	public static GameObject[] Screens()
	{
		if (UIManager.UIManagerScript == null) return new GameObject[0];
		// UIManager's active children, without the backgrounds, the language object, the special
		// effect or the UI camera. Higher z sorts first and equal z keeps child order, so with z
		// values 0, -10 and -10 the second child at -10 comes last and is the front screen.
		return UIManager.UIManagerScript.transform.Cast<Transform>()
			.Where(t => t.gameObject.activeInHierarchy && !t.name.StartsWith("BackGround") && t.gameObject != UIManager.MultiLanguageMgr
				&& t.gameObject != UIManager.SpecialEffect && t != UIManager.UIManagerScript.uiCamera.transform)
			.Select((t, i) => new { t, i }).OrderByDescending(x => x.t.localPosition.z).ThenBy(x => x.i)
			.Select(x => x.t.gameObject).ToArray();
	}

	public static GameObject TopScreen() { return Screens().LastOrDefault(); }

	/// <summary>Of several objects of one name, the one on the front screen.</summary>
	static GameObject Top(System.Collections.Generic.IEnumerable<GameObject> found)
	{
		GameObject[] screens = Screens();
		// An object whose screen is not open gets index -1 and sorts first, so any match on an
		// open screen wins; with no matches the result is null.
		return found.OrderBy(g => Array.IndexOf(screens, ScreenOf(g))).LastOrDefault();
	}

	static GameObject ScreenOf(GameObject g)
	{
		// Climbs to the direct child of the object holding UIManager; an object outside the UI
		// root yields its own top-level ancestor.
		Transform t = g.transform;
		while (t.parent != null && t.parent.GetComponent<UIManager>() == null) t = t.parent;
		return t.gameObject;
	}

	static void Show()
	{
		foreach (GameObject screen in Screens())
		{
			Console.WriteLine("[" + screen.name + "] z=" + screen.transform.localPosition.z);
			foreach (UILabel label in screen.GetComponentsInChildren<UILabel>().Where(l => Visible(l, screen) && l.text.Length > 0))
				Console.WriteLine("  " + label.name + ": " + label.text.Replace("\n", " "));
			foreach (UISprite sprite in screen.GetComponentsInChildren<UISprite>().Where(s => Visible(s, screen) && s.spriteName.Length > 0))
				Console.WriteLine("  " + PathOf(sprite.transform, screen.transform) + " sprite " + sprite.spriteName);
			foreach (UIButton b in screen.GetComponentsInChildren<UIButton>().Where(b => b.isHovered))
				Console.WriteLine("  highlighted: " + b.name);
		}
		foreach (StartoLg splash in UnityEngine.Object.FindObjectsOfType<StartoLg>())
			Console.WriteLine("[StartoLg] splash over the screens");
		// Only previews whose SeeBoss object is active are listed, with "-" when no clip plays.
		foreach (BossAppera boss in UnityEngine.Object.FindObjectsOfType<BossAppera>().Where(b => b.SeeBoss.activeInHierarchy))
			Console.WriteLine("[BossAppera] boss preview sprite " + boss.SeeBoss.GetComponent<UISprite>().spriteName
				+ " clip " + (boss.SeeBoss.GetComponent<Animation>().playing ?? "-"));
		if (PlayerManager.playerTransform != null)
		{
			Console.WriteLine("[game] health=" + PlayerManager.playerTransform.GetComponent<PlayerManager>().health + " score=" + PlayerManager.score + " units=" + NPCManager.currentSceneNpcSum);
			foreach (NPC npc in NPCManager.sceneNpc.Values)
				Console.WriteLine("  unit " + npc.index + " npc_id=" + npc.npc_id + " health=" + Private(npc, "_currentHealth") + "/" + npc.maxHealth
					+ " dist=" + Vector3.Distance(npc.transform.position, PlayerManager.playerTransform.position).ToString("F0")
					+ (Shown(npc, "_bloodBar") ? " bar" : "") + (Shown(npc, "_npcDire") ? " arrow" : ""));
			// Copies of the pool's prefabs and explosions in the scene, and the UI effects of a death.
			string placed = string.Join(", ", Engine.Objects.Where(g => g.activeInHierarchy && g.GetComponent<NPC>() == null
					&& (g.transform.parent == null ? Build.IsPrefab(g.name) : g.GetComponent<SpecialEffect>() != null))
				.GroupBy(g => g.name).OrderBy(g => g.Key).Select(g => g.Key + " x" + g.Count()));
			// Top-level objects are counted when a prefab of the same name exists, parented ones
			// only when they carry SpecialEffect, and units are left out since they are listed
			// above; names are grouped and sorted, as in "Bullet24 x3, Remains12 x1".
			if (placed.Length > 0) Console.WriteLine("  scene: " + placed);
		}
	}

	/// <summary>
	/// Looks up a non-public instance field of NPC by name; it serves the health, health bar and
	/// arrow fields.
	/// </summary>
	static object Private(NPC npc, string field) { return typeof(NPC).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(npc); }

	/// <summary>Whether the unit's health bar or arrow (kept in a private field) is on screen.</summary>
	static bool Shown(NPC npc, string field) { return Private(npc, field) is Transform t && t != null && t.gameObject.activeInHierarchy; }

	/// <summary>Enabled, with no hidden panel or zero scale between it and its screen.</summary>
	static bool Visible(Behaviour widget, GameObject screen)
	{
		if (!widget.enabled) return false;
		// Walks from the widget up to its screen; a widget on the screen object itself is judged
		// only by its enabled flag.
		for (Transform t = widget.transform; t != screen.transform; t = t.parent)
			if (t.localScale == Vector3.zero || (t.GetComponent<UIPanel>() != null && !t.GetComponent<UIPanel>().enabled)) return false;
		return true;
	}

	static string PathOf(Transform t, Transform top) { return t == top ? "" : (t.parent == top ? "" : PathOf(t.parent, top) + "/") + t.name; }
}
