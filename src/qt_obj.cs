/*
 * Holds two plain result records and the qt_obj MonoBehaviour base, whose virtual request_destroy
 * and evt_click do nothing here and are meant to be overridden; rule_result's _obj_id starts at
 * -1.
 */
using UnityEngine;

public class perform_result
{
    public int _type;
    public int _code;
    public int _count;
    public bool _b_complete;
    public bool _b_active;
}

public class rule_result
{
    public int _kill_pc;
    public int _kill_npc;
    public int _obj_id = -1;
}

public class qt_obj : MonoBehaviour
{
    //-----------------------------------------------------------
    void Start()
    {
    }

    //-----------------------------------------------------------

    void Update()
    {
    }

    //----------------------------------------------------

    public virtual void request_destroy()
    {
    }

    //----------------------------------------------------

    public virtual void evt_click()
    {

    }

}
