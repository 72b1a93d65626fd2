// The example's scenes, built in code as the engine would load them from the scene files: the
// objects, names, tags, children and sounds that the scripts look up. Art is left out: a
// Renderer, Texture2D or sprite stands where the scenes had meshes, textures and images.
using System;
using UnityEngine;

/// <summary>
/// Each builder makes its scene's objects at the moment the scene is loaded, so every load of a
/// scene gets fresh objects made by the same code.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The order is load-bearing: Register names the level scenes from it ("City1" to "City21",
	/// then "Jungle1" and so on), and MainMenu gives each stage's PlayStage its index here, so
	/// PlayCity gets 0, PlayJungle 1 and PlayCountry 2.
	/// </summary>
	public static readonly string[] stageNames = { "City", "Jungle", "Country" };

	// The level's layout: the start pad at z 0 and the landing platform LandingZ ahead.
	public const float LandingZ = 40f;

	/// <summary>
	/// Registers 3 named scenes plus 3 × 21 = 63 level scenes. Every level scene shares the one
	/// Level builder, so all 63 have the same layout and differ only in name.
	/// </summary>
	public static void Register()
	{
		EngineHost.Scene("Launch", Launch);
		EngineHost.Scene("LoadLevelScene", () => Add<LoadScene>(Make("Loader")));
		EngineHost.Scene("MainMenu", MainMenu);
		foreach (string stage in stageNames)
			for (int n = 1; n <= 21; n++)
				EngineHost.Scene(stage + n, Level);
	}

	public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		// The parent is set before localPosition, so x, y and z are relative to the parent. With
		// no parent the object is a root, for example Waypoint1 at (10, 6, 20) under the root
		// Waypoints at the origin.
		GameObject go = new GameObject(name);
		if (parent)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

	/// <summary>
	/// Returns the same object so calls can nest, as in Box(Scaled(Make(...), ...)).
	/// </summary>
	public static GameObject Scaled(GameObject go, float x, float y, float z)
	{
		go.transform.localScale = new Vector3(x, y, z);
		return go;
	}

	public static BoxCollider Box(GameObject go, bool trigger = false)
	{
		// Colliders are solid by default. Only the rockets and the bubble faces pass true to make
		// trigger boxes.
		BoxCollider box = Add<BoxCollider>(go);
		box.isTrigger = trigger;
		return box;
	}

	static GameObject Tagged(GameObject go, string tag)
	{
		go.tag = tag;
		return go;
	}

	static SpriteText Text(string name, GameObject parent, string text = "")
	{
		SpriteText t = Add<SpriteText>(Make(name, parent));
		t.Text = text;
		return t;
	}

	static PackedSprite Sprite(string name, GameObject parent) { return Add<PackedSprite>(Make(name, parent)); }

	static GameObject WithRenderer(string name, GameObject parent)
	{
		GameObject go = Make(name, parent);
		Add<Renderer>(go);
		return go;
	}

	static void Launch()
	{
		GameObject app = Make("App");
		Add<InitApp>(app);
		Add<LandingController>(app);
	}

	static void MainMenu()
	{
		GameObject copter = Tagged(Make("MenuCopter", null, 0, 5, 0), "Player");
		GameObject waypoints = Make("Waypoints");
		Make("Waypoint1", waypoints, 10, 6, 20);
		Make("Waypoint2", waypoints, 10, 8, 40);
		Make("Waypoint3", waypoints, -10, 6, 50);
		Make("Waypoint4", waypoints, -10, 5, 10);
		GameObject title = EngineHost.Prefab(Make("MenuTitle"));
		Text("Title", title, "Main menu");
		MenuHele hele = Add<MenuHele>(copter);
		hele.m_prop = Make("Prop", copter);
		hele.m_wayPointListParent = waypoints;
		hele.m_GUIObject = title;

		GameObject cam = Camera(3, 10, 5);
		Add<GlobalRenderSettings>(cam).m_ambColor = new Color(0.5f, 0.5f, 0.5f);

		// The GUI root, the Leaderboards root, the level HUD and the level GUI all sit at y 1000,
		// far above the world objects, which stay below y 10.
		GameObject gui = Make("GUI", null, 0, 1000, 0);
		// Program's show command lists the CurrentPanel of every UIPanelManager in the scene, so
		// this one and any made by the level GUI are printed.
		GameObject panels = Tagged(Make("PanelManager", gui), "PanelManager");
		UIPanelManager panelManager = Add<UIPanelManager>(panels);
		GameObject labels = Make("BuyPanelLabels", panels);
		Text("ProductDescription Label", labels);
		Text("Price Label", labels);
		Text("AccountsCoin Label", labels);
		Sprite("Product Title", labels);
		Sprite("ItemSprite", labels);
		Sprite("ItemSprite2", labels);
		GameObject buyPanel = Make("Buy Panel", panels);
		// The one Buy Panel is shared: each Shop call below gets it as m_panelSettingObj, together
		// with the same panel manager.
		Add<panelSettings>(buyPanel).m_mainPanelMan = panelManager;

		GameObject stageSelect = Make("StageSelect", gui);
		Add<SetLevels>(stageSelect).m_stageName = Sprite("StageName", stageSelect).gameObject;
		GameObject stages = Make("Stages", Make("StagePanel", stageSelect));
		// Makes Stage1 to Stage3. Each holds a play object named after its stage, with that
		// stage's index, and a StageLock renderer.
		for (int i = 0; i < stageNames.Length; i++)
		{
			GameObject stage = Make("Stage" + (i + 1), stages);
			Add<PlayStage>(Make("Play" + stageNames[i], stage)).m_stageIdx = i;
			WithRenderer("StageLock", stage);
		}

		GameObject levels = Make("Levels", gui);
		Add<ShowTimes>(levels);
		// The buttons are named Level1 to Level21, but m_levelNumber is zero-based, so Level1
		// carries 0. Each button has three levelReward sprites and a Lock renderer.
		for (int n = 0; n < 21; n++)
		{
			GameObject button = Make("Level" + (n + 1), levels);
			Add<UIActionBtn>(button);
			for (int s = 0; s < 3; s++)
				Sprite("levelReward", button);
			WithRenderer("Lock", button);
			LevelSelect level = Add<LevelSelect>(button);
			level.m_levelNumber = n;
			level.m_levelNumberText = Text("Number", button);
			level.m_timesText = Text("Time", button);
		}

		// Each item name is both the button's object name and its identifier, so names such as
		// "Defualt" must match exactly. Level uses the same names for the skin textures.
		Shop("SkinShop", 0, gui, panels, buyPanel, "Defualt:0", "Bee:500", "Camo:500", "DigiCamo:1000", "Flame:1000", "Heart:1000",
			"Rainbow:1500", "Rescue:1500", "Tiger:2000", "TopSecret:2000", "Zebra:2500", "Lightning:2500");
		Shop("CopterShop", 1, gui, panels, buyPanel, "DefualtCopter:0", "ProCopter:2000", "SuperCopter:5000", "CrazyCopter:10000");
		Shop("PowerUpShop", 1, gui, panels, buyPanel, "BaddieBlaster:1000", "BubbleShield:400");
		Shop("UpgradeShop", 1, gui, panels, buyPanel, "agilityupgrade1:1500", "speedupgrade1:1500");
		Shop("CoinShop", 2, gui, panels, buyPanel, "Coins10000:0", "Coins75000:0", "Coins200000:0", "Coins1000000:0");

		// The leaderboard objects sit under their own root, outside GUI. ScoreItem is the list
		// entry holding the Name and Score texts.
		GameObject boards = Make("Leaderboards", null, 0, 1000, 0);
		GameObject scoreItem = EngineHost.Prefab(Make("ScoreItem"));
		Text("Name", scoreItem);
		Text("Score", scoreItem);
		OpenFeintController feint = Add<OpenFeintController>(boards);
		feint.scrollList = Add<UIScrollList>(Make("ScoreList", boards));
		feint.m_leftArrow = Add<UIButton>(Make("LeftArrow", boards)).gameObject;
		feint.m_rightArrow = Add<UIButton>(Make("RightArrow", boards)).gameObject;
		feint.listContainer = Add<UIListItemContainer>(scoreItem);
		feint.stageSprite = Sprite("BoardStage", boards);

		Add<TapjoyManagerScript>(Make("Tapjoy", gui));
		SocialMediaScript social = Add<SocialMediaScript>(Make("Social", gui));
		social.twitterCopy = Text("ShareText", gui);
		// The menu's coin text uses coin text type 1. The level's CoinsEarned text uses type 0.
		Add<CoinsScript>(Text("CoinTotal", gui).gameObject).m_coinTextType = 1;

		GameObject banner = Make("TopBanner", gui);
		WithRenderer("iPadAd", banner);
		WithRenderer("iPhoneAd", banner);
		MenuInvokeMethods methods = Add<MenuInvokeMethods>(Make("MenuMethods", gui));
		methods.m_panelManagerObj = panels;
		methods.m_topBanner = banner;
		methods.m_social = social;
		methods.m_playerAccountObj = Text("Account", gui).gameObject;
		methods.m_soundOnButton = Add<UIButton>(Make("SoundOnButton", gui));
		methods.m_soundOffButton = Add<UIButton>(Make("SoundOffButton", gui));

		GameObject hud = Make("HUD", gui);
		GameObject adBanner = WithRenderer("AdBanner", hud);
		AdBanner ads = Add<AdBanner>(adBanner);
		ads.m_iPhoneAd = WithRenderer("iPhoneBanner", adBanner);
		ads.m_iPadAd = WithRenderer("iPadBanner", adBanner);
		WithRenderer("LevelBand", adBanner);
		Add<NADSDeviceScale>(adBanner);
		HUDAlignment align = Add<HUDAlignment>(hud);
		align.topElements = Make("TopElements", hud).transform;
		align.leftButtons = Make("LeftButtons", hud).transform;
		align.rightButtons = Make("RightButtons", hud).transform;
		align.NadzBanner = adBanner;
	}

	// A shop: items "name:price" in order, each with its tick sprite, under an itemManager.
	static void Shop(string name, int type, GameObject gui, GameObject panels, GameObject buyPanel, params string[] items)
	{
		// The item buttons are children of the shop object, in the order given, and m_itemOrderIdx
		// records that same position.
		GameObject shop = Make(name, gui);
		for (int i = 0; i < items.Length; i++)
		{
			// "Bee:500" gives item[0] "Bee" and item[1] "500". An entry without a colon throws
			// IndexOutOfRangeException, and a price that is not an integer throws FormatException
			// from int.Parse.
			string[] item = items[i].Split(':');
			GameObject button = Make(item[0], shop);
			Add<UIButton>(button);
			// Type 2 is the coin shop, whose items get no Tick sprite. Types 0 and 1 do.
			if (type != 2)
				Sprite("Tick", button);
			ShopItemScript script = Add<ShopItemScript>(button);
			script.m_identifierName = item[0];
			script.m_itemPrice = int.Parse(item[1]);
			// Gives, for example, "Bee for 500 coins". The coin shop's items read "Coins10000 for
			// 0 coins".
			script.m_descriptionString = item[0] + " for " + item[1] + " coins";
			script.m_itemOrderIdx = i;
			script.m_shopType = type;
			// Items are uniquely selectable everywhere except in the power-up and upgrade shops.
			script.m_uniquSelectable = name != "PowerUpShop" && name != "UpgradeShop";
			// Only upgrade items get a group: agilityupgrade1 gets 0 and speedupgrade1 gets 1. All
			// other items get -1.
			script.m_selectableGroup = name == "UpgradeShop" ? i : -1;
		}
		itemManager manager = Add<itemManager>(shop);
		manager.m_shopTypeIdx = type;
		manager.m_panelManagerObj = panels;
		manager.m_panelSettingObj = buyPanel;
	}

	static GameObject Camera(float y, float back, float ahead)
	{
		// The camera starts back along -z at (0, y, -back), while m_posOffset holds +back. With
		// MainMenu's Camera(3, 10, 5), the camera starts at (0, 3, -10), with offset (0, 3, 10)
		// and look-at offset (0, 0, 5).
		GameObject cam = Make("Main Camera", null, 0, y, -back);
		Add<Camera>(cam);
		Add<AudioListener>(cam);
		CameraScript script = Add<CameraScript>(cam);
		script.m_posOffset = new Vector3(0, y, back);
		script.m_lookatOffset = new Vector3(0, 0, ahead);
		// Each of these three colours has one field, named for city, forest or barn.
		script.m_cityColor = new Color(0.6f, 0.8f, 1f);
		script.m_forestColor = new Color(0.4f, 0.7f, 0.4f);
		script.m_barnColor = new Color(0.9f, 0.7f, 0.4f);
		return cam;
	}

	static GameObject Effect(string name)
	{
		// The three explosions made this way are shared: both rockets and the Helecopter reference
		// the same three objects.
		GameObject effect = EngineHost.Prefab(Make(name));
		Add<ParticleEmitter>(effect);
		return effect;
	}

	static void Level()
	{
		GameObject container = Make("GameContainer");
		// The floor is centred at z 100 and is 240 long, so it spans z -20 to 220 and x -10 to 10.
		// Its top face is at y 0.
		Box(Scaled(Make("Floor", container, 0, -0.5f, 100), 20, 1, 240));
		// The start pad is centred at y 0.25 and is 0.5 high, so it rests on the floor. SpawnPoint
		// is a child 1 unit above its centre in the pad's local space.
		GameObject start = Tagged(Make("StartPlatform", container, 0, 0.25f, 0), "Start");
		Scaled(start, 4, 0.5f, 4);
		Box(start);
		Make("SpawnPoint", start, 0, 1f, 0);
		GameObject star = Tagged(Make("Star", container, 0, 4.5f, 10), "Star");
		Box(star);
		Add<StarScript>(star);
		// The box and the "Obsticle" tag sit on the child Block, not on the Obstacle parent at
		// (-5, 0, 15). The block is 8 high and 2 wide.
		GameObject obstacle = Tagged(Make("Block", Make("Obstacle", container, -5, 0, 15)), "Obsticle");
		Box(Scaled(obstacle, 2, 8, 2));
		GameObject landing = Tagged(Make("LandingPlatform", container, 0, 0.25f, LandingZ), "EndPlatform");
		// The landing root carries the tag and the Ending script, while its solid 6 × 0.5 × 12 box
		// is on the child EndingPlatform.
		Box(Scaled(Make("EndingPlatform", landing), 6, 0.5f, 12));
		GameObject sounds = Make("EndSounds", landing);
		for (int i = 0; i < 5; i++)
			Add<AudioSource>(sounds);
		Add<Ending>(landing);

		// The player's body has gravity off but is not kinematic, so physics can still move it.
		// Program's show command finds it by the Player tag.
		GameObject player = Tagged(Make("Player", container), "Player");
		Add<Rigidbody>(player).useGravity = false;
		Box(Scaled(player, 1, 0.6f, 1.5f));
		for (int i = 0; i < 4; i++)
			Add<AudioSource>(player);
		GameObject prop = Tagged(Make("Prop", player, 0, 0.6f, 0), "Prop");
		// The prop is kinematic, so it follows the player as a child rather than falling or being
		// pushed.
		StillBody(prop);
		GameObject model = WithRenderer("Model", player);
		GameObject upgrades = Make("Upgrades", player);
		// Each upgrade is an empty holder with a Pattern renderer under it. Only agilityupgrade1
		// and speedupgrade1 are sold in the upgrade shop.
		foreach (string pattern in new[] { "agilityupgrade1", "agilityupgrade2", "speedupgrade1", "speedupgrade2" })
			WithRenderer("Pattern", Make(pattern, upgrades));

		GameObject explosion1 = Effect("Explosion1"), explosion2 = Effect("Explosion2"), explosion3 = Effect("Explosion3");
		GameObject[] rockets = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			// Index 0 is the left rocket at local x 0.7, and index 1 is the right rocket at -0.7.
			// BaddieBlaster receives them in that order.
			GameObject rocket = Tagged(Make(i == 0 ? "LeftRocket" : "RightRocket", player, i == 0 ? 0.7f : -0.7f, -0.2f, 0), "PlayerMissile");
			rocket.transform.localRotation = Quaternion.Euler(0, 180, 0);
			Add<ParticleEmitter>(Make("Flame", Make("Trail", rocket)));
			Add<Renderer>(rocket);
			Add<AudioSource>(rocket);
			StillBody(rocket);
			// A kinematic trigger box, so a rocket detects overlaps without being pushed by
			// contacts.
			Box(Scaled(rocket, 0.3f, 0.3f, 1), true);
			PlayerMissile missile = Add<PlayerMissile>(rocket);
			missile.m_explosion1 = explosion1;
			missile.m_explosion2 = explosion2;
			missile.m_explosion3 = explosion3;
			rockets[i] = rocket;
		}

		Helecopter hele = Add<Helecopter>(player);
		hele.m_prop = prop;
		hele.m_upgrades = upgrades;
		hele.m_explosion1 = explosion1;
		hele.m_explosion2 = explosion2;
		hele.m_explosion3 = explosion3;
		hele.m_onFireSmoke = Effect("FireSmoke");
		hele.m_starParticleObj = EngineHost.Prefab(Make("BoostStars"));
		Add<TrailRenderer>(hele.m_starParticleObj);
		// The level GUI and the bubble shield are built here, and only the Helecopter holds a
		// reference to them.
		hele.m_guiObj = LevelGui();
		hele.m_bubbleShield = Bubble();
		Add<HandleCollision>(player);
		BaddieBlaster blaster = Add<BaddieBlaster>(player);
		blaster.m_leftRocket = rockets[0];
		blaster.m_rightRocket = rockets[1];
		HelecopterMaterial skins = Add<HelecopterMaterial>(player);
		skins.m_model = model;
		skins.m_defualt = Skin("Defualt");
		skins.m_bee = Skin("Bee");
		skins.m_camo = Skin("Camo");
		skins.m_digiCamo = Skin("DigiCamo");
		skins.m_flame = Skin("Flame");
		skins.m_heart = Skin("Heart");
		skins.m_rainbow = Skin("Rainbow");
		skins.m_rescue = Skin("Rescue");
		skins.m_tiger = Skin("Tiger");
		skins.m_topSecret = Skin("TopSecret");
		skins.m_zebra = Skin("Zebra");
		skins.m_lightning = Skin("Lightning");
		BlobShadow shadow = Add<BlobShadow>(player);
		shadow.m_shadowObject = player;
		// The shadow plane is a separate root made by Prefab, not a child of the player.
		shadow.m_shadowPlane = EngineHost.Prefab(WithRenderer("Shadow", null));

		GameObject cam = Camera(2.5f, 7, 5);
		GameObject hud = Make("HUD", null, 0, 1000, 0);
		GameObject buttons = Make("GameButtons", hud);
		// The three steering buttons are wired into UIController, which is on the camera. The
		// blaster and bubble buttons below are only tagged, not stored in any field here.
		UIController controller = Add<UIController>(cam);
		controller.m_leftButton = GameButton("left button", buttons, 100, 120);
		controller.m_rightButton = GameButton("right button", buttons, 100, 120);
		controller.m_liftButton = GameButton("lift button", buttons, 160, 120);
		Tagged(GameButton("BaddieBlaster", buttons, 80, 80), "BlasterButton");
		Tagged(GameButton("BubbleShieldButton", buttons, 80, 80), "BubbleButton");
		GameObject top = Make("TopElements", hud);
		// Three LevelTiming texts, each with exactly one flag set: the level number, the best time
		// and the running time.
		Add<LevelTiming>(Text("LevelNumber", top).gameObject).m_levelNumberFlag = true;
		Add<CoinsScript>(Text("CoinsEarned", top).gameObject).m_coinTextType = 0;
		GameObject right = Make("RightButtons", hud);
		Add<LevelTiming>(Text("BestTimeText", right).gameObject).m_besLevelTime = true;
		Add<LevelTiming>(Text("LevelTime", right).gameObject).m_runningLevelTime = true;
		// Unlike the menu's HUD, this one gets GameButtons, but no leftButtons and no NadzBanner.
		HUDAlignment align = Add<HUDAlignment>(hud);
		align.topElements = top.transform;
		align.rightButtons = right.transform;
		align.GameButtons = buttons;
	}

	// A body that physics leaves where its parent or its script puts it.
	static void StillBody(GameObject go)
	{
		Rigidbody body = Add<Rigidbody>(go);
		body.isKinematic = true;
		body.useGravity = false;
	}

	static Texture2D Skin(string name) { return new Texture2D { name = name }; }

	/// <summary>
	/// Button sizes used in Level: left and right are 100 × 120, lift is 160 × 120, and blaster and
	/// bubble are 80 × 80. Each button also gets a solid box.
	/// </summary>
	static GameObject GameButton(string name, GameObject parent, float width, float height)
	{
		GameObject button = Make(name, parent);
		UIActionBtn action = Add<UIActionBtn>(button);
		action.width = width;
		action.height = height;
		Box(button);
		return button;
	}

	// The level's GUI, made by the copter at its start: its panels, their methods and the win panel.
	static GameObject LevelGui()
	{
		// Everything in the level GUI hangs under the object named GUICamera, which has no Camera
		// component. The names "PanalMethods" and "WinPanal" are used exactly as written.
		GameObject gui = EngineHost.Prefab(Make("LevelGUI", null, 0, 1000, 0));
		GameObject cam = Make("GUICamera", gui);
		GameObject panels = Make("PanelManager", cam);
		Add<UIPanelManager>(panels);
		GameObject methods = Make("PanalMethods", cam);
		MenuInvokeMethods invoke = Add<MenuInvokeMethods>(methods);
		SocialMediaScript social = Add<SocialMediaScript>(methods);
		social.twitterCopy = Text("ShareText", cam);
		invoke.m_panelManagerObj = panels;
		invoke.m_social = social;
		invoke.m_playerAccountObj = Text("Account", cam).gameObject;
		GameObject win = Make("WinPanal", cam);
		foreach (string child in new[] { "StarOne", "StarTwo", "StarThree", "TwitterButton", "FacebookButton", "EmailButton" })
			WithRenderer(child, win);
		Add<UIStarScript>(win);
		GameObject skips = Make("ShowSkips", cam);
		// SkipButton lives under ShowSkips, while NextLevelButton is a sibling under GUICamera and
		// is handed to ShowSkips.
		Box(Add<UIButton>(Make("SkipButton", skips)).gameObject);
		Add<ShowSkips>(skips).m_nextLevelButton = Add<UIButton>(Make("NextLevelButton", cam)).gameObject;
		Add<SkipText>(Make("SkipText", cam)).m_textObj = Text("SkipCount", cam).gameObject;
		GameObject buyBubble = Make("BuyBubbleButton", cam);
		Add<UIBtnChangePanel>(buyBubble);
		Add<DisableBubbleBuy>(buyBubble);
		return gui;
	}

	// The bubble shield: five trigger faces (0 left, 1 right, 2 bottom, 3 top, 4 front) around the
	// copter, which flies turned 180 degrees about y. Rays (the copter's shadow) pass through them.
	static GameObject Bubble()
	{
		// Both the root and each face carry the Bubble tag. The root has two AudioSources.
		GameObject bubble = Tagged(EngineHost.Prefab(Make("BubbleShield")), "Bubble");
		Add<Renderer>(bubble);
		Add<AudioSource>(bubble);
		Add<AudioSource>(bubble);
		Add<BubbleShield>(bubble);
		// Row index equals side: side 0 is at x -1.2, side 1 at x 1.2, side 2 at y -1.2, side 3 at
		// y 1.2, and side 4 at z -1.8.
		float[,] faces = { { -1.2f, 0, 0 }, { 1.2f, 0, 0 }, { 0, -1.2f, 0 }, { 0, 1.2f, 0 }, { 0, 0, -1.8f } };
		for (int side = 0; side < 5; side++)
		{
			GameObject face = Tagged(Make("Face" + side, bubble, faces[side, 0], faces[side, 1], faces[side, 2]), "Bubble");
			// Layer 2 is Unity's built-in Ignore Raycast layer.
			face.layer = 2;
			// Each face is thin along its own axis: sides 0 and 1 are 0.2 × 2 × 2, sides 2 and 3
			// are 2 × 0.2 × 2, and side 4 is 2 × 2 × 0.2.
			Scaled(face, side < 2 ? 0.2f : 2, side == 2 || side == 3 ? 0.2f : 2, side == 4 ? 0.2f : 2);
			Box(face, true);
			// Each face's BubbleCollision carries its side number, the same index as in the table
			// above.
			Add<BubbleCollision>(face).m_bubbleSide = side;
		}
		return bubble;
	}
}
