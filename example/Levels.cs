/*
 * The level table: what each of the game's levels holds, as a loaded scene would, built in code.
 * A script's public field that names a child of its object (start, end, mesh, textpoint, ...)
 * points at that child. The ground's top is at y -2.5; the screen is about x -6..6, y -3.5..3.5.
 */
using System.Reflection;
using UnityEngine;

public static class Levels {

	/// <summary>
	/// Each key is a name that Engine.Load looks up and runs. The eleven menu and message levels
	/// share Screen, which tells them apart by Application.loadedLevelName, set by Engine.Load just
	/// before it calls the builder.
	/// </summary>
	public static void Register () {
		foreach (string name in new string[] { "logo", "splashscreen", "selecao", "opcao", "creditos", "tutorial", "score", "finaldojogo", "gameover", "stagecomplete1", "stagecomplete2" }) {
			Engine.levels[name] = Screen;
		}
		// Builders take no argument, so each lambda fixes its stage number.
		Engine.levels["cenario1"] = () => Stage(1);
		Engine.levels["cenario2"] = () => Stage(2);
		Engine.levels["cenario3"] = () => Stage(3);
	}

	static void Screen () {
		string level = Application.loadedLevelName;
		Common();
		GameObject screen = Obj("screen", 0, 0);
		if (level == "score" || level == "finaldojogo") {
			Text("bestscore", 0, -1, "", screen);
		}
		if (level == "finaldojogo") {
			Text("totalscore", 0, 0, "", screen);
		}
		Add<splashScreenController>(screen);
		if (level == "gameover" || level.StartsWith("stagecomplete")) {
			Points("round", false, 0);
			Points("best", true, -1);
		}
		if (level == "splashscreen") {
			GameObject dragon = Body(Obj("dragon", 0, 0), 1, 1, 1);
			Anim("mesh", dragon);
			Add<VooDragaoController>(dragon).speed = 1;
		}
		if (level == "selecao") {
			// Each button's box is 1.5 by 1 around its point: button 3 at (-4, -1.5) takes taps at
			// x -4.75..-3.25, y -2..-1, clear of button 4's x -2.75..-1.25.
			Button(1, 0, 1.5f);
			Button(3, -4, -1.5f);
			Button(4, -2, -1.5f);
			Button(6, 2, -1.5f);
			Button(7, 4, -1.5f);
		}
		if (level == "opcao") {
			Button(2, 0, 1.5f);
			Button(5, 0, -1.5f);
		}
	}

	static void Stage (int stage) {
		Common();
		Obj("camera", 0, 0).AddComponent<Camera>();
		// The ground's 30 by 1 box centred at y -3 has its top at -2.5; having no Rigidbody2D, it
		// is a floor that falling bodies land on.
		Box(Obj("ground", 0, -3, 9), 30, 1);
		GameObject sky = Obj("sky", 0, 0);
		sky.AddComponent<Renderer>().material = new Material();
		Add<MoveOffset>(sky).speed = 0.2f;
		Add<ParallaxController>(Obj("hills", 0, 0)).speed = 0.5f;

		// Children are placed from the hud's point (-5.5, 3.2): textscore at +9 lands at (3.5,
		// 3.2), and the inactive tutorial at (0, 0).
		GameObject hud = Obj("hud", -5.5f, 3.2f);
		Text("textscore", 9, 0, "0", hud);
		Text("textWeaponUse", 0, 0, "", hud);
		Obj("tutorial", 5.5f, -3.2f, 0, hud).SetActive(false);
		// Added after its children exist so Add can link them; hp and weaponSelected are
		// unparented templates, not children, so they are set by hand.
		hpController hp = Add<hpController>(hud);
		// A template with no parent is never active in hierarchy, so it and its children get no
		// messages, taps or physics; a copy from Instantiate is not marked and runs.
		hp.hp = Prefab("life", 0);
		hp.weaponSelected = Prefab("manaicon", 0);

		GameObject paused = Obj("pausescreen", 0, 0);
		paused.SetActive(false);
		Button(8, 5.5f, 3.2f).telaPaused = paused;

		// The 1 by 1 box centred at y -2 has its bottom at -2.5, the ground's top, so the first
		// physics step lands it there. Layer 8 is what LayerMask.NameToLayer gives for Player.
		GameObject dragon = Body(Obj("dragon", -2, -2, 8), 1, 1, 1);
		Anim("mesh", dragon);
		PlayerController player = Add<PlayerController>(dragon);
		// The fireball template is on layer 10, the Weapon layer, with gravity 0 so its copies
		// don't fall.
		player.weapon = Body(Prefab("fireball", 10), 0.4f, 0.4f, 0);
		Add<weaponController>(player.weapon).speed = 8;
		player.maxSpawnWeapon = 3;
		player.game = hud;

		itensController items = Add<itensController>(Obj("items", 7, 0));
		items.sacola = Item("bag", 50);
		items.ouro = Item("gold", 100);
		items.hp = Item("heart", 0);
		items.minHeight = -2;
		items.maxHeight = 0;
		items.timeSpawnItens = 5;
		items.maxSpawnItensRound = 4;

		GameObject spawner = Obj("spawner", 7, 0);
		// Stages 1 and 2 use spawnEnemy with three foes and a boss; stage 3 uses spawnEnemyFinal
		// with all six foes and Boss3.
		if (stage < 3) {
			spawnEnemy wave = Add<spawnEnemy>(spawner);
			if (stage == 1) {
				wave.enemy1 = Enemy1();
				wave.enemy2 = Enemy2();
				wave.enemy3 = Enemy3();
				wave.boss = Boss1();
			} else {
				wave.enemy1 = Enemy4();
				wave.enemy2 = Enemy5();
				wave.enemy3 = Enemy6();
				// Boss2 gets the same three templates the wave holds, so it comes after they are
				// set.
				wave.boss = Boss2(wave.enemy1, wave.enemy2, wave.enemy3);
			}
			wave.minHeight = -1.5f;
			wave.maxHeight = -0.5f;
			wave.timeSpawnEnemy = 3;
			wave.maxSpawnEnemyRound = 5;
		} else {
			spawnEnemyFinal wave = Add<spawnEnemyFinal>(spawner);
			wave.enemy1 = Enemy1();
			wave.enemy2 = Enemy2();
			wave.enemy3 = Enemy3();
			wave.enemy4 = Enemy4();
			wave.enemy5 = Enemy5();
			wave.enemy6 = Enemy6();
			wave.boss = Boss3();
			wave.minHeight = -1.5f;
			wave.maxHeight = -0.5f;
			wave.timeSpawnEnemy = 3;
			wave.maxSpawnEnemyRound = 6;
		}
	}

	static GameObject Enemy1 () {
		Enemy1Controller foe = Add<Enemy1Controller>(Foe("enemy1", 11, 0.8f, 0.8f, 0.1f));
		foe.speed = 1.5f;
		return foe.gameObject;
	}

	static GameObject Enemy2 () {
		Enemy2Controller foe = Add<Enemy2Controller>(Foe("enemy2", 12, 0.8f, 0.8f, 0.1f));
		foe.speed = 1.5f;
		foe.forceJump = 150;
		return foe.gameObject;
	}

	static GameObject Enemy3 () {
		GameObject go = Foe("enemy3", 13, 0.8f, 0.8f, 0.1f);
		Obj("axe", -0.3f, 0.3f, 0, go).SetActive(false);
		Enemy3Controller foe = Add<Enemy3Controller>(go);
		foe.weapon = Body(Prefab("thrownaxe", 14), 0.4f, 0.4f, 0);
		foe.weapon.AddComponent<Animator>();
		Add<weaponEnemyController>(foe.weapon).speed = 4;
		foe.maxSpawnWeapon = 2;
		foe.speed = 1;
		return go;
	}

	static GameObject Enemy4 () {
		Enemy4Controller foe = Add<Enemy4Controller>(Foe("enemy4", 19, 0.8f, 0.8f, 0.1f));
		foe.speed = 1.5f;
		return foe.gameObject;
	}

	static GameObject Enemy5 () {
		Enemy5Controller foe = Add<Enemy5Controller>(Foe("enemy5", 20, 0.8f, 0.8f, 0.1f));
		foe.weapon = Body(Prefab("foefire", 16), 0.4f, 0.4f, 0);
		Add<fireballEnemyController>(foe.weapon).speed = 4;
		foe.maxSpawnWeapon = 2;
		foe.speed = 1;
		return foe.gameObject;
	}

	static GameObject Enemy6 () {
		Enemy6Controller foe = Add<Enemy6Controller>(Foe("enemy6", 19, 0.8f, 0.8f, 0.1f));
		foe.speed = 2.5f;
		return foe.gameObject;
	}

	static GameObject Boss1 () {
		GameObject go = Foe("boss1", 15, 1.5f, 2, 1.5f);
		Anim("shield", go);
		Obj("doubleAxe", 0, 0, 0, go);
		Boss1Controller boss = Add<Boss1Controller>(go);
		boss.weapon = Body(Prefab("bossaxe", 16), 0.5f, 0.5f, 0);
		Anim("machado", boss.weapon);
		Add<weaponBoss1Controller>(boss.weapon).speed = 3;
		boss.speed = 1;
		boss.forceJump = 150;
		return go;
	}

	static GameObject Boss2 (GameObject zumbi1, GameObject zumbi2, GameObject zumbi3) {
		Boss2Controller boss = Add<Boss2Controller>(Foe("boss2", 15, 1.5f, 2, 1.5f));
		boss.zumbi1 = zumbi1;
		boss.zumbi2 = zumbi2;
		boss.zumbi3 = zumbi3;
		boss.speed = 1;
		boss.forceJump = 150;
		return boss.gameObject;
	}

	static GameObject Boss3 () {
		Boss3Controller boss = Add<Boss3Controller>(Foe("boss3", 15, 1.5f, 1.5f, 1.5f));
		boss.fireball = Body(Prefab("bossfire", 21), 0.4f, 0.4f, 0);
		Add<fireballBossController>(boss.fireball).speed = 4;
		boss.maxSpawnFire = 3;
		boss.speed = 1;
		// The body comes from Foe, so this follows it, raising Foe's gravity scale of 1 to 1.2.
		boss.rigidbody2D.gravityScale = 1.2f;
		return boss.gameObject;
	}

	// A foe's body, with the children its script names: the start-end line ahead of it, the
	// animated mesh and the rising score text.
	static GameObject Foe (string name, int layer, float width, float height, float ahead) {
		GameObject go = Body(Prefab(name, layer), width, height, 1);
		Obj("start", -width / 2 - ahead, height / 2, 0, go);
		Obj("end", -width / 2 - ahead, -height / 2, 0, go);
		Anim("mesh", go);
		Text("textpoint", 0, height / 2, "", go);
		return go;
	}

	static GameObject Item (string name, int points) {
		GameObject go = Prefab(name, 0);
		Obj("start", 0, 0.3f, 0, go);
		Obj("end", 0, -0.3f, 0, go);
		MoveItemController item = Add<MoveItemController>(go);
		item.speed = 2;
		item.itemPoint = points;
		return go;
	}

	static clickController Button (int number, float x, float y) {
		GameObject go = Box(Obj("button" + number, x, y, 22), 1.5f, 1);
		if (number == 2) {
			Anim("mesh", go);
		}
		clickController button = Add<clickController>(go);
		button.button = number;
		return button;
	}

	static void Points (string name, bool best, float y) {
		GameObject go = Obj(name, 0, y);
		pointScoreController points = Add<pointScoreController>(go);
		// This TextMesh sits on the object itself, not on a child, so Add cannot link it and it is
		// set here.
		points.pointscore = go.AddComponent<TextMesh>();
		points.best = best;
	}

	// Every level's sound player, with its six clips, and the analytics object.
	static void Common () {
		// Every builder calls this first, so each level gets its own sound player and analytics
		// object.
		SoundController sound = Add<SoundController>(Obj("sound", 0, 0));
		sound.gameObject.AddComponent<AudioSource>();
		sound.somPulo = new AudioClip { name = "pulo" };
		sound.somDano = new AudioClip { name = "dano" };
		sound.somBolaDeFogo = new AudioClip { name = "boladefogo" };
		sound.somExplosao = new AudioClip { name = "explosao" };
		sound.somMoeda = new AudioClip { name = "moeda" };
		sound.somMenu = new AudioClip { name = "menu" };
		Obj("analytics", 0, 0).AddComponent<GoogleAnalytics>();
	}

	static GameObject Obj (string name, float x, float y, int layer = 0, GameObject parent = null) {
		GameObject go = new GameObject(name);
		go.layer = layer;
		// The parent is set while the object is still at (0, 0) and then the world position, so x
		// and y become the offset: (0.3, 0) under a parent at (7, 0) lands at (7.3, 0).
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.transform.position = parent.transform.position + new Vector3(x, y, 0);
		} else {
			go.transform.position = new Vector3(x, y, 0);
		}
		return go;
	}

	static GameObject Prefab (string name, int layer) {
		GameObject go = Obj(name, 0, 0, layer);
		go.prefab = true;
		return go;
	}

	static GameObject Box (GameObject go, float width, float height) {
		go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return go;
	}

	static GameObject Body (GameObject go, float width, float height, float gravity) {
		Box(go, width, height).AddComponent<Rigidbody2D>().gravityScale = gravity;
		return go;
	}

	static void Anim (string name, GameObject parent) {
		Obj(name, 0, 0, 0, parent).AddComponent<Animator>();
	}

	static TextMesh Text (string name, float x, float y, string text, GameObject parent) {
		TextMesh mesh = Obj(name, x, y, 0, parent).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	// Adds a script; each of its public fields that names a child of the object points at it.
	static T Add<T> (GameObject go) where T : Component, new() {
		// AddComponent sends Awake before the loop below, so Awake sees the linked fields still
		// unset; Start, sent on a later frame, sees them set.
		T script = go.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields()) {
			foreach (GameObject child in Engine.objects) {
				// Only direct children match, by exact field name, the later of two same-named
				// ones winning. A Transform field gets the child's transform, a TextMesh field its
				// TextMesh (null if none) and any other field the GameObject, so a linked field
				// must be one of those types.
				if (child.name == f.Name && child.transform.parent == go.transform) {
					f.SetValue(script, f.FieldType == typeof(Transform) ? child.transform : f.FieldType == typeof(TextMesh) ? child.GetComponent<TextMesh>() : (object)child);
				}
			}
		}
		return script;
	}
}
