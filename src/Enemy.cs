/*
 * Drives one enemy that moves left at half the main speed until a lane pause or nearness to the
 * player stops it. declineHp subtracts damage, awards SP and, on death, clears the lane pause and
 * renames the object. It also starts a half-second timer during which Update tilts and fades the
 * enemy before destroying it.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
	private Main			mainScript;
	private GameObject		obj;
	
	public float	HP;
	public float	ATTACK;
	private float	SPEED;
	private float	positionY;
	
	private Transform		player;
	private Animator		anim;
	private float			time;
	private bool			isStop		= false;
	private GameObject		damageLabel;
	
	private void Awake()
	{
		anim	= gameObject.GetComponent<Animator>();
	}

	// Use this for initialization
	private void Start()
	{
		mainScript = GameObject.Find("Main").GetComponent<Main>();
		positionY	= gameObject.transform.position.y;
		player		= GameObject.FindGameObjectWithTag("Player").transform;
		SPEED		= mainScript.SPEED / 2;
	}

	// Update is called once per frame
	private void Update()
	{
		if(mainScript.isStop) return;
		// time is 0 until death, so this branch runs only during the dying phase.
		if(time > 0)
		{
			deathAgony();

			if(time < Time.time)
			{
				DestroyChara();
			}
			return;
		}
		if(name == "enemy_up")		isStop = mainScript.isUpPause;
		if(name == "enemy_middle")	isStop = mainScript.isMiddlePause;
		if(name == "enemy_down")	isStop = mainScript.isDownPause;

		// Within 16 units of the player the enemy stops and sets the global pause, overriding the
		// lane flag.
		if(player.position.x + 16 > transform.position.x)
		{
			mainScript.isPause = isStop = true;
		}

		Vector2 pos = gameObject.transform.position;
		if(!isStop)	pos.x	-= Time.deltaTime * SPEED;
		
		pos.y = positionY;
		gameObject.transform.position = pos;
	}
	
	private void AttackAnimationStart(float damage)
	{
		anim.SetBool("isTouch", true);
		damageLabel = Instantiate(Resources.Load("damageLabel")) as GameObject;
		damageLabel.GetComponent<DamageLabel>().setPosition(gameObject, damage);
	}
	
	private void AttackAnimationFinish()
	{
		anim.SetBool("isTouch", false);
	}

	private void OnCollisionEnter2D(Collision2D col)
	{
	}

	private void DestroyChara()
	{
		Destroy(gameObject);
		mainScript.onExplodeSound();
	}

	private void deathAgony()
	{
		Quaternion qua;
		qua = transform.localRotation;
		qua.z -= 0.1f;
		transform.localRotation = qua;

		Color col = GetComponent<SpriteRenderer>().color;
		col.a -= 0.02f;
		GetComponent<SpriteRenderer>().color = col;
	}

	public void declineHp(float ap)
	{
		// SP grows by a tenth of the damage actually absorbed. For example, HP 50 hit for 120
		// gives r 50 and adds 5 SP.
		int r = HP < ap ? (int)Mathf.Ceil(HP) : (int)Mathf.Ceil(ap);
		mainScript.scoreScript.SP += (int)Mathf.Ceil(r / 10f);

		HP -= ap;
		if(HP <= 0)
		{
			mainScript.isPause = false;

			if(!mainScript.isFever) mainScript.beatEnemyNum++;
			if(mainScript.isFever) mainScript.currentHits++;
			time = Time.time + 0.5f;
			if(name == "enemy_up")		mainScript.isUpPause		= false;
			if(name == "enemy_middle")	mainScript.isMiddlePause	= false;
			if(name == "enemy_down")	mainScript.isDownPause		= false;
			// Renaming removes the enemy from name lookups such as enemy_up, so attackers stop
			// targeting it while it fades.
			name = "dead";
		}
		AttackAnimationStart(ap);
	}
}
