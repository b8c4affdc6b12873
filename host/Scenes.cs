// Stands in for the game's Unity scenes and prefabs, whose files are not here: each scene is
// built in code with the objects, names, tags and components that ../shared/scenes.md lists,
// and the values the inspector would hold. Art is blank: a sprite is a SpriteRenderer, a sound
// a named AudioClip.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.AddScene("title", Title);
		Engine.AddScene("map", Map);
		Engine.AddScene("main", () => { });
		Engine.AddScene("result", () => { });
		Engine.Build(Resources);
	}

	static void Title()
	{
		Score score = Obj("Score").AddComponent<Score>();
		score.playerLevel = 1;
		score.limitTime = 5;
		score.playerX = -12;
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
		Label("Label", "", stage);
	}

	static readonly string[] stages = { "hit", "USA", "Jamaica", "Brazil", "SouthAfrica", "France", "UK", "Russia", "India", "China", "Japan" };
	static readonly float[,] stagePlaces = { { -10, -1 }, { -8, 2 }, { -6, -1 }, { -5, -4 }, { -1, -4 }, { 0, 2 }, { -1, 4 }, { 4, 4 }, { 4, 0 }, { 6, 1 }, { 9, 2 } };
	static readonly string[] members = { "gosLolli", "rosalind", "minagawa", "daddy" };

	static void Map()
	{
		Map map = Obj("map").AddComponent<Map>();
		map.line = Prefab(Sprite("line"));
		map.line.AddComponent<Line>();
		map.score = Prefab(Obj("Score"));
		Score score = map.score.AddComponent<Score>();
		score.playerLevel = 1;
		score.limitTime = 5;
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
		Label("Level", "");
		Button(Sprite("DeckBtn", 8, -4), map.popupOpen);
		GameObject popup = Sprite("popup");
		Button(Sprite("popupClose", 6, 4, popup), map.popupClose);
		Button(Sprite("cancel", -6, 4, popup), map.cancel);
		for (int slot = 1; slot <= 4; slot++) Sprite("button0" + slot, 4 * slot - 10, 1, popup).AddComponent<Drop>();
		for (int i = 0; i < members.Length; i++)
		{
			GameObject member = Obj(members[i], 4 * i - 6, -3, popup);
			member.tag = "Member";
			member.AddComponent<Move>();
			member.AddComponent<UIDragObject>().target = Sprite(members[i] + "Image", 0, 0, member).transform;
		}
		GameObject confirmation = Sprite("confirmation", 0, 10000);
		Label("country", "", confirmation, 0, 3);
		Label("confirmLable", "", confirmation, 0, 1);
		Label("obj", "", confirmation, 0, -1);
		Button(Sprite("confirm", 2, -4, confirmation), map.confirm);
		Button(Sprite("close", -2, -4, confirmation), map.close);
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
	}

	static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null)
	{
		var go = new GameObject(name);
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

	static UILabel Label(string name, string text, GameObject parent = null, float x = 0, float y = 0)
	{
		UILabel label = Obj(name, x, y, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UIButton Button(GameObject go, EventDelegate.Callback onClick)
	{
		UIButton button = go.AddComponent<UIButton>();
		button.onClick.Add(new EventDelegate(onClick));
		return button;
	}
}
