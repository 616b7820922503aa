using UnityEngine;

/// <summary>
/// Put this script on a camera to restrict its rendering to the screen area between two transforms.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// The source (normal) camera the rest of the scene is using.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// The top-left and bottom-right corners of the area to render to.
	/// </summary>

	public Transform topLeft;
	public Transform bottomRight;

	/// <summary>
	/// How large the camera's orthographic size will be when the top-left and the bottom-right transform is 1 unit apart.
	/// </summary>

	public float fullSize = 1f;

	Camera mCam;

	/// <summary>
	/// Find the source camera if one was not specified.
	/// </summary>

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Update the camera's rect and orthographic size.
	/// </summary>

	void LateUpdate ()
	{
		// sourceCamera must be set or Camera.main must exist; only the corners are null-checked.
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen coordinates
			Rect sr = new Rect();
			// Viewport rect is 0–1 of the screen with y from the bottom, so y comes from br. E.g.
			// tl (100,500), br (300,200) on 800x600 gives x 0.125, y 0.33, w 0.25, h 0.5.
			sr.x = tl.x / Screen.width;
			sr.y = br.y / Screen.height;
			sr.width  = (br.x - tl.x) / Screen.width;
			sr.height = (tl.y - br.y) / Screen.height;

			// Orthographic size
			float os = fullSize * sr.height;

			// This runs every frame, in the editor too, so values are assigned only when they
			// change.
			if (sr != mCam.rect) mCam.rect = sr;
			if (mCam.orthographicSize != os) mCam.orthographicSize = os;
		}
	}
}
