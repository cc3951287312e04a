using UnityEngine;

/// <summary>
/// Viewports are used to clip rectangular regions of the screen and remap them into a separate camera view (which is essentially a
/// smaller screen within the screen). To achieve this, a secondary camera must be present that will render the desired objects. The sourceCamera property is
/// used to project the viewport's boundaries, given by the topLeft and bottomRight transforms, onto the screen. The camera's view rectangle and
/// orthographic size are then adjusted to fit between the two points placed in the 3D world.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	
	Camera mCam;
	
	/// <summary>
	/// Get the camera we'll be working with.
	/// </summary>
	
	void Start ()
	{
		mCam = camera;
		
		if (sourceCamera == null)
			sourceCamera = Camera.main;
	}

	/// <summary>
	/// Adjust the viewport rect.
	/// </summary>
		
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{		
			Vector3 v0 = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 v1 = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			// Screen y grows upward, so bottomRight supplies the rect origin. E.g. on 800x600,
			// topLeft at (100,450) and bottomRight at (300,150) give x 0.125, y 0.25, w 0.25, h
			// 0.5.
			Rect r = new Rect(v0.x / Screen.width, v1.y / Screen.height, (v1.x - v0.x)
				/ Screen.width, (v0.y - v1.y) / Screen.height);
			
			// The view shrinks with the rect height: fullSize 1 and height 0.5 give 0.5.
			float orthoSize = fullSize * r.height;
			
			// Assigns only when the value differs.
			if (r != mCam.rect) mCam.rect = r;
			if (mCam.orthographicSize != orthoSize)
				mCam.orthographicSize = orthoSize;
		}
	}
}
