// The start's scene: what Unity would load from the game's scene, built here from the real classes
// of src/ through the engine stand-in: objects, components, wired fields and buttons. Art is a blank
// placeholder: plain colours and empty sprites.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class Scene
{
	/// <summary>
	/// One map per level. A line is a row of cells along x; the first row is at z = 0, the next at
	/// z = -1. Cells: . floor, S start, E exit, B block to climb, W wall, L lower floor, r b g Limit
	/// blocks of colour 1, 2, 3, 1 2 3 ColorGiver tiles, T ColorTaker, M switch, m moving platform,
	/// o rotating platform (turned at start), P portals (paired in order).
	/// </summary>
	static readonly string[][] maps =
	{
		new[] { "S..E" },
		new[] { "S.B.L.E", " W" },
		new[] { "Sb1T..r.E", "g..." },
		new[] { "S1M.m. o E" },
		new[] { "S.P  P.E" },
		new[] { "S...E" },
		new[] { "S.", " .", " .E" },
		new[] { "S.B.E" },
		new[] { "S..L.E" },
		new[] { "S..E" },
		new[] { "S..E" },
		new[] { "S..E" },
	};

	/// <summary>The step limits for three, two and one stars.</summary>
	static readonly int[,] limits =
	{
		{ 3, 5, 7 }, { 6, 8, 10 }, { 8, 10, 12 }, { 9, 11, 13 }, { 4, 6, 8 }, { 4, 6, 8 },
		{ 4, 6, 8 }, { 4, 6, 8 }, { 5, 7, 9 }, { 3, 5, 7 }, { 3, 5, 7 }, { 3, 5, 7 },
	};

	/// <summary>The three options of each chosen colour.</summary>
	static readonly Color[][] palette =
	{
		new[] { new Color(0.9f, 0.2f, 0.2f), new Color(1f, 0.5f, 0f), new Color(1f, 0.4f, 0.7f) },
		new[] { new Color(0.2f, 0.4f, 0.9f), new Color(0f, 0.8f, 0.9f), new Color(0.5f, 0.3f, 0.9f) },
		new[] { new Color(0.2f, 0.8f, 0.3f), new Color(0.95f, 0.85f, 0.2f), new Color(0.9f, 0.9f, 0.9f) },
	};

	/// <summary>
	/// Every object made through Obj, in creation order. Find and Show scan this list, so among
	/// objects sharing a name the earliest active one wins.
	/// </summary>
	readonly List<GameObject> objects = new List<GameObject>();

	/// <summary>Unloads any scene, loads the saved preferences, builds and activates the game's scene and runs its first frame.</summary>
	public static Scene Build(bool portrait, string prefsFile)
	{
		// The prefs file and screen size are set before Make because Make reads Screen.width and
		// Screen.height to place the canvas and HUD. The first frame then runs LevelManager.Start,
		// which reads the saved current level.
		Engine.Reset();
		Engine.UsePrefsFile(prefsFile);
		// Portrait swaps the sides to 1080 by 1920; Swipe, the canvas size and every
		// Screen.height-based offset in the layouts follow from these numbers.
		Engine.SetScreen(portrait ? 1080 : 1920, portrait ? 1920 : 1080);
		var scene = new Scene();
		scene.Make();
		// This first frame runs Start on the now active behaviours; LevelManager.Start hides every
		// level map and begins the opening sequence.
		Engine.Frame();
		return scene;
	}

	void Make()
	{
		// The root stays inactive while building because Unity runs Awake and OnEnable only once
		// an object is active in the hierarchy. So singletons such as LevelManager and GameCenter
		// register, and every component wakes, only after all fields below are wired at the final
		// SetActive(true).
		GameObject root = Obj("Scene", null);
		root.SetActive(false);

		var platform = Obj("MultiplatformSupport", root.transform).AddComponent<MultiplatformSupport>();
		// All game-wide components share this one object; LevelManager reaches the others through
		// their static GetInstance, not through this object.
		GameObject manager = Obj("GameManager", root.transform);
		manager.AddComponent<LevelSaveData>();
		var colorOptions = manager.AddComponent<ColorOptions>();
		var commands = manager.AddComponent<Commands>();
		manager.AddComponent<GameCenter>();
		var spawner = manager.AddComponent<PlayerSpawner>();
		var levels = manager.AddComponent<LevelManager>();

		// GameUI.cam receives this rig's transform, not the camera's, so the camera is moved by
		// moving the rig at (0, 13.8, -10).
		GameObject rig = Obj("CameraRig", root.transform, 0, 13.8f, -10);
		platform.mainCam = Obj("MainCamera", rig.transform).AddComponent<Camera>();

		Obj("Pivot", root.transform).tag = "Pivot";
		// One cube serves both Commands and PlayerSpawner, so input and spawning act on the same
		// object.
		CubeController cube = Cube(root.transform);
		commands.mCubeController = cube;
		spawner.player = cube;
		spawner.cubeFallingSound = Clip("cubeFalling");

		GameObject maps = Obj("Maps", root.transform);
		// One entry per map, entry i holding level i + 1, which matches LevelManager's levelNumber
		// - 1 indexing; a map added without a matching row in limits makes limits[i, 0] throw.
		levels.levelData = new levelData[Scene.maps.Length];
		for (int i = 0; i < Scene.maps.Length; i++)
		{
			// Each row gives the highest step counts for three, two and one stars; with level 1's
			// row { 3, 5, 7 }, 4 steps earn 2 stars, 7 earn 1 and 8 earn none.
			levels.levelData[i].threeStarSteps = limits[i, 0];
			levels.levelData[i].twoStarSteps = limits[i, 1];
			levels.levelData[i].oneStarSteps = limits[i, 2];
			// Maps stay active under the root until the first frame, when LevelManager.Start
			// deactivates them all.
			levels.levelData[i].level = Level(i + 1, Scene.maps[i], maps.transform);
		}

		// At z = 20 the background sits behind the level geometry as seen from the camera rig at z
		// = -10.
		GameObject background = Obj("Background", root.transform, 0, 0, 20);
		background.AddComponent<Renderer>();
		var bg = background.AddComponent<BgColor>();
		bg.gradients = new Gradient[8];
		// Eight gradients stepping by i / 8: gradient 0 runs from top (0, 0.3, 1) to bottom (1,
		// 0.2, 0), gradient 4 from top (0.5, 0.3, 0.5) to bottom (0.5, 0.2, 0.5).
		for (int i = 0; i < 8; i++)
			bg.gradients[i] = new Gradient { colorTop = new Color(i / 8f, 0.3f, 1 - i / 8f), colorMid = new Color(0.5f, i / 8f, 0.5f), colorBot = new Color(1 - i / 8f, 0.2f, i / 8f), middle = 0.5f };

		// The canvas is the only object built with a RectTransform, which the next line's cast
		// needs. It sits at the screen's centre, e.g. (960, 540) in landscape, so its children's
		// local positions are offsets from the centre.
		GameObject canvas = Obj("Canvas", root.transform, Screen.width / 2, Screen.height / 2, 0, true);
		((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
		var ui = canvas.AddComponent<GameUI>();
		ui.cam = rig.transform;
		ui.bg = bg;
		ui.transition2 = Clip("transition");
		ui.audioManager = Obj("AudioManager", canvas.transform);
		// Hidden at start, so Program's click command reports nothing to click on the logo until
		// other code activates it.
		ui.logo = Btn("Logo", canvas.transform, 0, 0, ui.LogoClick).gameObject;
		ui.logo.SetActive(false);
		var pause = Obj("PauseUI", canvas.transform).AddComponent<PauseUI>();
		var language = Obj("LanguageOptions", canvas.transform).AddComponent<LanguageOptionsUI>();

		// Both layouts are always built, with objects of the same names; since Find prefers an
		// active object and then creation order, typed commands reach whichever layout is showing,
		// and the PC one if both are.
		Layout pc = MakeLayout(canvas.transform, ui, pause, language, colorOptions, true);
		Layout mobile = MakeLayout(canvas.transform, ui, pause, language, colorOptions, false);
		ui.mainMenuPC = pc.menu;
		ui.mainMenuMobile = mobile.menu;
		ui.pcHudUI = pc.hud;
		ui.mobileHudUI = mobile.hud;
		ui.PCStarRating = pc.rating;
		ui.mobileStarRating = mobile.rating;
		ui.PCLevelSelectionPages = pc.pages;
		ui.MobleLevelSelectionPages = mobile.pages;
		ui.PCLevelUI = pc.banner;
		ui.mobileLevelUI = mobile.banner;
		ui.soundTogglePC = pc.sound;
		ui.soundToggleMobile = mobile.sound;
		colorOptions.color1TogglePC = pc.colors[0];
		colorOptions.color2TogglePC = pc.colors[1];
		colorOptions.color3TogglePC = pc.colors[2];
		colorOptions.color1ToggleMobile = mobile.colors[0];
		colorOptions.color2ToggleMobile = mobile.colors[1];
		colorOptions.color3ToggleMobile = mobile.colors[2];
		// The option images handed to ColorOptions come from the PC toggles only; the mobile
		// toggles' images are not wired here.
		colorOptions.color1Options = Images(pc.colors[0]);
		colorOptions.color2Options = Images(pc.colors[1]);
		colorOptions.color3Options = Images(pc.colors[2]);

		ui.rateUs = Obj("RateUs", canvas.transform);
		Txt("RateText", ui.rateUs.transform, 0, 100, "Enjoying the game? Please rate it!");
		Btn("Rate", ui.rateUs.transform, -100, 0, ui.Rate);
		Btn("Later", ui.rateUs.transform, 100, 0, ui.RateLater);
		ui.rateUs.SetActive(false);

		GameObject gameOver = Obj("GameOver", canvas.transform);
		ui.GameOverAnimator = gameOver.AddComponent<Animator>();
		Txt("GameOverText", gameOver.transform, 0, 100, "You have finished every level!");
		Btn("GameOverHome", gameOver.transform, 0, 0, ui.GameOverToHome);
		ui.GameCompleteRateButton = Btn("GameCompleteRate", gameOver.transform, 0, -100, ui.Rate).gameObject;

		ui.PCtutorial = Tutorial("PCTutorial", canvas.transform, "Roll the cube with the arrow keys");
		ui.ControllerTutorial = Tutorial("ControllerTutorial", canvas.transform, "Roll the cube with the stick");
		ui.Mobiletutorial = Tutorial("MobileTutorial", canvas.transform, "Swipe to roll the cube");

		// Integer division on Screen.height puts the menu at local y 540 + 216 = 756 in landscape,
		// beyond the canvas's half height of 540, so it starts outside the canvas rectangle.
		pause.pauseMenu = Obj("PauseMenu", canvas.transform, 0, Screen.height / 2 + Screen.height / 5).transform;
		// Each pause button calls GameUI first and PauseUI.HidePause second, in the order their
		// listeners were added.
		Btn("Resume", pause.pauseMenu, 0, 0, ui.OnResume, pause.HidePause);
		Btn("PauseHome", pause.pauseMenu, 0, -100, ui.OnShowMainMenu, pause.HidePause);

		language.Options = Obj("LanguagePopup", canvas.transform);
		language.optionsBg = Img("LanguageBackground", language.Options.transform, 0, 0, new Color(0, 0, 0, 0.5f));
		language.optionsBox = Img("LanguageBox", language.Options.transform, 0, 0, Color.white).transform;
		// OnSetLanguage is added to the toggle's change event, while each option button calls
		// OnChangeSelection with its index, 0 for English and 1 for Spanish; no colours are given.
		language.toggleOption = Toggle("LanguageToggle", language.optionsBox, new[] { "English", "Spanish" }, null, language.OnSetLanguage);
		Btn("LanguageClose", language.optionsBox, 0, -100, language.HideOptions);

		GameObject pointer = Obj("VirtualPointer", canvas.transform);
		var virtualPointer = pointer.AddComponent<VirtualPointer>();
		virtualPointer.ParentRT = (RectTransform)canvas.transform;
		virtualPointer.mImage = pointer.AddComponent<Image>();
		virtualPointer.defaultSprite = new Sprite { name = "pointer" };
		virtualPointer.pressedSprite = new Sprite { name = "pointerPressed" };
		ui.virtualPointer = pointer;

		// Placed at x = 100, well away from the maps, which start at x = 0.
		GameObject examples = Obj("TweenExamples", root.transform, 100, 0, 0);
		var basics = examples.AddComponent<Basics>();
		basics.cubeA = Obj("CubeA", examples.transform, 0, 0, 0).transform;
		basics.cubeB = Obj("CubeB", examples.transform, 0, 0, 3).transform;
		examples.AddComponent<Sequences>().target = Obj("Target", examples.transform, 0, 0, 6).transform;

		// Activating the root now runs Awake on every component built above, with all references
		// already set.
		root.SetActive(true);
	}

	CubeController Cube(Transform root)
	{
		// The cube starts at (0, 1, 0), above the S cell of the first map.
		GameObject go = Obj("Cube", root, 0, 1, 0);
		go.AddComponent<Rigidbody>();
		go.AddComponent<StepsPerLevel>();
		var cube = go.AddComponent<CubeController>();
		cube.rollSound = Clip("roll");
		cube.swipeSound = Clip("swipe");
		cube.differentColorSound = Clip("wrongColor");
		cube.rightColorSound = Clip("rightColor");
		// front -z, back +z, right -x, left +x, up +y, down -y, as CubeController.Reset names them
		string[] names = { "Front", "Back", "Right", "Left", "Up", "Down" };
		Vector3[] normals = { Vector3.back, Vector3.forward, Vector3.left, Vector3.right, Vector3.up, Vector3.down };
		FaceDirection[] directions = { FaceDirection.front, FaceDirection.back, FaceDirection.right, FaceDirection.left, FaceDirection.up, FaceDirection.down };
		cube.sides = new CubeSide[6];
		for (int i = 0; i < 6; i++)
		{
			Vector3 n = normals[i];
			// Each face sits half a unit out along its normal with a trigger box 0.1 thick along
			// that normal and 0.8 across it; Front, with normal (0, 0, -1), sits at (0, 0, -0.5)
			// with size (0.8, 0.8, 0.1).
			GameObject face = Obj(names[i], go.transform, n.x / 2, n.y / 2, n.z / 2);
			var box = face.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(n.x != 0 ? 0.1f : 0.8f, n.y != 0 ? 0.1f : 0.8f, n.z != 0 ? 0.1f : 0.8f);
			face.AddComponent<Renderer>();
			// i / 2 pairs opposite faces: Front and Back get colour 0, Right and Left 1, Up and
			// Down 2.
			Colored(face, i / 2);
			cube.sides[i] = face.AddComponent<CubeSide>();
			cube.sides[i].currentDirection = directions[i];
			cube.sides[i].colorPick = Clip("colorPick");
		}
		// The shadow is a sibling of the cube under the root, not its child, and follows the cube
		// through FollowObject.
		cube.shadow = Obj("Shadow", root);
		cube.shadow.AddComponent<FollowObject>().target = go.transform;
		return cube;
	}

	GameObject Level(int number, string[] map, Transform parent)
	{
		// Cells are laid out with x to the right and row r at z = -r. Most tiles carry an "x_row"
		// suffix, so the exit in "S..E" becomes "Exit3_0", while moving and rotating platforms
		// share plain names, so Find reaches only the first active one.
		GameObject level = Obj("Map" + number, parent);
		var platforms = new List<IDynamicPlatform>();
		var switches = new List<MoveButton>();
		var portals = new List<Portal>();
		for (int row = 0; row < map.Length; row++)
			for (int x = 0; x < map[row].Length; x++)
			{
				char c = map[row][x];
				string at = x + "_" + row;
				// A space leaves a hole: nothing is built in that cell.
				if (c == ' ')
					continue;
				if (c == 'L')
				{
					// A lower floor is one unit down, with no tile at the normal height.
					Block("Floor" + at, level.transform, x, -1, -row);
					continue;
				}
				if (c == 'm')
				{
					// Built two units below the floor level.
					var moving = Block("MovingPlatform", level.transform, x, -2, -row).AddComponent<MovingPlatform>();
					moving.finalPos = 2;
					moving.moveSpeed = 0.5f;
					platforms.Add(moving);
					continue;
				}
				if (c == 'o')
				{
					GameObject bar = Block("RotatingPlatform", level.transform, x, 0, -row);
					// The collider is three units long on the bar's local x; after the 90-degree
					// turn about y that length runs along world z, across the rows.
					bar.GetComponent<BoxCollider>().size = new Vector3(3, 1, 1);
					bar.transform.rotation = Quaternion.Euler(0, 90, 0);
					var rotating = bar.AddComponent<RotatingPlatform>();
					rotating.rotationAngle = 90;
					rotating.moveSpeed = 0.5f;
					platforms.Add(rotating);
					continue;
				}
				// Tag by cell: 'E' gives Exit; 'r', 'b' or 'g' give Limit; '1', '2' or '3' give
				// ColorGiver; 'T' gives ColorTaker. Every other cell (., S, B, W, M, P) stays
				// Untagged.
				string kind = c == 'E' ? "Exit" : "rbg".IndexOf(c) >= 0 ? "Limit" : "123".IndexOf(c) >= 0 ? "ColorGiver" : c == 'T' ? "ColorTaker" : "Untagged";
				// Tagged tiles are named after their tag; untagged ones become Switch for 'M' and
				// Floor otherwise, so S, B, W and P also stand on an ordinary floor tile.
				GameObject tile = Block((kind == "Untagged" ? c == 'M' ? "Switch" : "Floor" : kind) + at, level.transform, x, 0, -row, kind);
				if (kind == "Limit")
				{
					// The colour type is the letter's place in "rbg": r 0, b 1, g 2.
					Colored(tile, "rbg".IndexOf(c));
					// The Right and Wrong particle systems are told apart by tag.
					Obj("Right", tile.transform).AddComponent<ParticleSystem>().tag = "Right";
					Obj("Wrong", tile.transform).AddComponent<ParticleSystem>().tag = "Wrong";
				}
				if (kind == "ColorGiver" || kind == "ColorTaker")
					Obj("Sparkles", tile.transform).AddComponent<ParticleSystem>();
				// Givers use the same indexing, '1' being colour 0 and '3' colour 2; takers get
				// sparkles but no colour.
				if (kind == "ColorGiver")
					Colored(tile, "123".IndexOf(c));
				// The respawn marker floats 0.3 above the S tile.
				if (c == 'S')
					Obj("Respawn", level.transform, x, 0.3f, -row).tag = "Respawn";
				// A block adds one cube on top of the floor; a wall adds two, so W is built as B
				// plus a WallTop.
				if (c == 'B' || c == 'W')
					Block("Block" + at, level.transform, x, 1, -row);
				if (c == 'W')
					Block("WallTop" + at, level.transform, x, 2, -row);
				if (c == 'M')
				{
					// Switches are collected so their platform list can be filled after the whole
					// map is read.
					var button = tile.AddComponent<MoveButton>();
					button.switchSound = Clip("switch");
					switches.Add(button);
				}
				if (c == 'P')
				{
					// The portal pad is a thin trigger half a unit above its floor tile.
					GameObject pad = Obj("Portal" + at, level.transform, x, 0.5f, -row);
					var box = pad.AddComponent<BoxCollider>();
					box.isTrigger = true;
					box.size = new Vector3(1, 0.1f, 1);
					var portal = pad.AddComponent<Portal>();
					portal.enterSound = Clip("portalEnter");
					portal.exitSound = Clip("portalExit");
					portals.Add(portal);
				}
			}
		// Each switch gets every moving and rotating platform of its level, including ones that
		// come later in the map; ToArray gives each switch its own array.
		foreach (MoveButton button in switches)
			button.blockPositions = platforms.ToArray();
		// Portals pair in scan order, row by row and left to right: first with second, third with
		// fourth, while an unpaired last portal keeps its exitPortal unset. In level 5, "S.P
		// P.E", the portals at x = 2 and x = 5 lead to each other.
		for (int i = 0; i + 1 < portals.Count; i += 2)
		{
			portals[i].exitPortal = portals[i + 1];
			portals[i + 1].exitPortal = portals[i];
		}
		return level;
	}

	/// <summary>One layout's menus and HUD: the PC objects for landscape, the mobile ones for portrait.</summary>
	class Layout
	{
		public MainMenuAnimations menu;
		public HudUIAnimations hud;
		public StarRating rating;
		public PageControls pages;
		public LevelUI banner;
		public CustomToggle sound;
		/// <summary>
		/// One toggle per chosen colour, index 0 to 2 matching palette and ColorOptions' color1 to
		/// color3.
		/// </summary>
		public CustomToggle[] colors = new CustomToggle[3];
	}

	Layout MakeLayout(Transform canvas, GameUI ui, PauseUI pause, LanguageOptionsUI language, ColorOptions colorOptions, bool pc)
	{
		// Called once per layout, and both calls create objects with identical names; pc only
		// decides whether the level pages get bumper objects.
		var layout = new Layout();
		GameObject menuObject = Obj("MainMenu", canvas);
		MainMenuAnimations menu = layout.menu = menuObject.AddComponent<MainMenuAnimations>();
		menu.mainMenuAnimator = menuObject.AddComponent<Animator>();
		Localized(Txt("Title", menuObject.transform, 0, 300, ""), "Roll the Cube", "Rueda el cubo");
		menu.playButton = Btn("Play", menuObject.transform, 0, 100, ui.OnHideMainMenu, ui.OnContinue);
		// Play starts with its Button disabled, so Program's click command reports nothing to
		// click until other code enables it.
		menu.playButton.enabled = false;
		Btn("Levels", menuObject.transform, 0, 0, ui.OnShowLevels);
		Btn("Settings", menuObject.transform, 0, -100, ui.ShowSettings);
		Btn("Info", menuObject.transform, 0, -200, ui.ShowInfo);
		Btn("Leaderboard", menuObject.transform, 0, -300, ui.OpenGameCenter);
		// closeButton keeps the Image, not the Button; the Button still calls OnClose.
		menu.closeButton = Btn("Quit", menuObject.transform, 400, 300, ui.OnClose).GetComponent<Image>();
		menu.starsScore = Txt("StarsScore", menuObject.transform, 0, 200, "");
		GameObject menuPages = Obj("MenuPages", menuObject.transform);
		// The main menu's page control has one page, no done-moving callback and no bumpers.
		menu.mainMenuPageControl = Pages(menuPages, "MenuDot", new[] { Obj("MenuPage", menuPages.transform) }, null, false);

		GameObject settings = Obj("SettingsScreen", menuObject.transform);
		Localized(Txt("SettingsTitle", settings.transform, 0, 300, ""), "Settings", "Ajustes");
		// The toggle itself gets no change handler; each sound option calls OnChangeSelection
		// first and then, through the listeners added next, OnSoundOn or OnSoundOff.
		layout.sound = Toggle("SoundToggle", settings.transform, new[] { "SoundOn", "SoundOff" }, null, null);
		layout.sound.options[0].GetComponent<Button>().onClick.AddListener(ui.OnSoundOn);
		layout.sound.options[1].GetComponent<Button>().onClick.AddListener(ui.OnSoundOff);
		// Indexed like palette and colors: index 0 feeds SetColor1.
		UnityAction<int>[] setColor = { colorOptions.SetColor1, colorOptions.SetColor2, colorOptions.SetColor3 };
		for (int i = 0; i < 3; i++)
		{
			string name = "Color" + (i + 1);
			layout.colors[i] = Toggle(name + "Toggle", settings.transform, new[] { name + "Option1", name + "Option2", name + "Option3" }, palette[i], setColor[i]);
		}
		Btn("Language", settings.transform, 0, -200, language.ShowOptions);
		Btn("SettingsBack", settings.transform, 0, -300, ui.HideSettings);

		GameObject info = Obj("InfoScreen", menuObject.transform);
		Localized(Txt("InfoTitle", info.transform, 0, 300, ""), "Made by a small studio", "Hecho por un pequeño estudio");
		// Each link button is named after its handler method through the delegate's Method.Name,
		// so Find reaches it by that name; all sit at the same spot.
		UnityAction[] links = { ui.Facebook, ui.Twitter, ui.Website, ui.Telvevex, ui.Cyvovel, ui.Brisatix };
		foreach (UnityAction link in links)
			Btn(link.Method.Name, info.transform, 0, 0, link);
		Btn("InfoBack", info.transform, 0, -300, ui.HideInfo);

		GameObject selection = Obj("LevelSelection", canvas);
		var worlds = new GameObject[2];
		// Ten levels per world: world 1 holds levels 1 to 10, and world 2 starts at 11 and stops
		// at maps.Length, so with twelve maps it holds 11 and 12.
		for (int w = 0; w < worlds.Length; w++)
		{
			worlds[w] = Obj("World" + (w + 1), selection.transform);
			for (int n = w * 10 + 1; n <= w * 10 + 10 && n <= maps.Length; n++)
				LevelButton(n, worlds[w].transform);
		}
		menu.worldLevels = worlds;
		// The same control goes to the main menu and, through the layout, to GameUI; OnChangeWorld
		// is added to its done-moving event.
		layout.pages = menu.levelSelectionPageControl = Pages(selection, "Page", worlds, ui.OnChangeWorld, pc);
		Btn("LevelsBack", selection.transform, -400, 300, ui.OnHideLevelSelection);

		GameObject hudObject = Obj("Hud", canvas);
		HudUIAnimations hud = layout.hud = hudObject.AddComponent<HudUIAnimations>();
		// The HUD buttons stand in a row at x = -300, -100, 100 and 300; Pause calls
		// GameUI.OnPause, then PauseUI.ShowPause.
		hud.undoButton = Btn("Undo", hudObject.transform, -300, 0, ui.OnUndo).GetComponent<Image>();
		hud.resetButton = Btn("Reset", hudObject.transform, -100, 0, ui.OnReset).GetComponent<Image>();
		hud.homeButton = Btn("Home", hudObject.transform, 100, 0, ui.OnShowMainMenu).GetComponent<Image>();
		Btn("Pause", hudObject.transform, 300, 0, ui.OnPause, pause.ShowPause);
		// Heights scale with the screen: 0.4 of 1080 puts the steps text 432 above the canvas
		// centre in landscape.
		hud.stepsText = Txt("Steps", hudObject.transform, 0, Screen.height * 0.4f, "");
		hud.starsBg = new Image[3];
		hud.stars = new Image[3];
		for (int i = 0; i < 3; i++)
		{
			// Each star sits over its background at x = -100, 0 and 100, 0.45 of the screen height
			// up.
			hud.starsBg[i] = Img("StarBackground" + (i + 1), hudObject.transform, -100 + i * 100, Screen.height * 0.45f, Color.white);
			hud.stars[i] = Img("Star" + (i + 1), hudObject.transform, -100 + i * 100, Screen.height * 0.45f, new Color(1, 0.85f, 0.2f));
		}
		Text banner = Txt("LevelBanner", hudObject.transform, 0, Screen.height * 0.3f, "");
		layout.banner = banner.gameObject.AddComponent<LevelUI>();
		layout.banner.levelText = banner;

		GameObject levelOver = Obj("LevelOver", canvas);
		levelOver.AddComponent<Animator>();
		StarRating rating = layout.rating = levelOver.AddComponent<StarRating>();
		rating.steps = Txt("LevelOverText", levelOver.transform, 0, 200, "Level complete:");
		rating.oneStar = Obj("OneStar", levelOver.transform, -100, 100);
		rating.twoStar = Obj("TwoStars", levelOver.transform, 0, 100);
		rating.threeStar = Obj("ThreeStars", levelOver.transform, 100, 100);
		foreach (GameObject star in new[] { rating.oneStar, rating.twoStar, rating.threeStar })
			star.SetActive(false);
		rating.starSound = Clip("star");
		// The rating plays through the same AudioManager object as GameUI.
		rating.audioManager = ui.audioManager;
		Btn("LevelOverHome", levelOver.transform, -100, 0, ui.LevelOverToHome);
		Btn("Replay", levelOver.transform, 0, 0, ui.LevelOverToReplay);
		Btn("Continue", levelOver.transform, 100, 0, ui.LevelOverToContinue);
		return layout;
	}

	void LevelButton(int number, Transform page)
	{
		// Five buttons per row, 150 apart, and two rows per world page. (number - 1) % 5 picks the
		// column from x = -300 to 300, and (number - 1) % 10 / 5 the row, 0 or -150. Level 7 lands
		// at (-150, -150), and level 11 back at (-300, 0) on world 2.
		GameObject go = Obj("Level" + number, page, (number - 1) % 5 * 150 - 300, (number - 1) % 10 / 5 * -150);
		go.AddComponent<Image>();
		var button = go.AddComponent<Button>();
		go.AddComponent<ButtonHoverEffect>().defaultSize = new Vector2(1.2f, 1.2f);
		var levelButton = go.AddComponent<LevelButton>();
		levelButton.Number = number;
		levelButton.levelNumer = Txt("Level" + number + "Number", go.transform, 0, 0, "");
		levelButton.lockIcon = Obj("Lock", go.transform);
		levelButton.starsDisplay = new[] { Obj("Level" + number + "Stars1", go.transform), Obj("Level" + number + "Stars2", go.transform), Obj("Level" + number + "Stars3", go.transform) };
		// Built by hand rather than with Btn; the only click listener is LevelButton.OnClick.
		button.onClick.AddListener(levelButton.OnClick);
	}

	/// <summary>Page controls on the object that holds the pages, with a dot per page.</summary>
	PageControls Pages(GameObject go, string dotName, GameObject[] pages, UnityAction onDoneMoving, bool bumpers)
	{
		var control = go.AddComponent<PageControls>();
		control.pages = new Transform[pages.Length];
		control.dots = new Transform[pages.Length];
		for (int i = 0; i < pages.Length; i++)
		{
			// page copies i so each dot's lambda keeps its own index; a C# for loop shares one
			// variable across iterations, so capturing i would make every dot jump to
			// pages.Length.
			int page = i;
			control.pages[i] = pages[i].transform;
			// Dots are spaced 50 apart at y = -400, starting half the page count left of centre:
			// two pages give x = -50 and 0, one page -25.
			control.dots[i] = Btn(dotName + (i + 1), go.transform, (i - pages.Length / 2f) * 50, -400, () => control.JumpTo(page)).transform;
		}
		control.dotSelection = Obj(dotName + "Selection", go.transform, 0, -400).transform;
		// The event is always created, so it exists even when no callback is added.
		control.onDoneMoving = new UnityEvent();
		if (onDoneMoving != null)
			control.onDoneMoving.AddListener(onDoneMoving);
		if (bumpers)
		{
			control.leftBumperImage = Obj("LeftBumper", go.transform, -500, 0);
			control.rightBumperImage = Obj("RightBumper", go.transform, 500, 0);
		}
		return control;
	}

	/// <summary>A CustomToggle whose option buttons each select their index; colours, where given, are the options' images.</summary>
	CustomToggle Toggle(string name, Transform parent, string[] options, Color[] colors, UnityAction<int> onChange)
	{
		GameObject go = Obj(name, parent);
		var toggle = go.AddComponent<CustomToggle>();
		toggle.changeValueEvent = new ToggleEvent();
		if (onChange != null)
			toggle.changeValueEvent.AddListener(onChange);
		toggle.options = new GameObject[options.Length];
		for (int i = 0; i < options.Length; i++)
		{
			// index copies i for the same reason as in Pages, so each option selects its own
			// index.
			int index = i;
			// Options stand 120 apart from x = 0; colors, when given, need at least as many
			// entries as options.
			Button option = Btn(options[i], go.transform, i * 120, 0, () => toggle.OnChangeSelection(index));
			if (colors != null)
				option.GetComponent<Image>().color = colors[i];
			toggle.options[i] = option.gameObject;
		}
		toggle.selectionBackground = Obj(name + "Selection", go.transform);
		return toggle;
	}

	static Image[] Images(CustomToggle toggle)
	{
		// Images follow option order, so image k belongs to option k of the toggle.
		var images = new Image[toggle.options.Length];
		for (int i = 0; i < images.Length; i++)
			images[i] = toggle.options[i].GetComponent<Image>();
		return images;
	}

	Animator Tutorial(string name, Transform parent, string text)
	{
		// Each tutorial is a hint text 300 below the canvas centre, and GameUI gets only its
		// Animator.
		GameObject go = Obj(name, parent, 0, -300);
		Txt(name + "Text", go.transform, 0, 0, text);
		return go.AddComponent<Animator>();
	}

	GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0, bool rect = false)
	{
		GameObject go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent);
		// localPosition is set after SetParent, so x, y and z are relative to the parent, or world
		// coordinates for a root object.
		go.transform.localPosition = new Vector3(x, y, z);
		// Registering here is what makes an object visible to Find and Show.
		objects.Add(go);
		return go;
	}

	GameObject Block(string name, Transform parent, float x, float y, float z, string tag = "Untagged")
	{
		GameObject go = Obj(name, parent, x, y, z);
		// The tag defaults to Untagged, so plain blocks and floors carry no special tag.
		go.tag = tag;
		go.AddComponent<BoxCollider>();
		// Every block starts grey (0.6, 0.6, 0.6); coloured tiles add a
		// ChangeColorAccordingToOptions on top.
		go.AddComponent<Renderer>().material.color = new Color(0.6f, 0.6f, 0.6f);
		return go;
	}

	static void Colored(GameObject go, int color)
	{
		// The int is cast straight to colorType; the callers here pass only 0, 1 or 2.
		go.AddComponent<ChangeColorAccordingToOptions>().myColorType = (ChangeColorAccordingToOptions.colorType)color;
	}

	Button Btn(string name, Transform parent, float x, float y, params UnityAction[] calls)
	{
		GameObject go = Obj(name, parent, x, y);
		// Every Btn carries an Image, which closeButton, the HUD buttons, Images and the option
		// colours read back.
		go.AddComponent<Image>();
		var button = go.AddComponent<Button>();
		// Listeners are added in argument order, which is the order they run on a click; with no
		// calls, the button does nothing.
		foreach (UnityAction call in calls)
			button.onClick.AddListener(call);
		return button;
	}

	Image Img(string name, Transform parent, float x, float y, Color color)
	{
		var image = Obj(name, parent, x, y).AddComponent<Image>();
		image.color = color;
		return image;
	}

	Text Txt(string name, Transform parent, float x, float y, string text)
	{
		var t = Obj(name, parent, x, y).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static void Localized(Text text, string english, string spanish)
	{
		// The text starts empty; the English and Spanish strings are stored on a Localization
		// beside it.
		var localization = text.gameObject.AddComponent<Localization>();
		localization.english = english;
		localization.spanish = spanish;
	}

	static AudioClip Clip(string name)
	{
		// Each call makes a new clip with only a name, so clips of the same name are separate
		// objects.
		return new AudioClip { name = name };
	}
}
