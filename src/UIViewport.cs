/*
 * Sets this camera's viewport to the screen area between two world transforms as seen by
 * sourceCamera, also in the editor. With a 1000x1000 screen, tl (100,500) and br (300,200) give
 * rect (0.1,0.2,0.2,0.3) and orthographic size 0.3 when fullSize is 1.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			float final = fullSize * rect.height;

			// Writing only on change avoids resetting the camera every frame.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != final) mCam.orthographicSize = final;
		}
	}
}
