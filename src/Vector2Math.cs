using UnityEngine;

/// <summary>
/// 2D heading helpers for the arrow battle (also called as extensions of Vector2).
/// </summary>
public static class Vector2Math
{
	/// <summary>
	/// The unit heading of p_vec turned counterclockwise by p_angle degrees (clockwise when
	/// negative). A zero vector counts as heading along +x.
	/// </summary>
	public static Vector2 Vector2Angle(this Vector2 p_vec, float p_angle)
	{
		float angle = (Mathf.Atan2(p_vec.y, p_vec.x) * Mathf.Rad2Deg + p_angle) * Mathf.Deg2Rad;
		return new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
	}
}
