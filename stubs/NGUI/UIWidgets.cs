// Stand-in for NGUI, not NGUI itself: the widgets this project's scripts use, written from
// their calls. Nothing is drawn; the host prints their state.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public int fontSize = 16;
}

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
}
