/*
 * Carries only a reference to an owner GameObject and has no behaviour.
 */
using UnityEngine;

public class ui_hud_grade : MonoBehaviour {

    public GameObject _owner = null;
    
}
