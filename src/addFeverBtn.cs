/*
 * Runs the fever button. Main's beatEnemyNum fills a gauge toward cost and drains by 1/60 per
 * frame while not full. Once the gauge is full the button pulses, and a tap starts a ten-second
 * fever. During fever it shows hits out of 30 and a bar that shrinks with the remaining time.
 * endFever then resets Main's fever state and the gauges.
 */
using UnityEngine;

public class addFeverBtn : MonoBehaviour {
    public int cost;

    Main mainScript;
    float max_count;
    float interval;
    float timeLength;
    UILabel feverText;

    private SpriteRenderer fever_gauze;
    private SpriteRenderer time_extension;
    private SpriteRenderer fever_clear;
    private Vector3 gauzeScale;
    private SpriteRenderer hit_gauze;
    private Vector3 gauzeHitScale;
    private SpriteRenderer bgm_gauze;
    private Vector3 gauzeBGMScale;
    private SpriteRenderer full_gauge;
    float max;
    float bgm_max = 10;
    private bool isFlash = true;

    void Start () {
        GameObject mainObj = GameObject.Find("Main");
        mainScript = mainObj.GetComponent<Main>();

        max_count = Time.time;

        fever_gauze = GameObject.Find ("FeverGauze").GetComponent<SpriteRenderer>();
        time_extension = GameObject.Find ("time_extension").GetComponent<SpriteRenderer>();
        fever_clear = GameObject.Find ("fever_clear").GetComponent<SpriteRenderer>();
        full_gauge = GameObject.Find ("full_gauge").GetComponent<SpriteRenderer>();
        hit_gauze = GameObject.Find ("hitGauze").GetComponent<SpriteRenderer>();
        bgm_gauze = GameObject.Find ("bgmGauze").GetComponent<SpriteRenderer>();

        // Integer division is used, so a cost of 15 becomes 7 below level 6, and it becomes 17 at
        // level 7.
        if(mainScript.scoreScript.playerLevel < 6){
            cost = cost / 2;
        }else if(mainScript.scoreScript.playerLevel == 7){
            cost = cost + 2;
        }
        // Fill per defeated enemy, so beatEnemyNum * max is the gauge fraction from 0 to 1.
        max = 1.0f / cost;
        gauzeScale = fever_gauze.transform.localScale;
        gauzeHitScale = hit_gauze.transform.localScale;
        gauzeBGMScale = bgm_gauze.transform.localScale;
        // Start draws every gauge empty, since the 0 factors give zero width.
        fever_gauze.material.color = Color.Lerp(Color.red, Color.white, 0.1f - 0 * max);
        fever_gauze.transform.localScale = new Vector3( gauzeScale.x * 0 * max, 1, 1);
        hit_gauze.material.color = Color.Lerp(Color.red, Color.red, 0.1f - 0 * (1.0f / bgm_max));
        hit_gauze.transform.localScale = new Vector3( gauzeHitScale.x * 0 * bgm_max, 1, 1);
        bgm_gauze.material.color = Color.Lerp(Color.magenta, Color.cyan, 0.1f - 0 * (1.0f / bgm_max));
        bgm_gauze.transform.localScale = new Vector3( gauzeBGMScale.x * 0 * bgm_max, 1, 1);

        feverText = GameObject.Find ("feverText").GetComponent<UILabel>();
        interval = timeLength = 0;
    }

    void Update () {
        feverText.text = string.Empty;
        time_extension.enabled = fever_clear.enabled = false;
        GetComponent<SpriteRenderer>().color = new Color(0.3f, 0.3f, 0.3f);
        full_gauge.enabled = (mainScript.beatEnemyNum >= cost && !mainScript.isFever) ? true : false;
        if (mainScript.beatEnemyNum >= cost) {
            // Clamps the count so the gauge never overfills.
            mainScript.beatEnemyNum = cost;
            GetComponent<SpriteRenderer>().color = Color.white;
            // Every half second the scale alternates between 30 and 35, which makes the pulse.
            if (timeLength < Time.time) {
                if (isFlash == true) {
                    transform.localScale = new Vector3(30, 30, 30);
                    isFlash = false;
                } else {
                    transform.localScale = new Vector3(35, 35, 35);
                    isFlash = true;
                }
                timeLength = 0.5f + Time.time;
            }
        } else {
            transform.localScale = new Vector3(35, 35, 35);
            if (mainScript.beatEnemyNum > 0) {
                // Drains one enemy's worth over 60 frames while below full.
                mainScript.beatEnemyNum -= 1f / 60f;
            }
        }

        fever_gauze.transform.localScale = new Vector3( gauzeScale.x * mainScript.beatEnemyNum * max, 1, 1);

        float feverTime = 10;
        if (mainScript.isFever) {
            // max_count is the start time plus 10, so this holds for the whole fever, and with
            // interval 10 the inner test only checks that max_count has not passed.
            if (max_count - feverTime < Time.time){
                feverText.transform.localScale = new Vector3(1f, 1f, 1f);
                interval = 10;
                if (max_count - feverTime + interval > Time.time){
                    // At 30 hits the count is clamped and the clear marker shows.
                    if(mainScript.currentHits >= 30){
                        fever_clear.enabled = true;
                        mainScript.currentHits = 30;
                    }
                    feverText.text = mainScript.currentHits + " / 30";
                    hit_gauze.transform.localScale = new Vector3(gauzeHitScale.x * mainScript.currentHits / 30f, 1, 1);
                    // Remaining seconds over ten: four seconds into a fever count is 6 and the bar
                    // is 60% wide.
                    float count = max_count - Time.time;
                    bgm_gauze.transform.localScale = new Vector3(gauzeBGMScale.x * count * (1.0f / bgm_max), 1, 1);
                }else{
                    interval += 10;
                    hit_gauze.transform.localScale = new Vector3(gauzeHitScale.x * 0 * (1.0f / bgm_max), 1, 1);
                    bgm_gauze.transform.localScale = new Vector3(gauzeBGMScale.x * 0 * (1.0f / bgm_max), 1, 1);
                }
            }
            if (max_count < Time.time) {
                endFever();
            }
        }
    }

    /// <summary>
    /// Clears fever in Main, zeroes the hits and empties both fever gauges.
    /// </summary>
    void endFever() {
        mainScript.isFever = false;
        mainScript.endFever();
        mainScript.currentHits = 0;
        interval = 0;
        hit_gauze.transform.localScale = new Vector3(gauzeHitScale.x * 0 * (1.0f / bgm_max), 1, 1);
        bgm_gauze.transform.localScale = new Vector3(gauzeBGMScale.x * 0 * (1.0f / bgm_max), 1, 1);
    }

    public void OnMouseDown() {
        // Starts fever only with a full gauge and no fever running; the gauge then refills from 0.
        if (mainScript.beatEnemyNum >= cost && !mainScript.isFever) {
            mainScript.isFever = true;
            max_count = Time.time + 10f;
            mainScript.startFever();
            mainScript.beatEnemyNum = 0;
        }
    }
}
