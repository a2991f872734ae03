// The start: it does the host's part. It builds the three scenes in code, as the scene files would
// wire them, then runs frames and clicks from the commands typed on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reads one command per line until input ends or a Quit click sets Engine.quit. Quit is tested
/// before ReadLine, so no line is read after quitting.
/// </summary>
public static class Program {

	public static void Main() {
		Load();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Run(line);
		}
	}

	/// <summary>
	/// Registers the scenes in build order and loads the first, as the engine does at launch.
	/// </summary>
	public static void Load() {
		// The tests expect the 64-pixel sight at (928, 508): this screen less the texture, halved,
		// is (1920 − 64) / 2 and (1080 − 64) / 2.
		Screen.width = 1920;
		Screen.height = 1080;
		// A scene's place in this list is the build index that LoadScene(int) takes: 0 Splash, 1
		// MainMenu, 2 GameScene.
		Engine.scenes = new List<(string, Action)> { ("Splash", Splash), ("MainMenu", Menu), ("GameScene", Game) };
		// LoadScene only records the index. The zero-length frame then builds the splash and sends
		// Awake at its end without advancing Time.time, so Start first runs on the next frame.
		SceneManager.LoadScene(0);
		Engine.Frame(0);
	}

	/// <summary>
	/// "wait S" runs frames of 0.02 s for S seconds, "show" prints the scene, and anything else is a
	/// click: "NAME [ARG]".
	/// </summary>
	public static void Run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		if (words[0] == "wait") {
			// Rounds S / 0.02 to a frame count, so "wait 2.1" runs 105 frames. Each frame adds
			// 0.02 × timeScale to Time.time, so with timeScale 0 frames still run but scaled time
			// stands still. A wait with no number throws on words[1].
			for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / 0.02f); i > 0 && !Engine.quit; i--) {
				Engine.Frame(0.02f);
			}
		} else if (words[0] == "show") {
			Show();
		} else {
			Click(words[0], words.Length > 1 ? words[1] : null);
		}
	}

	/// <summary>Calls the method on the first live script that has it, as a button would.</summary>
	static void Click(string name, string arg) {
		// Objects are searched in creation order, and each object's scripts in the order they were
		// added. Disabled scripts still answer, but scripts on inactive objects or under inactive
		// parents do not.
		foreach (MonoBehaviour script in Engine.Live().SelectMany(o => o.GetComponents<MonoBehaviour>())) {
			// DeclaredOnly keeps inherited members such as Invoke or StartCoroutine from matching.
			// An overloaded name makes GetMethod throw.
			MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (method == null) continue;
			// Every parameter gets the same word, converted with the invariant culture: "SetLevel
			// 2" passes int 2 and "Sound true" passes bool true. With no word, a value-type
			// parameter cannot be converted and the click throws.
			method.Invoke(script, method.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
			return;
		}
		Console.WriteLine("no live object has " + name);
	}

	static void Show() {
		Console.WriteLine($"{Engine.scene}: time {Time.time:F2}, timeScale {Time.timeScale}, volume {AudioListener.volume}");
		foreach (GameObject o in Engine.Live()) {
			Text text = o.GetComponent<Text>();
			Console.WriteLine($"  {o.name} at {o.transform.position} turned {o.transform.rotation} scale {o.transform.localScale}" + (text == null ? "" : $" \"{text.text}\""));
		}
		// GUI.drawn is cleared at the start of every frame, so this shows only what OnGUI drew in
		// the latest frame.
		Console.WriteLine("  drawn " + (GUI.drawn?.ToString() ?? "nothing"));
	}

	/// <summary>
	/// The stub transform keeps world positions only, so x, y and z place the object in the world,
	/// not relative to its parent.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true) {
		GameObject o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.transform.position = new Vector3(x, y, z);
		o.SetActive(active);
		return o;
	}

	static Text Label(string name, GameObject parent = null) => Make(name, parent).AddComponent<Text>();

	static void Splash() {
		SplashLoading splash = Make("Splash").AddComponent<SplashLoading>();
		// The tests find the splash still loaded at 1.9 s and the menu at 2.1 s.
		splash.waitToLoadScene = 2;
		splash.loadToScene = "MainMenu";
		GameObject spinner = Make("Spinner");
		Make("SpinnerInner", spinner).AddComponent<RotatingInner>();
		Make("SpinnerOuter", spinner).AddComponent<RotatingOuter>();
		Make("SpinnerObj", spinner).AddComponent<RotatingObj>();
		Make("SpinnerSmall", spinner).AddComponent<RotatingSmall>();
	}

	static void Menu() {
		MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
		menu.mainPanel = Make("MainPanel");
		menu.quitButton = Make("QuitButton", menu.mainPanel);
		menu.totalScoreText = new[] { Label("TotalScore", menu.mainPanel) };
		menu.quitPanel = Make("QuitPanel");
		menu.settingPanel = Make("SettingPanel", active: false);
		menu.soundON = Make("SoundOn", menu.settingPanel);
		menu.soundOFF = Make("SoundOff", menu.settingPanel);
		menu.musicOn = Make("MusicOn", menu.settingPanel);
		menu.musicOFF = Make("MusicOff", menu.settingPanel);
		menu.gunSelectonalPanel = Make("GunSelectionPanel");
		menu.gunSpex = new GameObject[3];
		menu.gunslockButtons = new GameObject[3];
		menu.gunsBuyText = new Text[3];
		// Index i is the gun number in all three arrays. Each lock gets a child named Buy, which
		// the tests find through transform.Find to see whether that gun is still for sale.
		for (int i = 0; i < 3; i++) {
			menu.gunSpex[i] = Make("Gun" + i + "Specs", menu.gunSelectonalPanel);
			menu.gunslockButtons[i] = Make("Gun" + i + "Lock", menu.gunSelectonalPanel);
			menu.gunsBuyText[i] = Label("Gun" + i + "Price", Make("Buy", menu.gunslockButtons[i]));
		}
		menu.enviromenSelectionPanel = Make("EnviromentSelectionPanel", active: false);
		menu.levelSelectionPanel = Make("LevelSelectionPanel", active: false);
		menu.levelsButtons = new GameObject[2];
		menu.levelsScrolls = new GameObject[2];
		for (int e = 0; e < 2; e++) {
			menu.levelsButtons[e] = Make("Enviroment" + e + "Buttons", menu.levelSelectionPanel, active: false);
			menu.levelsScrolls[e] = Make("Enviroment" + e + "Scroll", menu.levelSelectionPanel, active: false);
		}
		// Three levels in the first environment's scroll; level 0 is open from the start.
		menu.lockButtons = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			menu.lockButtons[i] = Make("Level" + i + "Lock", menu.levelsScrolls[0], active: i > 0);
		}
		menu.loadingPanel = Make("LoadingPanel", active: false);
	}

	static void Game() {
		// The prefabs stay out of Live under an inactive root. Instantiate copies them with no
		// parent, so a copy of the active Explosion or HelicopterWreck comes out live.
		GameObject prefabs = Make("Prefabs", active: false);
		GameObject explosion = Make("Explosion", prefabs);
		GameObject wreck = Make("HelicopterWreck", prefabs);
		AudioClip explosionSound = new AudioClip { name = "explosion" };

		GameObject controller = Make("GameController");
		controller.tag = "GameController";
		GameController game = controller.AddComponent<GameController>();
		game.timeLeft = 60;
		game.timerText = Label("Timer");
		game.totalDeadText = Label("KillTarget");
		game.sightTexture = new Texture2D(64, 64);
		// The panels wait off-screen. Once shown, the tests find the pause and lose panels at x
		// 960 and the win panel at y 540, the centre of the 1920 × 1080 screen.
		game.pausePanel = Make("PausePanel", x: 4000, y: 520);
		game.losePanel = Make("LosePanel", x: 4000, y: 520);
		game.winPanel = Make("WinPanel", x: 960, y: 4000);
		game.settingPanel = Make("SettingPanel", active: false);
		game.soundON = Make("SoundOn", game.settingPanel);
		game.soundOFF = Make("SoundOff", game.settingPanel);
		game.musicOn = Make("MusicOn", game.settingPanel);
		game.musicOFF = Make("MusicOff", game.settingPanel);
		game.enviroment = Make("Enviroment", active: false);

		// Its z of −50 does not last: at level start the tests find the player on that level's
		// start point.
		game.player = Make("Player", z: -50);
		game.player.tag = "Player";
		Player player = game.player.AddComponent<Player>();
		player.maxHealth = 100;
		player.playerHealth = Make("HealthBar");
		game.player.AddComponent<BulletHit>();

		// gameLevels[i] and playerstartPos[i] belong to level i. Every level starts inactive, and
		// each start point sits at the origin.
		game.gameLevels = new GameObject[3];
		game.playerstartPos = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			game.gameLevels[i] = Make("Level" + i, active: false);
			game.playerstartPos[i] = Make("PlayerStart" + i, game.gameLevels[i]);
		}
		GameObject level = game.gameLevels[0];
		Soldier(level);
		// The tests see it survive damage equal to its health of 10, then explode at its own
		// position after one more point.
		BarrelDestroy barrel = Make("Barrel", level, 4, 0, 12).AddComponent<BarrelDestroy>();
		barrel.health = 10;
		barrel.explosion = explosion.transform;
		barrel.explosionSound = explosionSound;
		// Its points are at y 25, yet the tests expect it to hold y 20. From x −20 at patrolSpeed
		// 10, it is near x 0 after 2 s.
		GameObject helicopter = Make("Helicopter", level, -20, 20, 30);
		helicopter.AddComponent<CharacterController>();
		AirWayPoint flight = helicopter.AddComponent<AirWayPoint>();
		flight.waypoint = new[] { Make("HelicopterPoint0", level, 20, 25, 30).transform, Make("HelicopterPoint1", level, -20, 25, 30).transform };
		flight.patrolSpeed = 10;
		flight.dampingLook = 2;
		flight.pauseDuration = 1;
		HelicopterDestroy helicopterHealth = helicopter.AddComponent<HelicopterDestroy>();
		helicopterHealth.health = 20;
		helicopterHealth.explosion = explosion.transform;
		helicopterHealth.explosionSound = explosionSound;
		helicopterHealth.crash = wreck;
		AnimatedText mission = Make("MissionText", level).AddComponent<AnimatedText>();
		mission.TextArea = mission.gameObject.AddComponent<Text>();
		mission.MissionStateMent = new[] { "Kill the soldier", "Survive" };

		Zombie(game.gameLevels[1]);
		Soldier(game.gameLevels[2]);
		Zombie(game.gameLevels[2]);
	}

	/// <summary>Its patrol crosses the player's line of sight 10 units ahead of the start.</summary>
	static void Soldier(GameObject level) {
		GameObject soldier = Make("Soldier", level, -8, 0, 10);
		soldier.tag = "Enemy";
		WayPoint patrol = soldier.AddComponent<WayPoint>();
		patrol.waypoint = new[] { Make("SoldierPoint0", level, -6, 0, 10).transform, Make("SoldierPoint1", level, 6, 0, 10).transform };
		patrol.dampingLook = 5;
		patrol.pauseDuration = 1;
		patrol.anims = new[] { "walk" };
		Enemy enemy = soldier.AddComponent<Enemy>();
		// Enemy starts disabled, so the soldier only patrols at first. Within 3.9 s of entering
		// the level, the tests see Enemy enabled and WayPoint disabled.
		enemy.enabled = false;
		enemy.playerDistanceDect = 15;
		enemy.attackDelay = 2;
		enemy.cover = Make("SoldierCover", level, 3, 0, 6).transform;
		enemy.anims = new[] { "run", "fire" };
		// This stopping distance of 0.5 is the tolerance the tests allow between the soldier and
		// its cover.
		soldier.AddComponent<NavMeshAgent>().stoppingDistance = 0.5f;
		soldier.AddComponent<CharacterController>();
		soldier.AddComponent<Animation>();
	}

	static void Zombie(GameObject level) {
		// Moving at speed 2 from z 8 toward a player at the origin, the tests find it near z 6
		// after one second. It stops 1.5 units short.
		GameObject zombie = Make("Zombie", level, 0, 0, 8);
		zombie.AddComponent<ZombieAI>().anims = new[] { "walk", "attack" };
		NavMeshAgent agent = zombie.AddComponent<NavMeshAgent>();
		agent.speed = 2;
		agent.stoppingDistance = 1.5f;
		zombie.AddComponent<Animation>();
	}
}
