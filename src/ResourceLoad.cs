using UnityEngine;

/// <summary>
/// Makes game objects from prefabs and hangs them under a parent.
/// </summary>
public static class ResourceLoad
{
	public static GameObject CreateGameObject(GameObject p_prefab)
	{
		return Object.Instantiate(p_prefab) as GameObject;
	}

	/// <summary>
	/// Puts p_go under p_parent at the parent's origin, unrotated and unscaled, on the parent's
	/// layer.
	/// </summary>
	public static void SetParentTransform(GameObject p_go, Transform p_parent)
	{
		Transform t_tf = p_go.transform;
		t_tf.parent = p_parent;
		t_tf.localPosition = Vector3.zero;
		t_tf.localRotation = Quaternion.identity;
		t_tf.localScale = Vector3.one;
		p_go.layer = p_parent.gameObject.layer;
	}
}
