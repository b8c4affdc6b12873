/*
 * Tracks one deck member on the map. Drop calls stay to pin the member to a slot, and pressing a
 * placed member calls cancel, which frees that slot. Update keeps the child sprite on the slot
 * while placed and at its home position while not held.
 */
using UnityEngine;

public class Move : MonoBehaviour {
    private Vector2 default_pos;
    private Vector2 set_pos;
    private bool isPress;
    public bool isSet;
    public int number;
    private GameObject setButton = null;
    private SpriteRenderer childImage;
    private Map map;
	public string real_name;
    void Awake () {
        default_pos = transform.position;
        childImage = GetComponentInChildren<SpriteRenderer>();
    }
    void Start () {
      map = GameObject.Find ("map").GetComponent<Map>();
      // Members stay at zero scale until their unlock level, so rosalind appears from level 3.
      if (map.mapScore.playerLevel < 2 && name == "gosLolli") {
        transform.localScale = Vector2.zero;
        }
    	if (map.mapScore.playerLevel < 3 && name == "rosalind") {
    		transform.localScale = Vector2.zero;
        }
    	if (map.mapScore.playerLevel < 4 && name == "minagawa") {
    		transform.localScale = Vector2.zero;
        }
    	if (map.mapScore.playerLevel < 5 && name == "daddy") {
    		transform.localScale = Vector2.zero;
        }
		// real_name is the label Map.start lists; any other member keeps it empty.
		real_name = string.Empty;
		if(name == "gosLolli"){
			real_name = "MOUSE";
        }
		if(name == "rosalind"){
			real_name = "GAKE";
        }
		if(name == "minagawa"){
			real_name = "ROBOT";
        }
		if(name == "daddy"){
			real_name = "KURUTO";
        }
    }
    void Update () {
        if (isSet) {
            childImage.transform.position = set_pos;
        } else if (!isPress) {
            childImage.transform.position = default_pos;
        }
    }
    void OnDrag(Vector2 delta) {
    }
    void OnPress(bool value) {
        isPress = value;
        // Pressing a placed member lifts it out of its slot; isPress is set again because cancel
        // clears it.
        if (isPress && isSet) {
            cancel();
            isPress = value;
        }
        // The held sprite draws above the other members.
        childImage.sortingOrder = (isPress) ? 2 : 1;
    }
    public void stay(GameObject go, int i) {
        isPress = isSet = true;
        set_pos = go.transform.position;
        number = i;
        setButton = go;
    }
    public void cancel() {
        isPress = isSet = false;
        if (setButton) {
            setButton.GetComponent<Drop>().isEmpty = true;
        }
        setButton = null;
    }
}
