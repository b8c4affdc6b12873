/*
 * Runs a party character that walks until it is 15 units ahead of the player. Each frame it
 * attacks the first enemy in range, in a fixed priority order. Every attack damages the target,
 * takes the target's attack minus this character's defence as damage in return, and starts a
 * cooldown. When HP drops below 1, the character destroys itself, its gauge and its effect, and
 * calls setBool(true) on the "juliett" object's addCharactor01. skill, cureHP and lilCureHP open a
 * timed window ending at max_count, during which the effect is shown.
 */
using UnityEngine;

public class Chara01 : MonoBehaviour {
	//HP
	public GameObject ui_hp;
    public float HP;
    //攻撃力
    public float ATTACK;	
	//防御力
    public float DEFFENCE;
	//攻撃後のインターバル（トランザム時はそれも攻撃の内に入る）
	public float attack_interval;
	public GameObject skill_EF;
	public AudioClip  soundEffect;
	private AudioSource audioSource;

	private Main 				mainScript;
	private Animator 			anim;
	private SpriteRenderer	 	healthBar;
	private Vector3 			healthScale;
	private addCharactor01	 	script;
	private float 				positionY;
	private float 				level;
	private float 				max;
	private float 				maxHP;
	/// <summary>
	/// The time at which the skill or cure window ends and the effect and scale are reset.
	/// </summary>
	private float 				max_count;
	private float 				SPEED;
	public  bool 				isSkill;
	private bool 				isAttacking;
	private float 				attackTime;
	private bool 				isStop;
	private Vector2 			scale;
	private GameObject 			damageLabel;

	 void Awake(){
		// Without a "Main" object mainScript stays null, and Update then returns immediately.
		if(GameObject.Find("Main")){
			mainScript = GameObject.Find("Main").GetComponent<Main>();
			SPEED = mainScript.SPEED;
		}
		anim = gameObject.GetComponent<Animator>();
	}

	void Start () {
		if(GameObject.Find("juliett")){
			script =  GameObject.Find("juliett").GetComponent<addCharactor01>();
			// The same object gets setBool(true) when this character is destroyed.
			script.setBool(false);
		}
		skill_EF = Instantiate(skill_EF,Vector2.zero,Quaternion.identity) as GameObject;
		skill_EF.GetComponent<Renderer>().enabled = false;

		//hpゲージ
		ui_hp = Instantiate(ui_hp,Vector2.zero,Quaternion.identity) as GameObject;
		ui_hp.transform.localScale = Vector2.zero;
		ui_hp.GetComponent<FollowPlayer>().setPlayer( gameObject );

		var comps = ui_hp.gameObject.GetComponentsInChildren<SpriteRenderer>();

		foreach(var comp in comps){

			if( comp.name == "HealthBar"){
				healthBar = comp;
			}			
		}
		healthScale = healthBar.transform.localScale;

		positionY = gameObject.transform.position.y;
		level 		= mainScript.scoreScript.playerLevel;
		maxHP 		= HP;
		max 		= 1/maxHP;
		// Starting the window at the current time means the first Update clears the effect
		// straight away.
		max_count 	= Time.time;
		audioSource = gameObject.GetComponent<AudioSource>();
		isSkill 		= false;
		scale  		= gameObject.transform.localScale;
		
		// The level bonus is applied once here: at level 3 it adds 45 attack and 21 defence.
		levelup();
	
	}

	void Update () {

		if( !mainScript || mainScript.isStop){
			return ;
		}

		if(!mainScript.isFever){
			// The blue channel drops by a tenth per level, so level 4 gives (1, 1, 0.6). This is
			// skipped during fever so Chara's flash colours stay.
			GetComponent<SpriteRenderer>().color = new Color(1,1,1 - level/10);
		}

		Vector2 pos = gameObject.transform.position;

		if(!isStop && !isAttacking){
			if(pos.x < mainScript.player.position.x + 15){
				pos.x += Time.deltaTime * SPEED;
			}
		}

		// During a skill the sprite is lifted 1.5 units above its starting height.
		pos.y = !isSkill ?  positionY : positionY + 1.5f;

		gameObject.transform.position = pos;
		// Boosted speed from skill (×15) or AfterFirst (×2) falls back to normal once the
		// character passes the 15-unit line.
		if(SPEED > mainScript.SPEED){
			if( transform.position.x > mainScript.player.position.x + 15){
				SPEED = mainScript.SPEED;
			}
		}
		
		if (healthBar) {
			healthBar.material.color = Color.Lerp(Color.green, Color.red, 0.1f - (HP * max));
			healthBar.transform.localScale = new Vector3(healthScale.x * HP * max, 1, 1);
		}
		
		if(max_count < Time.time){
			skill_EF.GetComponent<Renderer>().enabled = isSkill = false;
			transform.localScale = scale;
		}
		skill_EF.transform.position = transform.position;

		// Target priority is low, middle and high minion, then semi boss, then boss, with 2 extra
		// units of reach for the boss. At most one target is attacked per frame. With none in
		// range, isStop clears and walking resumes.
		float attackRange = 5;
		if( GameObject.Find("enemy_down") &&
			transform.position.x + attackRange > GameObject.Find("enemy_down").transform.position.x){
			attackFunc(GameObject.Find("enemy_down"));
		}else if(GameObject.Find("enemy_middle") &&
			transform.position.x + attackRange > GameObject.Find("enemy_middle").transform.position.x){
			attackFunc(GameObject.Find("enemy_middle"));
		}else if(GameObject.Find("enemy_up") &&
			transform.position.x + attackRange > GameObject.Find("enemy_up").transform.position.x){
			attackFunc(GameObject.Find("enemy_up"));
		}else if(GameObject.Find("semi_boss") &&
			transform.position.x + attackRange > GameObject.Find("semi_boss").transform.position.x){
			attackFunc(GameObject.Find("semi_boss"));
		} else if(GameObject.Find("boss") &&
			transform.position.x + attackRange + 2 > GameObject.Find("boss").transform.position.x){
			attackFunc(GameObject.Find("boss"));
		}else{
			isStop = false;
		}

		// isAttacking stays true until attack_interval has elapsed, which blocks both movement and
		// new attacks.
		isAttacking = attackTime > Time.time;

	}

	void AttackAnimationStart(float damage){
		// isTouch00 is toggled each hit, and the sound plays only when it switches on.
		if( anim.GetBool("isTouch00") ){
			anim.SetBool("isTouch00",false);
		}else{
			//アニメーション切り替え
			anim.SetBool("isTouch00",true);
			audioSource.PlayOneShot(soundEffect);
		}

		//ダメージ表示用ラベルを表示
		damageLabel = Instantiate( Resources.Load("damageLabel")) as GameObject;
		damageLabel.GetComponent<DamageLabel>().setPosition(gameObject , damage);
	}

	void AttackAnimationFinish(){
		anim.SetBool("isTouch00",false);
	}

	void DestroyChara(){
		Destroy( gameObject );
		Destroy( ui_hp );
		Destroy(skill_EF);
		script.setBool(true);
	}

	public void levelup(){
		ATTACK   += 15 * level;
		DEFFENCE += 7 * level;
	}
	
	public void skill(){
		isSkill = true;
		skill_EF.GetComponent<Renderer>().enabled = true;
		max_count = Time.time + 3;
		SPEED =  mainScript.SPEED * 15;
		skill_EF.transform.localScale = new Vector2(1,1);
		transform.localScale =  new Vector2(1,1);
		
	}

	public void AfterFirst(){
		SPEED = mainScript.SPEED * 2;
	}
	
	// 攻撃
	public void attackFunc(GameObject enemy){
		if(isAttacking){
			return;
		}
		isStop = true;
		//攻撃力
		float ap = mainScript.isFever ? ATTACK * 2 : ATTACK ;
		ap = isSkill ? ap*2 : ap ;
		//ダメージ
		float damage = 0;

		if(enemy.name == "boss"){
			enemy.GetComponent<Boss>().declineHp(ap);
			// Returned damage is the target's ATTACK minus DEFFENCE: 200 against 150 costs 50 HP.
			// A negative result costs nothing but is still shown on the label.
			damage = enemy.GetComponent<Boss>().ATTACK - DEFFENCE;		
		}else if(enemy.name == "semi_boss"){
			enemy.GetComponent<Semi_Boss>().declineHp(ap);
			damage = enemy.GetComponent<Semi_Boss>().ATTACK - DEFFENCE;					
		}else{
			enemy.GetComponent<Enemy>().declineHp(ap);
			damage = enemy.GetComponent<Enemy>().ATTACK - DEFFENCE;
		}
		
		HP -= damage > 0 ? damage : 0 ;
		AttackAnimationStart(damage);
		// Any attack ends a speed boost.
		SPEED = mainScript.SPEED;
		
		if(HP < 1){
			DestroyChara();
		}
		attackTime = Time.time + attack_interval;
	}

	/// <summary>
	/// HP is capped at maxHP, and the window is extended without setting isSkill.
	/// </summary>
	public void cureHP(float time,float cure){
		HP += cure;
		if(HP > maxHP){
			HP = maxHP;
		}
		max_count = Time.time + time;
	}

	public void lilCureHP(){
		HP += 300;
		if(maxHP < HP){
			HP = maxHP;
		}
		// Outside a skill, a small effect flashes for 0.2 seconds. During a skill this is skipped
		// so the skill window is not cut short.
		if(!isSkill){
			skill_EF.transform.localScale = new Vector2(0.6f,0.6f);
			skill_EF.GetComponent<Renderer>().enabled = true;
			max_count = Time.time + 0.2f;
		}
	}
}
