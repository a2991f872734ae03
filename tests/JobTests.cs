/*
 * Plays the start's scenes end to end through Program.Run, then asserts on live objects, saved
 * keys, engine statics and printed lines. The tests share process-wide state: Engine, Time,
 * AudioListener, the PlayerPrefs file and the game's static flags. The assembly attribute
 * therefore stops them running in parallel. The constructor clears the saved keys, resets time
 * scale, volume, quit and the menu flags, and loads the splash again. Run swaps Console.Out to
 * capture what the stubs print, such as ad calls, sounds and OpenURL. Level takes the same route
 * into a level every time, so game tests time their waits from one point.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of shared/jobs.md through the start's scenes, frames and clicks.
/// </summary>
public class JobTests {

	/// <summary>A fresh launch: no saved keys, statics as a new process has them, the splash loaded.</summary>
	public JobTests() {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Engine.quit = false;
		MainMenu.isLevelSelection = MainMenu.isMainMenu = false;
		Program.Load();
	}

	/// <summary>Runs the start's commands and returns what they printed.</summary>
	static string Run(params string[] lines) {
		// Console.Out comes back only after all the lines have run, so their output returns as one
		// string.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		foreach (string line in lines) Program.Run(line);
		Console.SetOut(console);
		return output.ToString();
	}

	/// <summary>
	/// The 2.1 s wait passes the splash's 2 s. The 3.1 s wait passes the loading, which reaches
	/// GameScene between 2.95 and 3.05 s after SetLevel.
	/// </summary>
	static string Level(int level) => Run("wait 2.1", "SetLevel " + level, "wait 3.1");
	static GameObject Find(string name) => Engine.Live().FirstOrDefault(o => o.name == name);
	static T Get<T>(string name) => Find(name).GetComponent<T>();
	static Vector3 At(string name) => Find(name).transform.position;
	static MainMenu Menu => Get<MainMenu>("MainMenu");
	static GameController Game => Get<GameController>("GameController");

	/// <summary>
	/// q and −q are the same turn, so the check is that |a·e| of the two unit quaternions is 1 to
	/// four places.
	/// </summary>
	static void Turned(string name, float x, float y, float z) {
		Quaternion a = Find(name).transform.rotation, e = Quaternion.Euler(new Vector3(x, y, z));
		Assert.Equal(1, Math.Abs(a.x * e.x + a.y * e.y + a.z * e.z + a.w * e.w), 4);
	}

	[Fact]
	public void SplashLoadsTheMenuAfterItsWait() {
		Run("wait 1.9");
		Assert.Equal("Splash", Engine.scene);
		Run("wait 0.2");
		Assert.Equal("MainMenu", Engine.scene);
	}

	[Fact]
	public void SpinnersTurnAtTheirRates() {
		Run("wait 0.1");
		Turned("SpinnerInner", 0, 0, -5);
		Turned("SpinnerOuter", 0, 0, 10);
		Turned("SpinnerObj", 0, -100, 0);
		Turned("SpinnerSmall", -100, 0, 0);
	}

	[Fact]
	public void MissionTextTypesThenGoes() {
		Level(0);
		Run("wait 1");
		string text = Get<Text>("MissionText").text;
		Assert.InRange(text.Length, 8, 11);
		// xUnit's StartsWith takes the expected start first, so this checks that the typed text is
		// a prefix of the 16-character statement.
		Assert.StartsWith(text, "Kill the soldier");
		Run("wait 1");
		Assert.Equal("Kill the soldier", Get<Text>("MissionText").text);
		// Measured from Level's return, the text is still there at 6.5 s and gone by 7 s.
		Run("wait 4.5");
		Assert.NotNull(Find("MissionText"));
		Run("wait 0.5");
		Assert.Null(Find("MissionText"));
	}

	[Fact]
	public void MenuOpensWithUnlocksPricesAndScore() {
		// 2unlocked opens level 2 and key 1 marks gun 1 bought. Only level 1 stays locked, and
		// only gun 1 loses its lock.
		PlayerPrefs.SetString("2unlocked", "true");
		PlayerPrefs.SetString("1", "true");
		PlayerPrefs.SetInt("totalscore", 350);
		Run("wait 2.1");
		Assert.NotNull(Find("MainPanel"));
		Assert.Null(Find("GunSelectionPanel"));
		Assert.Equal(new[] { false, true, false }, Menu.lockButtons.Select(b => b.activeSelf));
		Assert.Equal(new[] { true, false, true }, Menu.gunslockButtons.Select(b => b.activeSelf));
		Assert.Equal(new[] { "500", "200", "200" }, Menu.gunsBuyText.Select(t => t.text));
		Assert.Equal("350", Get<Text>("TotalScore").text);
	}

	[Fact]
	public void MenuMovesBetweenPanels() {
		Run("wait 2.1");
		Assert.Equal("AdsScript.RemoveBottomRightNativeAd\n", Run("MainToGunSelection"));
		Assert.Null(Find("MainPanel"));
		Assert.Contains("AdsScript.ShowStartApp", Run("GunSelectionToMenu"));
		Assert.NotNull(Find("QuitButton"));
		Run("MainToGunSelection", "GunSelectionPlay 2");
		Assert.Equal(2, PlayerPrefs.GetInt("GunSelect"));
		Assert.NotNull(Find("EnviromentSelectionPanel"));
		Run("EnviromentToGunSelection");
		Assert.NotNull(Find("GunSelectionPanel"));
		Run("GunSelectionPlay 0", "SetEnviroment 1");
		Assert.Equal(1, PlayerPrefs.GetInt("elevels"));
		Assert.NotNull(Find("Enviroment1Scroll"));
		Run("LevelSelectionToEnviroment");
		Assert.Null(Find("LevelSelectionPanel"));
		Assert.NotNull(Find("EnviromentSelectionPanel"));
	}

	[Fact]
	public void MenuSettingsSoundAndQuit() {
		Run("wait 2.1", "SettingPanel true");
		Assert.NotNull(Find("SettingPanel"));
		Run("SettingPanel false", "Sound true");
		Assert.Null(Find("SettingPanel"));
		Assert.Equal(0, AudioListener.volume);
		Run("Sound false", "QuitPanel");
		Assert.Equal(1, AudioListener.volume);
		Assert.NotNull(Find("QuitPanel"));
		Run("NoQuit");
		Assert.Null(Find("QuitPanel"));
		Assert.Contains("OpenURL market://", Run("RateUs"));
		Run("Quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void GunShopShowsSpecsAndBuysWhatTheScoreCovers() {
		// With 350 saved, gun 0 at 500 is refused and nothing changes. Gun 2 at 200 leaves 350 −
		// 200 = 150, saves key 2 as true and hides its Buy child.
		PlayerPrefs.SetInt("totalscore", 350);
		Run("wait 2.1", "MainToGunSelection", "GunSelection 1");
		Assert.Equal(new[] { false, true, false }, Menu.gunSpex.Select(g => g.activeInHierarchy));
		Run("BuyGun 0");
		Assert.Equal(350, PlayerPrefs.GetInt("totalscore"));
		Assert.Equal("", PlayerPrefs.GetString("0"));
		Run("BuyGun 2");
		Assert.Equal(150, PlayerPrefs.GetInt("totalscore"));
		Assert.Equal("true", PlayerPrefs.GetString("2"));
		Assert.False(Menu.gunslockButtons[2].transform.Find("Buy").gameObject.activeSelf);
		Assert.True(Menu.gunslockButtons[0].transform.Find("Buy").gameObject.activeSelf);
	}

	[Fact]
	public void LockedLevelPunchesItsScale() {
		Run("wait 2.1", "GunSelectionPlay 0", "SetEnviroment 0", "LockLevel 1", "wait 0.1");
		// The stub tween lasts one second after its delay, on unscaled time. A punch swings out
		// and ends at the starting scale of one, which the check after a further 1 s expects.
		Assert.True(Find("Level1Lock").transform.localScale.x > 2);
		Run("wait 1");
		Assert.Equal(Vector3.one, Find("Level1Lock").transform.localScale);
	}

	[Fact]
	public void SetLevelLoadsTheGameAfterItsAds() {
		Run("wait 2.1");
		// The centre ad prints at once and ShowAdmob between 0.9 and 1.05 s later. The scene is
		// still the menu at 2.95 s and the game at 3.05 s.
		Assert.Contains("AdsScript.ShowCenterNativeAd", Run("SetLevel 2"));
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
		Assert.NotNull(Find("LoadingPanel"));
		Assert.DoesNotContain("ShowAdmob", Run("wait 0.9"));
		Assert.Contains("AdsScript.ShowAdmob", Run("wait 0.15"));
		Run("wait 1.9");
		Assert.Equal("MainMenu", Engine.scene);
		Run("wait 0.1");
		Assert.Equal("GameScene", Engine.scene);
	}

	[Fact]
	public void LevelStartsAtItsPointAndCountsDown() {
		Level(1);
		Assert.Equal(new[] { false, true, false }, Game.gameLevels.Select(l => l.activeSelf));
		Assert.Equal(At("PlayerStart1"), At("Player"));
		Assert.NotNull(Find("Enviroment"));
		Assert.Equal("60", Get<Text>("Timer").text);
		Assert.Equal("2", Get<Text>("KillTarget").text);
		Assert.Equal(new Rect(928, 508, 64, 64), GUI.drawn);
		Run("wait 5");
		Assert.Equal("55", Get<Text>("Timer").text);
	}

	[Fact]
	public void TimeOutLosesOnce() {
		Level(0);
		// With one second left, the loss comes within 1.1 s. A single lOSE across both runs shows
		// it is not repeated while frames keep running, and the later run finds the panel centred
		// with time and sound stopped.
		Game.timeLeft = 1;
		string log = Run("wait 1.1");
		Assert.Contains("lOSE", log);
		Assert.False(Gun.Zooming || Enemy.shouldAttack || GunHanddle.shoudFire || FPSInputControllerMobile.isDraw);
		Assert.Null(GUI.drawn);
		log += Run("wait 2.1");
		Assert.Equal(960, At("LosePanel").x);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
		Assert.Contains("AdsScript.ShowAdOnLevelFail", log);
		Assert.Single(Regex.Matches(log, "lOSE"));
	}

	[Fact]
	public void WinUnlocksTheNextLevelAndStopsTheTimer() {
		Level(0);
		string log = Run("WinDialog", "wait 2.1");
		Assert.Equal("true", PlayerPrefs.GetString("1unlocked"));
		Assert.Equal(540, At("WinPanel").y);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("AdsScript.ShowAdOnLevelCompleteOrPause", log);
		// Even with time running again, the timer text must not change for 2 s after a win.
		Time.timeScale = 1;
		string timer = Get<Text>("Timer").text;
		Run("wait 2");
		Assert.Equal(timer, Get<Text>("Timer").text);
	}

	[Fact]
	public void PauseFreezesAndResumeRestores() {
		Level(0);
		// PauseDialog false leaves time running while the panel moves in. After 1.1 s the panel is
		// centred and time is frozen.
		Run("PauseDialog false");
		Assert.Equal(1, Time.timeScale);
		Run("wait 1.1");
		Assert.Equal(960, At("PausePanel").x);
		Assert.Equal(0, Time.timeScale);
		Run("Resume");
		// Resume puts the panel exactly back where it started and turns firing and attacking back
		// on.
		Assert.Equal(new Vector3(4000, 520, 0), At("PausePanel"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(GunHanddle.shoudFire && Enemy.shouldAttack);
		Run("PauseDialog true");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void RestartReplaysTheLevel() {
		Level(2);
		// After a pause, Restart and one frame restore level 2's start: time running, timer at 60,
		// kill target 3.
		Run("wait 3", "PauseDialog true", "Restart", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("60", Get<Text>("Timer").text);
		Assert.Equal("3", Get<Text>("KillTarget").text);
	}

	[Fact]
	public void NextLevelAndLoadSceneReturnToTheMenuAndALevelStartsAgain() {
		Level(0);
		// Winning level 0 and then NextLevel 1 saves level 1, opens the menu on level selection
		// and shows level 1 unlocked.
		Run("WinDialog", "wait 2.1", "NextLevel 1", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.NotNull(Find("LevelSelectionPanel"));
		Assert.Null(Find("MainPanel"));
		Assert.False(Menu.lockButtons[1].activeSelf);
		// LoadScene 1 from a paused level returns to the main panel with sound restored, and a
		// level still loads after it.
		Run("SetLevel 1", "wait 3.1", "PauseDialog true", "wait 1.1", "LoadScene 1", "wait 0.1");
		Assert.Null(Find("LevelSelectionPanel"));
		Assert.NotNull(Find("MainPanel"));
		Assert.Equal(1, AudioListener.volume);
		Run("SetLevel 0", "wait 3.1");
		Assert.Equal("GameScene", Engine.scene);
	}

	[Fact]
	public void GameSettingsAndSound() {
		Level(0);
		Run("SettingPanel true", "Sound true");
		Assert.NotNull(Find("SettingPanel"));
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Game.soundOFF.activeSelf && !Game.soundON.activeSelf);
		Run("Sound false", "SettingPanel false");
		Assert.Equal(1, AudioListener.volume);
		Assert.True(Game.soundON.activeSelf && !Game.soundOFF.activeSelf);
		Assert.Null(Find("SettingPanel"));
	}

	[Fact]
	public void SoldierPatrolsThenTakesCoverAndHitsEachDelay() {
		Level(0);
		Enemy enemy = Get<Enemy>("Soldier");
		Player player = Get<Player>("Player");
		// Near 1 s the soldier stands paused at a patrol point. By 3.9 s Enemy has taken over, and
		// 2 s later the soldier is within 0.5 of its cover.
		Run("wait 1");
		float x = At("Soldier").x;
		Run("wait 0.3");
		Assert.Equal(x, At("Soldier").x);
		Assert.False(enemy.enabled);
		Run("wait 2.6");
		Assert.True(enemy.enabled);
		Assert.False(Get<WayPoint>("Soldier").enabled);
		Run("wait 2");
		Assert.InRange(Vector3.Distance(At("Soldier"), At("SoldierCover")), 0, 0.5f);
		// Each hit costs 3. After the 97 check, health reads 94 at 1.5 s, still 94 at 2.8 s and 91
		// at 3.2 s.
		Assert.Equal(97, player.currentHealth, 3);
		Run("wait 1.5");
		Assert.Equal(94, player.currentHealth, 3);
		Run("wait 1.3");
		Assert.Equal(94, player.currentHealth, 3);
		Run("wait 0.4");
		Assert.Equal(91, player.currentHealth, 3);
		Assert.Equal("fire", Get<Animation>("Soldier").playing);
	}

	[Fact]
	public void ZombieChasesAndEachAttackCostsTwo() {
		Level(1);
		Player player = Get<Player>("Player");
		Run("wait 1");
		// Speed 2 from z 8 toward the player at the origin gives about z 6 after 1 s. The zombie
		// then halts 1 to 1.5 units away, and one attack in 9.5 s costs 2.
		Assert.InRange(At("Zombie").z, 5.5f, 6.5f);
		Run("wait 3");
		Assert.InRange(Vector3.Distance(At("Zombie"), At("Player")), 1, 1.5f);
		Assert.Equal(100, player.currentHealth);
		Assert.Single(Regex.Matches(Run("wait 9.5"), "attack"));
		Assert.Equal(98, player.currentHealth, 3);
		Find("Player").transform.position = new Vector3(0, 0, -10);
		Run("wait 1");
		Assert.True(At("Zombie").z < 0);
	}

	[Fact]
	public void PlayerHealthFallsByDamageLessOne() {
		Level(1);
		// 11 damage leaves 90 of 100, so the bar's x scale is 0.9. Damage of 0.5 leaves 90, and 91
		// more brings health to zero and loses.
		Run("PlayerHealthDamage 11");
		Assert.Equal(0.9f, Find("HealthBar").transform.localScale.x, 4);
		Run("PlayerHealthDamage 0.5");
		Assert.Equal(90, Get<Player>("Player").currentHealth, 3);
		Assert.Contains("lOSE", Run("PlayerHealthDamage 91"));
	}

	[Fact]
	public void HelicopterFliesLevelPausesAndLoops() {
		Level(0);
		// From x −20 toward x 20 at speed 10, it is near x 0 after 2 s, still at y 20. It holds
		// still at the far point for a while, then heads back.
		Run("wait 2");
		Assert.Equal(20, At("Helicopter").y);
		Assert.InRange(At("Helicopter").x, -2, 2);
		Run("wait 2.3");
		float x = At("Helicopter").x;
		Run("wait 0.5");
		Assert.Equal(x, At("Helicopter").x);
		Run("wait 6");
		Assert.True(At("Helicopter").x > -19);
	}

	[Fact]
	public void HelicopterWithLoopOffStaysAfterItsLastPoint() {
		Level(0);
		Get<AirWayPoint>("Helicopter").loop = false;
		Run("wait 11");
		Vector3 end = At("Helicopter");
		Run("wait 3");
		Assert.Equal(end, At("Helicopter"));
		Assert.InRange(end.x, -20, -19.5f);
	}

	[Fact]
	public void BarrelExplodesOnlyBelowZero() {
		Level(0);
		// Damage equal to the health of 10 leaves the barrel standing. One more destroys it and
		// leaves the explosion copy at its position.
		Run("BarrelDamage 10", "wait 0.1");
		Assert.NotNull(Find("Barrel"));
		Assert.Contains("PlayClipAtPoint explosion", Run("BarrelDamage 1", "wait 0.1"));
		Assert.Null(Find("Barrel"));
		Assert.Equal(new Vector3(4, 0, 12), At("Explosion"));
	}

	[Fact]
	public void HelicopterDownLeavesAWreckForTenSeconds() {
		Level(0);
		// 20 damage leaves the helicopter flying. One more replaces it, after one frame, with a
		// wreck where it was, and the wreck is gone 10 s later.
		Run("HelicopterlDamage 20", "wait 0.1");
		Vector3 at = At("Helicopter");
		Assert.Contains("PlayClipAtPoint explosion", Run("HelicopterlDamage 1"));
		Run("wait 0.02");
		Assert.Null(Find("Helicopter"));
		Assert.Equal(at, At("HelicopterWreck"));
		Assert.NotNull(Find("Explosion"));
		Run("wait 10");
		Assert.Null(Find("HelicopterWreck"));
	}
}
