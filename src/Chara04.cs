/*
 * Drives an allied fighter that advances along x, stops to strike the first enemy in reach and
 * takes counter damage per strike. Its skill damages every Enemy-tagged object and any boss within
 * 15 units, and shows a growing blast 15 units ahead. Start clones the effect prefabs as hidden
 * scene objects and applies the player level; the max_count deadline set by skill, cureHP and
 * lilCureHP decides when Update hides the effects. AfterFirst doubles movement speed until the
 * fighter runs more than 15 units past the player or strikes.
 */
using UnityEngine;

public class Chara04 : MonoBehaviour {
	
	public float HP;
	public float ATTACK;
	public float DEFFENCE;
	public float attack_interval;//攻撃間隔
	public GameObject skill_EF;
	public AudioClip soundEffect;
	private AudioSource audioSource;
	
	private Main mainScript;
	private Animator anim;
	private Vector3 healthScale;
	private addCharactor04 script;
	private float positionY;//プレイヤーのY座標
	/// <summary>
	/// Read from the player level in Start; drives levelup and the tint.
	/// </summary>
	private float level;
	private float maxHP;
	/// <summary>
	/// Time.time deadline; once passed, Update hides skill_EF and bomb and clears isSkill.
	/// </summary>
	private float max_count;//処理のカウント用
	private float SPEED;
	private bool isAttacking;//攻撃中かを確認フラグ
	private float attackTime;
	public bool isSkill;
	private bool isStop;
	public GameObject bomb;//斬撃のエフェクト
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
		if(GameObject.Find("minagawa")){
			script = GameObject.Find("minagawa").GetComponent<addCharactor04>();
			script.setBool(false);
		}
		skill_EF = Instantiate(skill_EF,Vector2.zero,Quaternion.identity)as GameObject;
		skill_EF.GetComponent<Renderer>().enabled = false;
		
		positionY = gameObject.transform.position.y;
		level = mainScript.scoreScript.playerLevel;
		// Heals cap at this starting HP.
		maxHP = HP;
		max_count = Time.time;
		
		audioSource = gameObject.GetComponent<AudioSource>();
		
		isSkill = false;
		
		bomb = Instantiate(bomb,Vector2.zero,Quaternion.identity)as GameObject;
		bomb.GetComponent<Renderer>().enabled = false;
		// Runs once, after level is read, so the bonus is added a single time.
		levelup();
	}
	
	//=====================================================================
	
	// 毎フレーム動く関数
	void Update(){
		//エラー対処
		if(!mainScript || mainScript.isStop)return;
		if(mainScript.isFever == false){
			// Blue falls by a tenth per level: level 3 gives 0.7; skipped during fever.
			GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f - level / 10);
		}
		Vector2 pos = gameObject.transform.position;
		//プレイヤーの移動
		if(!isStop && !isAttacking){
			pos.x += Time.deltaTime * SPEED;
		}
		pos.y = positionY;
		gameObject.transform.position = pos;
		

		// After AfterFirst doubles SPEED, it drops back to Main's speed once the fighter is more
		// than 15 units ahead of the player's x.
		if(SPEED > mainScript.SPEED){
			if(this.transform.position.x > mainScript.player.position.x + 15){
				SPEED = mainScript.SPEED;
			}
		}
		
		

		
		if(max_count < Time.time){
			// Runs every frame after the deadline, keeping the blast and skill effect hidden.
			skill_EF.GetComponent<Renderer>().enabled = isSkill = bomb.GetComponent<Renderer>().enabled = false;
		}

		
		//スキル用のエフェクトを移動させる
		skill_EF.transform.position = this.transform.position;
		
		float attackRange = 5;//剣出して攻撃するまでの距離
		// Targets are checked up, middle, down, semi_boss, boss, and only the first within reach
		// is attacked; the boss gets 7 units instead of 5.
		if(GameObject.Find("enemy_up") && this.transform.position.x + attackRange > GameObject.Find("enemy_up").transform.position.x){
			attackFunc(GameObject.Find("enemy_up"));
		}else if(GameObject.Find("enemy_middle") && this.transform.position.x + attackRange > GameObject.Find("enemy_middle").transform.position.x){
			attackFunc(GameObject.Find("enemy_middle"));
		}else if(GameObject.Find("enemy_down") && this.transform.position.x + attackRange > GameObject.Find("enemy_down").transform.position.x){
			attackFunc(GameObject.Find("enemy_down"));
		}else if(GameObject.Find("semi_boss") && this.transform.position.x + attackRange > GameObject.Find("semi_boss").transform.position.x){
			attackFunc(GameObject.Find("semi_boss"));
		}else if(GameObject.Find("boss") && this.transform.position.x + attackRange + 2 > GameObject.Find("boss").transform.position.x){
			attackFunc(GameObject.Find("boss"));
		}else{
			isStop = false;
		}
		// Refreshed after the attack check, so a strike this frame blocks movement and new strikes
		// from the next frame.
		isAttacking = attackTime > Time.time;
	}
	//斬りつける時のアニメーション
	void AttackAnimationStart(float damage){
		//アニメーションをセット
		if(anim.GetBool("isTouch") == true){
			anim.SetBool("isTouch",false);
		}else{
			// Each call flips isTouch; sound plays only on the false-to-true flip.
			anim.SetBool("isTouch",true);
			audioSource.PlayOneShot(soundEffect);
		}
		// A new label per call, given the unclamped damage, which can be negative.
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
		Destroy(bomb);
		Destroy(skill_EF);
		// Destroy takes effect at the end of the frame, so this call still runs.
		script.setBool(true);
	}
	
	//=====================================================================
	
	//レベルアップ
	public void levelup(){
		// Level 2 gives +30 ATTACK and +14 DEFFENCE.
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
		// The blast and skill effect stay visible for one second unless a heal resets the
		// deadline.
		max_count = Time.time + 1f;
		GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
		if(enemys.Length > 0){
			foreach (GameObject enemy in enemys) {
				// Every Enemy-tagged object takes damage, whatever its distance.
				enemy.GetComponent<Enemy>().declineHp(ATK);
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
		Vector2 temp = gameObject.transform.position;
		temp.x += 15.0f;
		bomb.transform.position = temp;
		bomb.GetComponent<Renderer>().enabled = true;
		bomb.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		// The blast sits 15 units ahead, restarts at scale 1 and grows to 5 over 0.3 s.
		TweenScale.Begin(bomb,0.3f,new Vector3(5.0f,5.0f,5.0f));

	}
	
	//第二部用
	public void AfterFirst(){
		// Update ends this at 15 units past the player, and the next strike resets SPEED too.
		SPEED = mainScript.SPEED * 2;
	}
	
	//敵を攻撃する関数
	public void attackFunc(GameObject enemy){
		// Gate refreshed in Update from attackTime, so strikes come at most once per
		// attack_interval seconds.
		if(isAttacking)return;
		isStop = true;
        float ATK = (mainScript.isFever) ? ATTACK * 2f : ATTACK;
		float damage = 0.0f;
		if( enemy.name == "boss"){
			enemy.GetComponent<Boss>().declineHp(ATK);
			damage = enemy.GetComponent<Boss>().ATTACK - DEFFENCE;//ダメージ計算
		}else if(enemy.name == "semi_boss"){
			enemy.GetComponent<Semi_Boss>().declineHp(ATK);
			damage = enemy.GetComponent<Semi_Boss>().ATTACK - DEFFENCE;//ダメージ計算
		}else{
			enemy.GetComponent<Enemy>().declineHp(ATK);
			// Counter damage is enemy ATTACK minus DEFFENCE: 120 - 70 costs 50 HP, and a result at
			// or below zero costs nothing.
			damage = enemy.GetComponent<Enemy>().ATTACK - DEFFENCE;//ダメージ計算
		}
		HP -= (damage > 0) ? damage : 0;
		AttackAnimationStart(damage);
		//下がっていくのを止める
		SPEED = mainScript.SPEED;
		// HP below 1 counts as defeated, so 0.5 HP left still destroys the fighter.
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
		// Also resets the effect deadline, which can cut the blast short or keep it longer.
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
