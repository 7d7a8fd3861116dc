/*
 * Runs the optional _qy_callback delegate when event_finish is called; does nothing if it is
 * unset.
 */
using UnityEngine;

public class obj_evt_effect : MonoBehaviour
{
    public query_empty _qy_callback = null;
    private void event_finish()
    {
        if (_qy_callback != null)
        {
            _qy_callback();
        }
    }
}
