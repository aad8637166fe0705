/*
 * Opens and tracks the game's screens. Each Show method first sets the static gameState (and, for
 * the game scene and pause, Time.timeScale), then places that screen's prefab under this object at
 * a z depth, reusing an open copy that has the same name. Other scripts reach it through the
 * static UIManagerScript. PlayerManager, NPCAI and NPCManager check gameState before acting, so
 * units move and the player fires only while it is run. The revive count is kept in
 * ResurrectionNum from Awake onward and goes back into UserData only through SaveData.
 */
using UnityEngine;

/// <summary>
/// UI root of the scene, kept across scene loads: holds one prefab per screen and opens each under
/// itself at the z given, setting the state that the opened screen's Update waits for.
/// </summary>
public class UIManager : MonoBehaviour
{
	public enum GameState { BigSuprise, SelectLevel, GameMenu, GameOver, GameWin, run, Shop, MoneyGoldShop, PopUpshop, JinbiShop, Sure, Pause }
	public static GameState gameState = GameState.GameMenu;
	public static UIManager UIManagerScript;
	public static GameObject MultiLanguageMgr;
	public static GameObject SpecialEffect;
	public static int ResurrectionNum;
	public static float shieldProp;
	public static bool useSkill;

	public Camera uiCamera;
	public GameObject multiLanguageMgr;
	public GameObject specialEffect;
	public GameObject[] backGrounds;
	public GameObject mainMenu, gameMenu, gameLevel, bigSuprise, sureShop, gameSetting, gameHelp, gameInfo, gameQuit, info, loading;
	public GameObject goldShop, moneyShop, moneyGoldShop, popUpShop, hintShop, levelShop, jinbiShop;
	public GameObject gameScene, gamePause, gameOver, resurrection, reviveShop;

	GameObject background;
	int backGroundIndex = -1;
	GameObject gameSceneUI;

	void Awake()
	{
		UIManagerScript = this;
		MultiLanguageMgr = multiLanguageMgr;
		SpecialEffect = specialEffect;
		DontDestroyOnLoad(gameObject);
		// Reading UserData.Instance here loads the saved player data on first access.
		ResurrectionNum = UserData.Instance.resurrection_num;
	}

	void Start()
	{
		ShowBackGround(0, 0);
		Show(mainMenu, -1);
	}

	/// <summary>Keeps the stored revives with the player's data and writes it.</summary>
	public static void SaveData()
	{
		UserData.Instance.resurrection_num = ResurrectionNum;
		GameData.Instance.WriteUserData();
	}

	/// <summary>Opens prefab under the root at z; a screen of that prefab already open is reused.</summary>
	GameObject Show(GameObject prefab, float z)
	{
		// Matching by name works because every copy made below is renamed to its prefab's name; an
		// already open screen only has its z changed and keeps its current state.
		foreach (Transform child in transform)
			if (child.name == prefab.name) { child.localPosition = new Vector3(0, 0, z); return child.gameObject; }
		GameObject go = NGUITools.AddChild(gameObject, prefab);
		// Unity gives an instantiated copy a "(Clone)" suffix, so without this rename the loop
		// above would never match it and each call would add another copy.
		go.name = prefab.name;
		go.transform.localPosition = new Vector3(0, 0, z);
		return go;
	}

	/// <summary>A shop opened during play leaves run for the screen's own Start to see.</summary>
	void SetShopState(GameState state)
	{
		// For example, ShowMoneyShop from GameMenu moves the state to Shop, but from run it stays
		// run.
		if (gameState != GameState.run) gameState = state;
	}

	public void ShowGameMenu() { gameState = GameState.GameMenu; Show(gameMenu, -1); }
	public void ShowGameLevel() { gameState = GameState.SelectLevel; Show(gameLevel, -1); }
	public void ShowBigSuprise() { gameState = GameState.BigSuprise; Show(bigSuprise, -1); }
	public void ShowSureShop() { gameState = GameState.Sure; Show(sureShop, -1); }
	public void ShowGameSetting() { Show(gameSetting, -1); }
	public void ShowGameHelp() { Show(gameHelp, -1); }
	public void ShowGameInfo() { Show(gameInfo, -1); }
	public void ShowGameQuit() { Show(gameQuit, -1); }
	public void ShowInfo() { Show(info, -1); }
	public void ShowLoading(float z) { Show(loading, z); }

	public void ShowBackGround(int index, float z)
	{
		// A background is rebuilt only when there is none or another index is asked for;
		// ShowGamePause's index 1 replaces the menu's 0, while a second pause only moves it.
		if (background == null || backGroundIndex != index)
		{
			CloseBackGround();
			background = NGUITools.AddChild(gameObject, backGrounds[index]);
			backGroundIndex = index;
		}
		background.transform.localPosition = new Vector3(0, 0, z);
	}
	public void CloseBackGround()
	{
		if (background != null) NGUITools.Destroy(background);
		background = null;
	}

	public void ShowGoldShop(float z) { SetShopState(GameState.Shop); Show(goldShop, z); }
	public void ShowMoneyShop(float z) { SetShopState(GameState.Shop); Show(moneyShop, z); }
	public void ShowMoneyGoldShop(string lastUI, GameState state, float z)
	{
		SetShopState(GameState.MoneyGoldShop);
		MoneyGoldShop shop = Show(moneyGoldShop, z).GetComponent<MoneyGoldShop>();
		shop.lastUI = lastUI;
		shop.preGameState = state;
	}
	public void ShowPopUpShop(string shouldGoto, string lastUI, GameState state, float z)
	{
		SetShopState(GameState.PopUpshop);
		PopUpShop shop = Show(popUpShop, z).GetComponent<PopUpShop>();
		shop.shouldGoto = shouldGoto;
		shop.lastUI = lastUI;
		shop.preGameState = state;
	}
	public void ShowHintShop(string prop_name)
	{
		// Unlike the other shops, this one leaves gameState unchanged and records it in
		// preGameState; lastUI is GameScene only when opened during play.
		HintShop shop = Show(hintShop, -20).GetComponent<HintShop>();
		shop.prop_name = prop_name;
		shop.lastUI = gameState == GameState.run ? "GameScene" : string.Empty;
		shop.preGameState = gameState;
	}
	public void ShowLevelShop() { SetShopState(GameState.Shop); Show(levelShop, -20); }
	public void ShowJinbiShop() { gameState = GameState.JinbiShop; Show(jinbiShop, -20); }

	public void ShowGameScene(float z)
	{
		// Setting run and a timeScale of 1 undoes the 0 set by a pause or by the player's death.
		gameState = GameState.run;
		Time.timeScale = 1;
		gameSceneUI = Show(gameScene, z);
	}
	public void CloseGameScene()
	{
		if (gameSceneUI != null) NGUITools.Destroy(gameSceneUI);
	}
	public void ShowGamePause(float z)
	{
		gameState = GameState.Pause;
		// A timeScale of 0 stops deltaTime-driven movement, but UITweener uses unscaled time, so
		// tweens on the pause screen still finish.
		Time.timeScale = 0;
		ShowBackGround(1, 0);
		Show(gamePause, z);
	}
	public void ShowGameOver(float z)
	{
		// NPCManager sets GameWin before calling this, so the guard keeps a win from being
		// recorded as a loss.
		if (gameState != GameState.GameWin) gameState = GameState.GameOver;
		Show(gameOver, z);
	}
	public void ShowResurrection(float z) { Show(resurrection, z); }
	public void ShowReviveShop(float z) { Show(reviveShop, z); }

	/// <summary>
	/// Only the value in UserData changes; it reaches the saved data only through a later write,
	/// such as SaveData.
	/// </summary>
	public void SoundChange(float v) { UserData.Instance.user_setting.sound_volume = v; }
	public void MusicChange(float v) { UserData.Instance.user_setting.music_volume = v; }
}
