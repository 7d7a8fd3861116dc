/*
 * Wraps an FSMSystem for a Unity object. Each frame, Update copies the current state ID into
 * _current_state, runs the current state's execute, then calls updete_next_state on the machine.
 * Every method checks _fsm for null, so until a subclass or make_fsm override assigns it, the
 * getters return NullStateID or null and transition requests do nothing. The scene-wide
 * skill-effect pause can freeze a state for whole frames.
 */
using UnityEngine;

public class obj_state : MonoBehaviour
{
    /// <summary>
    /// Protected so subclasses can build and assign the machine; every member here treats null as
    /// "no machine yet".
    /// </summary>
    protected FSMSystem _fsm;


    /// <summary>
    /// Inspector-visible copy of the current state ID, refreshed at the start of each Update;
    /// writing it does not change the machine.
    /// </summary>
    public StateID _current_state;

    public FSMSystem fsm_system { get { return _fsm; } }
    public virtual void make_fsm()
    {
       
    }
    void Awake()
    {
        
    }

    //------------------------------------------------------------

    public void FixedUpdate()
    {
    }

    //------------------------------------------------------------

    public void Update()
    {
        if (_fsm != null && _fsm.CurrentState != null)
        {
            _current_state = _fsm.CurrentStateID;
        }
        // While the scene skill effect flag is on and the current state's container reports a
        // state pause, the rest of the frame is skipped. Neither execute nor updete_next_state
        // runs, so pending changes wait too, but _current_state was already refreshed above.
        if (Constant.OnWorking._scene_skill_effect && _fsm != null && _fsm.CurrentState != null && null != _fsm.CurrentState._o_con &&
            _fsm.CurrentState._o_con.is_in_state_pause())
        {
            return;
        }

        // The order matters: the current state executes before updete_next_state is called in the
        // same frame.
        if (_fsm != null && _fsm.CurrentState != null)
            _fsm.CurrentState.execute();
        
        if (_fsm != null)
            _fsm.updete_next_state();
    }

    //------------------------------------------------------------

    public StateID get_prev_state_id()
    {
        // The previous ID is reported only while a current state exists; otherwise NullStateID is
        // returned whatever pre_state_id holds.
        if (_fsm != null && _fsm.CurrentState != null)
            return _fsm.pre_state_id;

        return StateID.NullStateID;
    }

    //------------------------------------------------------------

    public StateID get_current_state_id()
    {
        if (_fsm != null && _fsm.CurrentState != null)
            return _fsm.CurrentState.stateID;

        return StateID.NullStateID;
    }

    //------------------------------------------------------------

    public FSMState get_current_state()
    {
        if (_fsm != null)
            return _fsm.CurrentState;

        return null;
    }

    //--------------------------------------------------------

    public void set_transition(Transition t)
    {
        // All four transition requests below just forward to the machine and are silently dropped
        // when no machine exists.
        if (_fsm != null)
            _fsm.perform_transition(t);
    }

    //------------------------------------------------------

    public void set_next_state(StateID p_id)
    {
        if (_fsm != null)
            _fsm.set_next_state(p_id);
    }

    //------------------------------------------------------

    public void change_state(StateID p_id)
    {
        if (_fsm != null)
            _fsm.change_state(p_id);
    }

    //------------------------------------------------------

    public void change_state(StateID p_id, query_empty p_callback)
    {
        if (_fsm != null)
            _fsm.change_state(p_id, p_callback);
    }

    //---------------------------------------------------

    public virtual void make_fsm(obj_avatar p_avatar)
    {
    }
    //---------------------------------------------------

    public virtual void make_fsm(obj_quest p_quest)
    {
    }
}
