// The host's part that Unity's editor plays: the build order, each scene's objects laid out in code
// with blank art, and the prefabs under the Resources paths that the scripts load.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	const int GroundLayer = 8;
	// The runners' places, over the tops of their planets.
	public const float RunnerX = 5.3f;

	public static void Register()
	{
		Engine.AddScene("SiteLock", () => Make("SiteLocker").AddComponent<SiteLocker>());
		Engine.AddScene("Splash", () => Make("Splash").AddComponent<Splash>());
		Engine.AddScene("Game", Game);
		Prefabs();
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
	{
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.SetParent(parent.transform, false);
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	static SpriteRenderer Art(GameObject o, string sprite)
	{
		SpriteRenderer renderer = o.AddComponent<SpriteRenderer>();
		renderer.sprite = sprite == null ? null : new Sprite { name = sprite };
		return renderer;
	}

	// A sprite that a click or a touch finds.
	static GameObject Button(string name, float x, float y, float z = 0, GameObject parent = null)
	{
		GameObject o = Make(name, x, y, z, parent);
		Art(o, name);
		o.AddComponent<BoxCollider>().size = new Vector3(0.9f, 0.9f, 1);
		return o;
	}

	static Animator Animated(GameObject o)
	{
		return o.AddComponent<Animator>();
	}

	static Animator Shows(GameObject o)
	{
		return Animated(o).AddTransition("Visible", "Visible").AddTransition("Invisible", "Invisible");
	}

	static Collider2D Box(GameObject o, float width, float height, bool trigger)
	{
		Collider2D box = o.AddComponent<Collider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	static GameObject Model(string name)
	{
		GameObject model = Make(name);
		Art(model, name);
		Animated(model).AddTransition("hurt", "Hurt.Hurt", 1, 0.3f);
		return model;
	}

	// A planet of radius 3 whose top is at y 0, and the trigger on that top that plays its fall.
	static GameObject Planet(string name, float x, string surface)
	{
		GameObject planet = Make(name, x, -3);
		planet.tag = "Barrel";
		planet.layer = GroundLayer;
		Art(planet, "planet");
		Box(planet, 6, 6, false);
		planet.AddComponent<BoxCollider>().size = new Vector3(1.6f, 2, 1);
		Animated(planet).AddTransition("Earthquake", "Base_Layer.EarthQuake", 0, 3);
		GameObject top = Make(surface, x, 0.1f);
		top.tag = "Badrrel";
		Box(top, 1, 0.4f, true);
		Animated(top).AddTransition("Fall", "Base_Layer.Fall", 0, 0.3f).AddTransition("FallLess", "Base_Layer.FallLess", 0, 0.3f);
		return planet;
	}

	// A runner above the screen, with its ground check, model, shield and health bar.
	static GameObject Runner(string name, float x, out Slider health, out GameObject shield)
	{
		GameObject runner = Make(name, x, 6.99f, -3);
		runner.AddComponent<Rigidbody2D>().gravityScale = 0;
		Box(runner, 0.3f, 0.8f, false);
		Make("GroundCheck", 0, -0.45f, 0, runner);
		Model("ApolloWhite").transform.SetParent(Make("AnimationObject", 0, 0, 0, runner).transform, false);
		shield = Make("shield", 0, 0, 0, runner);
		Art(shield, null);
		health = Make("HealthBar" + name, x, 4.6f).AddComponent<Slider>();
		health.fillRect = Make("Fill", 0, 0, 0, health.gameObject).AddComponent<RectTransform>();
		health.fillRect.rect = new Rect(0, 0, 20, 5);
		return runner;
	}

	static GameObject Item(int player, float x)
	{
		GameObject item = Make("Item" + player, x, 4.2f);
		Animated(item);
		Button("item" + player, 0, 0, 0, item);
		Art(Make("SpriteItem", 0.8f, 0, 0, item), null);
		Art(Make("NextItem" + player, 1.4f, 0, 0, item), null);
		return item;
	}

	static void Game()
	{
		GameObject camera = Make("Main Camera", 0, 0, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameObject background = Make("Background", 0, 0, 10);
		Texture[] textures = { new Texture { name = "background_menu" }, new Texture { name = "background_1player" }, new Texture { name = "background_battle" } };
		Art(background, null).material.mainTexture = textures[0];

		GameObject planet1 = Planet("Barrel1", -RunnerX, "Surface1");
		GameObject planet2 = Planet("Barrel2", RunnerX, "Surface2");
		BarrelP1 barrel1 = planet1.AddComponent<BarrelP1>();
		BarrelP2 barrel2 = planet2.AddComponent<BarrelP2>();
		Item(1, -4);
		Item(2, 4);
		Art(Make("ButtonJumpP1", -8, -2), "btn_jump1");
		Art(Make("ButtonJumpP2", 8, -2), "btn_jump1");

		// The character chooser, the menus and the bottom bar.
		GameObject chooser1 = Make("PChooser1", -2, -2.7f);
		GameObject chooser2 = Make("PChooser2", 2, -2.7f);
		GameObject planetSprites = Make("PlanetSprites", 0, -2.7f);
		Animated(chooser2);
		Animated(planetSprites);
		PlayerChooser chooser = chooser1.AddComponent<PlayerChooser>();
		Animated(chooser1);
		chooser.PChooser2 = chooser2.transform;
		chooser.PlanetSprites = planetSprites.transform;
		chooser.s1D = Button("1Pselector1", -1, -2).transform;
		chooser.s1I = Button("1Pselector2", -3, -2).transform;
		chooser.s2D = Button("2Pselector1", 3, -2).transform;
		chooser.s2I = Button("2Pselector2", 1, -2).transform;
		chooser.lockStateRender1 = Art(Make("LockPlayer1", -2, -2.7f, -1), null);
		chooser.lockStateRender2 = Art(Make("LockPlayer2", 2, -2.7f, -1), null);

		GameObject menu = Make("Menu");
		ModeSelection modes = menu.AddComponent<ModeSelection>();
		Mode1PlayerMenuControl flags = menu.AddComponent<Mode1PlayerMenuControl>();
		Animated(menu).AddTransition("1PlayerMode", "Base_Layer.1playerModeMenu").AddTransition("2PlayerMode", "Base_Layer.2playerModeMenu")
			.AddTransition("Back1Pmode", "Base_Layer.Home").AddTransition("Back2Pmode", "Base_Layer.Home").AddTransition("Playing", "Base_Layer.Playing");
		// The portraits show the planets out of order; each has the flag of its planet.
		int[] planetOfPortrait = { 3, 6, 5, 1, 4, 2 };
		for (int i = 1; i <= 6; i++) {
			GameObject flag = Make("Flag", 0, 0.6f, -1, Button("Portada-planeta_" + i, 2 * i - 7, -1));
			Art(flag, null);
			typeof(Mode1PlayerMenuControl).GetField("planet" + planetOfPortrait[i - 1]).SetValue(flags, flag);
		}
		Button("1playermode", -3, 2);
		Button("vsmode", 3, 2);
		Button("Tutorial", -8, -4.3f);
		Button("Credits", -7, -4.3f);
		foreach (string panel in new[] { "BackgroundCredits", "BackgroundTutorial" }) {
			Art(Make(panel, 0, 0, -5), panel).gameObject.AddComponent<BoxCollider>().size = new Vector3(18, 10, 1);
		}
		modes.textures = textures;
		modes.Background = background;
		modes.PortraitPlayer1 = Make("PortraitPlayer1", -3, 0.5f);
		modes.PortraitPlayer2 = Make("PortraitPlayer2", 3, 0.5f);
		modes.TitlesPlayerVSMode = Make("TitlesPlayerVSMode", 0, 3.5f);
		modes.PlanetsVSMode = Make("PlanetsVSMode", 0, -1.6f);
		foreach (GameObject o in new[] { modes.PortraitPlayer1, modes.PortraitPlayer2, modes.TitlesPlayerVSMode, modes.PlanetsVSMode }) Animated(o);
		// Player 1's win rests its portrait at y 0, which tells the bottom bar whose banner shows.
		modes.PortraitPlayer1.GetComponent<Animator>().AddTransition("Player1Win", "Win").AddTransition("Player1WinHide", "Rest")
			.AddPlace("Win", new Vector3(-3, 0)).AddPlace("Rest", new Vector3(-3, 0.5f));
		// An object that the scripts show and hide with its animation starts out of sight.
		foreach (GameObject banner in new[] { Make("Player1Wins", -3, 1), Make("Player2Wins", 3, 1) }) {
			Art(banner, banner.name);
			Shows(banner);
		}
		modes.back = Button("back", -8, 4);
		Animated(modes.back).AddTransition("In", "Visible").AddTransition("Out", "Invisible");
		modes.playButton = Button("ButtonPlay", 0, -3);
		Animated(modes.playButton).AddTransition("VsModeSelection", "Visible").AddTransition("NoVisible", "NoVisible");
		modes.p1ModeControl = flags;

		Shows(Button("ButtonMap", -1, 3));
		Shows(Button("ButtonReplay", 1, 3));
		Button("ButtonShare", 0, 4.3f);
		Button("ButtonUnlock", 4, -4.3f);
		Button("Pause", 8, 4.3f);
		SpriteRenderer music = Button("Music", 8, -4.3f).GetComponent<SpriteRenderer>();
		SpriteRenderer sound = Button("Sound", 7, -4.3f).GetComponent<SpriteRenderer>();

		// The unlock offer's dialog, hidden until asked for.
		Canvas canvas = Make("IncentCanvas").AddComponent<Canvas>();
		Image dialog = Make("IncentDialog", 0, 0.5f, -6).AddComponent<Image>();
		Image dialogBackground = Make("IncentBackground", 0, 0, -6).AddComponent<Image>();
		Text question = Make("IncentQuestion", 0, 2, -6).AddComponent<Text>();
		Text yes = Button("ButtonIncentYes", -1, 1, -6).AddComponent<Text>();
		Text no = Button("ButtonIncentNo", 1, 1, -6).AddComponent<Text>();
		// The answers are texts with a click box, and no sprite.
		yes.GetComponent<SpriteRenderer>().sprite = no.GetComponent<SpriteRenderer>().sprite = null;
		foreach (Behaviour part in new Behaviour[] { dialog, dialogBackground, question, yes, no }) part.enabled = false;

		// The runners come before the manager, so that a runner's landing is seen before a jump is asked for.
		Slider health1, health2;
		GameObject shield1, shield2;
		Player1Controller player1 = Runner("Player1", -RunnerX, out health1, out shield1).AddComponent<Player1Controller>();
		Player2Controller player2 = Runner("Player2", RunnerX, out health2, out shield2).AddComponent<Player2Controller>();
		player1.PlayerChooser = chooser1;
		player1.whatIsGround = 1 << GroundLayer;
		player1.posInitial = -RunnerX;
		player1.healthBarSlider = health1;
		player1.shieldObject = shield1;
		player1.animPlanet = planet1.GetComponent<Animator>();
		player2.PlayerChooser = chooser2;
		player2.whatIsGround = 1 << GroundLayer;
		player2.posInitial = RunnerX;
		player2.healthBarSlider = health2;
		player2.shieldObject = shield2;
		player2.animPlanet = planet2.GetComponent<Animator>();

		// The manager's object: the battle, the services, the ads, the HUD, the bottom bar and the sound.
		GameObject managerObject = Make("Manager");
		Manager manager = managerObject.AddComponent<Manager>();
		managerObject.AddComponent<GameServicesScript>();
		managerObject.AddComponent<Ads>();
		ManagerOnGui gui = managerObject.AddComponent<ManagerOnGui>();
		ManagerBottomBar bar = managerObject.AddComponent<ManagerBottomBar>();
		ManagerAudio audio = managerObject.AddComponent<ManagerAudio>();
		// The effects last a second, the game-over tune five.
		audio.clips = "box clip1 metalbox clip3 jump coin clip6 music_menu music_battle losecoins menuselect gameover".Split(' ').Select(n => new AudioClip { name = n, length = n == "gameover" ? 5 : 1 }).ToArray();
		// Each source with a blank clip of its own name. The music, and the speed, shield and ice sounds
		// that the scripts stop one by one, loop.
		foreach (FieldInfo field in typeof(ManagerAudio).GetFields().Where(f => f.FieldType == typeof(AudioSource))) {
			AudioSource source = managerObject.AddComponent<AudioSource>();
			source.clip = new AudioClip { name = field.Name };
			source.loop = new[] { "music", "speedPlanet", "shield", "ice" }.Any(field.Name.StartsWith);
			field.SetValue(audio, source);
		}
		audio.renderMusic = bar.renderMusic = music;
		audio.renderSound = bar.renderSound = sound;
		modes.manager = manager;
		modes.canvas = bar.canvas = canvas;
		modes.dialog = bar.dialog = dialog;
		modes.dialogBackground = bar.dialogBackground = dialogBackground;
		modes.question = bar.question = question;
		modes.answerYes = bar.answerYes = yes;
		modes.answerNo = bar.answerNo = no;

		Player2IA computer = player2.gameObject.AddComponent<Player2IA>();
		computer.controller = player2;
		computer.manager = manager;
		manager.barrel1 = barrel1;
		manager.barrel2 = barrel2;
		manager.player1 = gui.player1 = player1;
		manager.player2 = gui.player2 = player2;
		gui.gameState = modes;
		gui.style = new GUIStyle();
		gui.styleWin1 = new GUIStyle();
		gui.styleWin2 = new GUIStyle();

		// The objects that the plugins' messages reach by name.
		Make("DradevexIncentListener").AddComponent<DradevexIncentListenerScript>();
		Make("DradevexListener").AddComponent<DradevexListenerScript>();
	}

	// A trigger with its art, as the obstacles are made.
	static GameObject Part(string name, string tag, string sprite, float x, float y, float width, float height, GameObject parent = null)
	{
		GameObject part = Make(name, x, y, 0, parent);
		part.tag = tag;
		Art(part, sprite);
		Box(part, width, height, true);
		return part;
	}

	// A line of coins on an obstacle, from (x, y) a step apart.
	static void Coins(GameObject obstacle, int count, float x, float y, float stepX, float stepY)
	{
		for (int i = 0; i < count; i++) Part("Coin", "Coin", "coin", x + i * stepX, y + i * stepY, 0.2f, 0.2f, obstacle);
	}

	// An obstacle stands on the planet's surface as its collider's height says.
	static void Obstacle(GameObject obstacle)
	{
		Engine.AddPrefab("PrefabsObstacle/" + obstacle.name, obstacle);
	}

	// An obstacle of several parts is held by a plain one of no height, on the surface.
	static GameObject Group(string name)
	{
		return Part(name, "Untagged", null, 0, 0, 0.3f, 0);
	}

	static void Prefabs()
	{
		foreach (string model in new[] { "ApolloWhite", "ApolloCamouflage", "ApolloOrange", "MiniALien", "Alien", "Robot" }) {
			Engine.AddPrefab("Players/" + model, Model(model));
		}
		foreach (string name in new[] { "Meteorito", "MeteoritoLeft" }) {
			GameObject meteor = Make(name);
			meteor.tag = "meteoro";
			meteor.AddComponent<Meteor>();
			Box(meteor, 1, 1, true);
			Art(Make("bola-muro", 0, 0, 0, meteor), null);
			Make("Fire", 0, 0, 0, meteor).AddComponent<ParticleSystem>();
			Engine.AddPrefab("PrefabItems/" + name, meteor);
		}
		GameObject stain = Make("Stain");
		stain.tag = "stain";
		GameObject paint = Make("Paint", 0, 0, 0, stain);
		paint.AddComponent<Stain>();
		paint.AddComponent<Rigidbody2D>().gravityScale = 0.3f;
		Art(paint, "stain");
		Engine.AddPrefab("PrefabItems/Stain", stain);
		GameObject ice = Make("Ice 1");
		ice.tag = "stain";
		ice.AddComponent<AutoDestroy>();
		Art(ice, "ice");
		Engine.AddPrefab("PrefabItems/Ice 1", ice);
		GameObject tutorial = Make("Tutorial");
		tutorial.AddComponent<Tutorial>();
		Art(tutorial, "1");
		Button("flechaI", -3, 0, 0, tutorial);
		Button("flechaR", 3, 0, 0, tutorial);
		Button("boton_x", 3, 3, 0, tutorial);
		Engine.AddPrefab("PrefabItems/Tutorial", tutorial);
		GameObject pauseMenu = Make("MenuGame");
		pauseMenu.tag = "PauseMenu";
		Art(pauseMenu, "menu_pause");
		Button("continue_button", -1, 0, 0, pauseMenu);
		Button("home_button", 1, 0, 0, pauseMenu);
		Engine.AddPrefab("PrefabItems/MenuGame", pauseMenu);
		foreach (string path in new[] { "PrefabItems/Explosion", "PrefabsObstacle/ExplosionMuro", "PrefabsObstacle/ExplosionBox2", "PrefabsObstacle/ExplosionBox3", "PrefabsObstacle/ExplosionBox4", "PrefabsObstacle/ExplosionBox5" }) {
			GameObject explosion = Make(path.Split('/')[1]);
			explosion.AddComponent<AutoDestroy>();
			Art(explosion, "explosion");
			Engine.AddPrefab(path, explosion);
		}
		GameObject coinBody = Make("CoinBody");
		coinBody.AddComponent<Rigidbody2D>();
		Art(coinBody, "coin");
		Engine.AddPrefab("PrefabsObstacle/CoinBody", coinBody);

		// A box on the ground is taller than a runner's middle, so that it meets the runner from the
		// side; a box up in the air passes over a runner that stays on the ground.
		Obstacle(Part("SmallBox", "Box", "box1", 0, 0, 0.3f, 0.5f));
		Obstacle(Part("LongBox", "Box", "box2", 0, 0, 0.6f, 0.5f));
		Obstacle(Part("BigBox", "Box", "box3", 0, 0, 0.4f, 0.8f));
		Obstacle(Part("towerbox", "Box", "box4", 0, 0, 0.3f, 1));
		GameObject upDownBox = Group("UpDownBox");
		Part("Box", "Box", "box5", 0, 1.25f, 0.3f, 0.5f, upDownBox);
		// Coins over a box, taken by the jump over it; under a box in the air, taken on the ground;
		// a column, taken by a jump.
		GameObject boxCoins = Group("BoxCoins");
		Part("Box", "Box", "box1", 0, 0.25f, 0.3f, 0.5f, boxCoins);
		Coins(boxCoins, 5, 0, 0.8f, 0, 0.3f);
		GameObject upBoxCoins = Group("UpBoxCoins");
		Part("Box", "Box", "box2", 0, 1.25f, 0.6f, 0.5f, upBoxCoins);
		Coins(upBoxCoins, 7, -0.9f, 0.4f, 0.3f, 0);
		GameObject column = Group("coinx4up");
		Coins(column, 4, 0, 0.35f, 0, 0.3f);
		foreach (GameObject group in new[] { upDownBox, boxCoins, upBoxCoins, column }) Obstacle(group);
		Obstacle(Part("ItemBox", "ItemBox", "itembox", 0, 0, 0.3f, 0.3f));
		Obstacle(Part("PikeBoxUp", "PikeBox", "pike", 0, 0, 0.3f, 0.3f));
		Obstacle(Part("PkieBox", "PikeBox", "pike", 0, 0, 0.3f, 0.3f));
		Obstacle(Part("Health", "Health", "health", 0, 0, 0.3f, 0.3f));
		Obstacle(Part("Shield", "Shield", "shield", 0, 0, 0.3f, 0.3f));
	}
}
