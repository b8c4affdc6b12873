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
		Engine.AddScene("map", () => { });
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
