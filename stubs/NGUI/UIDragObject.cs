// Stand-in for NGUI, not NGUI itself: dragging moves a target, written from this project's calls.
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
	public enum DragEffect { None, Momentum }

	public Transform target;
	public DragEffect dragEffect = DragEffect.Momentum;

	void OnDrag(Vector2 delta)
	{
		if (target) target.position = target.position + (Vector3)delta;
	}
}
