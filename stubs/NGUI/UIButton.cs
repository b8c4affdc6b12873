// Stand-in for NGUI, not NGUI itself: a button and its callbacks, written from this project's calls.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback callback;

	public EventDelegate(Callback call) { callback = call; }
	public void Execute() { callback(); }

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick() { EventDelegate.Execute(onClick); }
}
