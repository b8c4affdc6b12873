/*
 * Drives one allied fighter that advances along x at a fixed height, stops to strike the first
 * enemy within reach, and takes counter damage on each strike. Start turns the skill_EF and fire
 * prefabs into hidden scene clones, reads the player level from Main's score script and applies it
 * through levelup. Update moves the fighter, picks a target in a fixed priority order and hands it
 * to attackFunc, whose attackTime gate spaces out strikes. The max_count deadline, set by skill,
 * cureHP and lilCureHP, decides when Update hides the skill effects again, and DestroyChara
 * removes the fighter together with its effect clones.
 */
using UnityEngine;

public class Chara02 : MonoBehaviour {
	/// <summary>
	/// Current hit points; Start copies the starting value into maxHP, so heals cap at it, and
	/// attackFunc destroys the fighter once HP falls below 1.
	/// </summary>
	public float HP;
	public float ATTACK;
	public float DEFFENCE;
	public float attack_interval;//攻撃間隔
	public GameObject skill_EF;
	public AudioClip soundEffect;
	private AudioSource audioSource;
	
	/// <summary>
	/// Found by name in Awake; if no object named Main exists it stays null and Update returns at
	/// once every frame.
	/// </summary>
	private Main mainScript;
	private Animator anim;
	private Vector3 healthScale;
	private addCharactor02 script;
	private float positionY;//プレイヤーのY座標
	private float level;
	private float maxHP;
	/// <summary>
	/// Time.time deadline; once the clock passes it, Update hides skill_EF and fire and clears
	/// isSkill.
	/// </summary>
	private float max_count;//処理のカウント用
	private float SPEED;
	private bool isAttacking;//攻撃中かを確認フラグ
	private float attackTime;
	public bool isSkill;
	public GameObject fire;//スキルのエフェクト
	private bool isStop;
	private GameObject damageLabel;
	
	//=====================================================================
	
	//初期化関数
	void Awake () {
		if(GameObject.Find("Main")){
			mainScript = 	 GameObject.Find ("Main").GetComponent<Main>();
			SPEED = mainScript.SPEED;
		}
		
		anim = gameObject.GetComponent<Animator>();
	}
	
	//=====================================================================
	//初期設定関数
	void Start () {
		if(GameObject.Find("gosLolli")){
			script = GameObject.Find("gosLolli").GetComponent<addCharactor02>();
			script.setBool(false);
		}
		// Replaces the prefab reference with a scene clone, so later code moves, shows and
		// destroys the clone rather than the asset.
		skill_EF = Instantiate(skill_EF,Vector2.zero,Quaternion.identity)as GameObject;
		skill_EF.GetComponent<Renderer>().enabled = false;
		
		positionY = gameObject.transform.position.y;
		level = mainScript.scoreScript.playerLevel;
		maxHP = HP;
		// A deadline of now means the skill effects are hidden on the first Update.
		max_count = Time.time;
		
		audioSource = gameObject.GetComponent<AudioSource>();
		
		isSkill = false;
		
		fire = Instantiate(fire,Vector2.zero,Quaternion.identity)as GameObject;
		fire.GetComponent<Renderer>().enabled = false;
		// Runs once here, after level has been read, so the bonus is added to the inspector values
		// a single time.
		levelup();
	}
	
	//=====================================================================
	
	// 毎フレーム動く関数
	void Update(){
		//エラー対処
		if(!mainScript || mainScript.isStop)return;
		if(mainScript.isFever == false){
			// The blue channel falls by a tenth per level: level 3 gives 0.7, level 10 gives 0.
			// During fever the colour is left unchanged.
			GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f - level / 10);
		}
		Vector2 pos = gameObject.transform.position;
		//プレイヤーの移動
		if(!isStop && !isAttacking){
			pos.x += Time.deltaTime * SPEED;
		}
		// Y is reset to the height read in Start each frame.
		pos.y = positionY;
		gameObject.transform.position = pos;
		

		// After AfterFirst doubles SPEED, it drops back to normal once the fighter is more than 15
		// units ahead of the player.
		if(SPEED > mainScript.SPEED){
			if(this.transform.position.x > mainScript.player.position.x + 15){
				SPEED = mainScript.SPEED;
			}
		}
		

		
		if(max_count < Time.time){
			if(isSkill){
				// isSkill is cleared in the same step below, so this 30-unit pull-back runs once
				// per skill, after the fire has carried the fighter forward.
				this.transform.position = new Vector2(this.transform.position.x - 30, this.transform.position.y);
			}
			skill_EF.GetComponent<Renderer>().enabled = isSkill = fire.GetComponent<Renderer>().enabled = false;
		}
		
		skill_EF.transform.position = this.transform.position;
		
		float attackRange = 5;//剣出して攻撃するまでの距離
		// Targets are checked middle, down, up, semi_boss, boss, and only the first one within
		// reach is attacked; at x = 10 an enemy_middle at x = 14 is hit because 10 + 5 > 14. The
		// boss gets 2 extra units of reach.
		if(GameObject.Find("enemy_middle") && this.transform.position.x + attackRange > GameObject.Find("enemy_middle").transform.position.x){
			attackFunc(GameObject.Find("enemy_middle"));
		}else if(GameObject.Find("enemy_down") && this.transform.position.x + attackRange > GameObject.Find("enemy_down").transform.position.x){
			attackFunc(GameObject.Find("enemy_down"));
		}else if(GameObject.Find("enemy_up") && this.transform.position.x + attackRange > GameObject.Find("enemy_up").transform.position.x){
			attackFunc(GameObject.Find("enemy_up"));
		}else if(GameObject.Find("semi_boss") && this.transform.position.x + attackRange > GameObject.Find("semi_boss").transform.position.x){
			attackFunc(GameObject.Find("semi_boss"));
		}else if(GameObject.Find("boss") && this.transform.position.x + attackRange + 2 > GameObject.Find("boss").transform.position.x){
			attackFunc(GameObject.Find("boss"));
		}else{
			isStop = false;
		}
		// Refreshed after the attack check, so a strike made this frame blocks movement and
		// further strikes from the next frame until attackTime passes.
		isAttacking = attackTime > Time.time;
		if(fire.GetComponent<Renderer>().enabled == true){
			Vector2 firePos = fire.transform.position;
			firePos.x += 0.4f;
			// While fire is visible it advances 0.4 units per frame, not scaled by deltaTime, and
			// the fighter is placed on it.
			transform.position = fire.transform.position = firePos;

		}
	}
	//斬りつける時のアニメーション
	void AttackAnimationStart(float damage){
		//アニメーションをセット
		if(anim.GetBool("isTouch") == true){
			// Each call flips isTouch; the sound plays only on the false-to-true flip.
			anim.SetBool("isTouch",false);
		}else{
			anim.SetBool("isTouch",true);
			audioSource.PlayOneShot(soundEffect);
		}
		// A new label is created on every call and gets the unclamped damage, which can be
		// negative.
		damageLabel = Instantiate(Resources.Load("damageLabel"))as GameObject;
		damageLabel.GetComponent<DamageLabel>().setPosition(gameObject,damage);
	}
	
	//アニメーションが終わったら
	void AttackAnimationFinish(){
		anim.SetBool("isTouch",false);
	}

	
	//やられた時に一回だけ呼ばれる
	void DestroyChara(){
		Destroy(gameObject);
		
		//スキル用のEFも消す
		Destroy(fire);
		Destroy(skill_EF);
		// Destroy takes effect at the end of the frame, so this call still runs.
		script.setBool(true);
	}
	
	//=====================================================================
	
	//レベルアップ
	public void levelup(){
		// Adds to the current values: level 2 gives +30 ATTACK and +14 DEFFENCE.
		ATTACK += 15 * level;
		DEFFENCE += 7 * level;
	}
	//=====================================================================
	
	//スキル
	public void skill(){
		isSkill = true;
        // Fever doubles attack and the skill doubles it again: ATTACK 100 gives 200, or 400 in
        // fever.
        float ATK = (mainScript.isFever) ? ATTACK * 2f : ATTACK;
        ATK = ATK * 2;
		skill_EF.GetComponent<Renderer>().enabled = true;
		max_count = Time.time + 1f;
		GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
		if(enemys.Length > 0){
			foreach (GameObject enemy in enemys) {
                // Component.name is the GameObject's name, so among Enemy-tagged objects only
                // those named enemy_middle take damage.
                if (enemy.GetComponent<Enemy>().name == "enemy_middle")
                {
                    enemy.GetComponent<Enemy>().declineHp(ATK);
                }
			}
		}
		if(GameObject.Find("semi_boss")){
			GameObject semi = GameObject.Find("semi_boss");
			// Bosses are hit only when less than 15 units ahead of the fighter's x.
			if(semi.transform.position.x < this.transform.position.x + 15){
				semi.GetComponent<Semi_Boss>().declineHp(ATK);
			}
		}
		if(GameObject.Find("boss")){
			GameObject boss = GameObject.Find("boss");
			if(boss.transform.position.x < this.transform.position.x + 15){
				boss.GetComponent<Boss>().declineHp(ATK);
			}
		}
		// From here Update moves fire and the fighter together until max_count passes.
		fire.transform.position = gameObject.transform.position;
		fire.GetComponent<Renderer>().enabled = true;
		

	}
	
	//第二部用
	public void AfterFirst(){
		// attackFunc also resets SPEED, so the next strike ends the doubled speed as well.
		SPEED = mainScript.SPEED * 2;
	}
	
	//敵を攻撃する関数
	public void attackFunc(GameObject enemy){
		if(isAttacking)return;
		isStop = true;
        float ATK = (mainScript.isFever) ? ATTACK * 2f : ATTACK;
		float damage = 0.0f;
		if( enemy.name == "boss"){
			enemy.GetComponent<Boss>().declineHp(ATK);
			// Counter damage is enemy ATTACK minus DEFFENCE: 120 - 70 costs 50 HP, and a result at
			// or below zero costs nothing.
			damage = enemy.GetComponent<Boss>().ATTACK - DEFFENCE;//ダメージ計算
		}else if(enemy.name == "semi_boss"){
			enemy.GetComponent<Semi_Boss>().declineHp(ATK);
			damage = enemy.GetComponent<Semi_Boss>().ATTACK - DEFFENCE;//ダメージ計算
		}else{
			enemy.GetComponent<Enemy>().declineHp(ATK);
			damage = enemy.GetComponent<Enemy>().ATTACK - DEFFENCE;//ダメージ計算
		}
		HP -= (damage > 0) ? damage : 0;
		AttackAnimationStart(damage);
		//下がっていくのを止める
		SPEED = mainScript.SPEED;
		if(HP < 1){
			DestroyChara();
		}
		attackTime = Time.time + attack_interval;
	}
	
	//重なっていると回復する関数
	public void cureHP(float time,float cure){
		HP += cure;
		if(HP > maxHP){
			HP = maxHP;
		}
		// Also resets the effect deadline, which can cut a running skill short or lengthen it.
		max_count = Time.time + time;
	}
	//ちょっと回復
	public void lilCureHP(){
		// Fixed heal of 300, capped at maxHP, with skill_EF shown for 0.2 s.
		HP += 300;
		if(maxHP < HP){
			HP = maxHP;
		}
		skill_EF.GetComponent<Renderer>().enabled = true;
		max_count = Time.time + 0.2f;
	}
}
