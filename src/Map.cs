/*
 * Runs the world-map scene. Awake restores progress and deck placements from the Score object and
 * colours each country by the player's level, and Update keeps spawning route lines. Clicking the
 * enabled country sends the character there, and MapEnemy then calls start to fill the
 * confirmation panel. confirm saves the deck into Score and loads the main scene two seconds
 * later. close and popupClose put the character back on its country.
 */
using UnityEngine;

public class Map : MonoBehaviour {
    public GameObject line;
    private GameObject line_clone;
    private GameObject juliett;
    private GameObject deckBtn;
    /// <summary>
    /// Index n (1 to 10) is the country of level n, and index 0 is the start point, so
    /// countries[playerLevel - 1] is where the character rests: level 1 on "hit", level 4 on
    /// Brazil.
    /// </summary>
    string[] countries = new string[] {"hit", "USA", "Jamaica", "Brazil", "SouthAfrica", "France", "UK", "Russia", "India", "China", "Japan"};
    public AudioClip missEffect;
    public AudioClip hitEffect;
    private GameObject popup;
    private GameObject confirmation;
    private UILabel obj;
    private UILabel level;
    public GameObject score;
    public Score mapScore;
    /// <summary>
    /// Frame at which the next batch of lines spawns; it holds a 13-frame offset until Start makes
    /// it absolute.
    /// </summary>
    int lineFrame = 13;
    /// <summary>
    /// Time at which the main scene loads; 0 means no load is pending.
    /// </summary>
    private float count;

    void Awake() {
        Application.targetFrameRate = 60;
        // Reuses a Score object already in the scene, otherwise instantiates the assigned prefab,
        // so only one is read.
        score = (GameObject.Find ("Score")) ? GameObject.Find ("Score") : Instantiate (score, Vector3.zero, Quaternion.identity) as GameObject;
        mapScore = score.GetComponent<Score> ();
        popup = GameObject.Find("popup");
        juliett = GameObject.Find("juliett");
        // The character is placed before init runs on each country, so every country records this
        // spot as its resting position.
        juliett.transform.position = GameObject.Find (countries[mapScore.playerLevel - 1]).transform.position;

        // With playerLevel 3, USA and Jamaica are done (grey), Brazil is enabled (white) and the
        // other seven are disabled (black).
        for (int i=0; i<10; i++) {
            MapEnemy mapEnemy = GameObject.Find(countries[i+1]).GetComponent<MapEnemy>();
            mapEnemy.init ();
			
			if(mapScore.playerLevel - 1 == i){
				mapEnemy.enable ();
			}else if(mapScore.playerLevel - 1 > i){
				mapEnemy.done ();
			}else{
				mapEnemy.disable ();
			}
        }

        GameObject[] members = GameObject.FindGameObjectsWithTag("Member");
        foreach (GameObject member in members) {
            // memberList maps a member name to its saved slot; a null entry means the member is
            // not in the deck.
            if (mapScore.memberList[member.name] != null) {
                // Slot 2 gives "button02"; the button is marked occupied so Drop rejects a second
                // member.
                string buttonName = "button0" + (int)mapScore.memberList[member.name];
                member.GetComponent<Move>().stay(GameObject.Find(buttonName), (int)mapScore.memberList[member.name]);
                GameObject.Find(buttonName).GetComponent<Drop>().isEmpty = false;
            }
        }
    }

    void Start() {
        popup.transform.localScale = Vector3.zero;
        obj = GameObject.Find("obj").GetComponent<UILabel>();
        level = GameObject.Find("Level").GetComponent<UILabel>();
        level.text = "LEVEL : " + mapScore.playerLevel;
        confirmation = GameObject.Find("confirmation");
        deckBtn = GameObject.Find("DeckBtn");

		lineFrame += Time.frameCount;
	}

	void Update() {
		// With playerLevel 3, lines "0", "1" and "2" spawn at hit, USA and Jamaica.
		if(Time.frameCount == lineFrame){
			for(int i=0; i<10; i++) {
				if (i < mapScore.playerLevel) {
					line_clone = Instantiate (line, GameObject.Find(countries[i]).transform.position, Quaternion.identity) as GameObject;
					line_clone.name = i.ToString ();
				}
				// Schedules the next batch 60 frames later.
				lineFrame = 60;
				lineFrame += Time.frameCount;
			}
		}
        if (count != 0 && count < Time.time) {
            Application.LoadLevel("main");
            count = 0;
        }
	}

	public void popupOpen() {
		// Only opens a popup that is at zero scale; opening also sends the confirmation panel off
		// screen and hides the deck button.
		if (popup.transform.localScale == Vector3.zero) {
			TweenScale.Begin(popup, 0.2f, new Vector3(1000, 1000, 1));
			TweenPosition.Begin(confirmation, 0.2f, new Vector3(0, 10000, 0));
			deckBtn.transform.localScale = Vector3.zero;
			juliett.transform.position = Vector3.zero;
		}
	}
	public void popupClose() {
		// A zero-length tween collapses the popup at once, so popupOpen can open it again.
		TweenScale.Begin(popup, 0, Vector3.zero);
		deckBtn.transform.localScale = new Vector3(1, 1, 1);
        juliett.transform.position = GameObject.Find(countries[mapScore.playerLevel - 1]).transform.position;
	}

	public void cancel() {
		GameObject[] takeObjs = GameObject.FindGameObjectsWithTag("Member");
		foreach (GameObject takeObj in takeObjs) {
			takeObj.GetComponent<Move>().cancel();
		}
	}

	/// <summary>
	/// MapEnemy calls this on every frame the character rests on the enabled country, so all of it
	/// repeats while the character stays there.
	/// </summary>
	public void start(string zombieName) {
	    mapScore.zombieName = zombieName;
        GameObject.Find("country").GetComponent<UILabel>().text = mapScore.zombieName;
        // Picks a tip or heading for levels 1 to 10; any other level leaves the label as it was.
        if (mapScore.playerLevel == 1) {
            GameObject.Find("confirmLable").GetComponent<UILabel>().text = "Tips\n\n敵を倒そう!!\n出撃を押してください。";            
        }
        if (mapScore.playerLevel == 2) {
            GameObject.Find("confirmLable").GetComponent<UILabel>().text = "Tips\n\n仲間を呼ぼう！\n「MOUSE」をデッキにセットしてください。";            
        }
        if (mapScore.playerLevel == 3) {
            GameObject.Find("confirmLable").GetComponent<UILabel>().text = "Tips\n\nスキルを使おう！\nSPが貯まるとフリックで発動。";            
        }
        if (mapScore.playerLevel == 4) {
            GameObject.Find("confirmLable").GetComponent<UILabel>().text = "Tips\n\nボス戦でフィーバーを使おう！\n右下のフィーバーボタンが光ると\n使用可能。";            
        }
        if (mapScore.playerLevel == 5) {
            GameObject.Find("confirmLable").GetComponent<UILabel>().text = "= 初級編 =";
        }
        if (mapScore.playerLevel == 6) {
            GameObject.Find("confirmLable").GetComponent<UILabel>().text = "= 下級編 =";
        }
        if (mapScore.playerLevel == 7) {
            GameObject.Find("confirmLable").GetComponent<UILabel>().text = "= 中級編 =\n";
        }
        if (mapScore.playerLevel == 8) {
            GameObject.Find("confirmLable").GetComponent<UILabel>().text = "= 上級編 =\n難しいよ!";
        }
        if (mapScore.playerLevel == 9) {
            GameObject.Find("confirmLable").GetComponent<UILabel>().text = "= 最上級編 =\n超難しいよ〜";
        }
        if (mapScore.playerLevel == 10) {
            GameObject.Find("confirmLable").GetComponent<UILabel>().text = "= 超級編 =\n神!!!";
        }
		string member1 = string.Empty;
		string member2 = string.Empty;
		string member3 = string.Empty;
		string member4 = string.Empty;
		GameObject[] takeObjs = GameObject.FindGameObjectsWithTag("Member");
		// Move.number is slot 1 to 4 and is listed one higher, because entry 1 is the fixed leader
		// line.
		foreach (GameObject takeObj in takeObjs) {
			if (takeObj.GetComponent<Move>().isSet) {
				if (takeObj.GetComponent<Move>().number == 1) {
					member1 = "2. " + takeObj.GetComponent<Move>().real_name;
				}
				if (takeObj.GetComponent<Move>().number == 2) {
					member2 = "3. " + takeObj.GetComponent<Move>().real_name;
				}
				if (takeObj.GetComponent<Move>().number == 3) {
					member3 = "4. " + takeObj.GetComponent<Move>().real_name;
				}
				if (takeObj.GetComponent<Move>().number == 4) {
					member4 = "5. " + takeObj.GetComponent<Move>().real_name;
				}
			}
		}

		obj.text = string.Empty;
		obj.text =  "出撃メンバー確認\n※ 変更はデッキ画面へ\n\n";
		obj.text += "1. KYOHEI \n";
		// Empty slots add no line, so with only slot 3 set the list shows entries 1 and 4.
		obj.text += (member1 == string.Empty) ? string.Empty : member1 +"\n"; 
		obj.text += (member2 == string.Empty) ? string.Empty : member2 +"\n"; 
		obj.text += (member3 == string.Empty) ? string.Empty : member3 +"\n"; 
		obj.text += (member4 == string.Empty) ? string.Empty : member4 +"\n"; 

        deckBtn.transform.localScale = new Vector3(1, 1, 1);
        TweenPosition.Begin(confirmation, 0.2f, Vector3.zero);
        juliett.transform.position = Vector3.zero;
        juliett.GetComponent<Renderer>().enabled = false;
	}

	/// <summary>
	/// Saves each placed member's slot into Score and removes unplaced ones, so the next Awake
	/// rebuilds the same deck. It then hides the panel and shows a loading panel until Update loads
	/// the main scene.
	/// </summary>
	public void confirm() {
		GameObject[] takeObjs = GameObject.FindGameObjectsWithTag("Member");
		foreach (GameObject takeObj in takeObjs) {
			if (takeObj.GetComponent<Move>().isSet) {
				mapScore.setMemberInfo(takeObj.name,takeObj.GetComponent<Move>().number);
			} else {
				mapScore.deleteMemberInfo(takeObj.name);
			}
		}
		TweenPosition.Begin(confirmation, 0.2f, new Vector3(0, 10000, 0));
		deckBtn.transform.localScale = Vector3.zero;
        count = Time.time + 2.0f;
		Instantiate(Resources.Load("loadingPanel"));
	}

	/// <summary>
	/// Leaves without saving; putting the character back on its resting spot stops the per-frame
	/// start calls and lets a new click send it again.
	/// </summary>
	public void close() {
		TweenPosition.Begin(confirmation, 0.2f, new Vector3(0, 10000, 0));
        juliett.transform.position = GameObject.Find(countries[mapScore.playerLevel - 1]).transform.position;
    }
}
