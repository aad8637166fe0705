/*
 * Drives the screens that UIManager opens through Game.Do commands: click a button by name, press
 * arrows, Return or Escape, slide a slider, call a UIManager method, wait seconds, or pause and
 * resume. Assertions read the top screen, UIManager.gameState, Time.timeScale, the hovered button
 * and the saved settings. Where saving matters, a test restarts on the same folder to read the
 * data back.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The screens that UIManager opens, driven through the host by keys and clicks.</summary>
public class UiTests
{
	[Fact]
	public void MainMenuTakesClicksOnlyAfterItsIntroThenLeadsToEachScreen()
	{
		// A wait of only 0.1 s leaves the menu intro running, so the first StartGame click is
		// ignored; after the 1-second wait clicks work.
		Game.Start(wait: 0.1f);
		Game.Do("click StartGame");
		Assert.Equal("MainMenu", Game.Top);
		Game.Do("wait 1", "click SetAnOption");
		Assert.Equal("GameSetting", Game.Top);
		// The slider values are written to the user settings, and Escape returns to the GameMenu
		// state.
		Game.Do("slide Sound 0.25", "slide Music 0.5", "Escape");
		Assert.Equal(0.25f, Game.Data.user_setting.sound_volume);
		Assert.Equal(0.5f, Game.Data.user_setting.music_volume);
		Assert.Equal(UIManager.GameState.GameMenu, UIManager.gameState);

		Game.Start();
		Game.Do("click HelpAbout");
		Assert.Equal("Information", Game.Top);
		Game.Do("click Close");
		Assert.Equal("GameMenu", Game.Top);

		Game.Start();
		Game.Do("click StartGame");
		// A click on StartGame goes straight to level select; the Return key instead opens the
		// gift offer first.
		Assert.Equal(UIManager.GameState.SelectLevel, UIManager.gameState);
	}

	[Fact]
	public void ExitGameSavesAndQuits()
	{
		string folder = Game.Start();
		UIManager.ResurrectionNum = 7;
		// ExitGame saves before quitting, so the restart reads 7 revives.
		Game.Do("click ExitGame");
		Assert.True(Application.isQuitting);
		Game.Start(folder);
		Assert.Equal(7, UIManager.ResurrectionNum);
	}

	[Fact]
	public void GameMenuKeysWrapBothWaysAndOpenHelpAboutAndQuit()
	{
		Game.Start();
		// After Close the hover is on StartGame, so LeftArrow wraps to the last button, ExitGame,
		// and RightArrow wraps back.
		Game.Do("click HelpAbout", "click Close", "LeftArrow");
		Assert.Equal("ExitGame", Game.Hover);
		Game.Do("RightArrow");
		Assert.Equal("StartGame", Game.Hover);
		Game.Do("RightArrow", "RightArrow", "Return");
		Assert.Equal("GameHelp", Game.Top);
		Game.Do("Return", "LeftArrow", "LeftArrow", "Return");
		Assert.Equal("GameInfo", Game.Top);
		// Return does not close GameInfo; Escape does, and a second Escape opens GameQuit.
		Game.Do("Return");
		Assert.Equal("GameInfo", Game.Top);
		Game.Do("Escape", "Escape");
		Assert.Equal("GameQuit", Game.Top);
		Game.Do("Escape");
		Assert.Equal("GameMenu", Game.Top);
		// From GameQuit, Escape returns to the menu and the next Escape opens GameQuit again,
		// where Return quits.
		Game.Do("Escape", "Return");
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void StartGameOffersTheGiftPackThenLevelSelect()
	{
		Game.Start();
		Game.Do("click HelpAbout", "click Close", "Return");
		Assert.Equal(UIManager.GameState.BigSuprise, UIManager.gameState);
		Game.Do("Return");
		// Return on the offer opens the Sure screen; Escape declines it and goes on to level
		// select.
		Assert.Equal(UIManager.GameState.Sure, UIManager.gameState);
		Game.Do("Escape");
		Assert.Equal("GameLevel", Game.Top);
		Assert.Equal(UIManager.GameState.SelectLevel, UIManager.gameState);
	}

	[Fact]
	public void LevelSelectShowsWhatIsOpenAndEntersOnlyOpenSubLevels()
	{
		Game.Start();
		// Passing 1-3 opens level 2 with only its first sub-level.
		Game.Data.setPassedUserLevelAndSubLevelId(1, 3);
		Game.Do("click StartGame");
		Transform levels = Game.Screen("GameLevel").transform;
		Assert.Equal("level_unlocked1", levels.FindChild("Level_2/Flag").GetComponent<UISprite>().spriteName);
		Assert.Equal("level_locked", levels.FindChild("Level_3/Flag").GetComponent<UISprite>().spriteName);
		Assert.Equal("sublevel_locked", levels.FindChild("Level_2/SubLevel_2/Background").GetComponent<UISprite>().spriteName);
		Game.Do("RightArrow", "RightArrow", "RightArrow", "RightArrow", "Return");
		// Return on a locked sub-level leaves GameLevel on top.
		Assert.Equal("GameLevel", Game.Top);
		Game.Do("LeftArrow", "Return");
		Assert.Equal("Loading", Game.Top);
		Game.Do("wait 1");
		Assert.Equal(UIManager.GameState.run, UIManager.gameState);
		Assert.Equal("GameScene", Game.Top);
		Assert.Equal(2, GameLevel.current_level_id);
		// The game scene is loaded as level 1; level select is level 2, as
		// PauseStopsTimeAndEachButtonLeavesIt expects.
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void GoldShopUpgradesOnlyBelowMaxLevelAndWithEnoughGold()
	{
		string folder = Game.Start();
		Game.Data.player_gold_num = 700;
		Game.Do("click StartGame", "click GoldShop", "Return");
		Assert.Equal(1, Game.Data.player_attribute.getAttributeLevelByPropId(11));
		// The cost is read from config for prop 11 at level 1, and exactly that amount is spent.
		int cost = GoldPropConfig.Instance.GetGoldPropByPropAndLevel(11, 1).cost;
		Assert.Equal(700 - cost, Game.Data.player_gold_num);
		// Prop 12 at level 3 is at its maximum, so Return on it spends nothing.
		Game.Data.player_attribute.setAttributeByPropId(12, 3, 1.5f);
		Game.Do("RightArrow", "Return");
		Assert.Equal(700 - cost, Game.Data.player_gold_num);
		// With no gold, Return opens PopUpShop instead of upgrading, and the level stays at 1.
		Game.Data.player_gold_num = 0;
		Game.Do("LeftArrow", "Return");
		Assert.Equal(1, Game.Data.player_attribute.getAttributeLevelByPropId(11));
		Assert.Equal("PopUpShop", Game.Top);
		Assert.Equal(UIManager.GameState.PopUpshop, UIManager.gameState);
		Game.Start(folder);
		// The upgrade bought with gold was saved.
		Assert.Equal(1, Game.Data.player_attribute.getAttributeLevelByPropId(11));
	}

	[Fact]
	public void ShortGoldLeadsThroughPopUpToGoldPacksAndBackWithTheKeysAlive()
	{
		Game.Start();
		Game.Do("click StartGame", "click MoneyShop", "Return");
		MoneyProp first = (MoneyProp)MoneyPropConfig.Instance.money_prop_list[1];
		// Return in MoneyShop buys its first prop, giving the prop's configured num.
		Assert.Equal(first.num, Game.Data.GetUserProp(first.prop_id).num);
		Game.Data.player_gold_num = 0;
		Game.Do("Return");
		PopUpShop popUp = Game.Screen<PopUpShop>();
		// The pop-up remembers the screen and state it came from so it can return there.
		Assert.Equal("MoneyShop", popUp.lastUI);
		Assert.Equal(UIManager.GameState.Shop, popUp.preGameState);
		Game.Do("RightArrow", "Return");
		Assert.Equal("MoneyShop", Game.Top);
		Assert.Equal(UIManager.GameState.Shop, UIManager.gameState);
		// The first Return opens the pop-up again and the second goes on to the gold packs, which
		// also remember MoneyShop.
		Game.Do("Return", "Return");
		MoneyGoldShop packs = Game.Screen<MoneyGoldShop>();
		Assert.Equal("MoneyShop", packs.lastUI);
		Assert.Equal(UIManager.GameState.MoneyGoldShop, UIManager.gameState);
		Game.Do("Escape");
		Assert.Equal("MoneyShop", Game.Top);
		Assert.Equal(UIManager.GameState.Shop, UIManager.gameState);
		Game.Do("click Close", "RightArrow");
		Assert.Equal(UIManager.GameState.SelectLevel, UIManager.gameState);
		// Hover moving to SubLevel_2 shows the level select keys still work after the shops close.
		Assert.Equal("SubLevel_2", Game.Hover);
	}

	[Fact]
	public void ShopsOpenedInPlayTakeTheKeysAndGiveThePlayBack()
	{
		Game.Start();
		Game.Do("click StartGame", "Return", "wait 1");
		UIManager ui = UIManager.UIManagerScript;
		// The shop is opened on top of play, with GameScene and the current state to return to.
		ui.ShowPopUpShop("MoneyGoldShop", "GameScene", UIManager.gameState, -20);
		Game.Do("RightArrow", "Return");
		// Declining in the pop-up restores play and time.
		Assert.Equal(UIManager.GameState.run, UIManager.gameState);
		Assert.Equal(1f, Time.timeScale);
		ui.ShowPopUpShop("MoneyShop", "GameScene", UIManager.gameState, -20);
		Game.Do("Return", "RightArrow");
		Assert.Equal("MoneyShop", Game.Top);
		// The arrow keys reach MoneyShop's buttons while play is underneath.
		Assert.Equal("Button2", Game.Hover);
		Game.Do("click Close");
		ui.ShowMoneyGoldShop("GameScene", UIManager.gameState, -20);
		Game.Do("RightArrow");
		Assert.Equal("Button2", Game.Hover);
		Game.Do("Escape");
		Assert.Equal(UIManager.GameState.run, UIManager.gameState);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseStopsTimeAndEachButtonLeavesIt()
	{
		Game.Start();
		Game.Do("click StartGame", "Return", "wait 1", "Escape");
		Assert.Equal("GamePause", Game.Top);
		// Escape during play pauses and stops time.
		Assert.Equal(0f, Time.timeScale);
		Game.Do("slide Sound 0.5", "click Continue");
		Assert.Equal(0.5f, Game.Data.user_setting.sound_volume);
		Assert.Equal(UIManager.GameState.run, UIManager.gameState);
		Assert.Equal(1f, Time.timeScale);
		// Retry reloads the scene with time running.
		Game.Do("Escape", "click Retry", "wait 1");
		Assert.Equal("GameScene", Game.Top);
		Assert.Equal(1f, Time.timeScale);
		Game.Do("Escape", "click ReturnGameLevel", "wait 1");
		Assert.Equal("GameLevel", Game.Top);
		Assert.Equal(2, Application.loadedLevel);
		// Escape in play then Quit on the pause screen quits the program.
		Game.Do("Return", "wait 1", "Escape", "click Quit");
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void CalledScreensSetTheirStates()
	{
		Game.Start();
		Game.Do("click StartGame", "call ShowLevelShop");
		// LevelShop stops time, and Escape gives it back along with the SelectLevel state.
		Assert.Equal(0f, Time.timeScale);
		Game.Do("Escape");
		Assert.Equal(UIManager.GameState.SelectLevel, UIManager.gameState);
		Assert.Equal(1f, Time.timeScale);
		Game.Do("call ShowJinbiShop");
		Assert.Equal(UIManager.GameState.JinbiShop, UIManager.gameState);
		Game.Do("Return");
		// Return on JinbiShop leads to GameOver.
		Assert.Equal("GameOver", Game.Top);
		Game.Start();
		Game.Do("click StartGame", "Return", "wait 1", "call ShowHintShop Shield");
		// HintShop's label names the prop it was called with.
		Assert.Contains("Shield", Game.Screen("HintShop").GetComponentInChildren<UILabel>().text);
		Assert.Equal(0f, Time.timeScale);
		Game.Do("Escape");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void SceneObjectsSplashCountSessionsAndPreviewTheBoss()
	{
		// The short wait leaves the splash object StartoLg in place for the first check.
		Game.Start(wait: 0.1f);
		Assert.NotNull(GameObject.Find("StartoLg"));
		Game.Do("click StartLevel", "click FinishLevel", "pause");
		Assert.Contains("finish level your level name", Umeng.Analytics.events);
		// Pausing ends the analytics session; resuming starts it again, and by then the splash is
		// gone.
		Assert.False(Umeng.Analytics.inSession);
		Game.Do("resume", "wait 3");
		Assert.True(Umeng.Analytics.inSession);
		Assert.Null(GameObject.Find("StartoLg"));
		// Going back to level select from a game shows the boss preview.
		Game.Do("click StartGame", "Return", "wait 1", "Escape", "click ReturnGameLevel", "wait 1");
		GameObject boss = GameObject.Find("Boss");
		Assert.True(boss.activeInHierarchy);
		Game.Do("wait 0.5");
		Assert.StartsWith("boss", boss.GetComponent<UISprite>().spriteName);
		// After 0.5 s the preview shows a boss sprite and plays its roar animation; Escape hides
		// it.
		Assert.Equal("roar", boss.GetComponent<Animation>().playing);
		Game.Do("Escape");
		Assert.False(boss.activeInHierarchy);
	}
}
