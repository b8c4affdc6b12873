/*
 * Runs one party button for the first character slot held by the Main component. While uncalled
 * the button is greyed, and a click that SP can pay for spends cost to add the character. Once it
 * is called, the same click spends cost on a small heal, and dragging the button upward spends
 * spCost to start the skill cut-in through Main, after which a cooldown of Sp minus level/5
 * seconds runs. Start caches scene labels, gauges and the drag component by name and clones the
 * icon prefabs. Update reads those each frame to draw the HP and cooldown bars and to decide
 * whether dragging is allowed.
 */
using UnityEngine;

public class addCharactor01 : MonoBehaviour {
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
	/// <summary>
	/// Holds 1/HP of the character, so hp*hp_max is the fraction left: 400 HP gives 0.0025, and 100
	/// HP left draws the bar at a quarter of its width.
	/// </summary>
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
		
		level = mainScript.scoreScript.playerLevel;
		
		levelText = GameObject.Find ("level1").GetComponent<UILabel>();
		lvCostText = GameObject.Find ("lvCost1").GetComponent<UILabel>();
		lvCostText.text = cost.ToString();
		skillCostText = GameObject.Find ("skillCost1").GetComponent<UILabel>();
		drager = GameObject.Find ("juliettBtnFlt").GetComponent<UIDragObject>();

		hpBar = GameObject.Find ("hp_gauge01").GetComponent<SpriteRenderer>();
		hpScale = hpBar.transform.localScale;

		spBar = GameObject.Find ("sp_gauge01").GetComponent<SpriteRenderer>();
		spScale = spBar.transform.localScale;

		hp_max = mainScript.getChara01() ? 1f / mainScript.getChara01().HP : 0;
		sp_max = 1f / Sp;

		skill_interval = 0f;

		// The prefab fields are replaced by scene clones, so later enable calls act on the copies.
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

		float hp = mainScript.getChara01() ? mainScript.getChara01().HP : 0;

		// Color.Lerp clamps its factor to 0..1, so the bar stays pure green while more than a
		// tenth of HP remains and reaches only a 10% red tint at zero.
		hpBar.material.color = Color.Lerp (Color.green, Color.red, 0.1f-hp*hp_max);
		hpBar.transform.localScale = new Vector3 (hpScale.x * hp*hp_max, 1f, 1f);

		//スキル発動前
		float sp = 0;

		if (mainScript.getChara01()) {
			// During cooldown sp rises toward Sp: with skill_interval at 25 and Time.time at 20,
			// sp is 5 and the bar is half width.
			sp = Time.time > skill_interval ? Sp : Sp - (skill_interval-Time.time);
		}
		
		spBar.material.color = Color.Lerp(Color.magenta, Color.red, 0.1f - sp * sp_max);
		spBar.transform.localScale = new Vector3 (spScale.x * sp*sp_max, 1f, 1f);
		
		if (!mainScript.isStop && mainScript.getChara01() && !mainScript.getChara01().isSkill && Time.time > skill_interval && !isCall&& mainScript.scoreScript.SP >= spCost) {
				drager.dragEffect = UIDragObject.DragEffect.Momentum;
			
			// Lifting the button more than one unit above its rest point fires the skill. The new
			// cooldown then sends later frames to the else branch, which snaps the button back.
			if(pos.y+1f < transform.position.y) {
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
			spShortage.enabled = mainScript.scoreScript.SP >= cost ? true : false;
			skill_icon.GetComponent<Renderer> ().enabled = (mainScript.scoreScript.SP >= spCost) && Time.time > skill_interval;
		}
		
		skillCostText.text = isCall ? string.Empty : spCost.ToString ();

		skillName.text = skill_icon.GetComponent<Renderer> ().enabled ? "中攻撃" : string.Empty;

		spBar.enabled = skill_icon.GetComponent<Renderer>().enabled ? false : true;

		GameObject.Find ("SPgauge01").GetComponent<SpriteRenderer> ().enabled = skill_icon.GetComponent<Renderer>().enabled ? false : true;
		GameObject.Find ("SPgauge01").GetComponent<SpriteRenderer> ().enabled = isCall == true ? false : true;
		GameObject.Find ("HPgauge01").GetComponent<SpriteRenderer> ().enabled = isCall == true ? false : true;
	}
	
	//マウスのボタンから指が離れたとき
	public void OnMouseUp() {	
		if (mainScript.scoreScript.SP >= cost) {
			if (isCall) {
				mainScript.addParty01 (0f, false);
				hp_max = 1f / mainScript.getChara01 ().HP;
				mainScript.scoreScript.SP -= cost;
			} else if (mainScript.getChara01()) {
				mainScript.getChara01 ().lilCureHP ();
				mainScript.scoreScript.SP -= cost;
			}
		}
	}

	public void setBool(bool value){
		isCall = value;
		// Only the return to uncalled resets level to 1.
		if (isCall) {
			level = 1;
		}
	}
}
