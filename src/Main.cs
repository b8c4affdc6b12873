/*
 * Runs one stage of a side-scrolling run. Awake builds the level from the Score object: it places
 * the boss, the semi-bosses, the goal icon, the first party member and the background, and Start
 * sets the deadline and copies the spawn list. Each Update spawns at most one enemy, checks
 * whether the stage is lost and refreshes the SP and time labels. Other scripts create and reach
 * party members through the addParty methods and the getters, and they set the public isPause and
 * isStop flags.
 */
using UnityEngine;
using System.Collections;

public class Main : MonoBehaviour {

	public GameObject score;

	//スキルチップ発動中はポーズ
	public bool isPause;

	//フィーバー中
	public bool isFever;

	//スキルカットイン中はストップ
	public bool isStop;

	public bool isUpPause;
	public bool isMiddlePause;
	public bool isDownPause;



	public Score scoreScript;

	//敵キャラクターのプレハブ
	public GameObject enemy;

	//強い敵キャラクター
	public GameObject enemy01;

	//登場キャラクターのプレハブ
	public GameObject chara01; //juliett
	public GameObject chara02; //ゴスロリちゃん
	public GameObject chara03;
	public GameObject chara04;
	public GameObject chara05; //おやじ


	//背景
	public GameObject Backgroung;

	//スクロール速度
	public float SPEED;
	//キャラクター(主人公)
	public Transform player;

	//音源
	public AudioClip explodeEffect;
	public AudioClip cryEffect;

	//倒すべき敵の数
	public float beatEnemyNum;
	//倒した敵の数
	public float currentHits;

	private GameObject boss;
	private GameObject semi_boss;
	private ArrayList enemyList;
	private GameObject enemy_clone;

	private GameObject chara01_clone;
	private GameObject chara02_clone;
	private GameObject chara03_clone;
	private GameObject chara04_clone;
	private GameObject chara05_clone;


	AudioSource audioSource;
	//雑魚を追加する位置(X軸)
	float appearX;

	UILabel spText;
	UILabel timeText;
	float limitTime;

	Chara chara;
	GameObject skill_cutin;
	GameObject skill_cutin_mask;
	
	GameObject goal;

	void Awake() {
		isPause = false;
		isStop = false;

		// Uses a scene object named Score when one exists and otherwise instantiates the assigned
		// prefab; either way the field then points at the live object, not the prefab.
		score = GameObject.Find ("Score") ? GameObject.Find ("Score") : Instantiate (score, Vector3.zero, Quaternion.identity) as GameObject;
		scoreScript = score.GetComponent<Score> ();

		audioSource = gameObject.GetComponent<AudioSource> ();
		player = GameObject.FindGameObjectWithTag ("Player").transform;

		// Starting SP grows with level: level 3 gives 100 + 60 = 160.
		scoreScript.SP = 100 + (scoreScript.playerLevel * 20);

		// The boss stands 40 units per level away, so level 6 puts it at x 240; the semi-bosses
		// sit at integer fractions of this.
		int bossApp = 40 * scoreScript.playerLevel;
		GameObject heroine = GameObject.Find ("heroine");

		//レベル5以上ならボスを出現
		if (scoreScript.playerLevel > 4) {
			boss = (GameObject)Instantiate (Resources.Load ("boss"), new Vector2 (bossApp, 1.0f), Quaternion.identity);
			goal = (GameObject)Instantiate (Resources.Load ("image/icon/goal"), new Vector2 (heroine.transform.position.x + 5f, heroine.transform.position.y), Quaternion.identity);
			// The semi-boss count rises with level: one at level 5 (at 3/4), two at level 6 or 7
			// (1/2 and 3/4), three above 7 (also 1/4). Level 8 gives bossApp 320 and semi-bosses
			// at x 80, 160 and 240. The field keeps only the last one created.
			if (scoreScript.playerLevel > 7) {
				semi_boss = (GameObject)Instantiate (Resources.Load ("semi_boss"), new Vector2 (bossApp / 4, 1.0f), Quaternion.identity);
				semi_boss.name = "semi_boss";
			}
			if (scoreScript.playerLevel > 5) {
				semi_boss = (GameObject)Instantiate (Resources.Load ("semi_boss"), new Vector2 (bossApp / 2, 1.0f), Quaternion.identity);
				semi_boss.name = "semi_boss";
			}
			semi_boss = (GameObject)Instantiate (Resources.Load ("semi_boss"), new Vector2 (bossApp * 3 / 4, 1.0f), Quaternion.identity);
			semi_boss.name = "semi_boss";
		} else {
			// Up to level 4 a weaker boss is used, no semi-boss spawns and a different goal icon
			// is placed.
			boss = (GameObject)Instantiate (Resources.Load ("weakBoss"), new Vector2 (bossApp, 1.0f), Quaternion.identity);
			goal = (GameObject)Instantiate (Resources.Load ("image/icon/semi"), new Vector2 (heroine.transform.position.x + 5f, heroine.transform.position.y), Quaternion.identity);
		}
		// Update spawns enemies and checks for a loss only while boss.name equals "boss", so
		// renaming the boss object stops both.
		boss.name = "boss";
		goal.name = "goal";

		chara = GameObject.Find ("myCharactor").GetComponent<Chara> ();
	
		spText = GameObject.Find ("SP").GetComponent<UILabel> ();
		timeText = GameObject.Find ("timeText").GetComponent<UILabel> ();

		//カットイン初期化
		skill_cutin = GameObject.Find ("skill_cutin");
		skill_cutin_mask = GameObject.Find ("skill_cutin_mask");
		// SkillCutin reads this origin position in its Start as its reset point.
		skill_cutin.transform.position = skill_cutin_mask.transform.position = Vector2.zero;

		//キャラクター初期位置
		player.position = new Vector2 (scoreScript.playerX, player.position.y);

		// Update has not run yet, so appearX is still its default 0 and the first member appears
		// at x -1.
		addParty01 (1f);

		// Each member is first parked 50 units below juliett, so members missing from the list
		// stay off the line; the listed ones are then lined up to its right.
		if (scoreScript.memberList != null) {

			//仲間キャラを飛ばす
			var objjuliettPos = GameObject.Find ("juliett").transform.position;
			Vector2 allChara = new Vector2 (objjuliettPos.x, GameObject.Find ("juliett").transform.position.y - 50f);
			GameObject.Find ("gosLolli").transform.position = allChara;
			GameObject.Find ("rosalind").transform.position = allChara;
			GameObject.Find ("minagawa").transform.position = allChara;
			GameObject.Find ("daddy").transform.position = allChara;

			//登場キャラを再配置
			Vector2 objjuliett = GameObject.Find ("juliett").transform.position;

			// The stored value is a slot index spaced 4 units apart: index 2 places the member 8
			// units right of juliett.
			if (scoreScript.memberList ["gosLolli"] != null) {
				GameObject.Find ("gosLolli").transform.position = new Vector2 (objjuliett.x + (4f * (int)scoreScript.memberList ["gosLolli"]), objjuliett.y);
			}
			if (scoreScript.memberList ["rosalind"] != null) {
				GameObject.Find ("rosalind").transform.position = new Vector2 (objjuliett.x + (4f * (int)scoreScript.memberList ["rosalind"]), objjuliett.y);
			}
			if (scoreScript.memberList ["minagawa"] != null) {
				GameObject.Find ("minagawa").transform.position = new Vector2 (objjuliett.x + (4f * (int)scoreScript.memberList ["minagawa"]), objjuliett.y);
			}
			if (scoreScript.memberList ["daddy"] != null) {
				GameObject.Find ("daddy").transform.position = new Vector2 (objjuliett.x + (4f * (int)scoreScript.memberList ["daddy"]), objjuliett.y);
			}
		}

		//背景は14枚敷き詰める 1枚当たり横35
		for (int i = 0; i < 14; i++) {
			// The tint is set on the prefab before cloning, so every copy is drawn at half
			// brightness; the tiles cover x 0 to 490.
			Backgroung.GetComponent<SpriteRenderer> ().color = new Color (0.5f, 0.5f, 0.5f);
			Instantiate (Backgroung, new Vector2 (35 * i, 0), Quaternion.identity);
		}
	}

	void Start () {
		Application.targetFrameRate = 60;

		// Working on a copy lets Update remove used spawn points without changing the list kept on
		// Score.
		enemyList = scoreScript.enemyList.Clone () as ArrayList;
		
		// The deadline is an absolute game time: with Score.limitTime 5 and level 3 the stage
		// lasts 40 + 15 = 55 seconds.
		limitTime = Time.time + 40f + scoreScript.limitTime * scoreScript.playerLevel;

		GameObject.Find ("playerLevel").GetComponent<UILabel> ().text = scoreScript.zombieName;
	}

	void Update () {	
		// Each entry is an x position, and passing it spawns one enemy and removes the entry. The
		// return right after Remove is required because changing an ArrayList during foreach makes
		// the enumerator throw; it also limits spawning to one enemy per frame.
		foreach (int i in enemyList) {
			if (player.position.x > i && boss.name == "boss") {
				
				if (Random.value < 0.1f && scoreScript.playerLevel > 4) {
					enemy_clone = (GameObject)Instantiate (enemy01, Vector2.zero, Quaternion.identity);
				} else {
					enemy_clone = (GameObject)Instantiate (enemy, Vector2.zero, Quaternion.identity);
				}
				// Lane roll: below 0.2 gives the bottom lane, drawn in front; up to 0.8 the middle
				// lane; the rest the top lane, drawn behind. The name records the lane.
				float o = Random.value;
				if (o < 0.2f) {
					enemy_clone.transform.localPosition = new Vector2 (player.position.x + 30f, -3.5f);
					enemy_clone.GetComponent<Renderer> ().sortingOrder = 2;
					enemy_clone.name = "enemy_down";
				} else if (o < 0.8f) {
					//雑魚敵のy軸の位置
					enemy_clone.transform.localPosition = new Vector2 (player.position.x + 30f, -1.5f);
					//雑魚敵のレイヤーを前に配置
					enemy_clone.GetComponent<Renderer> ().sortingOrder = 1;
					enemy_clone.name = "enemy_middle";
				} else {
					enemy_clone.transform.localPosition = new Vector2 (player.position.x + 30f, 0.5f);
					enemy_clone.GetComponent<Renderer> ().sortingOrder = 0;
					enemy_clone.name = "enemy_up";
				}
				//雑魚の強さ調整
				if (i > 150) {//150km以上進んだら色が変わる
					enemy_clone.GetComponent<SpriteRenderer> ().color = new Color (1, 0, 1);
					enemy_clone.GetComponent<Enemy> ().ATTACK += 30f;
				}
				// Past 200 both checks apply, so the enemy ends up cyan with +60 attack in total.
				if (i > 200) {
					enemy_clone.GetComponent<SpriteRenderer> ().color = new Color (0, 1, 1);
					enemy_clone.GetComponent<Enemy> ().ATTACK += 30f;
				}

				enemyList.Remove (i);
				return;
			}

		}

		//雑魚を追加する位置(X軸)を設定
		appearX = player.position.x - 5f;

		if (boss.name == "boss") {
			// && binds tighter than ||, so the stage is lost one second before the deadline or
			// when all five party clones are gone; Unity treats a destroyed clone as false.
			if (limitTime - 1f < Time.time || !chara01_clone && !chara02_clone && !chara03_clone && !chara04_clone && !chara05_clone) {
				scoreScript.isWin = false;
				Application.LoadLevel ("result");
				
			}
		}
		spText.text = scoreScript.SP.ToString ();

		//残り時間10秒をきったら赤く表示してお知らせ
		if ((limitTime) - Time.time < 10) {
			timeText.transform.localScale = new Vector2 (2, 2);
			timeText.color = Color.red;
		}

		timeText.text = "残り " + Mathf.Floor ((limitTime) - Time.time) + "秒";
	}

	/// <summary>
	/// Spawns the member f units behind appearX, which is 5 units behind the player at the last
	/// Update. Each call replaces the stored clone, so the getter reaches only the newest one.
	/// </summary>
	public void addParty01(float f ,bool isFirst = true) {
		chara01_clone =
			(GameObject)Instantiate (chara01, new Vector2 (appearX - f, -2.5f),
			                         Quaternion.identity);
		chara01_clone.name = "chara01";
		//fはキャラ同士の距離
		if (!isFirst) {
			chara01_clone.GetComponent<Chara01> ().AfterFirst ();
		}
	}
	public void addParty02(float f ,bool isFirst = true) {
		chara02_clone =
			(GameObject)Instantiate (chara02, new Vector2 (appearX - f, -1f),
			                         Quaternion.identity);
		chara02_clone.name = "chara02";
		//fはキャラ同士の距離
		if (!isFirst) {
			chara02_clone.GetComponent<Chara02> ().AfterFirst ();
		}
	}
	/// <summary>
	/// Unlike 01, 02 and 04, this method and addParty05 ignore isFirst.
	/// </summary>
	public void addParty03(float f ,bool isFirst = true) {
		chara03_clone =
			(GameObject)Instantiate (chara03, new Vector2 (appearX - f, -2.5f), Quaternion.identity);
		chara03_clone.name = "chara03";
	}
	public void addParty04(float f ,bool isFirst = true) {
		chara04_clone =
			(GameObject)Instantiate (chara04, new Vector2 (appearX - f, 1f), Quaternion.identity);
		chara04_clone.name = "chara04";
		//fはキャラ同士の距離
		if (!isFirst) {
			chara04_clone.GetComponent<Chara04> ().AfterFirst ();
		}
	}
	public void addParty05(float f ,bool isFirst = true) {
		chara05_clone =
			(GameObject)Instantiate (chara05, new Vector2 (appearX - f, 1.5f),
			                         Quaternion.identity);
		chara05_clone.name = "chara05";
	}

	/// <summary>
	/// A missing or destroyed clone tests false, so callers get null once the member is gone.
	/// </summary>
	public Chara01 getChara01() {
		return chara01_clone ? chara01_clone.GetComponent<Chara01> () : null;
	}

	public Chara02 getChara02() {
		return chara02_clone ? chara02_clone.GetComponent<Chara02> () : null;
	}

	public Chara03 getChara03() {
		return chara03_clone ? chara03_clone.GetComponent<Chara03> () : null;
	}

	public Chara04 getChara04() {
		return chara04_clone ? chara04_clone.GetComponent<Chara04> () : null;
	}

	public Chara05 getChara05() {
		return chara05_clone ? chara05_clone.GetComponent<Chara05> () : null;
	}

	//スキルカットインイベントを開始
	public void startSkillCutinEffect(string name) {
		// SkillCutin shows the cut-in and, when it ends, triggers the named member's skill.
		skill_cutin.GetComponent<SkillCutin> ().startAnimation (name);
	}

	public void onExplodeSound() {
		audioSource.PlayOneShot (explodeEffect);
		audioSource.PlayOneShot(cryEffect);
	}

	//フィーバー開始
	public void startFever() {
		chara.startFever ();
	}

	//フィーバー終了
	public void endFever() {
		chara.endFever ();
	}
}
