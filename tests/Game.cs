using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program as the host does, in a fresh world with its own save folder.</summary>
public static class Game
{
	/// <summary>A new run of the program; the same folder again is a restart with the saved data.</summary>
	public static string Start(string folder = null, float wait = 1f)
	{
		Engine.Reset();
		foreach (Type t in new[] { typeof(UserData), typeof(GameData) })
			t.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		UIManager.gameState = UIManager.GameState.GameMenu;
		GameLevel.current_level_id = GameLevel.current_sub_level_id = 0;
		AndroidSDK.obj = MMPurchase.obj = null;
		UnityEngine.Random.InitState(1);
		Application.persistentDataPath = folder ?? Directory.CreateTempSubdirectory("tank").FullName;
		Scenes.Start();
		Host.Do("wait " + wait);
		return Application.persistentDataPath;
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) Host.Do(c);
	}

	public static GameObject Screen(string name) { return Host.Screens().FirstOrDefault(s => s.name == name); }
	public static T Screen<T>() where T : Component { return Host.Screens().Select(s => s.GetComponent<T>()).LastOrDefault(c => c != null); }
	public static string Top { get { return Host.TopScreen().name; } }
	public static string Hover { get { return Host.TopScreen().GetComponentsInChildren<UIButton>().First(b => b.isHovered).name; } }
	public static UserData Data { get { return UserData.Instance; } }
}
