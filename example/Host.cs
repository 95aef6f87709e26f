// The start: a console host that does Unity's part. It registers a builder for each scene, loads the
// scene named by the first argument (default splash) and plays 1/60 s frames as the commands on
// standard input say, one a line.
using System;
using System.Globalization;
using System.Linq;
using DG.Tweening;
using Gamelogic.Colors;
using Gamelogic.Colors.Examples;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	static GameObject ball, obstacle, indicator, zone;
	static bool inZone;

	public static void Main(string[] args)
	{
		start(args.Length > 0 ? args[0] : "splash", "playerprefs.txt");
		for (string line; (line = Console.ReadLine()) != null;) command(line);
		// Unity saves PlayerPrefs when the game quits.
		PlayerPrefs.Save();
	}

	public static void start(string scene, string prefsFile)
	{
		PlayerPrefs.Load(prefsFile);
		Engine.scenes["splash"] = () => make("Splash").AddComponent<loadNext>();
		Engine.scenes["loader"] = loader;
		Engine.scenes["menu"] = menu;
		Engine.scenes["main_run"] = mainRun;
		Engine.scenes["main_tap"] = mainTap;
		Engine.scenes["colors"] = colors;
		Engine.scenes["shoot"] = shoot;
		inZone = false;
		Engine.start(scene);
	}

	public static void command(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.FirstOrDefault())
		{
			case "wait":
				for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) * 60); i > 0; i--) frame();
				break;
			case "tap":
				Input.tap = true;
				frame();
				break;
			case "key":
				Input.key = Enum.Parse<KeyCode>(w[1], true);
				frame();
				break;
			case "press":
				var b = find(w[1])?.GetComponent<Button>();
				if (b != null && b.isActiveAndEnabled) b.onClick.Invoke();
				else Console.WriteLine("no active button " + w[1]);
				frame();
				break;
			case "land":
				land();
				frame();
				break;
			case "hit":
				ball.SendMessage("OnCollisionEnter", new Collision(obstacle));
				frame();
				break;
			case "enter":
			case "exit":
				inZone = w[0] == "enter";
				indicator.SendMessage(inZone ? "OnTriggerEnter2D" : "OnTriggerExit2D", zone.GetComponent<Collider2D>());
				frame();
				break;
			case "show":
				show();
				break;
			default:
				Console.WriteLine("commands: wait S, tap, key NAME, press NAME, land, hit, enter, exit, show");
				break;
		}
	}

	static void frame()
	{
		if (inZone && indicator) indicator.SendMessage("OnTriggerStay2D", zone.GetComponent<Collider2D>());
		Engine.frame();
	}

	/// <summary>
	/// The ball reaches the next stair: the first one whose bottom trigger is still enabled.
	/// </summary>
	static void land()
	{
		var trigger = Engine.objects.Select(g => g.GetComponent<Bottom_Stair_Trigger>()).FirstOrDefault(t => t != null && t.enabled);
		if (trigger == null) return;
		var stair = trigger.transform.parent.gameObject;
		ball.transform.position = stair.GetComponent<Stair_Container>().RespawnPoint.position;
		trigger.gameObject.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
		ball.SendMessage("OnCollisionEnter", new Collision(stair));
		stair.transform.Find("HitFX").gameObject.SendMessage("OnCollisionEnter", new Collision(ball));
	}

	static void show()
	{
		Console.WriteLine($"scene {Application.loadedLevelName}, timeScale {Time.timeScale.ToString(CultureInfo.InvariantCulture)}");
		foreach (var g in Engine.objects.Where(g => g.activeInHierarchy))
		{
			var t = g.GetComponent<Text>();
			if (t != null && t.enabled) Console.WriteLine($"  {g.name}: {t.text}");
			var m = g.GetComponent<TextMesh>();
			if (m != null) Console.WriteLine($"  {g.name}: {m.text}");
		}
		var canvas = find("Canvas");
		if (canvas) Console.WriteLine("  on screen: " + string.Join(", ", canvas.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.gameObject.name)));
		Console.WriteLine("  stored: " + string.Join(", ", PlayerPrefs.all.Select(p => p.Key + "=" + p.Value)));
	}

	public static GameObject find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);

	static GameObject make(string name, Transform parent = null, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = parent;
		return g;
	}

	static T add<T>(string name, Transform parent = null) where T : Component, new() => make(name, parent).AddComponent<T>();

	static Text text(string name, Transform parent, string value = "")
	{
		var t = add<Text>(name, parent);
		t.text = value;
		return t;
	}

	static Button button(string name, Transform parent, Action click)
	{
		var b = add<Button>(name, parent);
		b.gameObject.AddComponent<Image>();
		b.onClick.AddListener(click);
		return b;
	}

	static GameObject screen(string name, Transform parent)
	{
		var g = make(name, parent);
		g.SetActive(false);
		return g;
	}

	static AudioClip clip(string name) => new AudioClip { name = name };

	/// <summary>
	/// The overlay starts opaque where the scene fades it out in Start, else clear.
	/// </summary>
	static void fader(float alpha) => add<Image>("Fader").gameObject.AddComponent<Fader>().GetComponent<Image>().color = new Color(1, 1, 1, alpha);

	static void loader()
	{
		fader(0);
		var l = add<introAndLoadALevel>("Loader");
		l.timeToLoad = 3;
		l.levelToLoad = "menu";
	}

	static void menu()
	{
		fader(0);
		var canvas = make("Canvas").transform;
		var menu = add<TapToPlay>("Menu");
		menu.playSound = menu.gameObject.AddComponent<AudioSource>();
		Button tap = button("TapMode", canvas, menu.pressedTapMode), run = button("RunMode", canvas, menu.pressedRunMode);
		menu.disableOBJS = new[] { tap.gameObject, run.gameObject };
		foreach (var b in menu.disableOBJS) b.AddComponent<DOTweenAnimation>().isPlaying = true;
		tap.gameObject.AddComponent<FoldChildren>().enableNext = run.gameObject;
		run.gameObject.AddComponent<FoldChildren>();
		run.gameObject.SetActive(false);
	}

	static void mainRun()
	{
		fader(1);
		ball = make("Ball", null, "Player");
		ball.transform.position = new Vector3(0, 1, 0);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<AudioSource>();
		ball.AddComponent<Collider>();
		var bc = ball.AddComponent<ballCharacter>();
		(bc.turnSound, bc.dieSound, bc.manCanNotBeHot, bc.hitGroundSound, bc.collectSound) = (clip("turn"), clip("die"), clip("manCanNotBeHot"), clip("hitGround"), clip("collect"));
		bc.deadParticle = add<ParticleSystem>("DeadParticle", ball.transform);
		bc.collectPS = add<ParticleSystem>("CollectParticle", ball.transform);
		bc.ballHitPS = add<ParticleSystem>("HitParticle", ball.transform);
		bc.ballHitPS.gameObject.AddComponent<ParticleSystemRenderer>();
		bc.hitAndCollectAudio = add<AudioSource>("HitAudio", ball.transform);
		bc.myDieSound = add<AudioSource>("DieAudio", ball.transform);
		bc.myMesh = add<Animator>("Character", ball.transform).gameObject;
		bc.myItems = new[] { bc.myMesh };
		obstacle = make("Obstacle", null, "obstacle");
		obstacle.AddComponent<Collider>();

		var gmObject = make("GameManager", null, "GameManager");
		gmObject.AddComponent<PaletteGenerator>();
		var stair = add<Stair>("Stair");
		stair.stairBottom = make("StairBottom").transform;
		stair.worldHeightNode = make("HeightMark").transform;
		stair.worldHeightNode.position = new Vector3(0, 2, 0);
		stair.stairTemplate = new[] { stairPrefab() };
		var cam = make("Main Camera", null, "MainCamera");
		cam.AddComponent<Camera>();
		var follow = cam.AddComponent<cameraController>();
		follow.target = ball.transform;
		follow.offset = new Vector3(6, 10, -6);

		var canvas = make("Canvas").transform;
		var gm = gmObject.AddComponent<GameManager>();
		gm.gameplayMusic = gmObject.AddComponent<AudioSource>();
		gm.textScore = text("Score", canvas, "0");
		gm.bestLBL = text("Best", canvas);
		gm.mainTTP = make("TapToPlayScreen", canvas);
		gm.tapToPlay = button("TapToPlay", gm.mainTTP.transform, gm.StartTheGame).gameObject;
		gm.coinsUI = screen("Coins", canvas);
		gm.coinsUIText = text("CoinCount", gm.coinsUI.transform);
		gm.lostUI = screen("LostScreen", canvas);
		gm.lostCurScore = text("LostScore", gm.lostUI.transform);
		gm.lostBestScore = text("LostBest", gm.lostUI.transform);
		button("PlayAgain", gm.lostUI.transform, gm.pressPlayAgain);
		button("Continue", gm.lostUI.transform, gm.pressedYesContinue);
		button("Leaderboard", gm.lostUI.transform, gm.showLeaderboard);
		gm.continueUI = screen("ContinueScreen", canvas);
		text("Countdown", gm.continueUI.transform).gameObject.AddComponent<LazyCountdown>();
	}

	/// <summary>
	/// One stair: its anchors, its label, its bottom trigger and its hit FX, kept out of the scene.
	/// </summary>
	static GameObject stairPrefab()
	{
		var s = make("StairPiece", null, "stair");
		var c = s.AddComponent<Stair_Container>();
		Transform anchor(string name, float x, float y, float z)
		{
			var a = make(name, s.transform).transform;
			a.localPosition = new Vector3(x, y, z);
			return a;
		}
		(c.TF, c.TL, c.TR, c.RespawnPoint) = (anchor("TF", 0, -1, 2), anchor("TL", -2, -1, 0), anchor("TR", 2, -1, 0), anchor("Respawn", 0, .5f, 0));
		c.scoreLBL = add<TextMesh>("Label", s.transform);
		var bottom = add<Bottom_Stair_Trigger>("Bottom", s.transform);
		bottom.scoreLBL = c.scoreLBL;
		bottom.touchedColor = new Color(1, .85f, 0);
		bottom.gameObject.AddComponent<Collider>();
		var fx = add<ColorMeNext>("HitFX", s.transform);
		fx.isHitFX = true;
		fx.meshToColor = s.AddComponent<MeshRenderer>();
		Engine.prefab(s);
		return s;
	}

	static void mainTap()
	{
		fader(1);
		inZone = false;
		make("Main Camera", null, "MainCamera").AddComponent<Camera>().backgroundColor = new Color(.2f, .3f, .5f);
		zone = make("Zone");
		zone.AddComponent<Collider2D>();
		var canvas = make("Canvas").transform;
		var gmObject = make("GM", null, "GM");
		var gm = gmObject.AddComponent<GameManagerPendulum>();
		gm.mainPendulum = make("Pendulum").transform;
		gm.backPendulum = make("BackPendulum").transform;
		(gm.ReachedEnd, gm.ReachedEnd2) = (clip("end"), clip("end2"));
		gm.myAudio = gmObject.AddComponent<AudioSource>();
		gm.pauseLPF = gmObject.AddComponent<AudioHighPassFilter>();
		gm.pauseLPF.enabled = false;
		gm.coinCollectPS = gmObject.AddComponent<ParticleSystem>();
		gm.score = text("Score", canvas, "0");
		gm.highScoreLBL = text("HighScore", canvas);
		gm.coinsText = text("Coins", canvas);
		var instructions = text("Instructions", canvas, "Tap while the indicator is in the zone").gameObject;
		var menuButton = button("Menu", canvas, gm.showMenuUI);
		gm.objsToHide = new[] { gm.score.gameObject, menuButton.gameObject };
		gm.lostUI = screen("LostScreen", canvas);
		gm.lost_topScore = text("LostTop", gm.lostUI.transform);
		gm.lost_currentScore = text("LostScore", gm.lostUI.transform);
		button("Leaderboard", gm.lostUI.transform, gm.showLeaderboard);
		gm.MenuUI = screen("MenuScreen", canvas);
		gm.statstext = text("Stats", gm.MenuUI.transform);
		button("CloseMenu", gm.MenuUI.transform, gm.hideMenuUI);

		var sound = add<PendulumSoundManager>("PendulumSound");
		sound.musicPlayer = add<AudioSource>("Music", sound.transform);
		sound.playerVoiceSource = add<AudioSource>("Voice", sound.transform);
		(sound.playerDiedSounds, sound.playerWinningSounds, sound.nonoSound) = (new[] { clip("died") }, new[] { clip("won") }, clip("nono"));

		indicator = make("Indicator");
		indicator.AddComponent<SpriteRenderer>();
		var i = indicator.AddComponent<Indicator>();
		i.bgColor = new Color(.8f, .1f, .1f);
		i.myAudio = indicator.AddComponent<AudioSource>();
		(i.tappedMiddle, i.releasedFinger, i.lostSound) = (clip("tapped"), clip("released"), clip("lost"));
		i.mySprite = add<SpriteRenderer>("IndicatorSprite", indicator.transform);
		(i.normal, i.touched) = (new Sprite(), new Sprite());
		i.heartPump = add<AudioSource>("HeartPump", indicator.transform);
		i.wrongSound = add<AudioSource>("WrongSound", indicator.transform);
		i.sphereIndicatorMesh = add<MeshRenderer>("Sphere", indicator.transform);
		(i.sphereIndicatorOriginalMaterial, i.sphereIndicatorOriginalTapped) = (new Material(), new Material());
		var player = add<Animator>("Player0");
		make("jacket1", player.transform);
		i.playerMesh = new[] { player.gameObject };
		i.Theremometer_Scale = make("Thermometer");
		i.veryFirstTimeInstructions = instructions;
		i.textAnim = text("NoNoHint", canvas, "Tap inside the zone").gameObject.AddComponent<DOTweenAnimation>();
		button("Restart", gm.lostUI.transform, i.restartGame);
	}

	static void colors()
	{
		add<PaletteGenerator>("Palette");
		var groups = add<ColorGroups>("ColorGroups");
		var canvas = make("Canvas").transform;
		GameObject thing(int n) => n % 2 == 0 ? add<MeshRenderer>("Mesh" + n).gameObject : add<Image>("Image" + n, canvas).gameObject;
		groups.colorGroups = Enumerable.Range(0, 3).Select(g => new ColorGroup { objects = { thing(2 * g), thing(2 * g + 1) } }).ToList();
		groups.uniqueObjects = Enumerable.Range(6, 3).Select(thing).ToList();
		var gui = add<GUIExample>("GUIExample");
		gui.graph = gui.gameObject.AddComponent<Graph>();
		gui.buttonNodeColor = new InspectableColorNode();
		gui.graph.nodes.Add(gui.buttonNodeColor);
		gui.buttons = Enumerable.Range(1, 3).Select(n => button("Button" + n, canvas, () => { })).ToList();
	}

	static void shoot()
	{
		var enemy = make("Enemy");
		enemy.AddComponent<EnemyShootMode>();
		Engine.prefab(enemy);
		add<GameManagerShootMode>("GameManagerShootMode").objToSpawn = enemy;
	}
}
