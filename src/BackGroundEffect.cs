/*
 * Moves the effect onto a background sprite's x and y while keeping its own z as placed.
 */
using UnityEngine;

/// <summary>
/// 背景のエフェクト（背景に合わせて置く）
/// </summary>
public class BackGroundEffect : MonoBehaviour
{
	/// <summary>
	/// 背景の位置にエフェクトを合わせる
	/// </summary>
	public void SetPoint(SpriteRenderer sprite)
	{
		Vector3 point = sprite.transform.position;
		transform.position = new Vector3(point.x, point.y, transform.position.z);
	}
}
