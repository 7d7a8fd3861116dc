using UnityEngine;
using Xunit;

// The battle layer's state machines, driven the way obj_container drives them: the unit's
// character machine (state_char) and its AI machine (state_ai_base), one Update = one frame.
public class world_tests
{
	obj_container _con;
	obj_move _move;
	state_char _st;
	state_ai_base _ai;

	void build_unit()
	{
		EngineLoop.Reset();
		new GameObject("blackboard").AddComponent<mgr_blackboard>();

		// The unit stays inactive so only the calls below run its scripts.
		GameObject go = new GameObject("unit");
		go.SetActive(false);
		_con = go.AddComponent<obj_container>();
		_move = go.AddComponent<obj_move>();
		_con._move = _move;
		obj_avatar avatar = go.AddComponent<obj_avatar>();
		_con._avatar = avatar;
		avatar._con_owner = _con;
		_st = go.AddComponent<state_char>();
		_ai = go.AddComponent<state_ai_base>();
		avatar._state = _st;
		avatar._state_ai = _ai;
		_st.make_fsm(avatar);
		_ai.make_fsm(avatar);
	}

	[Fact]
	public void character_and_ai_machines_move_the_unit_through_its_states()
	{
		build_unit();
		// AI waiting has put the character in stand.
		Assert.Equal(StateID.ai_waiting, _con.get_cur_ai_state_id());
		Assert.Equal(StateID.stand, _con.get_cur_state_id());

		// run.enter starts the move, run.exit stops it.
		_con.change_state(StateID.run);
		Assert.True(_move._b_moving);
		Assert.Equal(StateID.stand, _st.get_prev_state_id());
		_st.Update();
		_con.change_state(StateID.stand);
		Assert.False(_move._b_moving);

		// ai_posture.enter puts the character in posture; its execute sees the clip finished
		// (no animation) and goes back to waiting, whose enter stands the character again.
		_con.change_state_ai(StateID.ai_posture);
		Assert.Equal(StateID.posture, _con.get_cur_state_id());
		_ai.Update();
		Assert.Equal(StateID.ai_waiting, _con.get_cur_ai_state_id());
		Assert.Equal(StateID.ai_posture, _con.get_prev_ai_state_id());
		Assert.Equal(StateID.stand, _con.get_cur_state_id());
	}
}
