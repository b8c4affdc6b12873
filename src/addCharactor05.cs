/*
 * Drives the battle HUD button for party character 05. Before summoning the button is dimmed, and
 * afterwards it shows the character's HP and a ten-second skill recharge bar. A tap spends cost SP
 * to summon the character, or to heal it once summoned. Dragging the button more than one unit
 * upward fires the skill when cooldown, SP and game state allow. setBool switches between summon
 * mode and summoned mode.
 */
using UnityEngine;

public class addCharactor05 : MonoBehaviour {
    private int level;
    private Main mainScript;
    public int cost;
    public int spCost;
    private bool isCall = true;
    private UILabel levelText;
    private UILabel lvCostText;
    private UILabel skillCostText;
    private Vector3 pos;
    private Vector3 mousePoint;
    public GameObject skill_icon;
    public UILabel spShortage;
    public GameObject ready;

    private SpriteRenderer hpBar;
    private SpriteRenderer spBar;
    private Vector3 hpScale;
    private Vector3 spScale;
    float hp_max;
    /// <summary>
    /// Recharge length in seconds and the full value of the SP bar.
    /// </summary>
    const float Sp = 10.0f;
    float sp_max;
    const int maxLevel = 10;
    float skill_interval;
    UIDragObject drager;
    UILabel skillName;

    void Start () {
        GameObject mainObj = GameObject.Find("Main");
        mainScript = mainObj.GetComponent<Main>();

        pos = transform.position;

        level = mainScript.scoreScript.playerLevel;
        levelText = GameObject.Find("level5").GetComponent<UILabel>();
        lvCostText = GameObject.Find("lvCost5").GetComponent<UILabel>();
        lvCostText.text = cost.ToString();
        skillCostText = GameObject.Find("skillCost5").GetComponent<UILabel>();
        drager = GameObject.Find("daddyBtnFlt").GetComponent<UIDragObject>();

        hpBar = GameObject.Find("hp_gauge05").GetComponent<SpriteRenderer>();
        hpScale = hpBar.transform.localScale;
        spBar = GameObject.Find("sp_gauge05").GetComponent<SpriteRenderer>();
        spScale = spBar.transform.localScale;
        // Reciprocal of the HP at Start, so HP times hp_max gives the bar fraction; 0 when the
        // character does not exist yet, which keeps the bar empty.
        hp_max = mainScript.getChara05() ? 1.0f / mainScript.getChara05().HP : 0;
        sp_max = 1.0f / Sp;
        skill_interval = 0;

        skill_icon = Instantiate(skill_icon, new Vector2(pos.x - 1.0f, pos.y + 2.0f), Quaternion.identity) as GameObject;
        skill_icon.GetComponent<Renderer>().enabled = false;
        ready = Instantiate(ready, new Vector2(pos.x, pos.y), Quaternion.identity) as GameObject;
        foreach (UILabel component in GetComponentsInChildren<UILabel>())
        {
            if (component.name == "skillName")
            {
                skillName = component;
            }
            if (component.name == "spShortage")
            {
                spShortage = component;
                spShortage.enabled = false;
            }
        }

    }

    void Update () {
        levelText.text = level == maxLevel ? "MAX" : (isCall == true ? string.Empty : level.ToString ());

        //chara05
        float nowHp = mainScript.getChara05() ? mainScript.getChara05().HP : 0;
        // Color.Lerp clamps its factor, so the bar stays pure green down to a tenth of HP and is
        // only 10% red at zero.
        hpBar.material.color = Color.Lerp(Color.green, Color.red, 0.1f - nowHp * hp_max);
        hpBar.transform.localScale = new Vector3(hpScale.x * nowHp * hp_max, 1, 1);

        float nowSp = 0;
        if (mainScript.getChara05()) {
            // A skill used at time 100 at level 5 sets skill_interval to 109 (level / 5 is integer
            // 1); at time 104 nowSp is 10 - 5 = 5, half the bar.
            nowSp = Time.time > skill_interval ? Sp : Sp - (skill_interval - Time.time);
        }

        spBar.material.color = Color.Lerp(Color.magenta, Color.red, 0.1f - nowSp * sp_max);
        spBar.transform.localScale = new Vector3(spScale.x * nowSp * sp_max, 1, 1);

        // The skill is ready only while the game runs, the character exists and is not in its
        // skill, cooldown is over, it is summoned and SP covers spCost.
        if ( !mainScript.isStop && mainScript.getChara05() && !mainScript.getChara05().isSkill && Time.time > skill_interval && isCall == false && mainScript.scoreScript.SP >= spCost) {
            drager.dragEffect = UIDragObject.DragEffect.Momentum;
            // Lifting the button more than one unit above its rest position counts as the flick
            // that fires the skill.
            if(pos.y + 1f < this.transform.position.y)
            {
                // skill effect
                mainScript.startSkillCutinEffect(name);
                skill_icon.GetComponent<Renderer>().enabled = false;
                mainScript.scoreScript.SP -= spCost;
                skill_interval = Time.time + Sp - level / 5;
            }
		}else{
         	drager.dragEffect = UIDragObject.DragEffect.None;
        	// When the skill is unavailable, drag is switched off and the button snaps back to
        	// rest.
        	transform.position = pos;
		}

        GetComponent<SpriteRenderer>().color = Color.white;
        ready.GetComponent<Renderer>().enabled = false;
        // In summon mode the button is dimmed, and the ready marker shows once SP covers the
        // summon cost.
        if (isCall) {
            GetComponent<SpriteRenderer>().color = new Color(0.3f, 0.3f, 0.3f);
            skill_icon.GetComponent<Renderer>().enabled = false;
            if (mainScript.scoreScript.SP >= cost) {
                ready.GetComponent<Renderer>().enabled = true;
            }
        } else {
            spShortage.enabled = mainScript.scoreScript.SP >= cost ? true : false;
            skill_icon.GetComponent<Renderer>().enabled = mainScript.scoreScript.SP >= spCost && Time.time > skill_interval ? true : false;
        }

        skillCostText.text = isCall ? string.Empty : spCost.ToString();
        skillName.text = skill_icon.GetComponent<Renderer>().enabled == true ? "大攻撃" : string.Empty;
        spBar.enabled = (skill_icon.GetComponent<Renderer>().enabled == true) ? false : true;
        GameObject.Find ("SPgauge05").GetComponent<SpriteRenderer>().enabled = (skill_icon.GetComponent<Renderer>().enabled == true) ? false : true;
        // The second assignment is the one that holds each frame, so this gauge follows isCall.
        GameObject.Find ("SPgauge05").GetComponent<SpriteRenderer>().enabled = (isCall == true) ? false : true;
        GameObject.Find ("HPgauge05").GetComponent<SpriteRenderer>().enabled = (isCall == true) ? false : true;
    }
    public void OnMouseUp() {
        if (mainScript.scoreScript.SP >= cost){
            // With enough SP, the first tap summons the character and caches its HP reciprocal;
            // later taps heal the living character for the same cost.
            if(isCall)
            {
                mainScript.addParty05(0f, false);
                hp_max = 1.0f / mainScript.getChara05().HP;
                mainScript.scoreScript.SP -= cost;
            }else  if (mainScript.getChara05()) {
                mainScript.getChara05().lilCureHP();
                mainScript.scoreScript.SP -= cost;
            }
        }
    }
    public void setBool(bool value)
    {
        isCall = value;
        // Going back to summon mode resets the level to 1.
        if(isCall)
        {
            level = 1;
        }
    }
}
