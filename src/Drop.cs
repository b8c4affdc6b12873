/*
 * Accepts a dragged member only while this slot is free, takes slot 1 to 4 from the names button01
 * to button04 (0 for any other name), pins the member there with Move.stay and marks the slot
 * taken.
 */
using UnityEngine;

public class Drop : MonoBehaviour {
    public bool isEmpty = true;

    void Start () {
    }

    void Update () {

    }

    void OnDrop (GameObject go) {
        if (!isEmpty) {
            return;
        }

        int i = 0;
        switch (name) {
        case "button01":
            i = 1;
            break;
        case "button02":
            i = 2;
            break;
        case "button03":
            i = 3;
            break;
        case "button04":
            i = 4;
            break;
        }
        go.GetComponent<Move>().stay(gameObject, i);
        isEmpty = false;
    }
}
