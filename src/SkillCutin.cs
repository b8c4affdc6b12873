/*
 * Plays a skill cut-in. startAnimation shows the banner and mask, spawns the chosen member's
 * portrait and skill label, and sets a 0.8-second end time. While that time runs, Update widens
 * and slides the banner, moves the portrait and sets Main.isStop. Afterwards unabled hides
 * everything and fires the named member's skill through Main's getters.
 */
using UnityEngine;

public class SkillCutin : MonoBehaviour {

	private Vector2 default_scale;
	private float time;
	private Vector2 def_pos;
	private GameObject subject; //キャラクター画像格納
	private float effectStopTime; //カットインイベントが起きている秒数
	private Main mainScript;
	private string chara_name;
	private UILabel skill_name;

	public GameObject juliett;
	public GameObject gosLolli;
	public GameObject rosalind;
	public GameObject minagawa;
	public GameObject daddy;

	void Start () {
		mainScript = GameObject.Find ("Main").GetComponent<Main> ();
		skill_name = GameObject.Find ("skill_name").GetComponent<UILabel> ();
		default_scale = gameObject.transform.localScale;
		def_pos = transform.position;
		// An empty placeholder; the first idle Update destroys it through unabled.
		subject = new GameObject ();
	}
	
	// Update is called once per frame
	void Update () {
		//カットイン終了
		if (time < Time.time) {
			// This branch also runs on every idle frame, but chara_name is cleared after use, so
			// the skill fires only once per cut-in.
			gameObject.transform.localScale = default_scale;
			unabled ();
			effectStopTime = 0;
			mainScript.isStop = false;
		}
		//カットイン演出
		else {
			Vector2 scale = gameObject.transform.localScale;
			scale.x += 2f;
			gameObject.transform.localScale = scale;

			Vector2 pos = gameObject.transform.position;
			pos.x += 0.5f;
			gameObject.transform.position = pos;

			//メインのやつを止めて
			effectStopTime++;
			// effectStopTime counts frames: on frames 11 to 24 the portrait holds still, then it
			// drifts right and down again. At 60 fps the 0.8-second cut-in lasts about 48 frames.
			if (subject && effectStopTime > 10 && effectStopTime < 25) {
				return;
			}

			Vector2 subP = subject.transform.position;
			subP.x += 0.8f;
			subP.y -= 0.1f;
			subject.transform.position = subP;

			mainScript.isStop = true;
		}
	}

	//非表示に
	void unabled() {
		gameObject.GetComponent<Renderer> ().enabled = false;
		GameObject.Find ("skill_cutin_mask").GetComponent<Renderer> ().enabled = false;
		if (subject) {
			Destroy(subject);
		}
		gameObject.transform.position = def_pos;

		// Each case checks the getter first, since it returns null when that member's clone is
		// gone.
		switch (chara_name) {
		case "juliett":
			if(mainScript.getChara01()) {
				mainScript.getChara01().skill();
			}
			break;
		case "gosLolli":
			if(mainScript.getChara02()) {
				mainScript.getChara02().skill();
			}
			break;
		case "rosalind":
			if(mainScript.getChara03()) {
				mainScript.getChara03().skill();
			}
			break;
		case "minagawa":
			if(mainScript.getChara04()) {
				mainScript.getChara04().skill();
			}
			break;
		case "daddy":
			if(mainScript.getChara05()) {
				mainScript.getChara05().skill();
			}
			break;
		}
		chara_name = string.Empty;
		skill_name.text = string.Empty;

	}

	//カットイン演出開始
	public void startAnimation(string _name) {
		//マスクとこの画像を表示
		gameObject.GetComponent<Renderer> ().enabled = true;
		GameObject.Find ("skill_cutin_mask").GetComponent<Renderer> ().enabled = true;
		//カットインにかかる時間を指定
		time = Time.time + 0.8f;

		chara_name = _name;

		switch (chara_name) {
		case "juliett":
			subject = Instantiate(juliett, new Vector2 (-17f, 0f), Quaternion.identity) as GameObject;
			skill_name.text = "中攻撃";
			break;
		case "gosLolli":
			subject = Instantiate(gosLolli, new Vector2 (-17f, 0f), Quaternion.identity) as GameObject;
			skill_name.text = "貫通攻撃";
			break;
		case "rosalind":
			subject = Instantiate(rosalind, new Vector2 (-17f, 0f), Quaternion.identity) as GameObject;
			if(mainScript.getChara03()) {
				// The heal shown is level times 200, so level 3 shows 600.
				skill_name.text = "HP" + mainScript.getChara03().level * 200f + "回復";
			}
			break;
		case "minagawa":
			subject = Instantiate(minagawa, new Vector2 (-17f, 0f), Quaternion.identity) as GameObject;
			skill_name.text = "全体攻撃";
			break;
		case "daddy":
			subject = Instantiate(daddy, new Vector2 (-17f, 0f), Quaternion.identity) as GameObject;
			skill_name.text = "大攻撃";
			break;
		}
	}
}
