/*
 * Makes one map country clickable. Map calls init and then one of enable, done or disable, and
 * only an enabled country reacts. A click while the character sits at its recorded spot plays the
 * attack and tweens the character over in one second. On arrival, Update passes this country's
 * name to Map.start.
 */
using UnityEngine;

public class MapEnemy : MonoBehaviour {
    private GameObject juliett;
    private Map map;
    private Vector3 juliett_pos;
    private bool isEnabled;

    void Awake() {
    }

    void Update() {
        if (isEnabled && juliett.transform.position == gameObject.transform.position) {
            map.start(name);
        }
    }

    void OnCollisionEnter2D(Collision2D col) {
    }

    void OnMouseDown() {
        // The position check blocks further clicks while the character is travelling.
        if (isEnabled && juliett_pos == juliett.transform.position) {
            juliett.GetComponent<Renderer>().enabled = true;
            juliett.gameObject.GetComponent<Juliett>().AttackAnimationStart();
            TweenPosition.Begin(juliett, 1, gameObject.transform.position);
            GameObject.Find("DeckBtn").transform.localScale = Vector3.zero;
        }
    }

    public void init() {
        map = GameObject.Find ("map").GetComponent<Map>();
        juliett = GameObject.Find ("juliett");
        juliett_pos = juliett.transform.position;
        juliett.GetComponent<Renderer>().enabled = false;
    }

    public void done() {
        isEnabled = false;
        GetComponent<SpriteRenderer>().color = Color.grey;
    }

    public void enable() {
        isEnabled = true;
        GetComponent<SpriteRenderer>().color = Color.white;
    }

    public void disable() {
        isEnabled = false;
        GetComponent<SpriteRenderer>().color = Color.black;
    }
}
