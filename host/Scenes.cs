/*
 * Builds every scene in code with Build's blank objects. Start ties scene indexes 1 and 2 to their
 * builders and builds the start scene: the UI root holding UIManager, each screen made as a prefab
 * and stored in UIManager's fields, and the start-up service objects. Screens are prefabs under
 * the inactive holder, so only copies of them run. Each screen's buttons are made in the order its
 * myButton array indexes them, and shop and level screens get counted rows named Name1 to NameN
 * through Build.Many. Index 2 builds the menu scene with the boss preview.
 */
using UnityEngine;

/// <summary>The scenes: 0 the start (UI root with every screen), 1 the game, 2 the menu scene.</summary>
public static partial class Scenes
{
	/// <summary>Builds the start scene and hooks the scenes that LoadLevelAsync asks for.</summary>
	public static void Start()
	{
		// Index 1 is the game scene and index 2 the menu scene; any other index adds nothing.
		Engine.sceneBuilder = index =>
		{
			if (index == 1) BuildGameScene();
			if (index == 2) BuildMenuScene();
		};
		Engine.Build(BuildStartScene);
	}

	static void BuildStartScene()
	{
		GameObject root = Build.Go("UIRoot");
		UIManager ui = root.AddComponent<UIManager>();
		// The camera, language object and special effect are children of the UI root, and
		// Host.Screens skips exactly these when it lists open screens.
		ui.uiCamera = Build.Add<Camera>(root, "Camera");
		ui.multiLanguageMgr = Build.Add<Localization>(root, "Language").gameObject;
		ui.specialEffect = Build.Go("SpecialEffect", root);
		// Host.Screens also skips children whose names start with BackGround.
		ui.backGrounds = new[] { Build.Prefab("BackGround0"), Build.Prefab("BackGround1") };
		ui.gameScene = Build.Prefab("GameScene");

		MainMenu mainMenu = Build.Screen<MainMenu>("MainMenu", "StartGame", "SetAnOption", "HelpAbout", "ExitGame");
		// Enabled, so the main menu's tween plays at once and calls AnimateFinished on the screen
		// when done.
		Build.Tween(mainMenu.gameObject, "AnimateFinished", true);
		ui.mainMenu = mainMenu.gameObject;
		// The button order fixes myButton's indexes: StartGame 0, SetAnOption 1, Help 2, About 3,
		// ExitGame 4.
		ui.gameMenu = Build.Screen<GameMenu>("GameMenu", "StartGame", "SetAnOption", "Help", "About", "ExitGame").gameObject;
		ui.gameLevel = GameLevelScreen();
		ui.bigSuprise = Build.Screen<BigSuprise>("BigSuprise", "Confirm", "Cancel", "Close").gameObject;
		ui.sureShop = Build.Screen<SureShop>("SureShop", "Confirm", "Close").gameObject;
		GameSetting setting = Build.Screen<GameSetting>("GameSetting", "Close");
		// Sound first, then Music; both send their changes to the settings screen.
		setting.slider = Build.Sliders(setting.gameObject);
		ui.gameSetting = setting.gameObject;
		ui.gameHelp = Build.Screen<GameHelp>("GameHelp", "Close").gameObject;
		ui.gameInfo = Build.Screen<GameInfo>("GameInfo", "Close").gameObject;
		ui.gameQuit = Build.Screen<GameQuit>("GameQuit", "Confirm", "Cancel").gameObject;
		ui.info = Build.Screen<Information>("Information", "Close").gameObject;
		Loading loading = Build.Screen<Loading>("Loading");
		// Three Transforms named Dot1, Dot2 and Dot3.
		loading.loadSprite = Build.Many<Transform>(loading.gameObject, "Dot", 3);
		ui.loading = loading.gameObject;
		ui.goldShop = GoldShopScreen();
		ui.moneyShop = MoneyShopScreen();
		ui.moneyGoldShop = MoneyGoldShopScreen();
		PopUpShop popUp = Build.Screen<PopUpShop>("PopUpShop", "Confirm", "Cancel");
		popUp.labels = Build.Many<UILabel>(popUp.gameObject, "Label", 2);
		// Label1 and Label2, then Info1 and Info2, all directly under the screen.
		popUp.labels2 = Build.Many<UILabel>(popUp.gameObject, "Info", 2);
		ui.popUpShop = popUp.gameObject;
		HintShop hint = Build.Screen<HintShop>("HintShop", "Confirm");
		// Made apart from Screen, so myButton holds only Confirm, though Cancel still sends
		// ButtonMessage to this screen.
		Build.Button(hint.gameObject, "Cancel");
		// The label ends up at Camera/Anchor/ConfirmPanel/Label under the hint screen.
		Build.Add<UILabel>(Build.Go("ConfirmPanel", Build.Go("Anchor", Build.Go("Camera", hint.gameObject))), "Label");
		ui.hintShop = hint.gameObject;
		ui.levelShop = Build.Screen<LevelShop>("LevelShop", "Confirm", "Close").gameObject;
		ui.jinbiShop = Build.Screen<JinbiShop>("JinbiShop", "Confirm", "Cancel").gameObject;

		GameOver over = Build.Screen<GameOver>("GameOver", "Return", "Restart", "NextLevel");
		over.tweenTrans = Build.Tween(over.gameObject, "AnimateFinished", true);
		// The next-level image button sits on myButton[2], the NextLevel button, and Close is left
		// out of myButton.
		over.next_level_button = over.myButton[2].AddComponent<UIImageButton>();
		over.result = Build.Add<UISprite>(over.gameObject, "Result");
		over.closeIT = Build.Button(over.gameObject, "Close");
		ui.gameOver = over.gameObject;
		GamePause pause = Build.Screen<GamePause>("GamePause", "Continue", "Retry", "ReturnGameLevel", "Quit", "Close");
		pause.slider = Build.Sliders(pause.gameObject);
		// Disabled with no finish call, so the pause tween waits to be started.
		pause.tweenTrans = new UITweener[] { Build.Tween(pause.gameObject, null, false) };
		ui.gamePause = pause.gameObject;
		Resurrection resurrection = Build.Screen<Resurrection>("Resurrection", "Continue", "Return");
		// Disabled as well, but it calls AnimateFinished on the screen once it has played.
		resurrection.tweenTrans = new UITweener[] { Build.Tween(resurrection.gameObject, "AnimateFinished", false) };
		resurrection.ResurrectionNum = Build.Add<UILabel>(resurrection.gameObject, "Num");
		resurrection.ResurrectionIco = Build.Add<UISprite>(resurrection.gameObject, "Icon");
		ui.resurrection = resurrection.gameObject;
		ReviveShop revive = Build.Screen<ReviveShop>("ReviveShop", "Confirm");
		// As with the hint screen, Cancel works by message but stays out of myButton.
		Build.Button(revive.gameObject, "Cancel");
		ui.reviveShop = revive.gameObject;

		// The splash gets a sprite; the service objects below get only their components.
		Build.Go("StartoLg").AddComponent<StartoLg>().gameObject.AddComponent<UISprite>();
		Build.Go("UmengManager").AddComponent<UmengManager>();
		Build.Go("Example").AddComponent<Example>();
		Build.Go("AndroidSDK").AddComponent<AndroidSDK>();
		Build.Go("MMPurchase").AddComponent<MMPurchase>();
	}

	static GameObject GameLevelScreen()
	{
		GameLevel level = Build.Screen<GameLevel>("GameLevel");
		GameObject root = level.gameObject;
		var buttons = new System.Collections.Generic.List<GameObject>();
		level.levels = new GameObject[3];
		for (int i = 0; i < level.levels.Length; i++)
		{
			GameObject l = level.levels[i] = Build.Go("Level_" + (i + 1), root);
			Build.Add<UISprite>(l, "Flag");
			// Each of the three Level_ objects holds one button per sub-level, and every button
			// sends to the screen root. With max_sub_level_num 4, myButton indexes 0 to 11 are the
			// sub-levels, level by level, then GoldShop 12, MoneyShop 13 and Close 14; each
			// SubLevel_ name is used once per level.
			for (int k = 1; k <= LevelConfig.Instance.max_sub_level_num; k++)
			{
				GameObject sub = Build.Button(root, "SubLevel_" + k, l);
				Build.Add<UISprite>(sub, "Background");
				buttons.Add(sub);
			}
		}
		foreach (string name in new[] { "GoldShop", "MoneyShop", "Close" }) buttons.Add(Build.Button(root, name));
		level.myButton = buttons.ToArray();
		level.level_label = Build.Many<UILabel>(root, "LevelLabel", 2);
		return root;
	}

	static GameObject GoldShopScreen()
	{
		// Button1 to Button6 take indexes 0 to 5, MoreGold 6 and Close 7; each of the six rows
		// gets an item panel, price, level, level bar, icon and title.
		GoldShop shop = Build.Screen<GoldShop>("GoldShop", "Button1", "Button2", "Button3", "Button4", "Button5", "Button6", "MoreGold", "Close");
		GameObject root = shop.gameObject;
		shop.items = Build.Many<UIPanel>(root, "Item", 6);
		shop.price_labels = Build.Many<UILabel>(root, "Price", 6);
		shop.level_labels = Build.Many<UILabel>(root, "Level", 6);
		shop.levelbar_sprites = Build.Many<UISprite>(root, "LevelBar", 6);
		shop.icons = Build.Many<UISprite>(root, "Icon", 6);
		shop.title_labels = Build.Many<UILabel>(root, "Title", 6);
		shop.gold_num_label = Build.Add<UILabel>(root, "Gold");
		return root;
	}

	static GameObject MoneyShopScreen()
	{
		// The same buttons and six rows, with description and count labels in place of the level
		// widgets.
		MoneyShop shop = Build.Screen<MoneyShop>("MoneyShop", "Button1", "Button2", "Button3", "Button4", "Button5", "Button6", "MoreGold", "Close");
		GameObject root = shop.gameObject;
		shop.items = Build.Many<UIPanel>(root, "Item", 6);
		shop.price_labels = Build.Many<UILabel>(root, "Price", 6);
		shop.title_labels = Build.Many<UILabel>(root, "Title", 6);
		shop.desc_labels = Build.Many<UILabel>(root, "Desc", 6);
		shop.prop_num_labels = Build.Many<UILabel>(root, "Num", 6);
		shop.icons = Build.Many<UISprite>(root, "Icon", 6);
		shop.gold_num_label = Build.Add<UILabel>(root, "Gold");
		return root;
	}

	static GameObject MoneyGoldShopScreen()
	{
		// Seven buttons, with Close at index 6. Panel 0 holds the items, panel 1 the confirm
		// prompt and panel 2 the spin wheel, which AndroidSDK.MoneyGold shows by enabling and
		// scaling panels[2].
		MoneyGoldShop shop = Build.Screen<MoneyGoldShop>("MoneyGoldShop", "Button1", "Button2", "Button3", "Button4", "Button5", "Button6", "Close");
		GameObject root = shop.gameObject;
		shop.panels = Build.Many<UIPanel>(root, "Panel", 3);
		shop.items = Build.Many<UIPanel>(shop.panels[0].gameObject, "Item", 6);
		shop.price_labels = Build.Many<UILabel>(root, "Price", 6);
		shop.title_labels = Build.Many<UILabel>(root, "Title", 6);
		shop.gold_num_label = Build.Add<UILabel>(root, "Gold");
		shop.gold_label = Build.Add<UILabel>(root, "AddGold");
		foreach (UITweener tween in new UITweener[] { shop.gold_label.gameObject.AddComponent<TweenScale>(), shop.gold_label.gameObject.AddComponent<TweenAlpha>() })
		{
			// Both tweens on the added-gold label report OnFinished to the shop root.
			tween.eventReceiver = root;
			tween.callWhenFinished = "OnFinished";
		}
		shop.gold_label.gameObject.AddComponent<AudioSource>();
		GameObject confirm = shop.panels[1].gameObject;
		// Confirm and Cancel sit in panel 1 yet send their messages to the shop root, and neither
		// is in myButton.
		shop.confirmPanel = Build.Button(root, "Confirm", confirm);
		Build.Button(root, "Cancel", confirm);
		shop.confirm_info_labels = Build.Many<UILabel>(confirm, "Info", 2);
		shop.spin_wheel = Build.Add<UISprite>(shop.panels[2].gameObject, "SpinWheel");
		Build.Button(root, "SpinWheelBackground", shop.panels[2].gameObject);
		return root;
	}

	/// <summary>The menu scene: the boss preview that BossAppera shows on level select.</summary>
	static void BuildMenuScene()
	{
		// Host.Show reads SeeBoss to report the preview sprite and the clip that is playing.
		BossAppera appear = Build.Go("BossAppera").AddComponent<BossAppera>();
		appear.SeeBoss = Build.Go("Boss", appear.gameObject);
		// The frame and clip players sit on the kept parent, animating the preview.
		ChangeSprite frames = appear.gameObject.AddComponent<ChangeSprite>();
		frames.result = appear.SeeBoss.AddComponent<UISprite>();
		frames.legth = 3;
		frames.name = "boss";
		frames.time = 0.2f;
		frames.time2 = 1f;
		playAni play = appear.gameObject.AddComponent<playAni>();
		play.anima = appear.SeeBoss.AddComponent<Animation>();
		// Two clips for the preview: hover lasting 1 second and roar lasting 2.
		play.animaClip = new[] { new AnimationClip { name = "hover", length = 1f }, new AnimationClip { name = "roar", length = 2f } };
	}
}
