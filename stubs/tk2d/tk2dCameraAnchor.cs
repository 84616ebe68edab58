// Stand-in for 2D Toolkit's camera anchor: it keeps the camera, offset and anchor point it is
// given, and places its object on the camera with the offset.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }
}

public class tk2dCameraAnchor : MonoBehaviour
{
	public Camera AnchorCamera { get; set; }
	public Vector2 AnchorOffsetPixels { get; set; }
	public tk2dBaseSprite.Anchor AnchorPoint { get; set; }

	public void ForceUpdateTransform()
	{
		Vector3 origin = AnchorCamera != null ? AnchorCamera.transform.position : Vector3.zero;
		transform.position = new Vector3(origin.x + AnchorOffsetPixels.x, origin.y + AnchorOffsetPixels.y, transform.position.z);
	}
}
