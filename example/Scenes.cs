using UnityEngine;

/// <summary>
/// Builds the scenes as Unity would load them, with the object names the scripts look up.
/// </summary>
public static class Scenes {
	public const string Menu = "Menu";

	public static void Build(string level) {
		if(level == Menu) Engine.Build(BuildMenu);
		else if(level == "Wooden Theme Game" || level == "Iron Theme Game") Engine.Build(() => BuildGame(level == "Iron Theme Game"));
		else Debug.Log("Level " + level + " has no scripts here");
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0) {
		GameObject go = new GameObject(name);
		if(parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	static GameObject Button(string name, GameObject parent, MonoBehaviour target, string method) {
		GameObject go = Make(name, parent);
		go.AddComponent<UISprite>();
		UIButton button = go.AddComponent<UIButton>();
		button.target = target;
		button.method = method;
		return go;
	}

	static UILabel Label(string name, GameObject parent) {
		return Make(name, parent).AddComponent<UILabel>();
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	/// <summary>
	/// A scroll view of items 640 apart, each but the first with an Unlock Button, and the arrows.
	/// </summary>
	static GameObject[] Carousel(GameObject panel, string[] names, MonoBehaviour target, string unlockMethod) {
		GameObject view = Make("Scroll View", panel);
		view.AddComponent<UIScrollView>();
		view.AddComponent<UICenterOnChild>();
		GameObject[] items = new GameObject[names.Length];
		for(int i = 0; i < names.Length; i++) {
			items[i] = Make((i + 1) + " " + names[i], view, true, 640 * i);
			if(i > 0) Button("Unlock Button", items[i], target, unlockMethod);
		}
		Make("Left Arrow", panel, false);
		Make("Right Arrow", panel);
		return items;
	}

	static GameObject Dialog<T>(string name, GameObject prefabs, string yes) where T : DiaLogBaseController, new() {
		GameObject dialog = Make(name, prefabs);
		T controller = dialog.AddComponent<T>();
		controller.transparentBg = Make("Transparent Bg", dialog);
		controller.contentPanel = Make("Content", dialog);
		Button("Yes Button", controller.contentPanel, controller, yes);
		Button("No Button", controller.contentPanel, controller, "Close");
		return dialog;
	}

	static void BuildMenu() {
		Make("AdsController").AddComponent<AdsController>().timeShowInterstitialInMinutes = 3;
		GameObject prefabs = Make("Prefabs", null, false);
		GameObject moreCoinDialog = Dialog<MoreCoinDialogController>("More Coin Dialog", prefabs, "Yes");
		GameObject unlockDialog = Dialog<UnlockDialogController>("Unlock Dialog", prefabs, "UnlockTheme");
		UnlockDialogController unlock = unlockDialog.GetComponent<UnlockDialogController>();
		unlock.moreCoinPrefab = moreCoinDialog;
		unlock.label = Label("Label", unlock.contentPanel);

		GameObject root = Make("UI Root");
		GUIController gui = Make("GUIController").AddComponent<GUIController>();
		gui.fbController = gui.gameObject.AddComponent<FBController>();
		gui.menuGUI = root.AddComponent<UIRoot>();

		StartPanelController start = Make("Start Panel", root).AddComponent<StartPanelController>();
		gui.startPanel = start.gameObject;
		start.highScoreButton = Button("High Score Button", gui.startPanel, gui, "HighScoreButtonClick");
		start.menuButton = Button("Menu Button", gui.startPanel, gui, "MenuButtonClick");
		start.facebookButton = Button("Facebook Button", gui.startPanel, gui, "FbButtonClick");
		start.soundButton = Button("Sound Button", gui.startPanel, gui, "SoundButtonClick");

		MenuPanelController menu = Make("Menu Panel Group", root).AddComponent<MenuPanelController>();
		gui.menuPanelGroup = menu.gameObject;
		menu.minimiseWindowSound = Clip("Minimise Window");
		menu.tapSound = Clip("Tap");
		HeaderController header = Make("Header", menu.gameObject, false).AddComponent<HeaderController>();
		menu.header = header.gameObject;
		header.coin = Label("Coin", menu.header);
		header.coinStackSound = Clip("Coin Stack");
		Button("Back Button", menu.header, menu, "BackButtonClick");
		menu.shopButton = Button("Shop Button", menu.header, menu, "ShopButtonClick");
		menu.background = Make("Background", menu.gameObject, false);
		gui.background = menu.background.AddComponent<UISprite>();

		MapPanelController map = Make("Map Panel", menu.gameObject, false).AddComponent<MapPanelController>();
		menu.mapPanel = map.gameObject;
		map.unlockDialogPrefab = unlockDialog;
		string[] themeNames = { "Classic", "Brick", "Cloud", "Iron", "Wooden" };
		GameObject[] themes = Carousel(menu.mapPanel, themeNames, map, "UnlockThemeOnClick");
		for(int i = 0; i < themes.Length; i++) Button(themeNames[i], themes[i], menu, "MapItemClick");
		map.scrollView = themes[0].transform.parent.GetComponent<UIScrollView>();
		map.leftArrow = map.transform.FindChild("Left Arrow").gameObject;
		map.righArrow = map.transform.FindChild("Right Arrow").gameObject;
		map.classicMap = themes[0];
		map.brickMap = themes[1];
		map.cloudMap = themes[2];
		map.ironMap = themes[3];
		map.woodenMap = themes[4];

		CharacterPanelController character = Make("Character Panel", menu.gameObject, false).AddComponent<CharacterPanelController>();
		menu.characterPanel = character.gameObject;
		character.unlockDialogPrefab = unlockDialog;
		GameObject[] characters = Carousel(menu.characterPanel, new[] { "Ball", "Superman", "Chicken", "Magneto", "Knight" }, character, "UnlockCharacter");
		character.scrollView = characters[0].transform.parent.GetComponent<UIScrollView>();
		character.centerOnChild = character.scrollView.GetComponent<UICenterOnChild>();
		character.leftArrow = character.transform.FindChild("Left Arrow").gameObject;
		character.righArrow = character.transform.FindChild("Right Arrow").gameObject;
		character.ballItem = characters[0];
		character.supermanItem = characters[1];
		character.chickenItem = characters[2];
		character.magnetoItem = characters[3];
		character.knightItem = characters[4];
		Button("Upgrade Button", menu.characterPanel, menu, "UpgradeButtonClick");
		character.playButton = Button("Play Button", menu.characterPanel, gui, "PlayButtonClick").GetComponent<UIButton>();

		menu.upgradePanel = Make("Upgrade Panel", menu.gameObject, false);
		menu.upgradePanel.AddComponent<PanelBaseController>();

		ShopPanelController shop = Make("Shop Panel", menu.gameObject, false).AddComponent<ShopPanelController>();
		menu.shopPanel = shop.gameObject;
		shop.scrollView = Make("Scroll View", menu.shopPanel).AddComponent<UIScrollView>();
		shop.scrollView.gameObject.AddComponent<UIPanel>();
		shop.grid = Make("Grid", shop.scrollView.gameObject).AddComponent<UIGrid>();
		foreach(string pack in new[] { "10000", "50000", "150000", "400000" }) Button(pack + " Coin Pack", shop.grid.gameObject, shop, "Buy" + pack + "CoinPack");
		shop.doubleCoinItem = Button("Double Coin", shop.grid.gameObject, shop, "BuyDoubleCoin");
		shop.removeAdsItem = Button("Remove Ads", shop.grid.gameObject, shop, "BuyRemoveAds");
		shop.grid.Reposition();
		menu.restoreButton = Button("Restore Button", menu.shopPanel, shop, "RestoreInApp");

		HighScorePanelController highScore = Make("High Score Panel", menu.gameObject, false).AddComponent<HighScorePanelController>();
		menu.highScorePanel = highScore.gameObject;
		highScore.coins = Label("Coins", menu.highScorePanel);
		highScore.highestDistance = Label("Highest Distance", menu.highScorePanel);
		highScore.totalCoins = Label("Total Coins", menu.highScorePanel);
		highScore.totalDistance = Label("Total Distance", menu.highScorePanel);
		highScore.mostCoin = Label("Most Coin", menu.highScorePanel);
		highScore.mostMonster = Label("Most Monster", menu.highScorePanel);
		highScore.totalMonster = Label("Total Monster", menu.highScorePanel);
	}

	static GameObject Box(string name, GameObject parent, float width, float height, string tag = null) {
		GameObject go = Make(name, parent);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite(width, height);
		if(tag != null) {
			go.tag = tag;
			go.AddComponent<Collider2D>();
		}
		return go;
	}

	/// <summary>
	/// A game scene: the view is 10 high and about 5.6 wide; sections are one view high.
	/// </summary>
	static void BuildGame(bool iron) {
		Camera camera = Make("Main Camera").AddComponent<Camera>();
		camera.orthographicSize = 5;
		GameObject bottomBorder = Make("Bottom Border", null, true, 0, -6);
		Make("Player").AddComponent<Rigidbody2D>();

		GameObject prefabs = Make("Prefabs", null, false);
		GameObject envi = Make(iron ? "Iron Envi" : "Wooden Envi", prefabs);
		EnviController section = iron ? (EnviController)envi.AddComponent<IronEnviController>() : envi.AddComponent<WoodenEnviController>();
		section.top = Make("Top", envi, true, 0, 5).transform;
		section.bottom = Make("Bottom", envi, true, 0, -5).transform;
		section.left = Make("Left", envi, true, -2.8f, 0).transform;
		section.right = Make("Right", envi, true, 2.8f, 0).transform;
		section.obstaclePrefab = Box("Platform", prefabs, 1.2f, 0.3f, "Obstacles");
		section.monsterPrefabs = new GameObject[8];
		for(int i = 0; i < 8; i++) {
			section.monsterPrefabs[i] = Make("Monster " + (i + 1), prefabs);
			Box("Body", section.monsterPrefabs[i], 0.8f, 0.8f, "Monster").AddComponent<Animator>();
		}
		section.trapPrefabList = new GameObject[3];
		for(int i = 0; i < 3; i++) section.trapPrefabList[i] = Box("Trap " + (i + 1), prefabs, 0.8f, 0.3f, "Trap");
		section.singleCoinPrefab = Box("Single Coin", prefabs, 0.4f, 0.4f);
		section.doubleCoinPrefab = Box("Double Coin", prefabs, 0.8f, 0.4f);
		section.tripleCoinPrefab = Box("Triple Coin", prefabs, 1.2f, 0.4f);

		GameObject controller = Make("GameController");
		if(iron) controller.AddComponent<IronGameController>().ironEnviPrefab = envi;
		else controller.AddComponent<WoodenGameController>().woodenEnviPrefab = envi;
		for(int i = 0; i < 3; i++) Object.Instantiate(envi, new Vector3(0, 10 * i, 0), Quaternion.identity);

		GameObject foreground = Box("Start Foreground", null, 5.6f, 3f);
		foreground.transform.position = new Vector3(0, -3.5f, 0);
		foreground.AddComponent<StartForegroundController>().bottomBorder = bottomBorder.transform;
		Box("Background", null, 4, 8).AddComponent<AutoStretchImage>();
		Make("Coin Icon", camera.gameObject, true, 0, 4.5f).AddComponent<AnchorToCamera>().xOffset = 0.5f;
	}
}
