using UnityEngine;

public class obj_shadow : MonoBehaviour {

	private Transform _tm_root;
	Quaternion _q_rot = Quaternion.identity;
	// Use this for initialization
	void Start () {
		_tm_root = transform;//기본 위치
		_q_rot = transform.rotation;
	}
	
	// game loop
	void Update () {
		//업데이트에서 돌리면서 
		//그림자가 부모의 회전에 발맞춰 돌아가지 않도록 한다.
		if(null != _tm_root)
		{
			// The rotation is reapplied every frame so the shadow does not turn with its parent.
			_tm_root.rotation = _q_rot;
		}
	}
}
