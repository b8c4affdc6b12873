// Stands in for the game's Unity scenes and prefabs, whose files are not here: each scene is
// built in code with the objects, names, tags and components that ../shared/scenes.md lists,
// and the values the inspector would hold. Art is blank: a sprite is a SpriteRenderer, a sound
// a named AudioClip.
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each scene and the loadable prefabs in code and hands them to Engine, keyed by the names
/// that scene loads use; the battle scene is keyed "main". Obj, Sprite and Label make objects that
/// join the running scene at once, and Prefab takes an object tree back out, so a prefab's scripts
/// wake only in copies made by Instantiate. Each scene builder runs inside Engine.Build, so Awake
/// waits until the builder returns and every field set here is in place. Register must run before
/// any scene loads, since the battle scene loads its enemy from Resources.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.AddScene("title", Title);
		Engine.AddScene("map", Map);
		Engine.AddScene("main", Battle);
		Engine.AddScene("result", Result);
		// Resources runs once, here, and every object it makes ends as a prefab, so nothing it
		// builds stays in the scene or wakes.
		Engine.Build(Resources);
	}

	static void Title()
	{
		NewScore();
		GameObject camera = Obj("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameObject titleObj = Obj("Title");
		titleObj.AddComponent<AudioSource>();
		Title title = titleObj.AddComponent<Title>();
		title.BGM = new AudioClip("BGM");
		title.VOICE = new AudioClip("VOICE");
		Button(Obj("Start", 0, -3), title.onClick).gameObject.AddComponent<UISprite>();
		GameObject stage = Obj("Button", 0, -5);
		Button(stage, title.onLevelup);
		Label("Label", stage);
	}

	// The map's stage objects: "hit" first, then stage 1 to 10.
	public static readonly string[] stages = { "hit", "USA", "Jamaica", "Brazil", "SouthAfrica", "France", "UK", "Russia", "India", "China", "Japan" };
	/// <summary>
	/// Row i is the x and y of stages[i], so both arrays must keep the same order and length: USA,
	/// at index 1, sits at (-8, 2).
	/// </summary>
	static readonly float[,] stagePlaces = { { -10, -1 }, { -8, 2 }, { -6, -1 }, { -5, -4 }, { -1, -4 }, { 0, 2 }, { -1, 4 }, { 4, 4 }, { 4, 0 }, { 6, 1 }, { 9, 2 } };
	static readonly string[] members = { "gosLolli", "rosalind", "minagawa", "daddy" };

	static void Map()
	{
		Map map = Obj("map").AddComponent<Map>();
		map.line = Prefab(Sprite("line"));
		map.line.AddComponent<Line>();
		map.score = Prefab(NewScore().gameObject);
		map.missEffect = new AudioClip("miss");
		map.hitEffect = new AudioClip("hit");
		GameObject juliett = Sprite("juliett");
		juliett.AddComponent<AudioSource>();
		Animate(juliett, 0.5f);
		juliett.AddComponent<Juliett>().soundEffect = new AudioClip("juliett");
		for (int i = 0; i < stages.Length; i++)
		{
			GameObject stage = Sprite(stages[i], stagePlaces[i, 0], stagePlaces[i, 1]);
			if (i > 0) stage.AddComponent<MapEnemy>();
		}
		Label("Level");
		Button(Sprite("DeckBtn", 8, -4), map.popupOpen);
		GameObject popup = Sprite("popup");
		Button(Sprite("popupClose", 6, 4, popup), map.popupClose);
		Button(Sprite("cancel", -6, 4, popup), map.cancel);
		// Slots button01 to button04 sit at x -6, -2, 2 and 6; slot 1 gives 4 * 1 - 10 = -6.
		for (int slot = 1; slot <= 4; slot++) Sprite("button0" + slot, 4 * slot - 10, 1, popup).AddComponent<Drop>();
		for (int i = 0; i < members.Length; i++)
		{
			// Member i sits at x 4 * i - 6, the same x as slot i + 1 but lower, and as a child of
			// popup it moves with it.
			GameObject member = Obj(members[i], 4 * i - 6, -3, popup);
			member.tag = "Member";
			member.AddComponent<Move>();
			// Dragging moves the member's image child, while the Member object itself keeps its
			// place.
			member.AddComponent<UIDragObject>().target = Sprite(members[i] + "Image", 0, 0, member).transform;
		}
		GameObject confirmation = Sprite("confirmation", 0, 10000);
		Label("country", confirmation, 0, 3);
		Label("confirmLable", confirmation, 0, 1);
		Label("obj", confirmation, 0, -1);
		Button(Sprite("confirm", 2, -4, confirmation), map.confirm);
		Button(Sprite("close", -2, -4, confirmation), map.close);
	}

	static readonly string[] party = { "juliett", "gosLolli", "rosalind", "minagawa", "daddy" };

	static void Battle()
	{
		GameObject mainObj = Obj("Main");
		mainObj.AddComponent<AudioSource>();
		Main main = mainObj.AddComponent<Main>();
		main.SPEED = 4;
		main.score = Prefab(NewScore().gameObject);
		// Loaded from the resources that Register built; before Register runs, Load gives null.
		main.enemy = (GameObject)UnityEngine.Resources.Load("enemy");
		main.enemy01 = Enemy("enemy01", 300, 60);
		main.Backgroung = Prefab(Sprite("Backgroung"));
		main.explodeEffect = new AudioClip("explode");
		main.cryEffect = new AudioClip("cry");
		main.chara01 = Hero<Chara01>("chara01", 1000, 60, 10, 0.5f);
		Chara01 chara01 = main.chara01.GetComponent<Chara01>();
		// ui_hp is a separate object, outside the chara01 tree, so Instantiate leaves each copy of
		// chara01 pointing at this one prefab, not at a copy of it.
		chara01.ui_hp = Obj("ui_hp");
		chara01.ui_hp.AddComponent<FollowPlayer>();
		Sprite("HealthBar", 0, 0, chara01.ui_hp);
		Prefab(chara01.ui_hp);
		main.chara02 = Hero<Chara02>("chara02", 800, 80, 10, 0.6f, "fire");
		main.chara03 = Hero<Chara03>("chara03", 600, 50, 5, 0.8f, "bomb", "bomb2", "magicSquare", "magicSquare2");
		main.chara04 = Hero<Chara04>("chara04", 900, 70, 15, 0.7f, "bomb");
		main.chara05 = Hero<Chara05>("chara05", 1500, 100, 20, 1f, "fire", "magicSquare", "magicSquare2");

		GameObject anchor = Sprite("myCharactor", -12, -2);
		anchor.tag = "Player";
		anchor.AddComponent<AudioSource>();
		Chara chara = anchor.AddComponent<Chara>();
		chara.BGM = new AudioClip("BGM");
		chara.SECOND_BGM = new AudioClip("SECOND_BGM");
		chara.FEVER = new AudioClip("FEVER");

		GameObject camera = Obj("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<FollowCamera>();
		GameObject viewport = Obj("Viewport Camera");
		viewport.AddComponent<Camera>();
		UIViewport corners = viewport.AddComponent<UIViewport>();
		// Both corners are children of Main Camera, so these numbers are offsets from the camera
		// and the corners follow it.
		corners.topLeft = Obj("topLeft", -8, 4.5f, camera).transform;
		corners.bottomRight = Obj("bottomRight", -4, 2.5f, camera).transform;
		corners.fullSize = 5;

		Sprite("heroine", 6, 4.5f);
		foreach (string name in new[] { "SP", "timeText", "playerLevel", "boss_HP", "skill_name", "feverText" }) Label(name);
		Sprites(Sprite("skill_cutin").AddComponent<SkillCutin>(), party);
		Sprite("skill_cutin_mask");
		foreach (string name in new[] { "fever_outline", "fever_outline_bg", "fever_bg00", "fever_bg01", "FeverGauze", "time_extension", "fever_clear", "full_gauge", "hitGauze", "bgmGauze" })
			Sprite(name, 10, -4);
		Sprite("feverBtn", 14, -6).AddComponent<addFeverBtn>().cost = 6;

		// Entry i goes to the i-th addCharactor script: addCharactor03 gets cost 70 and spCost
		// 100.
		int[] costs = { 50, 60, 70, 80, 100 }, spCosts = { 60, 80, 100, 120, 150 };
		for (int n = 1; n <= 5; n++)
		{
			// Party buttons sit at x -14, -10, -6, -2 and 2; n = 1 gives 4 * 1 - 18 = -14.
			GameObject button = Sprite(party[n - 1], 4 * n - 18, -6);
			GameObject drag = Obj(party[n - 1] + "BtnFlt", 0, 0, button);
			drag.AddComponent<UIDragObject>().target = button.transform;
			drag.AddComponent<Filter>();
			Label("skillName", button);
			Label("spShortage", button);
			Label("level" + n, null, 4 * n - 18, -8);
			Label("lvCost" + n, null, 4 * n - 17, -8);
			Label("skillCost" + n, null, 4 * n - 16, -8);
			// Gauge names end in the slot number, so slot 1 has hp_gauge01, sp_gauge01, HPgauge01
			// and SPgauge01.
			foreach (string gauge in new[] { "hp_gauge0", "sp_gauge0", "HPgauge0", "SPgauge0" }) Sprite(gauge + n, 4 * n - 18, -7);
		}
		Party<addCharactor01>(0, costs, spCosts);
		Party<addCharactor02>(1, costs, spCosts);
		Party<addCharactor03>(2, costs, spCosts);
		Party<addCharactor04>(3, costs, spCosts);
		Party<addCharactor05>(4, costs, spCosts);
	}

	static void Party<T>(int i, int[] costs, int[] spCosts) where T : MonoBehaviour, new()
	{
		// The cut-in sprites share these names but are prefabs, out of the scene, so Find does not
		// return them.
		T button = GameObject.Find(party[i]).AddComponent<T>();
		// T must have public instance fields named cost and spCost; GetField gives null for a
		// missing one, and the call then throws.
		typeof(T).GetField("cost").SetValue(button, costs[i]);
		typeof(T).GetField("spCost").SetValue(button, spCosts[i]);
		Sprites(button, "skill_icon", "ready");
	}

	// A hero prefab: the inspector's HP, ATTACK, DEFFENCE and attack interval, a sound, and a
	// sprite prefab in skill_EF and in each effect field named.
	static GameObject Hero<T>(string name, float hp, float attack, float defence, float interval, params string[] effects) where T : MonoBehaviour, new()
	{
		// The sprite is a prefab before anything is added to it, so its Animator and script are
		// not awoken here; they wake in each copy that Instantiate makes.
		GameObject hero = Prefab(Sprite(name));
		Animate(hero, 0.3f);
		hero.AddComponent<AudioSource>();
		T script = hero.AddComponent<T>();
		// Each name must be a public instance field of T; a missing one makes GetField give null
		// and the call throw.
		foreach (var field in new (string, object)[] { ("HP", hp), ("ATTACK", attack), ("DEFFENCE", defence), ("attack_interval", interval), ("soundEffect", new AudioClip(name)) })
			typeof(T).GetField(field.Item1).SetValue(script, field.Item2);
		Sprites(script, effects.Append("skill_EF").ToArray());
		return hero;
	}

	static GameObject Enemy(string name, float hp, float attack)
	{
		// Tagged and scripted after it is a prefab, so every copy carries the Enemy tag and starts
		// with these HP and ATTACK values.
		GameObject enemy = Prefab(Sprite(name));
		enemy.tag = "Enemy";
		Animate(enemy, 0.3f);
		Enemy script = enemy.AddComponent<Enemy>();
		script.HP = hp;
		script.ATTACK = attack;
		return enemy;
	}

	static GameObject BossGauge()
	{
		// Each call builds a new gauge, so each boss prefab holds its own; a copy of a boss still
		// points at that gauge prefab, since the gauge is outside the boss tree.
		GameObject gauge = Obj("hp_gauge");
		Sprite("BossHealthOutline", 0, 0, gauge);
		Sprite("BossHealthBar", 0, 0, gauge);
		return Prefab(gauge);
	}

	static void Result()
	{
		GameObject resultObj = Obj("Result");
		resultObj.AddComponent<AudioSource>();
		Result result = resultObj.AddComponent<Result>();
		result.winSound = new AudioClip("win");
		result.loseSound = new AudioClip("lose");
		Sprites(result, "gosLolli", "rosalind", "minagawa", "daddy", "boss");
		Label("result", null, -3, 2);
		Sprite("Game_Clear_Screen");
		Sprite("Game_Over_Screen");
		Button(Sprite("back", 0, -5), result.onClick);
	}

	// The clip that sets a parameter true calls back this long after, as its animation event does.
	static Animator Animate(GameObject go, float seconds)
	{
		Animator animator = go.AddComponent<Animator>();
		animator.finishMessage = "AttackAnimationFinish";
		animator.finishDelay = seconds;
		return animator;
	}

	static void Resources()
	{
		Loading loading = Obj("loadingPanel").AddComponent<Loading>();
		loading.juliett = Prefab(Sprite("juliett"));
		Engine.AddResource("loadingPanel", loading.gameObject);
		Engine.AddResource("enemy", Enemy("enemy", 100, 40));
		Engine.AddResource("image/icon/goal", Sprite("goal"));
		Engine.AddResource("image/icon/semi", Sprite("semi"));
		UILabel damage = Obj("damageLabel").AddComponent<UILabel>();
		damage.gameObject.AddComponent<DamageLabel>();
		Engine.AddResource("damageLabel", damage.gameObject);
		foreach (var (path, hp, attack) in new[] { ("boss", 3000f, 120f), ("weakBoss", 800f, 60f) })
		{
			GameObject boss = Sprite(path);
			Animate(boss, 0.3f);
			Boss script = boss.AddComponent<Boss>();
			script.HP = hp;
			script.ATTACK = attack;
			script.hp_gauge = BossGauge();
			Engine.AddResource(path, boss);
		}
		GameObject semi = Sprite("semi_boss");
		semi.tag = "Semiboss";
		Animate(semi, 0.3f);
		Semi_Boss semiBoss = semi.AddComponent<Semi_Boss>();
		semiBoss.HP = 1200;
		semiBoss.ATTACK = 80;
		semiBoss.hp_gauge = BossGauge();
		Engine.AddResource("semi_boss", semi);
	}

	static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null)
	{
		var go = new GameObject(name);
		// The parent is set before localPosition because the parent setter keeps the world
		// position; in this order x and y end as an offset, so (1, 0) under a parent at (5, 0)
		// lands at (6, 0).
		if (parent) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Prefab(GameObject go) { return Engine.Prefab(go); }

	static GameObject Sprite(string name, float x = 0, float y = 0, GameObject parent = null)
	{
		GameObject go = Obj(name, x, y, parent);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	/// <summary>
	/// Here the parent comes before the coordinates, unlike Obj and Sprite.
	/// </summary>
	static void Label(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		Obj(name, x, y, parent).AddComponent<UILabel>();
	}

	// Each named field of script gets a sprite prefab of that name.
	static void Sprites(Component script, params string[] fields)
	{
		// A field name that the script's type lacks makes GetField give null, and the call throws.
		foreach (string field in fields) script.GetType().GetField(field).SetValue(script, Prefab(Sprite(field)));
	}

	// The progress object with the inspector's values: stage 1, the time limit's step, the start x.
	static Score NewScore()
	{
		// Joins the scene at once; Map and Battle wrap it in Prefab, while Title leaves it live.
		Score score = Obj("Score").AddComponent<Score>();
		score.playerLevel = 1;
		score.limitTime = 10;
		score.playerX = -12;
		return score;
	}

	static UIButton Button(GameObject go, EventDelegate.Callback onClick)
	{
		// Game.Tap sends OnClick to every script on the object, and UIButton runs each callback in
		// onClick from it.
		UIButton button = go.AddComponent<UIButton>();
		button.onClick.Add(new EventDelegate(onClick));
		return button;
	}
}
