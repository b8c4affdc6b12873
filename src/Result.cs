/*
 * Builds the result screen from the persistent Score object once the scene starts: both end
 * screens are hidden first, then the clear or over screen is shown depending on Score.isWin. A win
 * raises playerLevel by one and picks the text and icon for the new level. The button's onClick
 * then sets a one-second deadline, and Update loads the "map" scene when that deadline passes.
 */
using UnityEngine;

public class Result : MonoBehaviour {
	GameObject scoreObj;			//スコアのゲームオブジェクト
	public AudioClip winSound;		//勝利時のSE
	public AudioClip loseSound;		//敗北時のSE
	AudioSource audioSource;		//AudioSource
	UILabel result;					//リザルトの文字
	GameObject clear;
	GameObject over;
	GameObject icon;
	public GameObject gosLolli;
	public GameObject rosalind;
	public GameObject minagawa;
	public GameObject daddy;
	public GameObject boss;
	/// <summary>
	/// Time at which Update loads "map"; 0 means no load is pending.
	/// </summary>
	float count;

	void Start () {
		//スコア取得
		scoreObj = GameObject.Find("Score");
		result = GameObject.Find("result").GetComponent<UILabel>();

		//AudioSource取得
		audioSource = this.gameObject.GetComponent<AudioSource>();

		// クリア画面取得
		clear = GameObject.Find("Game_Clear_Screen");
		// Both screens start hidden so that only the branch chosen below shows one; if no "Score"
		// object exists, both stay hidden.
		clear.GetComponent<Renderer>().enabled = false;	//不可視にする
		
		// ゲームオーバー画面取得
		over = GameObject.Find("Game_Over_Screen");
		over.GetComponent<Renderer>().enabled = false;	//不可視にする	
		
		//スコアの取得
		if(scoreObj){
			Score score = scoreObj.GetComponent<Score>();
			//勝利のサウンド
						if(score.isWin){
				audioSource.PlayOneShot(winSound);
				clear.GetComponent<Renderer>().enabled = true;	//可視に
				// The level is raised before the checks below, so each text belongs to the level
				// just reached: winning at level 1 gives 2 and the "MOUSE" text with the gosLolli
				// icon. At level 0 a win gives 1, which matches no case and leaves the text empty
				// and icon null.
				score.GetComponent<Score>().playerLevel ++;
				result.text =string.Empty;
				if(score.playerLevel == 2){					
					result.text +="\n 「MOUSE」を獲得！！\n\n所持スキル：貫通攻撃";
					result.text +="\n スキル説明：\n敵集団の横一列を貫通する攻撃";
					icon = (GameObject)Instantiate(gosLolli, new Vector2(0,0), Quaternion.identity);

				}
				if(score.playerLevel == 3){
					result.text +="\n 「GAKE」を獲得！！\n\n所持スキル：全員回復";
					result.text +="\n スキル説明：\n味方全員のHPをある程度回復";
					icon = (GameObject)Instantiate(rosalind,new Vector2(0,0)  , Quaternion.identity);
				}
				if(score.playerLevel == 4){
					result.text +="\n 「ROBOT」を獲得！！\n\n所持スキル：敵全体攻撃";
					result.text +="\n スキル説明：\n敵集団の全て攻撃し一気にFEVERにできる";
					icon = (GameObject)Instantiate(minagawa, new Vector2(0,0), Quaternion.identity);
				}
				if(score.playerLevel == 5){
					result.text +="\n 「KURUTO」を獲得！！\n※仲間が全員揃った！！！\n\n所持スキル：大攻撃";
					result.text +="\n スキル説明：\n巨大化し攻撃、倍の攻撃力";
					icon = (GameObject)Instantiate(daddy, new Vector2(0,0), Quaternion.identity);
				}
				// Level 11 only follows a win at 10; it shows the final message and holds the
				// level at 10, skipping the boss icon.
				if(score.playerLevel == 11){
					result.text ="CONGRATULATIONS!!\nおめでとう";
					score.GetComponent<Score>().playerLevel = 10;
				}else{
					// Levels 6 to 10 each add one unlock line and share a boss icon at double
					// scale in gray; winning at 5 gives 6 and the "下級編" line.
					if(score.playerLevel > 5){
						if(score.playerLevel == 6){
							result.text +="下級編が解放されました。";
						}
						if(score.playerLevel == 7){
							result.text +="中級編が解放されました。";
						}
						if(score.playerLevel == 8){
							result.text +="上級編が解放されました。";
						}
						if(score.playerLevel == 9){
							result.text +="最上級編が解放されました。";
						}
						if(score.playerLevel == 10){
							result.text +="超級編が解放されました。";
						}
						icon = (GameObject)Instantiate(boss, new Vector2(0,0), Quaternion.identity);
						icon.transform.localScale= new Vector3(2.0f,2.0f,2.0f);
						icon.GetComponent<SpriteRenderer>().color = Color.gray;
					}
					if(icon){
						// Order -1 puts the icon behind the result text and screen.
						icon.GetComponent<SpriteRenderer>().sortingOrder = -1;						
					}
				}
				// The label is moved 6 right and 2 down from where it was placed in the scene.
				Vector2 resultpos = result.transform.position;
				resultpos.x = 6 + result.transform.position.x;
				resultpos.y = -2 + result.transform.position.y;
				result.transform.position = resultpos;
				result.fontSize = 20;
			}else{
				audioSource.PlayOneShot(loseSound);
				result.text ="YOU LOSE!!\nPLEASE TRY AGAIN!!";
				over.GetComponent<Renderer>().enabled = true;	//可視にする
			}
		}
	
	}
	
	void Update () {
		// The deadline is compared with Time.time every frame, and count is reset after the load.
		if(count != 0 && count < Time.time)
		{
			Application.LoadLevel ("map");
			count = 0;
		}
	}

	void OnGUI()
	{
	}

	public void onClick()
	{
		if (count != 0) { return; }		//2回連続でクリックされた対策
		
		count = Time.time + 1.0f;		//クリックしてから1秒だぜ
		
		Instantiate(Resources.Load("loadingPanel"));	//ローディング文字表示
	}
	
}
