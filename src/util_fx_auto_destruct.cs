/*
 * Destroys its game object, first calling _callback_finish. With a negative lifetime this happens
 * once the object has no child transforms left. Otherwise both deadlines are fixed on the first
 * Update, and the callback runs once: at _collback_time if that is positive and earlier than the
 * lifetime, or else at destruction.
 */
using UnityEngine;

public class util_fx_auto_destruct : MonoBehaviour {
    public query_empty      _callback_finish=null;
    public float            _life_time=-1f;
    public float            _collback_time = -1f;
    
    private float           _end_time = -1f;
    private float           _end_coll_time = -1f;
    private bool            _check_coll = true;
    void Update(){
        if (_life_time < 0f) {
            if(transform.childCount<=0){
                if (_callback_finish != null)
                    _callback_finish();
                Destroy(gameObject);
            }
        } else {
            if (_end_time < 0f) {
                _end_time = Time.time + _life_time;
            }

            if (_end_coll_time < 0f) {
                _end_coll_time = Time.time + _collback_time;
            }

            if (_collback_time > 0f && _check_coll && _end_coll_time <= Time.time) {
                if (_callback_finish != null)
                    _callback_finish();
                _check_coll = false;
            }

            // Example: a lifetime of 2 and a callback time of 3 fire the callback at destruction,
            // because the callback time is never reached.
            if (_end_time <= Time.time) {
                if(_check_coll)
                    if (_callback_finish != null)
                        _callback_finish();

                Destroy(gameObject);
            }
        }
    }
}
