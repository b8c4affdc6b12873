/*
 * Drives one allied fighter that walks right, strikes the first enemy in reach and may take
 * counter damage. Start clones the fire, skill and magic-square prefabs into hidden scene objects
 * that Update, skill and the cure methods show, move and hide. max_count is the shared deadline:
 * once Time.time passes it, Update hides them all and ends the skill. attackFunc reads and resets
 * SPEED, HP and attackTime, and DestroyChara removes the fighter together with its clones.
 */
using UnityEngine;

public class Chara05 : MonoBehaviour
{
	public float HP;
	public float ATTACK;
	public float DEFFENCE;
	public AudioClip soundEffect;
	public float		attack_interval;
	public GameObject	skill_EF;
	
	private AudioSource audioSource;

	private GameObject		obj;
	private Main			mainScript;
	private Animator		anim;
	private Vector3			healthScale;
	private addCharactor05 	script;
	
	private float	positionY;
	private float	level;
	private float	maxHP;
	private float	max_count;
	private float	SPEED;
	private float	attackTime	= 0	;
	private bool	isAttacking	= false;

	public bool		isSkill = false;
	public GameObject fire;
	public GameObject magicSquare;
	public GameObject magicSquare2;

	private bool	isStop		= false;
	private Vector2	scale;
	private GameObject damageLabel;

	private void Awake()
	{
		if(GameObject.Find("Main"))
		{
			mainScript = GameObject.Find("Main").GetComponent<Main>();
			SPEED = mainScript.SPEED;
		}
		anim = gameObject.GetComponent<Animator>();
	}

	// Use this for initialization
	void Start()
	{
		if(GameObject.Find("daddy"))
		{
			script = GameObject.Find("daddy").GetComponent<addCharactor05>();
			script.setBool(false);
		}
		// The prefab reference is replaced by its scene copy, so every later use, including
		// DestroyChara, acts on the copy.
		skill_EF = Instantiate(skill_EF, Vector2.zero, Quaternion.identity) as GameObject;
		skill_EF.GetComponent<Renderer>().enabled = false;

		positionY = gameObject.transform.position.y;
		level = mainScript.scoreScript.playerLevel;
		maxHP = HP;
		// A deadline of now means the first Update already treats the effects as expired and hides
		// them.
		max_count = Time.time;
		audioSource = gameObject.GetComponent<AudioSource>();
		isSkill = false;
		scale = gameObject.transform.localScale;
		fire = Instantiate(fire, Vector2.zero, Quaternion.identity) as GameObject;
		fire.GetComponent<Renderer>().enabled = false;
		magicSquare = Instantiate(magicSquare, Vector2.zero, Quaternion.identity) as GameObject;
		magicSquare.GetComponent<Renderer>().enabled = false;
		magicSquare2 = Instantiate(magicSquare2, Vector2.zero, Quaternion.identity) as GameObject;
		magicSquare2.GetComponent<Renderer>().enabled = false;
		magicSquare.GetComponent<SpriteRenderer>().color = magicSquare2.GetComponent<SpriteRenderer>().color = Color.red;
		// Must run after level is read; at level 2 this adds 30 ATTACK and 10 DEFFENCE.
		levelup();
	}

	// Update is called once per frame
	void Update()
	{
		if(!mainScript || mainScript.isStop) return;
		// Blue drops a tenth per level: level 3 gives 0.7, level 10 gives 0.
		if(!mainScript.isFever) GetComponent<SpriteRenderer>().color = new Color(1, 1, 1 - level / 10);
		Vector2 pos = gameObject.transform.position;
		// Walks only while not fighting and while less than 15 units ahead of the player.
		if(!isStop && !isAttacking && pos.x < mainScript.player.position.x + 15) pos.x += Time.deltaTime * SPEED;
		
		// During a skill the fighter is drawn 2.5 units above its starting height.
		pos.y = isSkill ? positionY + 2.5f : positionY;
		gameObject.transform.position = pos;
		if(max_count < Time.time)
		{
			isSkill = magicSquare2.GetComponent<Renderer>().enabled = magicSquare.GetComponent<Renderer>().enabled = skill_EF.GetComponent<Renderer>().enabled = false;
			transform.localScale = scale;
		}
		else
		{
			skill_EF.transform.position = transform.position;
			Vector2 vec = magicSquare.transform.localScale;
			vec.y = -0.3f;
			magicSquare.transform.localScale = vec;
			Vector3 squarePos = magicSquare2.transform.position;
			squarePos.x = transform.position.x;
			squarePos.y = -1;
			magicSquare.transform.position = squarePos;
		}

		float range = 0;
		// With none of chara01, chara02 or chara04 present, reach is 6 and enemies strike back.
		// Otherwise reach is 11 and no counter damage is taken. Targets are tried in this fixed
		// order and only the first in reach is hit; the boss gets 2 extra units.
		bool isShort = !GameObject.Find("chara01") && !GameObject.Find("chara02") && !GameObject.Find("chara04");
		range = isShort ? 6 : 11;
		if(GameObject.Find("enemy_up") && transform.position.x + range > GameObject.Find("enemy_up").transform.position.x) attackFunc(GameObject.Find("enemy_up"), isShort);
		else if(GameObject.Find("enemy_middle") && transform.position.x + range > GameObject.Find("enemy_middle").transform.position.x) attackFunc(GameObject.Find("enemy_middle"), isShort);
		else if(GameObject.Find("enemy_down") && transform.position.x + range > GameObject.Find("enemy_down").transform.position.x) attackFunc(GameObject.Find("enemy_down"), isShort);
		else if(GameObject.Find("semi_boss") && transform.position.x + range > GameObject.Find("semi_boss").transform.position.x) attackFunc(GameObject.Find("semi_boss"), isShort);
		else if(GameObject.Find("boss") && transform.position.x + range + 2 > GameObject.Find("boss").transform.position.x) attackFunc(GameObject.Find("boss"), isShort);
		else isStop = false;

		// Stays true until attack_interval seconds after the last hit, which blocks attackFunc and
		// stops walking.
		isAttacking = attackTime > Time.time;
	}


	private void AttackAnimationStart(Vector2 pos, float damage)
	{
		// If isTouch is still set from an earlier hit, this hit only clears it and shows no fire
		// or sound.
		if(anim.GetBool("isTouch"))
		{
			anim.SetBool("isTouch", false);
		}
		else
		{
			anim.SetBool("isTouch", true);
			fire.transform.position = gameObject.transform.position;
			TweenPosition.Begin(fire, 0.2f, pos);
			fire.GetComponent<Renderer>().enabled = true;
			audioSource.PlayOneShot(soundEffect);
		}
		// The label shows the damage this fighter received, not the damage it dealt.
		damageLabel = Instantiate(Resources.Load("damageLabel")) as GameObject;
		damageLabel.GetComponent<DamageLabel>().setPosition(gameObject, damage);
	}

	private void AttackAnimationFinish()
	{
		anim.SetBool("isTouch", false);
		fire.GetComponent<Renderer>().enabled = false;
	}

	private void DestroyChara()
	{
		Destroy(gameObject);
		Destroy(fire);
		Destroy(skill_EF);
		Destroy(magicSquare);
		Destroy(magicSquare2);
		script.setBool(true);
	}

	/// <summary>
	/// Levelup LevelUPしました
	/// </summary>
	public void levelup()
	{
		ATTACK += (15 * level);
		DEFFENCE += (5 * level);
	}

	public void skill()
	{
		isSkill = true;
		skill_EF.GetComponent<Renderer>().enabled = true;
		// The skill lasts 4 seconds, until Update sees max_count passed.
		max_count = Time.time + 4;
		// The 15x speed lasts only until the next attack, which restores the base SPEED.
		SPEED = mainScript.SPEED * 15;
		skill_EF.transform.localScale = new Vector2(1.5f, 1.5f);
		transform.localScale = new Vector2(1.3f, 1.3f);
		magicSquare.GetComponent<Renderer>().enabled = true;
		magicSquare.transform.position = magicSquare2.transform.position = transform.position;
	}

	public void attackFunc(GameObject enemy, bool isShort = true)
	{
		if(isAttacking) return;
		isStop = true;
		// ATTACK 100 gives 200 in fever and 800 with both fever and skill.
		float damage = mainScript.isFever ? ATTACK * 2 : ATTACK;
		damage = isSkill ? damage * 4 : damage;
		float enemyDamage = 0;
		if(enemy.name == "boss")
		{
			enemy.GetComponent<Boss>().declineHp(damage);
			if(isShort) enemyDamage = enemy.GetComponent<Boss>().ATTACK - DEFFENCE;
		}
		else if(enemy.name == "semi_boss")
		{
			enemy.GetComponent<Semi_Boss>().declineHp(damage);
			if(isShort) enemyDamage = enemy.GetComponent<Semi_Boss>().ATTACK - DEFFENCE;
		}
		else
		{
			enemy.GetComponent<Enemy>().declineHp(damage);
			if(isShort) enemyDamage = enemy.GetComponent<Enemy>().ATTACK - DEFFENCE;
		}
		// An enemy ATTACK of 120 against DEFFENCE 50 costs 70 HP; a negative result costs nothing.
		HP -= (enemyDamage > 0 ? enemyDamage : 0);
		AttackAnimationStart(enemy.transform.position, enemyDamage);
		SPEED = mainScript.SPEED;
		if(HP < 1)
		{
			DestroyChara();
		}
		attackTime = Time.time + attack_interval;
	}

	public void cureHP(float time, float cure)
	{
		HP += cure;
		if(HP > maxHP) HP = maxHP;
		// Moves the shared deadline, so any visible effects stay for time more seconds.
		max_count = Time.time + time;
	}

	public void lilCureHP()
	{
		HP += 300;
		if(maxHP < HP) HP = maxHP;
		// During a skill the larger effect and its 4-second deadline are left alone.
		if(!isSkill)
		{
			skill_EF.transform.localScale = new Vector2(0.6f, 0.6f);
			skill_EF.GetComponent<Renderer>().enabled = true;
			max_count = Time.time + 0.2f;
		}
	}
}
