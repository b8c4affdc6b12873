/*
 * Shows a number that floats upward over a character and then removes itself. setPosition fills
 * the text, places the label and starts a 0.4-second rise whose finish destroys it. Update scales
 * the label to the damage size on every frame.
 */
using UnityEngine;

public class DamageLabel : MonoBehaviour
{
	private Vector2 _pos;
	private float	_damage;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		// Below 200 the scale is 1, and below 1000 it is 2. Any value from 1000 upward is scale 3,
		// and 1500 or more is also red.
		if(_damage < 200)
		{
			GetComponent<UILabel>().transform.localScale = new Vector3(1, 1, 1);
		}
		else if(_damage < 1000)
		{
			GetComponent<UILabel>().transform.localScale = new Vector3(2, 2, 2);
		}
		else if(_damage < 1500)
		{
			GetComponent<UILabel>().transform.localScale = new Vector3(3, 3, 3);
		}
		else
		{
			GetComponent<UILabel>().transform.localScale = new Vector3(3, 3, 3);
			GetComponent<UILabel>().color = Color.red;
		}
	}

	void DestroyLabel()
	{
		Destroy(gameObject);
	}

	public void setPosition(GameObject go, float damage)
	{
		_damage = damage;
		// Values whose ceiling is 0 or less show no text.
		GetComponent<UILabel>().text = Mathf.Ceil(damage) <= 0 ? string.Empty : Mathf.Ceil(damage).ToString();
		_pos = go.transform.position;
		float x = go.transform.position.x - (GameObject.FindGameObjectWithTag("Player").transform.position.x + 12);
		float y = go.transform.position.y;
		// Converts world offset from the player's x plus 12 into label units. A character at x 20
		// with the player at 5 gives x 3, which becomes 1080.
		_pos = new Vector2(x * 360, y * 360 + 360);
		gameObject.transform.position = _pos;
		TweenPosition.Begin(gameObject, 0.4f, new Vector2(_pos.x, _pos.y + 100)).onFinished.Add(new EventDelegate(DestroyLabel));
	}

}
