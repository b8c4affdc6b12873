/*
 * Tweens a spawned route line toward one country over two seconds and destroys it once it reaches
 * that spot.
 */
using UnityEngine;

public class Line : MonoBehaviour {
    GameObject enemy;

    void Start () {
        // Map names each clone after its loop index and spawns clone i at countries[i], so line
        // "3" starts at Jamaica and heads for SouthAfrica, one country onward.
        switch (name) {
        case "0":
            enemy = GameObject.Find("USA");
            break;
        case "1":
            enemy = GameObject.Find("Jamaica");
            break;
        case "2":
            enemy = GameObject.Find("Brazil");
            break;
        case "3":
            enemy = GameObject.Find("SouthAfrica");
            break;
        case "4":
            enemy = GameObject.Find("France");
            break;
        case "5":
            enemy = GameObject.Find("UK");
            break;
        case "6":
            enemy = GameObject.Find("Russia");
            break;
        case "7":
            enemy = GameObject.Find("India");
            break;
        case "8":
            enemy = GameObject.Find("China");
            break;
        case "9":
            enemy = GameObject.Find("Japan");
            break;
        }
        TweenPosition.Begin(gameObject, 2, enemy.transform.position);
    }

    void Update () {
        Vector3 _position = this.transform.position;
        // Unity's Vector3 equality allows a tiny tolerance, so reaching the tween's end position
        // counts as arrival.
        if (_position == enemy.transform.position) {
            finish();
        }
        this.transform.position = _position;
    }
    void finish() {
        Destroy(gameObject);
    }
}
