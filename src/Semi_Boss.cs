/*
 * A stationary enemy that holds up the run. While the player is within 20 units it sets
 * Main.isPause, and above level 5 it summons a buffed enemy every 4 seconds. declineHp takes the
 * damage: it grants SP and updates the HP text. At zero HP it lifts the pause, renames the object
 * "dead" and starts a two-second timer. Update sizes and colors the gauge from HP every frame,
 * runs the spinning fade while the timer runs, and destroys the boss, its icon and its gauge when
 * the timer expires.
 */
using UnityEngine;

public class Semi_Boss : MonoBehaviour {
    
    private Main mainScript;      //Main.csを動かす
    private Animator anim;      //アニメーション動かす用

    public float HP;            //体力
	public float ATTACK;        //攻撃力

	public GameObject hp_gauge; //HPゲージのオブジェクト
	private SpriteRenderer healthBar;   //取得したSpriteRenderer格納用
	private SpriteRenderer healthOutline;
	private Vector3 healthScale;           //SpriteRendererのサイズを取得
	private Transform player;          //主人公の動きを受け取る用
	private Vector2 pos;

	private float max; //体力バーのスケールを変えるための変数
	private float maxHP; //最大HP
	private float time;

	GameObject damageLabel;
	UILabel damage_txt;
	UILabel boss_HP_txt;

	public GameObject semi_icon;

	float timeLength;

	//初期化
	void Awake () {
		anim = gameObject.GetComponent<Animator> ();

		semi_icon = Instantiate (Resources.Load ("image/icon/semi")) as GameObject;


	}

	void Start () {
		
        mainScript = GameObject.Find("Main").GetComponent<Main>();

        player = GameObject.FindGameObjectWithTag("Player").transform;
        
        pos = gameObject.transform.position;

		// The prefab field is replaced by its clone, so DestroyChara removes the live gauge.
		hp_gauge = Instantiate (hp_gauge,new Vector2(this.transform.position.x, 5.0f), Quaternion.identity)as GameObject;

		//ここで全てのSpriteRendererコンポーネントを取得し、その名前で選別
		Component[] spriteRenderers = hp_gauge.gameObject.GetComponentsInChildren (typeof(SpriteRenderer));
		foreach (SpriteRenderer spriteRenderer in spriteRenderers) {
			if (spriteRenderer.name == "BossHealthBar") {
				healthBar = spriteRenderer;
			}
			if (spriteRenderer.name == "BossHealthOutline") {
				healthOutline = spriteRenderer;
			}
		}
		healthOutline.color = Color.grey;
		healthScale = healthBar.transform.localScale;

		// max is the reciprocal of the starting HP, so HP * max is the fraction left, and HP must
		// be non-zero here. For example, 250 of 1000 HP gives 0.25: the bar is a quarter wide and
		// its color is three quarters of the way to red.
		max = 1.0f / HP;
		maxHP = HP;
		
		boss_HP_txt = GameObject.Find ("boss_HP").GetComponent<UILabel>();
	}

	void Update () {
		//セミボス動かない位置固定
		gameObject.transform.position = pos;

		//セミボスのHPゲージ
		healthBar.material.color = Color.Lerp(Color.blue, Color.red, (1.0f - HP *max));
	
		//体力ゲージの横スケールを変更（体力ゲージ減少処理）
		healthBar.transform.localScale = new Vector3 (healthScale.x * (HP > 0 ? HP : 0) * max ,1,1);

		// time stays 0 until declineHp sets it at death, so a positive value means the death
		// sequence is running.
		if (time > 0) {
			deathAgony ();

			//時間が来たら消す
			if (time < Time.time) {
				DestroyChara ();
			}
		} else {
            // The pause is set again on every frame while the player is near and the boss is
            // alive; declineHp clears it at death. Because timeLength starts at 0, the first
            // summon happens at once.
            if (player.position.x + 20f > gameObject.transform.position.x && HP > 0  ) {//ポーズ開始
                mainScript.isPause = true;

				if (mainScript.scoreScript.playerLevel > 5 && timeLength < Time.time)
				{
					zakoAppearing();
					timeLength = 4 + Time.time;
				}
			}
		}
	}
   
    void zakoAppearing()
    {
		
        GameObject enemy_clone =
			(GameObject)Instantiate(Resources.Load("enemy"),
            Vector2.zero, Quaternion.identity);
        float o = Random.value;
		if (o < 0.2f) {
			enemy_clone.transform.localPosition = new Vector2(player.transform.position.x + 30f, -3.5f);
			enemy_clone.GetComponent<Renderer> ().sortingOrder = 2;
			enemy_clone.name = "enemy_down";
		}
		else if (o < 0.8f) {
			//雑魚敵のy軸の位置
			enemy_clone.transform.localPosition = new Vector2(player.transform.position.x + 30f, -1.5f);
			//雑魚敵のレイヤーを前に配置
			enemy_clone.GetComponent<Renderer> ().sortingOrder = 1;
			enemy_clone.name = "enemy_middle";
		}
		else {
			enemy_clone.transform.localPosition = new Vector2(player.transform.position.x + 30f, 0.5f);
			enemy_clone.GetComponent<Renderer> ().sortingOrder = 0;
			enemy_clone.name = "enemy_up";
		}
        // Summoned enemies are yellow with +30 attack; the lane choice matches Main.Update.
        enemy_clone.GetComponent<SpriteRenderer>().color = Color.yellow;
		enemy_clone.GetComponent<Enemy> ().ATTACK += 30f;

    }

	//キャラを消します。
	void DestroyChara()
	{
		//自身のオブジェクトを破壊
		Destroy (gameObject);
		//HPゲージ削除
		Destroy(semi_icon);
		Destroy(hp_gauge);
	}

    //死ぬ時のアニメーション（回るやつ）
    void deathAgony()
    {
        Quaternion zAxis = transform.localRotation;
        zAxis.z = -Random.value;
        transform.localRotation = zAxis;

        Color boss_alpha = GetComponent<SpriteRenderer>().color;

        // Alpha drops 0.02 per frame, so the sprite is fully clear after 50 frames, under a second
        // at 60 fps and well before the 2-second destroy.
        boss_alpha.a -= 0.02f;

        GetComponent<SpriteRenderer>().color = boss_alpha;
    }

	void AttackAnimationStart(float damage)
	{

		//主人公にアタックした時のアニメーションを開始
		anim.SetBool("isTouch", true);

		//ダメージ表示
		damageLabel = Instantiate(Resources.Load("damageLabel")) as GameObject;
		damageLabel.GetComponent<DamageLabel>().setPosition(gameObject, damage);
		float x;
		float y;
		// The HP text is placed at the boss's offset from a point 12 units right of the player, 5
		// units above the boss.
		x = this.transform.position.x - (GameObject.FindGameObjectWithTag ("Player").transform.position.x+12.0f);
		y = this.transform.position.y;
		boss_HP_txt.transform.position = new Vector2(x,y+5f);
		
	}

	//アタックアニメーション途中で終了させる関数
	void AttackAnimationFinish()
	{
		//主人公にアタックした時のアニメーションを終了
		anim.SetBool("isTouch", false);
	}


    public void declineHp(float ap)
    {

		HP -= ap;

		// Each hit yields ap/10 SP, rounded up: a 25-point hit gives 3.
		mainScript.scoreScript.SP += (int)Mathf.Ceil (ap /10);
			
		boss_HP_txt.text = Mathf.Ceil(HP) + " / " + maxHP;


		//HPが0以下なら死んだふりをします
		if (HP <= 0) {
			//動きをもとに戻す

			mainScript.isPause = false;
			gameObject.name = "dead";

			//2秒天に登る演出
			time = Time.time + 2f;

			//残りHPのテキストを消します
			boss_HP_txt.text = "";
		}

		AttackAnimationStart(ap);

    }

}
