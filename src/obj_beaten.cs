/*
 * Times a hit reaction. While _b_update is set, Update counts up to _t_hold seconds. It then stops
 * this object's iTween tweens, snaps its local position back to _v_base, and clears the timer and
 * flag.
 */
using UnityEngine;

public class obj_beaten : MonoBehaviour
{
    public float _t_hold;
    float _t_cur;
    public bool _b_update;

    public Vector3 _v_base = Vector3.zero;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!_b_update)
        {
            return;
        }

        _t_cur += Time.deltaTime;
        if (_t_cur > _t_hold)
        {
            _t_hold = 0.0f;
            _t_cur = 0.0f;
            _b_update = false;

            iTween.Stop(this.gameObject);
            this.gameObject.transform.localPosition = _v_base;
        }
    }

    public void request_beaten(Vector3 p_v_amount, float p_time)
    {

    }

}
