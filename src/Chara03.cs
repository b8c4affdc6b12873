/*
 * Drives an allied fighter that advances along x, stops to attack the first enemy in reach and
 * throws a projectile effect that bursts where it lands. Whether any of chara01, chara02 or
 * chara04 is present decides its reach and whether it takes counter damage. Its skill heals itself
 * and the allies returned by Main's getters; the self-heal through cureHP opens the max_count
 * window during which Update shows and moves the magic square effects. AttackAnimationStart sends
 * the projectile (bomb) toward the target, AttackAnimationFinish swaps it for the burst (bomb2),
 * and Update hides the burst after half a second.
 */
using UnityEngine;

public class Chara03 : MonoBehaviour {
	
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
	private addCharactor03 script;
	private float positionY;//プレイヤーのY座標
	/// <summary>
	/// Public, but Start overwrites it with the player level before levelup reads it.
	/// </summary>
	public float level;
	private float maxHP;
	/// <summary>
	/// While Time.time has not passed this deadline, Update keeps the skill effects placed and
	/// moving; after it, Update hides them.
	/// </summary>
	private float max_count;//処理のカウント用
	/// <summary>
	/// Time.time after which Update hides the burst effect.
	/// </summary>
	private float explosion_count;//爆発のカウント用
	private float SPEED;
	private bool isAttacking;//攻撃中かを確認フラグ
	private float attackTime;
	public bool isSkill;
	public GameObject bomb;//斬撃のエフェクト
	public GameObject bomb2;//爆発のエフェクト
	public GameObject magicSquare;//スキルのエフェクト
	public GameObject magicSquare2;//スキルのエフェクト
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
		if(GameObject.Find("rosalind")){
			script = GameObject.Find("rosalind").GetComponent<addCharactor03>();
			script.setBool(false);
		}
		skill_EF = Instantiate(skill_EF,Vector2.zero,Quaternion.identity)as GameObject;
		skill_EF.GetComponent<Renderer>().enabled = false;
		
		positionY = gameObject.transform.position.y;
		// Depends on mainScript found in Awake; the level drives levelup, the tint and the heal
		// amount.
		level = mainScript.scoreScript.playerLevel;
		maxHP = HP;
		max_count = Time.time;

		audioSource = gameObject.GetComponent<AudioSource>();
		
		isSkill = false;
		
		bomb = Instantiate(bomb,Vector2.zero,Quaternion.identity)as GameObject;
		bomb.GetComponent<Renderer>().enabled = false;
		
		bomb2 = Instantiate(bomb2,Vector2.zero,Quaternion.identity)as GameObject;
		bomb2.GetComponent<Renderer>().enabled = false;
		
		magicSquare = Instantiate(magicSquare,Vector2.zero,Quaternion.identity)as GameObject;
		magicSquare.GetComponent<Renderer>().enabled = false;
		
		magicSquare2 = Instantiate(magicSquare2,Vector2.zero,Quaternion.identity)as GameObject;
		magicSquare2.GetComponent<Renderer>().enabled = false;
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
		
		//スキルのエフェクト非表示
		if(max_count < Time.time){
			// Runs every frame after the deadline, hiding all skill effects and clearing isSkill.
			isSkill = skill_EF.GetComponent<Renderer>().enabled = magicSquare.GetComponent<Renderer>().enabled = magicSquare2.GetComponent<Renderer>().enabled = false;
		}else{
			skill_EF.transform.position = this.transform.position;
			Vector2 newSize = magicSquare.transform.localScale;
			// The y scale is forced to -0.3 each frame, flipping and flattening the first square.
			newSize.y = -0.3f;
			magicSquare.transform.localScale = newSize;
			Vector3 newSquarePosition = magicSquare2.transform.position;
			// magicSquare2 stays 5 units ahead of the fighter and climbs 0.2 units per frame while
			// the window lasts.
			newSquarePosition.x = this.transform.position.x + 5;
			newSquarePosition.y += 0.2f;
			magicSquare2.transform.position = newSquarePosition;
			// The first square takes the same x and z but is held at y = -3.
			newSquarePosition.y = -3.0f;
			magicSquare.transform.position = newSquarePosition;
		}
		
		//他のキャラがいないかで攻撃距離を判別
		bool isShort = 
			!GameObject.Find("chara01")
				&& !GameObject.Find("chara02")
				&& !GameObject.Find("chara04");
		float targetRange = isShort ? 6 /*近接*/ : 10 /*遠距離*/;
		
		// Targets are checked down, middle, up, semi_boss, boss; the boss gets 2 extra units, so
		// 12 with allies present.
		if(GameObject.Find("enemy_down") && this.transform.position.x + targetRange > GameObject.Find("enemy_down").transform.position.x){
			attackFunc(GameObject.Find("enemy_down"),isShort);
		}else if(GameObject.Find("enemy_middle") && this.transform.position.x + targetRange > GameObject.Find("enemy_middle").transform.position.x){
			attackFunc(GameObject.Find("enemy_middle"),isShort);
		}else if(GameObject.Find("enemy_up") && this.transform.position.x + targetRange > GameObject.Find("enemy_up").transform.position.x){
			attackFunc(GameObject.Find("enemy_up"),isShort);
		}else if(GameObject.Find("semi_boss") && this.transform.position.x + targetRange > GameObject.Find("semi_boss").transform.position.x){
			attackFunc(GameObject.Find("semi_boss"),isShort);
		}else if(GameObject.Find("boss") && this.transform.position.x + targetRange + 2 > GameObject.Find("boss").transform.position.x){
			attackFunc(GameObject.Find("boss"),isShort);
		}else{
			isStop = false;
		}
		
		//攻撃中じゃなくなったら
		isAttacking = attackTime > Time.time;
		//爆発のエフェクトを消す
		if(bomb2.GetComponent<Renderer>().enabled == true){
			if(Time.time > explosion_count){
				bomb2.GetComponent<Renderer>().enabled = false;
			}
		}
	}
	//斬りつける時のアニメーション
	void AttackAnimationStart(Vector2 pos,float damage){
		//アニメーションをセット
		if(anim.GetBool("isTouch") == true){
			anim.SetBool("isTouch",false);
		}else{
			anim.SetBool("isTouch",true);
			bomb.transform.position = gameObject.transform.position;
			// The projectile starts at the fighter and travels over 0.15 s to where the target
			// stood when the strike began.
			TweenPosition.Begin(bomb,0.15f,pos);
			bomb.GetComponent<Renderer>().enabled = true;
		}
		// A new label is created per call with the unclamped damage, which is 0 when allies are
		// present.
		damageLabel = Instantiate(Resources.Load("damageLabel"))as GameObject;
		damageLabel.GetComponent<DamageLabel>().setPosition(gameObject,damage);
	}
	
	//アニメーションが終わったら
	void AttackAnimationFinish(){
		anim.SetBool("isTouch",false);
		bomb.GetComponent<Renderer>().enabled = false;
		bomb2.GetComponent<Renderer>().enabled = true;
		explosion_count = Time.time + 0.5f;
		// The burst appears where the projectile stopped and stays 0.5 s; the sound plays here
		// rather than at strike start.
		bomb2.transform.position = bomb.transform.position;
		audioSource.PlayOneShot(soundEffect);
	}
	
	//やられた時に一回だけ呼ばれる
	void DestroyChara(){
		Destroy(gameObject);
		
		//スキル用のEFも消す
		Destroy(bomb);
		Destroy(bomb2);
		Destroy(magicSquare);
		Destroy(magicSquare2);
		Destroy(skill_EF);
		// Destroy takes effect at the end of the frame, so this call still runs.
		script.setBool(true);
	}
	
	//=====================================================================
	
	//レベルアップ
	public void levelup(){
		// Level 2 gives +30 ATTACK and +10 DEFFENCE.
		ATTACK += 15 * level;
		DEFFENCE += 5 * level;
	}
	//=====================================================================
	
	//スキル
	public void skill(){
		isSkill = true;
		skill_EF.GetComponent<Renderer>().enabled = true;
		// Heal is level × 200, e.g. 600 at level 3, capped by maxHP; this self-call also sets the
		// one-second window that keeps the squares visible.
		cureHP(1.0f,level * 200);
		// Each ally is healed only if Main returns it, and the call also resets that ally's own
		// effect deadline.
		if(mainScript.getChara01()){
			mainScript.getChara01().cureHP(1.0f,level * 200);
		}
		if(mainScript.getChara02()){
			mainScript.getChara02().cureHP(1.0f,level * 200);
		}
		if(mainScript.getChara04()){
			mainScript.getChara04().cureHP(1.0f,level * 200);
		}
		if(mainScript.getChara05()){
			mainScript.getChara05().cureHP(1.0f,level * 200);
		}
		magicSquare.GetComponent<Renderer>().enabled = magicSquare2.GetComponent<Renderer>().enabled = true;
		// Both squares start at the fighter; Update then moves them while the window lasts.
		magicSquare.transform.position = magicSquare2.transform.position = this.transform.position;
	}
	
	//敵を攻撃する関数
	public void attackFunc(GameObject enemy,bool isShort = true){
		if(isAttacking)return;
		isStop = true;
        float ATK = (mainScript.isFever) ? ATTACK * 2f : ATTACK;
		float damage = 0.0f;
		if( enemy.name == "boss"){
			enemy.GetComponent<Boss>().declineHp(ATK);
			// With allies present damage stays 0, so HP is untouched.
			if(isShort == true){
				damage = enemy.GetComponent<Boss>().ATTACK - DEFFENCE ;//ダメージ計算
			}
		}else if(enemy.name == "semi_boss"){
			enemy.GetComponent<Semi_Boss>().declineHp(ATK);
			if(isShort == true){
				damage = enemy.GetComponent<Semi_Boss>().ATTACK - DEFFENCE ;//ダメージ計算
			}	
				
		}else{
			enemy.GetComponent<Enemy>().declineHp(ATK);
			if(isShort == true){
				damage = enemy.GetComponent<Enemy>().ATTACK - DEFFENCE ;//ダメージ計算
			}
		}
		// Enemy ATTACK 90 against DEFFENCE 60 costs 30 HP; a result at or below zero costs
		// nothing.
		HP -= (damage > 0) ? damage : 0;
		AttackAnimationStart(enemy.transform.position,damage);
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
		// Also resets the effect deadline, which can cut the squares short or keep them longer.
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
