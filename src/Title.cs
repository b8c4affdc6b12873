/*
 * Runs the title screen. Awake shows the stage from Score, starts looping BGM and plays the voice
 * once over it. Update alternates the start button between white and gray every half second.
 * onClick sets a two-second deadline, after which "map" loads.
 */
using UnityEngine;

public class Title : MonoBehaviour {
		
	private bool isFlash;			//点滅処理用
	private float term;				//点滅処理用
	
	GameObject startBtn;			//パネル操作のオブジェクト
	
	 public AudioClip BGM;			//BGM
	 public AudioClip VOICE;		//女性の声のSE
	 AudioSource audioSource;		//AudioSource
	 AudioSource bgmSource;
	 float count;
	 Score score;
	 UILabel level;

	void Awake()
	{
		Screen.autorotateToPortrait = false;
		Application.targetFrameRate = 60;
		isFlash = false;
		// term holds the next time the button color flips.
		term = 0.5f + Time.time;
		startBtn = GameObject.Find("Start");
		score = GameObject.Find("Score").GetComponent<Score>();
		if (GameObject.Find("Button") != null) {
			// level is only set when a "Button" object exists, and onLevelup writes to it.
			level = GameObject.Find ("Button").GetComponentInChildren<UILabel> ();
			level.text = "STAGE "+score.playerLevel;
				}
				
		bgmSource = this.gameObject.GetComponent<AudioSource> ();		
		bgmSource.clip = BGM;				//再生する音をセット
		bgmSource.loop = true;				//ループ再生するか
		bgmSource.Play ();					//再生開始
		
		// This is the same component as bgmSource, so the voice plays over the looping BGM.
		audioSource = this.gameObject.GetComponent<AudioSource>();
		
		audioSource.PlayOneShot(VOICE);		//女性の声のSEを1回だけ
	}	
	
	void Update () {
	
		if(term < Time.time)
		{
			if(isFlash)
			{
				startBtn.GetComponent<UISprite>().color = Color.white;
				isFlash = false;
			}else{
				startBtn.GetComponent<UISprite>().color = Color.gray;
				isFlash = true;
			}
		 	term = 0.5f + Time.time;
		}
		
		if(count != 0 && count < Time.time)
		{
			Application.LoadLevel ("map");
			count = 0;
		}
	}

	public void onClick()
	{
		if (count != 0) { return; }		//2回連続でクリックされた対策
		
		count = Time.time + 2.0f;		//クリックしてから2秒
		
		Instantiate(Resources.Load("loadingPanel"));	//ローディング文字表示
	}

	public void onLevelup()
	{
		// The stage cycles 1 to 10: from 10 it resets to 0, then the increment gives 1.
		if(score.playerLevel == 10)
		{
			score.playerLevel = 0;
		}
		score.playerLevel ++;
		level.text = "STAGE "+score.playerLevel;
	}
}
