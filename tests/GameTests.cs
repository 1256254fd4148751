/*
 * Drives the game's screens and stage rules end to end through the simulated Engine, one scenario
 * per test. Each test calls Open for a fresh level, then taps, presses keys or runs time, and
 * checks level names, HUD text, counted objects and logged sound lines. The helpers find objects
 * by name in Engine.objects, so a test depends on the exact names a level builds, including the
 * "(Clone)" suffix that instantiated copies carry. Static fields such as hpController.gamestate
 * and clickController.paused are set directly to force a state or put back before a load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	// A fresh start at a level of the example's table: cleared settings (tutorial seen), then prefs.
	static void Open (string level, params (string key, int value)[] prefs) {
		Levels.Register();
		Engine.Reset();
		// clickController keeps pause and sound in static fields, so they are put back by hand
		// before each load: unpaused, sound value 0.
		clickController.paused = false;
		clickController.sound = 0;
		// The tutorial pref is written before the caller's prefs, so a test passing ("tutorial",
		// 0) overrides it, as the first-time tutorial test does.
		PlayerPrefs.SetInt("tutorial", 1);
		foreach ((string key, int value) in prefs) {
			PlayerPrefs.SetInt(key, value);
		}
		// One frame is stepped after the load, so every test begins one frame into the level.
		Engine.Load(level);
		Engine.Frame();
	}

	static GameObject Named (string name) {
		// First throws when no object has the name, so a renamed object fails at the lookup; with
		// duplicates the earliest in Engine.objects wins.
		return Engine.objects.First(o => o.name == name);
	}

	static string Text (string name) {
		return Named(name).GetComponent<TextMesh>().text;
	}

	static T Find<T> () where T : Component {
		// Used for components that tests reach by type rather than by name, such as hpController,
		// PlayerController and spawnEnemy.
		return (T)Object.FindObjectOfType(typeof(T));
	}

	// Copies the prefab that a level object's script holds in the named field.
	static GameObject Spawn (string holder, string field, float x, float y = -2.1f) {
		MonoBehaviour script = Named(holder).GetComponent<MonoBehaviour>();
		// GetField without binding flags finds only public fields, so the name must match a public
		// field exactly, e.g. "enemy1" on spawner or "sacola" on items; the holder's first
		// MonoBehaviour is the one read.
		GameObject prefab = (GameObject)script.GetType().GetField(field).GetValue(script);
		return (GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0), new Quaternion());
	}

	static int Lives () {
		// Counts by activeSelf, so a life under an inactive parent still counts; a stage starts
		// with 3.
		return Engine.objects.Count(o => o.name == "life(Clone)" && o.activeSelf);
	}

	static int Active (string prefix) {
		// The "(Clone)" suffix leaves level-placed originals out, and activeInHierarchy leaves out
		// switched-off copies; the prefix "enemy" also matches enemy1 to enemy3.
		return Engine.objects.Count(o => o.name.StartsWith(prefix) && o.name.EndsWith("(Clone)") && o.activeInHierarchy);
	}

	static int Heard (string clip) {
		// Counts Engine.output lines equal to "sound " plus the clip name, so each logged play of
		// that clip adds one.
		return Engine.output.Count(l => l == "sound " + clip);
	}

	static void Shoot () {
		// In these tests a tap at (3, 0) spends mana and fires, while (-3, 0) jumps; 0.6 seconds
		// lets the fireball reach a foe before the score is read.
		Engine.Tap(3, 0);
		Engine.Run(0.6f);
	}

	[Fact]
	public void LogoGoesToTheTitleAfterThreeSecondsReadingTheSoundSetting () {
		Open("logo", ("sound", 1));
		// 2.8 then 0.3 seconds pins the change of level between 2.8 and 3.1 seconds, and by then
		// the sound pref of 1 must have reached clickController.sound.
		Engine.Run(2.8f);
		Assert.Equal("logo", Application.loadedLevelName);
		Engine.Run(0.3f);
		Assert.Equal("splashscreen", Application.loadedLevelName);
		Assert.Equal(1, clickController.sound);
	}

	[Fact]
	public void TitleTapOpensTheMenu () {
		Open("splashscreen");
		Engine.Tap(3, 2);
		Assert.Equal("selecao", Application.loadedLevelName);
	}

	[Fact]
	public void MenuButtonsLoadTheirScreens () {
		// Each tuple is a tap position and the level it must load; Open runs per tuple so every
		// tap starts from a fresh menu.
		foreach ((float x, float y, string level) in new[] { (0, 1.5f, "cenario1"), (-4, -1.5f, "creditos"), (-2, -1.5f, "tutorial"), (2, -1.5f, "opcao"), (4, -1.5f, "score") }) {
			Open("selecao");
			Engine.Tap(x, y);
			Assert.Equal(level, Application.loadedLevelName);
		}
	}

	[Fact]
	public void OptionsSoundButtonTogglesKeepsTheSettingAndSilences () {
		Open("opcao");
		Engine.Tap(0, 1.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Engine.Tap(0, -1.5f);
		Assert.Equal("selecao", Application.loadedLevelName);
		// With the setting at 1 the back tap plays no menu clip; after toggling to 0 the same tap
		// plays it once, so 1 means silenced here.
		Assert.Equal(0, Heard("menu"));
		// Reloading without Open keeps the saved pref, and the sound button's animator must show
		// state 1 for it.
		Engine.Load("opcao");
		Engine.Frame();
		Assert.Equal(1, Named("mesh").GetComponent<Animator>().GetInteger("animation"));
		Engine.Tap(0, 1.5f);
		Engine.Tap(0, -1.5f);
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Equal(1, Heard("menu"));
	}

	[Fact]
	public void CreditsAndTutorialGoBackToTheMenuAtATap () {
		foreach (string level in new[] { "creditos", "tutorial" }) {
			Open(level);
			Engine.Tap(0, 0);
			Assert.Equal("selecao", Application.loadedLevelName);
		}
	}

	[Fact]
	public void ScoreScreenShowsTheBestScore () {
		Open("score", ("bestScore", 1234));
		Assert.Equal("1234", Text("bestscore"));
	}

	[Fact]
	public void StageStartsWithTheHudAndTheFirstTimeTutorial () {
		// With the tutorial unseen, no enemies, bags, gold or hearts appear for 6 seconds; the
		// jump tap hides the tutorial, and enemies come within the next 6 seconds.
		Open("cenario1", ("tutorial", 0));
		Engine.Run(6);
		Assert.Equal(3, Lives());
		Assert.Equal("X 3", Text("textWeaponUse"));
		Assert.Equal("0", Text("textscore"));
		Assert.True(Named("tutorial").activeSelf);
		Assert.Equal(0, Active("enemy") + Active("bag") + Active("gold") + Active("heart"));
		Engine.Tap(-3, 0);
		Assert.False(Named("tutorial").activeSelf);
		Engine.Run(6);
		Assert.NotEqual(0, Active("enemy"));
	}

	[Fact]
	public void DragonJumpsOncePerLandingAndSpitsFireballsForMana () {
		Open("cenario1");
		Engine.Tap(-3, 0);
		Engine.Run(0.2f);
		Assert.True(Named("dragon").transform.position.y > -1.5f);
		// A second tap while airborne adds no jump sound; after 1.5 seconds a new tap plays the
		// second.
		Engine.Tap(-3, 0);
		Assert.Equal(1, Heard("pulo"));
		Engine.Run(1.5f);
		Engine.Tap(-3, 0);
		Assert.Equal(2, Heard("pulo"));
		Engine.Run(1.5f);
		// One fireball drops the shown mana from "X 3" to "X 2", and 1.5 seconds later it is back
		// to "X 3".
		Engine.Tap(3, 0);
		Engine.Frame();
		Assert.Equal("X 2", Text("textWeaponUse"));
		Engine.Run(1.5f);
		Assert.Equal("X 3", Text("textWeaponUse"));
	}

	[Fact]
	public void PauseFreezesTheGameAndResumes () {
		Open("cenario1");
		// (5.5, 3.2) is the pause button; the hills' x stays fixed through a paused second and
		// decreases once resumed.
		Engine.Tap(5.5f, 3.2f);
		Transform hills = Named("hills").transform;
		float x = hills.position.x;
		Engine.Run(1);
		Assert.True(Named("pausescreen").activeSelf);
		Assert.Equal(x, hills.position.x);
		Engine.Tap(5.5f, 3.2f);
		Engine.Run(1);
		Assert.False(Named("pausescreen").activeSelf);
		Assert.True(hills.position.x < x);
		// Leaving a paused stage with Escape: the next stage runs.
		Engine.Tap(5.5f, 3.2f);
		Engine.Press(KeyCode.Escape);
		// A tap on the title and then the menu's (0, 1.5) button reopen cenario1, whose hills must
		// move left of 0 within a second.
		Engine.Tap(0, 0);
		Engine.Tap(0, 1.5f);
		Engine.Run(1);
		Assert.True(Named("hills").transform.position.x < 0);
	}

	[Fact]
	public void WavesOfFoesComeThenTheBoss () {
		foreach (string level in new[] { "cenario1", "cenario3" }) {
			Open(level);
			// dynamic reads and sets the spawner's public fields without naming its type; the
			// interval is cut to 0.5 seconds.
			dynamic wave = Named("spawner").GetComponent<MonoBehaviour>();
			int foes = wave.maxSpawnEnemyRound;
			wave.timeSpawnEnemy = 0.5f;
			// foes × 0.5 + 0.2 seconds lets the whole round appear with no boss; 0.6 more seconds
			// brings exactly one boss.
			Engine.Run(foes * 0.5f + 0.2f);
			Assert.Equal(foes, Active("enemy"));
			Assert.Equal(0, Active("boss"));
			Engine.Run(0.6f);
			Assert.Equal(1, Active("boss"));
		}
	}

	[Theory]
	[InlineData("cenario1", "enemy1", 1, 100)]
	[InlineData("cenario1", "enemy2", 1, 250)]
	[InlineData("cenario1", "enemy3", 1, 500)]
	[InlineData("cenario2", "enemy1", 2, 200)]
	[InlineData("cenario2", "enemy2", 2, 700)]
	[InlineData("cenario2", "enemy3", 1, 150)]
	public void EachFoeFallsToItsHitsForItsPoints (string level, string foe, int hits, int points) {
		Open(level);
		// The foe stands at x 1.5 in front of the dragon; the score is still 0 before every shot,
		// so only the last hit pays, and every hit but the last plays "dano", e.g. cenario2
		// enemy1: 2 hits, one dano, 200 points.
		Spawn("spawner", foe, 1.5f);
		for (int i = 0; i < hits; i++) {
			Assert.Equal("0", Text("textscore"));
			Shoot();
		}
		Assert.Equal(points.ToString(), Text("textscore"));
		Assert.Equal(hits - 1, Heard("dano"));
	}

	[Theory]
	[InlineData("cenario1", "enemy3", "thrownaxe", 1.5f)]
	[InlineData("cenario2", "enemy2", "foefire", 2.5f)]
	public void FoeWeaponsReachTheDragonAndCostALife (string level, string foe, string weapon, float thrown) {
		Open(level);
		// From x 4 the foe's weapon is active after the given time, and a second later one of
		// three lives is gone.
		Spawn("spawner", foe, 4);
		Engine.Run(thrown);
		Assert.Equal(1, Active(weapon));
		Engine.Run(1);
		Assert.Equal(2, Lives());
	}

	[Fact]
	public void AFoeHurtsTheDragonOnceAsItPasses () {
		foreach ((string level, string foe) in new[] { ("cenario1", "enemy1"), ("cenario1", "enemy2"), ("cenario2", "enemy1"), ("cenario2", "enemy3") }) {
			Open(level);
			// A foe placed on the dragon at x 0 stays 4 seconds yet takes only one life.
			Spawn("spawner", foe, 0);
			Engine.Run(4);
			Assert.Equal(2, Lives());
		}
	}

	[Fact]
	public void PointsComeOncePerFoeEvenWithMoreContacts () {
		Open("cenario1");
		Spawn("spawner", "enemy1", 2);
		// Two fireballs one frame apart both meet the foe at x 2, yet the score is 100, the value
		// of one cenario1 enemy1.
		Engine.Tap(3, 0);
		Engine.Frame();
		Engine.Tap(3, 0);
		Engine.Run(1);
		Assert.Equal("100", Text("textscore"));
	}

	[Theory]
	[InlineData("cenario1", "bossaxe", 5.5f, 5000)]
	[InlineData("cenario2", "enemy", 4.5f, 7000)]
	[InlineData("cenario3", "bossfire", 1.5f, 9000)]
	public void BossesAttackAndFallToFireballsEndingTheStage (string level, string attack, float attacked, int points) {
		Open(level);
		// The boss copy is kept as dynamic to read its textpoint afterwards; the spawner is
		// switched off so no other foes join.
		dynamic script = Spawn("spawner", "boss", 4.5f, -1.5f).GetComponent<MonoBehaviour>();
		Named("spawner").SetActive(false);
		Engine.Run(attacked);
		Assert.NotEqual(0, Active(attack));
		// The dragon is spared the boss's shots and gets its lives back, so that it outlives the fight.
		Physics2D.IgnoreLayerCollision(8, 16);
		Physics2D.IgnoreLayerCollision(8, 21);
		// Up to 200 rounds of shooting, waiting 0.2 seconds and refilling a life, ending once
		// gamestate leaves 0.
		for (int i = 0; i < 200 && hpController.gamestate == 0; i++) {
			Engine.Tap(3, 0);
			Engine.Run(0.2f);
			Find<hpController>().setHpUp();
		}
		Assert.Equal(1, hpController.gamestate);
		// The boss's own label shows its points; the HUD score may be higher from other hits.
		Assert.Equal(points.ToString(), script.textpoint.text);
		Assert.True(int.Parse(Text("textscore")) >= points);
	}

	[Fact]
	public void Boss1ShieldTakesTheHitsBeforeTheBodyAndItsAxesTakeTwo () {
		Open("cenario1");
		Boss1Controller boss = Spawn("spawner", "boss", 4.5f, -1.5f).GetComponent<Boss1Controller>();
		Named("spawner").SetActive(false);
		Engine.Frame();
		// Shots go into lifeShield until it reaches 0 while lifeBoss stays at 20; only a later hit
		// brings it to 19.
		for (int i = 0; i < 30 && boss.lifeShield > 0; i++) {
			Engine.Tap(3, 0);
			Engine.Run(0.8f);
		}
		Assert.Equal(20, boss.lifeBoss);
		for (int i = 0; i < 5 && boss.lifeBoss == 20; i++) {
			Engine.Tap(3, 0);
			Engine.Run(0.8f);
		}
		Assert.Equal(19, boss.lifeBoss);
		Open("cenario1");
		// A copy of boss1's weapon at x 1 takes two shots: score 0 after the first, 50 after the
		// second.
		Spawn("boss1", "weapon", 1, -1.8f);
		Shoot();
		Assert.Equal("0", Text("textscore"));
		Shoot();
		Assert.Equal("50", Text("textscore"));
	}

	[Fact]
	public void Boss2DiesWhenItsLastHitComesAsASummonIsDue () {
		Open("cenario2");
		Boss2Controller boss = Spawn("spawner", "boss", 4.5f, -1.5f).GetComponent<Boss2Controller>();
		Engine.Frame();
		// Setting lifeBoss to 1 after the first frame makes the next fireball the last hit; the
		// 2.7 second wait sets its timing.
		boss.lifeBoss = 1;
		Engine.Run(2.7f);
		Engine.Tap(3, 0);
		Engine.Run(3);
		Assert.Equal(1, hpController.gamestate);
	}

	[Fact]
	public void StageEndRunsTheDragonOffAndCarriesTheScoreToTheFinal () {
		Open("cenario1", ("bestScore", 5000));
		Find<hpController>().addScore(300);
		foreach (string next in new[] { "stagecomplete1", "cenario2", "stagecomplete2", "cenario3", "finaldojogo" }) {
			if (next.StartsWith("cenario")) {
				Engine.Tap(0, 0);
				Engine.Frame();
			} else {
				// gamestate is static and set again for each stage; 3.3 seconds then loads the
				// stagecomplete or final screen, and a tap there loads the next cenario.
				hpController.gamestate = 1;
				Engine.Run(3.3f);
			}
			Assert.Equal(next, Application.loadedLevelName);
		}
		Engine.Frame();
		// The final total equals scoreRound, at least the 300 added, while best stays 5000 because
		// the round is lower.
		Assert.Equal(PlayerPrefs.GetInt("scoreRound").ToString(), Text("totalscore"));
		Assert.True(PlayerPrefs.GetInt("scoreRound") >= 300);
		Assert.Equal("5000", Text("bestscore"));
	}

	[Fact]
	public void LeftoverFoesOfStageTwoPopWhenTheBossDies () {
		Open("cenario2");
		Spawn("spawner", "enemy1", 3);
		Spawn("spawner", "enemy2", 4);
		Spawn("spawner", "enemy3", 5);
		Engine.Run(0.1f);
		// Ending the stage a tenth of a second after placing three foes pays for all: 1050 is 200
		// + 700 + 150, their cenario2 values.
		hpController.gamestate = 1;
		Engine.Frame();
		Assert.Equal("1050", Text("textscore"));
	}

	[Fact]
	public void ItemsGivePointsOrALifeAndAtFullLifeAThousand () {
		Open("cenario1");
		Spawn("items", "sacola", -1.6f, -2);
		Spawn("items", "ouro", -1.6f, -2);
		Engine.Run(0.1f);
		// A bag and gold together give 150.
		Assert.Equal("150", Text("textscore"));
		Find<PlayerController>().hitLife();
		Engine.Frame();
		Assert.Equal(2, Lives());
		// After one life is lost a heart restores it without points; at full lives a heart adds
		// 1000 instead, 150 to 1150, and all four pickups play "moeda".
		Spawn("items", "hp", -1.6f, -2);
		Engine.Run(0.1f);
		Assert.Equal(3, Lives());
		Assert.Equal("150", Text("textscore"));
		Spawn("items", "hp", -1.6f, -2);
		Engine.Run(0.1f);
		Assert.Equal("1150", Text("textscore"));
		Assert.Equal(4, Heard("moeda"));
	}

	[Fact]
	public void LosingTheLastLifeShowsTheRoundAndBestScore () {
		Open("cenario1", ("bestScore", 5000));
		Find<hpController>().addScore(300);
		// Three hits take all three lives; gameover loads, and its next frame shows round 300 and
		// best 5000.
		for (int i = 0; i < 3; i++) {
			Find<PlayerController>().hitLife();
		}
		Engine.Frame();
		Assert.Equal("gameover", Application.loadedLevelName);
		Engine.Frame();
		Assert.Equal("300", Text("round"));
		Assert.Equal("5000", Text("best"));
		Engine.Tap(0, 0);
		Assert.Equal("selecao", Application.loadedLevelName);
	}

	[Fact]
	public void BestScoreIsKeptAcrossRounds () {
		Open("cenario1");
		Find<hpController>().addScore(500);
		Engine.Load("cenario1");
		Engine.Frame();
		// 500 is the best; a later round of 200 leaves it, and the score screen reads it back.
		Find<hpController>().addScore(200);
		Assert.Equal(500, PlayerPrefs.GetInt("bestScore"));
		Engine.Load("score");
		Engine.Frame();
		Assert.Equal("500", Text("bestscore"));
	}

	[Fact]
	public void BackgroundScrollsWrapsAndStopsWhilePausedOrAfterTheBoss () {
		Open("cenario1");
		Transform hills = Named("hills").transform;
		// One frame from -11.995 leaves the hills at exactly 12.
		hills.position = new Vector3(-11.995f, 0, 0);
		Engine.Frame();
		Assert.Equal(12, hills.position.x);
		Material sky = Named("sky").GetComponent<Renderer>().material;
		float offset = sky.GetTextureOffset("_MainTex").x;
		Assert.True(offset > 0);
		// The sky's texture offset has moved by the first frame, holds while paused, and still
		// holds after unpausing once gamestate is 1.
		Engine.Tap(5.5f, 3.2f);
		Engine.Run(1);
		Assert.Equal(offset, sky.GetTextureOffset("_MainTex").x);
		hpController.gamestate = 1;
		Engine.Tap(5.5f, 3.2f);
		Engine.Run(1);
		Assert.Equal(offset, sky.GetTextureOffset("_MainTex").x);
	}

	[Fact]
	public void FlyingDragonOnTheTitleBobsWithinTheScreen () {
		Open("splashscreen");
		Transform dragon = Named("dragon").transform;
		// Both bounds start at 0, so the lowest height must reach between -2.7 and -1 and the
		// highest between 1 and 2.7 across 2000 frames.
		float low = 0, high = 0;
		for (int i = 0; i < 2000; i++) {
			Engine.Frame();
			low = System.Math.Min(low, dragon.position.y);
			high = System.Math.Max(high, dragon.position.y);
		}
		Assert.InRange(low, -2.7f, -1);
		Assert.InRange(high, 1, 2.7f);
	}

	[Fact]
	public void EachScreenIsLoggedAndEachSoundPlays () {
		foreach (string level in Engine.levels.Keys.ToList()) {
			Open(level);
			// Every registered level logs exactly one "screen " line when opened.
			Assert.Single(Engine.output, l => l.StartsWith("screen "));
		}
		Open("cenario1");
		Spawn("items", "sacola", -1.6f, -2);
		Spawn("spawner", "enemy1", 1);
		Engine.Tap(3, 0);
		Engine.Run(0.5f);
		Engine.Tap(-3, 0);
		Find<PlayerController>().hitLife();
		Engine.Tap(5.5f, 3.2f);
		// The play above must log each listed clip exactly once.
		foreach (string clip in new[] { "pulo", "dano", "boladefogo", "explosao", "moeda", "menu" }) {
			Assert.Equal(1, Heard(clip));
		}
	}

	[Fact]
	public void PointsViewKeepsItsLabelOnItsObjectAndShowsTheScore () {
		Open("logo");
		GameObject points = new GameObject("points");
		PointsViewController view = points.AddComponent<PointsViewController>();
		// A bare object with the view and a separate label; after setScore and a frame the label
		// shows 300 at the points object's height of 2.
		view.textpoints = new GameObject("label").AddComponent<TextMesh>();
		points.transform.position = new Vector3(1, 2, 0);
		view.setScore(300);
		Engine.Frame();
		Assert.Equal("300", view.textpoints.text);
		Assert.Equal(2, view.textpoints.transform.position.y);
	}

	[Fact]
	public void ManaNeverGoesBelowZeroNorAboveThree () {
		Open("cenario1");
		// Five fire taps spend only three mana: "X 0" and three fireballs; after 1.5 seconds and
		// setManaUp it still shows "X 3".
		for (int i = 0; i < 5; i++) {
			Engine.Tap(3, 0);
		}
		Engine.Frame();
		Assert.Equal("X 0", Text("textWeaponUse"));
		Assert.Equal(3, Active("fireball"));
		Engine.Run(1.5f);
		Find<hpController>().setManaUp();
		Engine.Frame();
		Assert.Equal("X 3", Text("textWeaponUse"));
	}

	[Fact]
	public void SpawnIntervalShrinksEveryTwentySeconds () {
		Open("cenario1");
		spawnEnemy wave = Find<spawnEnemy>();
		// From 25, after 20.1 seconds the interval is 24.9 to three decimals, one step of 0.1.
		wave.timeSpawnEnemy = 25;
		Engine.Run(20.1f);
		Assert.Equal(24.9f, wave.timeSpawnEnemy, 3);
	}

	[Fact]
	public void EscapeQuitsOnTheTitleAndElsewhereGoesToIt () {
		Open("splashscreen");
		// On the title Escape sets Engine.quit; on each listed level it loads splashscreen
		// instead.
		Engine.Press(KeyCode.Escape);
		Assert.True(Engine.quit);
		foreach (string level in new[] { "selecao", "opcao", "creditos", "cenario1", "gameover" }) {
			Open(level);
			Engine.Press(KeyCode.Escape);
			Assert.Equal("splashscreen", Application.loadedLevelName);
		}
	}
}
