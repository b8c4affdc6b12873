/*
 * Keeps this object above a character set by setPlayer, raised four times its vertical scale.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
	public Vector3	offset;
	private Transform	player;

	public void setPlayer(GameObject chara)
	{
		player = chara.transform;
	}
	// Update is called once per frame
	void Update()
	{
		if(player)
		{
			offset.y = player.localScale.y * 4;
			transform.position = player.position + offset;
		}
	}
}
