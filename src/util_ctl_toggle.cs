using UnityEngine;

/// <summary>
/// Holds references to a toggle and its on and off objects; it has no behaviour of its own.
/// </summary>
public class util_ctl_toggle : MonoBehaviour
{
    public UIToggle _ui_tg;
    public GameObject _ui_on;
    public GameObject _ui_off;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
