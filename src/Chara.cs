/*
 * Moves an invisible pacing object right at Main's SPEED unless Main is paused or stopped. Its
 * position is mapped onto a progress track between the heroine icon and the goal icon. Fever state
 * from Main shows the fever backgrounds and flashes random colours onto them and every party
 * character. startFever and endFever swap the looping background music.
 */
using UnityEngine;

public class Chara : MonoBehaviour {
	private GameObject mainObj;
	private GameObject obj;
	private Main mainScript;
	private Boss bossScript;
	public GameObject fever_bg00;
	public GameObject fever_bg01;
	private float SPEED;
	private	SpriteRenderer fever_outline;
	private	SpriteRenderer fever_outline_bg;
	private UILabel notice;
	private GameObject heroine;
	public AudioClip BGM;
	public AudioClip SECOND_BGM;
	public AudioClip FEVER;
	private AudioSource bgmSource;
	private float interval;
	private float distance;
	private GameObject goal;
	private GameObject semi;

	// Use this for initialization
	void Start () {
		// The object itself is never drawn; only its position matters.
		gameObject.GetComponent<Renderer>().enabled = false;
		mainObj = GameObject.Find("Main");
		mainScript = mainObj.GetComponent<Main>();
		SPEED = mainScript.SPEED;
		bossScript = GameObject.Find("boss").GetComponent<Boss>();
		fever_outline = GameObject.Find("fever_outline").GetComponent<SpriteRenderer>();
		fever_outline_bg = GameObject.Find("fever_outline_bg").GetComponent<SpriteRenderer>();
		heroine = GameObject.Find("heroine");
		fever_bg00 = GameObject.Find("fever_bg00");
		fever_bg01 = GameObject.Find("fever_bg01");
		goal = GameObject.Find("goal");
		// distance is the length of the progress track from the heroine icon's start to the goal
		// icon.
		distance = goal.transform.position.x - heroine.transform.position.x;

		bgmSource = gameObject.GetComponent<AudioSource>();
		// Players below level 5 hear BGM and the rest hear SECOND_BGM, the same choice endFever
		// makes.
		bgmSource.clip = mainScript.scoreScript.playerLevel < 5 ?  BGM : SECOND_BGM;
		bgmSource.loop = true;
		bgmSource.Play();
		bgmSource.volume = 1;
		if(GameObject.Find("semi_boss")){
			foreach(var enemy in GameObject.FindGameObjectsWithTag("Semiboss")){
				Vector2 pos = goal.transform.position;
				// An icon lands at 6 plus distance times its x over the boss's x. With distance
				// 10, an enemy at 50 and the boss at 100, it goes to 11.
				pos.x =  6 + distance * (enemy.transform.position.x / bossScript.transform.position.x);
				enemy.GetComponent<Semi_Boss>().semi_icon.transform.position = pos;
			}
		}
	}

	void Update() {
		// The goal icon shows only while an object named "boss" exists, so it disappears once Boss
		// renames itself on death.
		goal.GetComponent<Renderer>().enabled = GameObject.Find("boss")? true : false;
		Vector2 pos = gameObject.transform.position;
		if(!mainScript.isPause && !mainScript.isStop){
			pos.x += Time.deltaTime * SPEED;
		}

		gameObject.transform.position = pos;

		Renderer fever_bg = fever_bg00.GetComponent<Renderer>();
		// The chained assignment turns all four fever renderers on or off together with isFever.
		fever_outline_bg.enabled = fever_outline.enabled = fever_bg01.GetComponent<Renderer>().enabled = fever_bg.enabled = mainScript.isFever;
		Vector2 vect = heroine.transform.position;
		// The same track mapping applies to the pacing position plus 12, so the heroine icon moves
		// toward the goal as the level scrolls.
		vect.x = 6 + distance * ((pos.x + 12) / bossScript.transform.position.x) ;
		heroine.transform.position = vect;

		if(mainScript.isFever){
			// interval counts frames. Resetting it to 20 and decrementing means a new colour every
			// 21 frames, and the 30 set by startFever delays the first flash by 32 frames.
			if(interval < 0){
				fever_bg01.GetComponent<SpriteRenderer>().color = new Color(Random.value, Random.value, Random.value);
				// Each party slot is checked because characters can be destroyed during play.
				if(mainScript.getChara01() != null){
					mainScript.getChara01().GetComponent<SpriteRenderer>().color = fever_bg01.GetComponent<SpriteRenderer>().color;
				}
				if(mainScript.getChara02() != null){
					mainScript.getChara02().GetComponent<SpriteRenderer>().color = fever_bg01.GetComponent<SpriteRenderer>().color;
				}
				if(mainScript.getChara03() != null){
					mainScript.getChara03().GetComponent<SpriteRenderer>().color = fever_bg01.GetComponent<SpriteRenderer>().color;
				}
				if(mainScript.getChara04() != null){
					mainScript.getChara04().GetComponent<SpriteRenderer>().color = fever_bg01.GetComponent<SpriteRenderer>().color;
				}
				if(mainScript.getChara05() != null){
					mainScript.getChara05().GetComponent<SpriteRenderer>().color = fever_bg01.GetComponent<SpriteRenderer>().color;
				}
				interval = 20;
			}
			interval--;
		}
	}

	public void startFever(){
		// The clip is stopped before being swapped. loop is still true from Start, so the fever
		// track repeats.
		bgmSource.Stop();
		bgmSource.clip = FEVER;
		bgmSource.Play();
		interval = 30;
	}

	public void endFever(){
		bgmSource.Stop();
		bgmSource.clip = mainScript.scoreScript.playerLevel < 5 ?  BGM : SECOND_BGM;
		bgmSource.loop = true;
		bgmSource.Play();
	}
}
