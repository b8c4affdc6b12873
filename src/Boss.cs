/*
 * Keeps a boss pinned at its start position and drives its health gauge. It scales its stats by
 * player level and spawns yellow, stronger minions once the player is close. Attackers call
 * declineHp to remove HP, award SP and update the HP label. When HP reaches zero, the boss
 * releases Main's pause, fades and shakes for two seconds, then destroys itself and its gauge,
 * marks the win and loads the result scene. It shares isPause and scoreScript with the Main
 * script.
 */
using UnityEngine;

public class Boss : MonoBehaviour {

	private Main mainScript;
	private Animator anim;
	public float HP;
	public float ATTACK;
	public GameObject hp_gauge;
	private SpriteRenderer healthBar;
	private SpriteRenderer healthOutline;
	private Vector3 healthScale;
	private Transform player;
	private Vector2 pos;
	private float max;
	private float maxHP;
	private float time;
	private GameObject damageLabel;
	private UILabel boss_HP_txt;
	private float timeLength;

	void Awake(){
		anim = gameObject.GetComponent<Animator>();
	}

	// Use this for initialization
	void Start () {
		mainScript = GameObject.Find("Main").GetComponent<Main>();
		player = GameObject.FindGameObjectWithTag("Player").transform;
		pos = gameObject.transform.position;

		//hpゲージ
		hp_gauge = Instantiate(hp_gauge,
							   new Vector2(transform.position.x,5f),
							   Quaternion.identity) as GameObject;

		// The gauge prefab needs child SpriteRenderers named "BossHealthBar" and
		// "BossHealthOutline". The loop finds them by name, and a missing one leaves its field
		// null for the lines below.
		var comps = hp_gauge.gameObject.GetComponentsInChildren<SpriteRenderer>();

		foreach(var comp in comps){
			if( comp.name == "BossHealthBar"){
				healthBar = comp;
			}

			else if( comp.name == "BossHealthOutline"){
				healthOutline = comp;
			}
		}
		healthOutline.color = Color.grey;
		// The bar's starting scale is kept so Update can set its width as a fraction of the
		// remaining HP.
		healthScale = healthBar.transform.localScale;

		//レベルに応じて数値変更
		if ( mainScript.scoreScript.playerLevel < 5 ){
			HP = HP * mainScript.scoreScript.playerLevel;
		} else if ( mainScript.scoreScript.playerLevel == 6 ) {
			ATTACK = ATTACK + 60f;
		} else if ( mainScript.scoreScript.playerLevel == 7 ) {
			ATTACK = ATTACK + 150f;
		}
		// max holds the reciprocal of the scaled HP, so HP*max is the fraction left: with 3000 HP,
		// max is 1/3000 and 1500 HP gives 0.5.
		max = 1 / HP;
		maxHP = HP;
		boss_HP_txt = GameObject.Find("boss_HP").GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.position = pos;

		// The bar turns from blue at full HP to red at death.
		healthBar.material.color= Color.Lerp( Color.blue,
											  Color.red,
											  1.0f-HP*max);

		// Negative HP is treated as zero so the bar width never goes below zero.
		healthBar.transform.localScale = new Vector3( healthScale.x * (HP > 0 ? HP : 0) * max,
													  1,
													  1) ;

		// time stays zero until declineHp sets it on death. After that, every frame runs the dying
		// effect and skips the rest until two seconds have passed.
		if( time > 0 ){
			deathAgony();
			if( time < Time.time ){
				DestroyChara();
			}
			return;
		}

		// Within 20 units of a living boss, Main's isPause is set, which stops Chara from
		// scrolling.
		if( player.position.x + 20 > transform.position.x && HP > 0){
			mainScript.isPause = true;
			if( mainScript.scoreScript.playerLevel > 5 ){
				if( timeLength < Time.time){
					zakoAppearing();
					// timeLength limits minion spawns to one per second.
					timeLength = 1.0f + Time.time;
				}
			}
		}
	}

	//自動で雑魚に攻撃させる
	void zakoAppearing(){
		var enemy = Instantiate( Resources.Load("enemy"),Vector2.zero,Quaternion.identity ) as GameObject;
		// A random value picks the lane: 20% low, 60% middle, 20% high. The lower lanes get higher
		// sortingOrder, and the names are the ones Chara01 searches for as targets.
		float random = Random.value;

		if( random < 0.2f ) {
			enemy.transform.localPosition = new Vector2(player.transform.position.x + 30f , -3.5f);
			enemy.GetComponent<Renderer>().sortingOrder = 2;
			enemy.name = "enemy_down";

		}else if( random < 0.8f ){	
			enemy.transform.localPosition = new Vector2(player.transform.position.x + 30f , -1.5f);
			enemy.GetComponent<Renderer>().sortingOrder = 1;
			enemy.name = "enemy_middle";

		}else{
			enemy.transform.localPosition = new Vector2(player.transform.position.x + 30f , 0.5f);
			enemy.GetComponent<Renderer>().sortingOrder = 0;
			enemy.name = "enemy_up";	
		}

		enemy.GetComponent<SpriteRenderer>().color = Color.yellow;
		enemy.GetComponent<Enemy>().ATTACK += 50f;
	}
	
	void DestroyChara(){
		Destroy(gameObject);
		Destroy(hp_gauge);
		mainScript.scoreScript.isWin = true;
		Application.LoadLevel("result");
	}

	void deathAgony(){
		Quaternion quaternion = transform.localRotation;
		// Each frame the boss gets a random tilt and loses 0.02 alpha, so it fades over roughly
		// fifty frames.
		quaternion.z = -Random.value;
		transform.localRotation = quaternion;	
		Color color = GetComponent<SpriteRenderer>().color;
		color.a -= 0.02f;
		GetComponent<SpriteRenderer>().color = color;
	}

	void AttackAnimationStart(float damage){
		//アニメーション切り替え
		anim.SetBool("isTouch",true);

		//ダメージ表示用ラベルを表示
		damageLabel = Instantiate( Resources.Load("damageLabel")) as GameObject;
		damageLabel.GetComponent<DamageLabel>().setPosition(gameObject,damage );
		float posX = transform.position.x - (GameObject.FindGameObjectWithTag("Player").transform.position.x + 12);
		float posY = transform.position.y;
		boss_HP_txt.transform.position = new Vector2(posX,posY + 5);

	}

	void AttackAnimationFinish(){
		anim.SetBool("isTouch",false);
	}

	public void declineHp( float ap ){
		HP -= ap;
		// SP gain is the damage divided by ten, rounded up: 95 damage gives 10.
		mainScript.scoreScript.SP += (int)Mathf.Ceil(ap / 10 );

		boss_HP_txt.text = Mathf.Ceil(HP) + " / " + maxHP;
		// On death the boss is renamed "dead", so lookups of "boss" in Chara01 and Chara stop
		// finding it. Attackers then move on and the goal icon hides.
		if( HP <= 0 ){
			mainScript.isPause = false;
			name = "dead";
			time = Time.time + 2.0f;
			boss_HP_txt.text = "";
		}
		AttackAnimationStart(ap);

	}

}
