using UnityEngine;

/// <summary>
/// Keeps the camera 12 units right of the player, leaving y and z fixed.
/// </summary>
public class FollowCamera : MonoBehaviour
{
	private Transform	player;
	// Use this for initialization
	void Awake()
	{
		player	= GameObject.FindGameObjectWithTag("Player").transform;
	}

	// Update is called once per frame
	void Update()
	{
		transform.position = new Vector3(player.transform.position.x + 12, transform.position.y, transform.position.z);
	}
}
