/*
 * Manages the party button for the third character slot against Main. Its two modes depend on
 * isCall. When uncalled, a paid click adds the character through addParty03. When called, a paid
 * click heals it with lilCureHP, and an upward drag fires the skill cut-in when SP covers spCost
 * and the cooldown has ended. Update recomputes the bars and visibility every frame from Main's
 * SP, the character's HP and Time.time, and its skill label shows HP followed by level times 200.
 */
using UnityEngine;

public class addCharactor03 : MonoBehaviour {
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
	/// <summary>
	/// Time at which the skill becomes usable again; at 0 the skill is ready as soon as the
	/// character is called.
	/// </summary>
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
		
		level = mainScript.scoreScript.playerLevel;
		
		levelText = GameObject.Find ("level3").GetComponent<UILabel>();
		lvCostText = GameObject.Find ("lvCost3").GetComponent<UILabel>();
		lvCostText.text = cost.ToString();
		skillCostText = GameObject.Find ("skillCost3").GetComponent<UILabel>();
		drager = GameObject.Find ("rosalindBtnFlt").GetComponent<UIDragObject>();
		
		hpBar = GameObject.Find ("hp_gauge03").GetComponent<SpriteRenderer>();
		hpScale = hpBar.transform.localScale;
		
		spBar = GameObject.Find ("sp_gauge03").GetComponent<SpriteRenderer>();
		spScale = spBar.transform.localScale;
		
		// Reciprocal of the starting HP, so a 250 HP character gives 0.004 and the bar width is
		// hp*0.004 times its original scale.
		hp_max = mainScript.getChara03() ? 1f / mainScript.getChara03().HP : 0f;
		sp_max = 1f / Sp;
		

		skill_interval = 0f;
		
		skill_icon = Instantiate (skill_icon, new Vector2 (pos.x-1f, pos.y+2f), Quaternion.identity) as GameObject;
		skill_icon.GetComponent<Renderer>().enabled = false;
		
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

		float hp = mainScript.getChara03() ? mainScript.getChara03().HP : 0;
		
		hpBar.material.color = Color.Lerp (Color.green, Color.red, 0.1f-hp*hp_max);
		hpBar.transform.localScale = new Vector3 (hpScale.x * hp*hp_max, 1f, 1f);
		
		//スキル発動前
		
		float sp = 0;
		
		if (mainScript.getChara03()) {
			// sp measures elapsed cooldown: four seconds before skill_interval it is 10-4 = 6, a
			// 60% bar.
			sp = Time.time > skill_interval ? Sp : Sp - (skill_interval-Time.time);
		}

		
		spBar.material.color = Color.Lerp(Color.magenta, Color.red, 0.1f - sp*sp_max);
		spBar.transform.localScale = new Vector3 (spScale.x * sp*sp_max, 1f, 1f);
		
		// The drag effect is switched on only while every condition holds, including the game not
		// being stopped and the character not being mid-skill.
		if (!mainScript.isStop && mainScript.getChara03() && !mainScript.getChara03().isSkill && Time.time > skill_interval && !isCall&& mainScript.scoreScript.SP >= spCost) {
			drager.dragEffect = UIDragObject.DragEffect.Momentum;
			
			if(pos.y+1f < transform.position.y){
				mainScript.startSkillCutinEffect (name);
				skill_icon.GetComponent<Renderer>().enabled = false;
				mainScript.scoreScript.SP -= spCost;
				// Integer division: level 4 gives 0 and keeps the cooldown at 10 seconds, while
				// level 5 gives 1 and makes it 9 seconds.
				skill_interval = Time.time+Sp-(level/5);
			}
		}else{
			drager.dragEffect = UIDragObject.DragEffect.None;
			transform.position = pos;
		}
		
		
		GetComponent<SpriteRenderer>().color = Color.white;
		
		ready.GetComponent<Renderer>().enabled = false;
		
		if (isCall) {
			// An uncalled button is tinted to 30% grey and its skill icon is hidden.
			GetComponent<SpriteRenderer>().color = new Color (0.3f,0.3f,0.3f);
			
			skill_icon.GetComponent<Renderer>().enabled = false;
			
			if (mainScript.scoreScript.SP >= cost) {
				ready.GetComponent<Renderer>().enabled = true;
			}
		}
		else{
			spShortage.enabled = mainScript.scoreScript.SP >= cost ? true : false;
			skill_icon.GetComponent<Renderer> ().enabled = (mainScript.scoreScript.SP >= spCost) && Time.time > skill_interval;
		}
		
		skillCostText.text = isCall ? string.Empty : spCost.ToString ();
		
		// At level 3 the label reads HP600 followed by the fixed suffix. It is blank while the
		// icon is hidden.
		skillName.text = skill_icon.GetComponent<Renderer> ().enabled ? "HP"+level*200+"回復" : string.Empty;
		
		spBar.enabled = skill_icon.GetComponent<Renderer>().enabled ? false : true;
		
		GameObject.Find ("SPgauge03").GetComponent<SpriteRenderer> ().enabled = skill_icon.GetComponent<Renderer>().enabled ? false : true;
		GameObject.Find ("SPgauge03").GetComponent<SpriteRenderer> ().enabled = isCall == true ? false : true;
		GameObject.Find ("HPgauge03").GetComponent<SpriteRenderer> ().enabled = isCall == true ? false : true;
	}
	
	//マウスのボタンから指が離れたとき
	public void OnMouseUp() {	
		if (mainScript.scoreScript.SP >= cost) {
			if (isCall) {
				mainScript.addParty03 (0f, false);
				// hp_max is taken from the just-added character's HP, which fixes the full-bar
				// reference at that value.
				hp_max = 1f / mainScript.getChara03 ().HP;
				mainScript.scoreScript.SP -= cost;
			} else if (mainScript.getChara03()) {
				mainScript.getChara03 ().lilCureHP ();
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
