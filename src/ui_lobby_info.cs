/*
 * Keeps a UI element over a world-space target on each late update. It projects the target through
 * the game camera into viewport space, then maps that point back out through the UI camera found
 * for this object's layer. It also shows a name and a lock level label with an open flag, and
 * hands out its notice, free and title widgets. update_ui does nothing until a target and a game
 * camera are given, for example through set_info.
 */
using UnityEngine;

public class ui_lobby_info : MonoBehaviour
{
	public Transform _target;       //따라 다닐 대상.
	public Camera _gcam;            //게임 카메라.
	public Camera _uicam;           //UI 카메라.
	public Vector3 _v_pos = new Vector3();           //최종 위치.

    private Transform _tf_pos;      //내 트렌스폼.

    public UILabel _lbl_name;
    public GameObject _obj_notice;
    public UILabel    _lbl_notice;
    public GameObject _obj_free;
    public UILabel _lbl_lock_level;     // 개방되는 레벨

    bool _open = true;

    void Start()
    {
        if (_target == null)
        {
            return;
        }

        _tf_pos = this.transform;

        _uicam = NGUITools.FindCameraForLayer(gameObject.layer);
    }

    void Update()
    {

    }

    //카메라 이동의 간섭 받지 않도록. LateUpdate() 안으로 옮김
    //따라다니는 AI는 보통 LateUpdate()에서 체크 하도록  유니티에서 권장한다.
    void LateUpdate()
    {
        update_ui();
    }

	void OnDestroy()
	{
		
	}

    public void update_ui()
    {
        // Looked up again on every call, so the camera cached in Start is not relied on.
        _uicam = NGUITools.FindCameraForLayer(gameObject.layer);

        if (_target == null)
        {
            return;
        }

        if (_gcam == null)
        {
            return;
        }

        if (_uicam == null)
        {
            return;
        }

        // Viewport x and y run from 0 to 1 across the game camera, so a target at its center gives
        // (0.5, 0.5, depth).
        _v_pos = _gcam.WorldToViewportPoint(_target.position);

        bool v_off = true;

        if (v_off == true)
	    {
		    _v_pos = _uicam.ViewportToWorldPoint(_v_pos);
		    // Setting z to 0 keeps the element at world depth zero, whatever the target's distance
		    // from the game camera.
		    _v_pos.z = 0f;
		    _tf_pos.position = _v_pos; //따라다니기
	    }
    }

    public void set_active(bool p_val)
    {
        gameObject.SetActive(p_val);
    }

	public void set_info(Transform p_target, string p_name, Camera p_camera)
	{
        _target = p_target;
        _gcam = p_camera;

        if(null != _lbl_name)
        {
            _lbl_name.text = string.Format("{0}", p_name);
        }
	}

    public void set_lock(int p_lock_level)
    {
        _open = false;
        _lbl_lock_level.gameObject.SetActive(true);
        // For example, level 10 shows "10Lv OPEN".
        _lbl_lock_level.text = string.Format("{0}Lv OPEN", p_lock_level);
    }

    public void release_lock()
    {
        _open = true;
        _lbl_lock_level.gameObject.SetActive(false);
    }

    public bool is_open()
    {
        return _open;
    }

    public GameObject get_notice_ui()
    {
        return _obj_notice;
    }

    public GameObject get_free_ui()
    {
        return _obj_free;
    }

    public UILabel get_title_ui()
    {
        return _lbl_name;
    }
}
