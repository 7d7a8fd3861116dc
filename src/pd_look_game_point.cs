using UnityEngine;

/// <summary>
/// A camera point placed in the scene: the camera sits at this object's transform and looks at
/// _tf_target (db_scene lists them by camera index).
/// </summary>
public class pd_look_game_point : MonoBehaviour
{
	public Transform _tf_target = null;
}
