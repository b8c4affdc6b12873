using UnityEngine;

/// <summary>
/// Snaps the parent sprite back to its starting position when the press is released.
/// </summary>
public class Filter : MonoBehaviour
{
	private Vector2			default_pos;
	private SpriteRenderer	parentImage;
	// Use this for initialization
	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
		parentImage = GetComponentInParent<SpriteRenderer>();
		default_pos = parentImage.transform.position;
	}

	// Update is called once per frame
	void Update()
	{
	}

	void OnDrag(Vector2 delta)
	{
	}

	void OnPress(bool value)
	{
		if(!value)
		{
			parentImage.transform.position = default_pos;
		}
	}
}
