/*
 * Handles the party button for the fourth slot of Main, covering calling, healing and skill use. A
 * click with SP of at least cost either adds the character through addParty04 while isCall is
 * true, or heals it through lilCureHP once it exists, and both paths charge cost. The skill fires
 * when the button is dragged above its start point while SP covers spCost, the game is running, no
 * skill is in progress and the cooldown has ended. Firing deducts spCost and sets the next usable
 * time. Update draws everything from that state each frame.
 */
using UnityEngine;

public class addCharactor04 : MonoBehaviour {
	int level;
	Main mainScript;
	public int cost;
	public int spCost;
	UILabel levelText;
	UILabel lvCostText;
	UILabel skillCostText;
	Vector3 pos;
	Vector3 mousePoint;
	public GameObject skill_icon;
	public UILabel spShortage;
	public GameObject ready;
	SpriteRenderer hpBar;
	SpriteRenderer spBar;
	Vector3 hpScale;
	Vector3 spScale;
	float hp_max;
	float sp_max;
	float skill_interval;
	bool isCall = true;
	float Sp = 10f;
	int maxLevel = 10;
	UIDragObject drager;
	
	UILabel skillName;

	// Use this for initialization
	void Start () {
		GameObject mainObj = GameObject.Find ("Main");
		mainScript = mainObj.GetComponent<Main> ();
		
		pos = transform.position;
		
		// Read once at start from Main's score data. setBool(true) later resets it to 1, and level
		// 10 shows MAX.
		level = mainScript.scoreScript.playerLevel;
		
		levelText = GameObject.Find ("level4").GetComponent<UILabel>();
		lvCostText = GameObject.Find ("lvCost4").GetComponent<UILabel>();
		lvCostText.text = cost.ToString();
		skillCostText = GameObject.Find ("skillCost4").GetComponent<UILabel>();
		drager = GameObject.Find ("minagawaBtnFlt").GetComponent<UIDragObject>();
		
		hpBar = GameObject.Find ("hp_gauge04").GetComponent<SpriteRenderer>();
		hpScale = hpBar.transform.localScale;
		
		spBar = GameObject.Find ("sp_gauge04").GetComponent<SpriteRenderer>();
		spScale = spBar.transform.localScale;

		hp_max = mainScript.getChara04() ? 1f / mainScript.getChara04().HP : 0f;
		sp_max = 1f / Sp;
		

		skill_interval = 0f;
		
		skill_icon = Instantiate (skill_icon, new Vector2 (pos.x-1f, pos.y+2f), Quaternion.identity) as GameObject;
		skill_icon.GetComponent<Renderer>().enabled = false;
		
		// The ready marker is cloned at the button's own position, and Update shows or hides it.
		ready = Instantiate (ready, new Vector2 (pos.x, pos.y), Quaternion.identity) as GameObject;
		
		UILabel[] labels = GetComponentsInChildren<UILabel>();
		foreach (UILabel i in labels) {
			if (i.name == "skillName") {
				skillName = i;
			}
			if (i.name == "spShortage") {
				spShortage = i;
				spShortage.enabled = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if (level == maxLevel) {
			levelText.text = "MAX";
		} else if(isCall) {
			levelText.text = string.Empty;
		} else {
			levelText.text = level.ToString ();
		}

		float hp = mainScript.getChara04() ? mainScript.getChara04().HP : 0;
		
		hpBar.material.color = Color.Lerp (Color.green, Color.red, 0.1f-hp*hp_max);
		// Only the x scale follows the HP fraction; y and z are set to 1, not to the original
		// scale.
		hpBar.transform.localScale = new Vector3 (hpScale.x * hp*hp_max, 1f, 1f);
		
		//スキル発動前

		float sp = 0;

		if (mainScript.getChara04()) {
			// Once Time.time passes skill_interval, sp is capped at Sp, so the bar stays full
			// until the next use.
			sp = Time.time > skill_interval ? Sp : Sp - (skill_interval-Time.time);
		}
		
		spBar.material.color = Color.Lerp(Color.magenta, Color.red, 0.1f - sp*sp_max);
		spBar.transform.localScale = new Vector3 (spScale.x * sp*sp_max, 1f, 1f);
		
		if (!mainScript.isStop && mainScript.getChara04() && !mainScript.getChara04().isSkill && Time.time > skill_interval && !isCall&& mainScript.scoreScript.SP >= spCost) {
			drager.dragEffect = UIDragObject.DragEffect.Momentum;
			
			// The rest point pos is captured in Start, so the threshold is one unit above where
			// the button first sat.
			if(pos.y+1f < transform.position.y){
				mainScript.startSkillCutinEffect (name);
				skill_icon.GetComponent<Renderer>().enabled = false;
				mainScript.scoreScript.SP -= spCost;
				skill_interval = Time.time+Sp-(level/5);
			}
		}else{
			drager.dragEffect = UIDragObject.DragEffect.None;
			transform.position = pos;
		}
		
		
		GetComponent<SpriteRenderer>().color = Color.white;
		
		ready.GetComponent<Renderer>().enabled = false;
		
		if (isCall) {
			GetComponent<SpriteRenderer>().color = new Color (0.3f,0.3f,0.3f);
			
			skill_icon.GetComponent<Renderer>().enabled = false;
			
			if (mainScript.scoreScript.SP >= cost) {
				ready.GetComponent<Renderer>().enabled = true;
			}
		}
		else{
			// spShortage is visible when SP covers the click cost, which is when a heal can be
			// paid for.
			spShortage.enabled = mainScript.scoreScript.SP >= cost ? true : false;
			skill_icon.GetComponent<Renderer> ().enabled = (mainScript.scoreScript.SP >= spCost) && Time.time > skill_interval;
		}
		
		skillCostText.text = isCall ? string.Empty : spCost.ToString ();
		
		skillName.text = skill_icon.GetComponent<Renderer> ().enabled ? "全体攻撃" : string.Empty;
		
		spBar.enabled = skill_icon.GetComponent<Renderer>().enabled ? false : true;
		
		GameObject.Find ("SPgauge04").GetComponent<SpriteRenderer> ().enabled = skill_icon.GetComponent<Renderer>().enabled ? false : true;
		GameObject.Find ("SPgauge04").GetComponent<SpriteRenderer> ().enabled = isCall == true ? false : true;
		// Both gauge frames are hidden while the slot is uncalled. For the SP frame the isCall
		// assignment runs last, so it decides the result.
		GameObject.Find ("HPgauge04").GetComponent<SpriteRenderer> ().enabled = isCall == true ? false : true;
	}
	
	//マウスのボタンから指が離れたとき
	public void OnMouseUp() {	
		if (mainScript.scoreScript.SP >= cost) {
			if (isCall) {
				mainScript.addParty04 (0f, false);
				hp_max = 1f / mainScript.getChara04 ().HP;
				mainScript.scoreScript.SP -= cost;
			} else if (mainScript.getChara04()) {
				// The heal path needs the character to exist; if it doesn't, nothing is charged.
				mainScript.getChara04 ().lilCureHP ();
				mainScript.scoreScript.SP -= cost;
			}
		}
	}

	public void setBool(bool value){
		isCall = value;
		if (isCall) {
			level = 1;
		}
	}
}
