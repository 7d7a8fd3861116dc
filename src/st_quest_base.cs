/*
 * Builds and runs the state machine that carries one quest through loading, stage start, play,
 * stage end, result settling, rewards, completion or failure, and removal. make_fsm creates one
 * instance each of eleven nested state classes, binds every one to the same obj_quest and
 * registers them in a new FSMSystem, then parks the machine in the wait state. Each state reads
 * the quest's current qt_transition, applies its configured qt_condi actions (dialogs, camera,
 * team placement, input lock, UI panels, sound, game init) and moves on with
 * _o_quest.change_state. Many moves happen in callbacks fired by a dialog panel, the scene loader
 * or a network reply rather than in enter or execute. Shared progress lives in singleton managers
 * such as mgr_quest, mgr_gui and mgr_blackboard, not in the states.
 */
using System.Collections.Generic;
using UnityEngine;



//---------------------------------------
//
//	st_quest_base.
//---------------------------------------
public class st_quest_base : obj_state
{
	public st_quest_base()
    {
	}

	public void Start()
	{
	}

	/// <summary>
	/// Every state gets the same p_quest as owner before it is registered, so every change_state
	/// call made by these states acts on this one quest. The state objects are created fresh on
	/// each call, so their fields (timers, cached conditions, reward lists) start from their
	/// initial values for each quest.
	/// </summary>
	public override void make_fsm(obj_quest p_quest)
	{
		state_wait a = new state_wait ();
		a.set_owner(p_quest);

		state_start b = new state_start ();
		b.set_owner(p_quest);

		state_process c = new state_process ();
		c.set_owner(p_quest);

		state_end d = new state_end ();
		d.set_owner(p_quest);

		state_complete e = new state_complete ();
		e.set_owner(p_quest);

		state_fail f = new state_fail ();
		f.set_owner(p_quest);

		state_remove_quest g = new state_remove_quest ();
		g.set_owner(p_quest);

		state_load_scene h = new state_load_scene ();
		h.set_owner(p_quest);

        state_reward i = new state_reward();
        i.set_owner(p_quest);

        state_update_info j = new state_update_info();
        j.set_owner(p_quest);

        state_hidden_quest k = new state_hidden_quest();
        k.set_owner(p_quest);

        // A new FSMSystem replaces whatever _fsm held before. Registration order differs from
        // creation order (the removal state is added last), and the change_state call below runs
        // only after all eleven states are added.
        _fsm = new FSMSystem ();
		_fsm.add_state (a);
		_fsm.add_state (b);
		_fsm.add_state (c);
		_fsm.add_state (d);
		_fsm.add_state (e);
		_fsm.add_state (f);
		_fsm.add_state (h);
        _fsm.add_state(j);
        _fsm.add_state(i);
        _fsm.add_state(k);
        _fsm.add_state (g);

		// The machine starts in qt_wait. state_wait never changes state itself, so whatever moves
		// the quest onward has to call change_state from outside that state.
		this.change_state(StateID.qt_wait);
	}

	/// <summary>
	/// Idle holding state: it only measures how long the quest has been waiting, restarting the
	/// count on every entry.
	/// </summary>
	public class state_wait : FSMState
	{
		float _cur_time;
		float _holding_time = 1.0f;


		public state_wait()
		{
			this.stateID = StateID.qt_wait;
		}

		public override void enter()
		{
			// Reset on each entry so _cur_time measures time since the latest entry rather than
			// since the state object was built.
			_cur_time = 0.0f;

			if( mgr_gui.singleton != null )
			{
			}
		}

		public override void exit()
		{
		}

		public override void execute()
		{
			// Time.deltaTime is the duration of the last frame in seconds, so after 60 frames at
			// 60 fps _cur_time is about 1.0.
			_cur_time += Time.deltaTime;
		}

		private void _query_result()
		{
		}
	}

	/// <summary>
	/// Entered after the last stage of a quest has ended, because state_end goes here when
	/// change_next_stage returns null. Input is locked from enter until exit, and every path
	/// through this state ends in query_finish, which moves on to qt_reward.
	/// </summary>
	public class state_update_info : FSMState
	{
		public state_update_info()
		{
			this.stateID = StateID.qt_update;
		}

		public override void enter()
		{
			// Locked here and released in exit, so the player cannot act while the quest result is
			// being settled.
			mgr_input.singleton.set_lock_control(true);

			// A quest whose get_reward() is zero or negative skips the experience step and goes
			// straight on to the reward state.
			if( _o_quest.get_reward() <= 0 )
			{
				query_finish();
				return;
			}

			if (mgr_network.singleton._b_single)
			{
			}
			else
            {
				int val_exp = _o_quest.get_exp ();
			}

			// Both the zero-reward path and this path end in query_finish, so entering this state
			// always leads to qt_reward from within enter itself.
			query_finish ();
		}

		public override void exit()
		{
			mgr_input.singleton.set_lock_control(false);
		}

		public override void execute()
		{
		}

		/// <summary>
		/// Network result handler: it recalculates the player avatar's experience and then
		/// continues to the reward state, like the other paths.
		/// </summary>
		public void query_update(FenteRio.packet_update_game_result.response _resp)
		{
			mgr_obj.singleton.calc_exp_self_avatar(true);

			query_finish();
		}

		/// <summary>
		/// Offline experience path. Only a positive get_exp() value is applied, followed by a
		/// level-up check; zero or negative experience changes nothing before the hand-off to
		/// qt_reward.
		/// </summary>
		private void query_single()
		{
			int val_exp = _o_quest.get_exp ();

			UnityEngine.Debug.Log (string.Format ("---->state_update_info query_single exp {0}", val_exp));

			if (val_exp > 0) {
				mgr_obj.singleton.calc_exp_self_avatar (val_exp);
				mgr_obj.singleton.level_up_self_avatar ();
			}

			query_finish();
		}

		/// <summary>
		/// Single exit point of this state; every path that finishes settling ends here in
		/// qt_reward.
		/// </summary>
		private void query_finish()
		{
			_o_quest.change_state(StateID.qt_reward);
		}
	}

	/// <summary>
	/// Decides, from the stored quest-end reply, whether a hidden dungeon follows the quest;
	/// without one the quest goes on to completion.
	/// </summary>
	public class state_hidden_quest : FSMState
	{
		public state_hidden_quest()
		{
			this.stateID = StateID.qt_hidden_quest;
		}

		public override void enter()
		{
			UnityEngine.Debug.Log( string.Format( "state_hidden_quest", ( 0 ) ) );

            // Reads the reply kept by mgr_quest rather than a parameter, so it depends on the
            // quest-end reply having been stored before this state is entered.
            FenteRio.packet_quest_end.response _resp = mgr_quest.singleton._quest_end_resp;
            // A missing reply and a reply without _st_hidden_dungeon are handled alike: both jump
            // to qt_complete and return.
            if (_resp == null)
            {
                _o_quest.change_state(StateID.qt_complete);
                return;
            }

            if (_resp._st_hidden_dungeon == null)
            {
                _o_quest.change_state(StateID.qt_complete);
                return;
            }

			// With a hidden dungeon present, enter only fetches a popup depth and reports through
			// log_reporter; it makes no change_state call here.
			int _z_order = mgr_gui.singleton.get_popup_depth_front(0);

            log_reporter.ReportError("deprecated");
		}

		public override void exit()
		{
		}

		public override void execute()
		{
		}
		/// <summary>
		/// Moves the quest on to qt_complete; the p_val argument plays no part in that.
		/// </summary>
		private void query_hidden_qt(int p_val)
		{
			UnityEngine.Debug.Log( "state_hidden_quest ---> query_hidden_qt" );
			_o_quest.change_state(StateID.qt_complete);
		}
	}

	/// <summary>
	/// Clears the lobby UI, asks the loader for the next scene and, once the loader reports the
	/// scene, starts the quest's current stage.
	/// </summary>
	public class state_load_scene : FSMState
	{
		public state_load_scene()
		{
			this.stateID = StateID.qt_load_scene;
		}

		public override void enter()
		{
			UnityEngine.Debug.Log( string.Format( "state_load_scene", ( 0 ) ) );

			// Each manager is checked for null separately, so a missing GUI manager still lets the
			// scene request go out.
			if (null != mgr_gui.singleton)
			{
				mgr_gui.singleton.disappear_lobby_eco_bar ();

				mgr_gui.singleton.request_finish_current_panel ();
			}

			if (null != mgr_loader.singleton)
			{
				// The completion callback is installed before request_next_scene is called, so it
				// is in place whenever the loader finishes. The argument 2 is passed to the loader
				// as it stands.
				mgr_loader.singleton._query_compl = new query_scene (query_scene);
				mgr_loader.singleton.request_next_scene (2);
			}
		}

		public override void exit()
		{
		}

		public override void execute()
		{
		}

		/// <summary>
		/// Loader callback. The change to qt_start is requested before query_def_scene is called,
		/// so the start state is chosen before the loader finishes its default scene handling.
		/// </summary>
		private void query_scene(scene_info _info)
		{
			UnityEngine.Debug.Log( string.Format( "{0}", ( _info.info_sc_name ) ) );

			_o_quest.change_state(StateID.qt_start);

			if (null != mgr_loader.singleton)
			{
				mgr_loader.singleton.query_def_scene (_info);
			}
		}
	}

	/// <summary>
	/// Runs the transition's completion actions after the reward step, then removes the quest.
	/// Removal happens at once, after a completion dialog and its follow-up actions, or, when the
	/// transition defines completion checks, in execute once those checks pass.
	/// </summary>
	public class state_complete : FSMState
	{
		/// <summary>
		/// Dialog panel opened by the most recent query_dgs_load; dgs_query drives it node by node.
		/// </summary>
		ui_panel_qt_dialog _pl_dialog;

		/// <summary>
		/// _condi_end holds the transition's _condi_complete and is applied in enter; _condi_e_end
		/// holds _condi_e_complete and is applied by query_interface after a completion dialog
		/// closes.
		/// </summary>
		qt_condi _condi_end;

		qt_condi _condi_e_end;
		/// <summary>
		/// True when the transition defines completion checks. While it is true, enter and
		/// query_interface never remove the quest themselves, and removal is left to execute.
		/// </summary>
		bool _b_condi_p;

		public state_complete()
		{
			this.stateID = StateID.qt_complete;
		}

		public override void enter()
		{
			UnityEngine.Debug.Log( string.Format( "-----------------------state_complete", ( 0 ) ) );

			// The clear grade and the team reset happen only when the player's control object
			// exists; without it the rest of enter still runs.
			obj_control self = mgr_obj.singleton._ctl_self;
			if( null != self )
			{
				mgr_quest.singleton.set_clear_grade();

				obj_avatar_team team = self.get_active_avatar_team();

				if( null != team )
				{
					team.reset_info_all();
				}
			}

			if (_o_quest != null)
			{
				// Analytics event carrying the quest type and id as strings. It is sent before the
				// transition is examined, so it goes out even when there is no transition.
				mgr_ad_plugin.singleton.send_event("QUEST", _o_quest.get_type().ToString(), "QUEST SUCCESS", _o_quest.get_quest_id().ToString(), 0);
			}

			// No current transition means there are no completion actions to play, so the quest
			// goes straight to removal.
			qt_transition _transi = _o_quest.get_curr_transition();
			if (null == _transi)
			{
				_o_quest.change_state(StateID.qt_remove_quest);
				return;
			}

			_condi_end = _transi._condi_complete;

			_condi_e_end = _transi._condi_e_complete;

			_b_condi_p = _transi.is_exist_condi_complete();

			// Dispatch on the single completion action. From enter, only a null action, the dialog
			// path (through query_interface) and the check_child path can reach qt_remove_quest;
			// the other single action types only apply their effect here.
			if (null != _condi_end)
			{
				// Dialog action: the resource index can be overridden from the quest's form table.
				// For example, with _form set and get_value returning 7, _res_idx becomes 7 before
				// the request; a result of -1, or no form at all, keeps the configured _res_idx
				// and only logs.
				if (_condi_end._type == e_qt_condi._e_dialog)
				{
					int _new_idx = -1;

					if (_condi_end._form != e_quest_form_type._none)
					{
						info_quest_form _ifomr = _o_quest.get_form();

						if (_ifomr != null)
						{
							_new_idx = _ifomr.get_value (_condi_end._form);

							if (_new_idx > -1)
							{
								// This writes into the shared qt_condi object, so the overridden
								// index stays in place for any later use of the same condition.
								_condi_end._res_idx = _new_idx;

							} 
							else
							{
								UnityEngine.Debug.Log( string.Format( "{0}, {1}, {2} is not exist quest form", _condi_end._type, _condi_end._form, _new_idx ) );
							}
						} 
						else
						{
							UnityEngine.Debug.Log( string.Format( "{0}, {1} is not exist quest form", _condi_end._type, _condi_end._form ) );
						}
					}

					// The dialog loads asynchronously. query_dgs_load receives the checker, and
					// the follow-up actions in _condi_e_end run only after the panel calls back.
					mgr_dgs.singleton.request_dgs (_condi_end._res_idx, new query_dgs_load (query_dgs_load));
				}
				else if (_condi_end._type == e_qt_condi._e_cam_pos)
				{
					if (null != mgr_loader.singleton)
					{
						db_scene pl = mgr_loader.singleton._db_scene;
						if (null != pl)
						{
							pd_look_game_point _point = pl.get_camera_info (_condi_end._camera);

							if (null != _point)
							{
								mgr_loader.singleton._dh_cam.setting_cam (_point.gameObject.transform, _point._tf_target.transform);

							} 
							else
							{
								Camera _cam = pl.get_camera (_condi_end._camera);
								obj_battle_area _area = pl.get_battle_area (_condi_end._battle_area);

								if (null != _cam && null != _area)
								{
									mgr_loader.singleton._dh_cam.setting_cam (_cam.gameObject.transform, _area._tf_center);
								}
							}

							// Whichever placement was used, a true _boolean copies _time into the
							// camera's distance damping; with _boolean false the damping is not
							// touched.
							if (_condi_end._boolean)
							{
								mgr_loader.singleton._dh_cam._dist_damping = _condi_end._time;
							}
						}
					}
				}
				else if (_condi_end._type == e_qt_condi._e_player_pos)
				{
					// Team placement. The active team is first reset to its initial transforms,
					// then slots 0 to 4 of group _tf_group receive the scene's team positions one
					// by one. If the scene database is missing, only the reset happens.
					if (null != mgr_loader.singleton)
					{
						db_scene p_db = mgr_loader.singleton._db_scene;

						obj_control p_con = mgr_obj.singleton.get_self_control ();
						p_con.set_active_team_init_transform ();

						if (null != p_db)
						{
							for (int i = 0; i < 5; ++i)
							{
								Transform p_tf = p_db.get_team_pos (_condi_end._tf_group, i);

								if (null != p_con)
								{
									p_con.set_tf_active_team (_condi_end._tf_group, i, p_tf);
								}
							}
						}
					}
				}
				else if (_condi_end._type == e_qt_condi._e_player_active)
				{
					// Enables or disables the player's active team according to _boolean; this is
					// done only while a loader exists.
					if (null != mgr_loader.singleton)
					{
						obj_control p_con = mgr_obj.singleton.get_self_control ();

						if (null != p_con)
						{
							p_con.set_eanble_active_team (_condi_end._boolean);
						}
					}
				}
				else if (_condi_end._type == e_qt_condi._e_player_state_ai)
				{
					// Switches the player's AI state to the state stored in _condi_end._state.
					if (null != mgr_loader.singleton)
					{
						obj_control p_con = mgr_obj.singleton.get_self_control ();

						if (null != p_con)
						{
							p_con.change_state_ai (_condi_end._state);
						}
					}
				}
				else if (_condi_end._type == e_qt_condi._e_input_active)
				{
					// _boolean is passed straight to the input manager: true locks player control
					// and false releases it, as the lock in enter and release in exit of the other
					// states show.
					mgr_input.singleton.set_lock_control( _condi_end._boolean );
				}
				else if (_condi_end._type == e_qt_condi._e_calc_fov_active)
				{
					mgr_blackboard.singleton.set_calc_fov (_condi_end._boolean);
				}
				else if (_condi_end._type == e_qt_condi._e_player_ui_char_info)
				{
					mgr_obj.singleton.view_hud_char_info (_condi_end._boolean);
				}
				else if (_condi_end._type == e_qt_condi._e_play_bgm)
				{
					// A _delete of zero passes true to play_bgmusic and any other value passes
					// false; _res_idx selects the track.
					if (0 == _condi_end._delete)
					{
						mgr_sound.singleton.play_bgmusic (_condi_end._res_idx, true);

					}
					else
					{
						mgr_sound.singleton.play_bgmusic (_condi_end._res_idx, false);
					}
				}
				else if (_condi_end._type == e_qt_condi._e_play_sfx)
				{
					mgr_sound.singleton.play_sfx (_condi_end._res_idx);
				}
                else if (_condi_end._type == e_qt_condi._e_game_init)
                {
					// Game-initialisation action. _boolean picks what is prepared: the active
					// quest when true, the active tutorial when false. Afterwards the player's
					// active team is put on the blackboard with shadows on, and death checking
					// starts.
					if (_condi_end._boolean)
                    {
                        mgr_quest.singleton.pre_start_process(mgr_quest.singleton._active_quest);
                    }
                    else
                    {
                        mgr_quest.singleton.pre_start_process(mgr_quest.singleton._active_tut);
                    }

                    obj_control player_con = mgr_obj.singleton.get_self_control ();
					if (null != player_con)
                    {
                        player_con.add_active_team_into_blackboard ();

                        player_con.set_active_team_shadow (true);

                    }

                    // Death checking starts even when no player control exists, because this call
                    // sits outside the null check.
                    mgr_quest.singleton.start_check_dead ();
                }
				else if (_condi_end._type == e_qt_condi._e_check_child)
				{
					// Composite action whose children run in array order. _b_quest stays true
					// unless some child has to finish asynchronously (a dialog, a load_scene child
					// or a qt_result interface child); only when it stays true does enter move on
					// by itself.
					bool _b_quest = true;

					// An empty child array skips the loop and leaves _b_quest true, which leads
					// straight to the removal check below.
					if( null != _condi_end && _condi_end._child_condi.Length > 0 )
					{
						foreach (qt_condi _child in _condi_end._child_condi)
						{
							// Dialog children use the same form-table override as a single dialog
							// action, and each one starts its own request. Several dialog children
							// would each call back into query_dgs_load, which keeps only the
							// latest panel in _pl_dialog.
							if (_child._type == e_qt_condi._e_dialog)
							{
								int _new_idx = -1;

								if (_child._form != e_quest_form_type._none)
								{
									info_quest_form _ifomr = _o_quest.get_form();

									if (_ifomr != null)
									{
										_new_idx = _ifomr.get_value (_child._form);

										if (_new_idx > -1)
										{
											_child._res_idx = _new_idx;
										} 
										else
										{
											UnityEngine.Debug.Log( string.Format( "{0}, {1}, {2} is not exist quest form", _child._type, _child._form, _new_idx ) );
										}
									} 
									else
									{
										UnityEngine.Debug.Log( string.Format( "{0}, {1} is not exist quest form", _child._type, _child._form ) );
									}
								}

								// Cleared before the request, so the quest waits for the dialog's
								// callback instead of being removed while the dialog is on screen.
								_b_quest = false;

								mgr_dgs.singleton.request_dgs (_child._res_idx, new query_dgs_load (query_dgs_load));
							}
							else if (_child._type == e_qt_condi._e_play_bgm)
							{
								if (0 == _child._delete)
								{
									mgr_sound.singleton.play_bgmusic (_child._res_idx, true);

								}
								else
								{
									mgr_sound.singleton.play_bgmusic (_child._res_idx, false);
								}
							}
							else if (_child._type == e_qt_condi._e_play_sfx)
							{
								mgr_sound.singleton.play_sfx (_child._res_idx);
							}
							else if (_child._type == e_qt_condi._e_game_init)
							{
								if (_child._boolean)
								{
									mgr_quest.singleton.pre_start_process (mgr_quest.singleton._active_quest);
								}
								else
								{
									mgr_quest.singleton.pre_start_process (mgr_quest.singleton._active_tut);
								}

								obj_control player_con = mgr_obj.singleton.get_self_control ();
								if (null != player_con)
								{
									player_con.add_active_team_into_blackboard ();
									player_con.set_active_team_shadow (true);
								}

								mgr_quest.singleton.start_check_dead ();
							}
							else if (_child._type == e_qt_condi._e_input_active)
							{
								mgr_input.singleton.set_lock_control( _child._boolean );
							}
							else if (_child._type == e_qt_condi._e_calc_fov_active)
							{
								mgr_blackboard.singleton.set_calc_fov (_child._boolean);
							}
							else if (_child._type == e_qt_condi._e_cam_pos)
							{
								if (null != mgr_loader.singleton)
								{
									db_scene pl = mgr_loader.singleton._db_scene;
									if (null != pl)
									{
										pd_look_game_point _point = pl.get_camera_info (_child._camera);

										if (null != _point)
										{
											mgr_loader.singleton._dh_cam.setting_cam (_point.gameObject.transform, _point._tf_target.transform);

										} 
										else
										{
											Camera _cam = pl.get_camera (_child._camera);
											obj_battle_area _area = pl.get_battle_area (_child._battle_area);

											if (null != _cam && null != _area)
											{
												mgr_loader.singleton._dh_cam.setting_cam (_cam.gameObject.transform, _area._tf_center);
											}
										}

										if (_child._boolean)
										{
											mgr_loader.singleton._dh_cam._dist_damping = _child._time;
										}
									}
								}
							}
							else if (_child._type == e_qt_condi._e_player_pos)
							{
								if (null != mgr_loader.singleton)
								{
									db_scene p_db = mgr_loader.singleton._db_scene;

									obj_control p_con = mgr_obj.singleton.get_self_control ();
									p_con.set_active_team_init_transform ();

									if (null != p_db)
									{
										for (int i = 0; i < 5; ++i)
										{
											Transform p_tf = p_db.get_team_pos (_child._tf_group, i);

											if (null != p_con)
											{
												p_con.set_tf_active_team (_child._tf_group, i, p_tf);
											}
										}
									}
								}
							}
							else if (_child._type == e_qt_condi._e_player_active)
							{
								if (null != mgr_loader.singleton)
								{
									obj_control p_con = mgr_obj.singleton.get_self_control ();

									if (null != p_con)
									{
										p_con.set_eanble_active_team (_child._boolean);
									}
								}
							}
							else if (_child._type == e_qt_condi._e_player_state_ai)
							{
								if (null != mgr_loader.singleton)
								{
									obj_control p_con = mgr_obj.singleton.get_self_control ();

									if (null != p_con)
									{
										p_con.change_state_ai (_child._state);
									}
								}
							}
							else if (_child._type == e_qt_condi._e_player_ui_char_info)
							{
								mgr_obj.singleton.view_hud_char_info (_child._boolean);
							}
							else if (_child._type == e_qt_condi._e_interface)
							{
								if (_child._e_qt_interface == e_qt_interface._e_pl_skill)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_skill_slot();
									}
									else
									{
										// The skill slot is shown only while an input control is
										// selected; with none selected, nothing is shown.
										if( null != mgr_input.singleton._con_seleted )
										{
											mgr_gui.singleton.request_skill_slot( mgr_input.singleton._con_seleted );
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_bottom_left)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud_bottom_left();
									}
									else
									{
										mgr_gui.singleton.request_hud_bottom_left();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_main)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_lobby_main();
									}
									else
									{
										mgr_gui.singleton.request_lobby_main();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_current)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.request_finish_current_panel();
									}
									else
									{
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_hud)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud();
									}
									else
									{
										mgr_gui.singleton.request_hud();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_hud_char)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_hud_char();
									}
									else
									{
										mgr_gui.singleton.request_tut_hud_char();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_notice)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_notice();
									}
									else
									{
										// The tutorial notice takes its resource index and its
										// time value from the same child.
										mgr_gui.singleton.request_tut_notice( _child._res_idx, _child._time );
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_arrow)
								{
									if( _child._delete > 0 )
									{
										// _code identifies which tutorial arrow to hide or show.
										mgr_gui.singleton.disappear_tut_arrow( _child._code );
									}
									else
									{
										mgr_gui.singleton.request_tut_arrow( _child._code );
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_click)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_click();
									}
									else
									{
										ui_panel_tut_click pl = mgr_gui.singleton.request_tut_click();
										if (_child._e_qt_interface == e_qt_interface._e_pl_skill && null != mgr_gui.singleton._pl_skill_slot)
										{
											ui_panel_base pr = mgr_gui.singleton._pl_skill_slot;
											pl.set_info (pr, _child);
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_qt_result)
								{
									// A result-panel child also holds the quest in this state, as
									// a dialog child does, so enter does not remove it.
									_b_quest = false;
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_boss_ui)
								{
									UnityEngine.Debug.Log( string.Format( " ****************************** _qt_end._e_qt_interface" ) );

									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud_boss();
									}
									else
									{
										// The boss HUD needs the boss container from mgr_quest;
										// when there is none, the request is skipped.
										obj_container ob = mgr_quest.singleton.get_boss();
										if (null != ob)
										{
											mgr_gui.singleton.request_hud_boss (ob);
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_view_hud)
								{
									// Passes false to active_hud_for_pd when _delete is positive
									// and true otherwise, rather than requesting or hiding a
									// panel.
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.active_hud_for_pd (false);
									}
									else
									{
										mgr_gui.singleton.active_hud_for_pd (true);
									}
								}
							}
							else if (_child._type == e_qt_condi._e_load_scene)
							{
								// A load_scene child also holds the quest in this state, so enter
								// does not remove it.
								_b_quest = false;

								if (null != mgr_loader.singleton)
								{
								}
							}
						}
					}

					// Removal from enter needs both conditions: no child is pending, and the
					// transition has no completion checks. When checks exist, execute does the
					// removal.
					if (_b_quest)
					{
						if( _b_condi_p == false )
						{
							_o_quest.change_state (StateID.qt_remove_quest);
						}
					}
				}
			} 
			else
			{
				// No completion action at all: the quest is removed now unless completion checks
				// exist, in which case execute waits for them.
				if( _b_condi_p == false )
				{
					_o_quest.change_state (StateID.qt_remove_quest);
				}
			}
		}

		public override void exit()
		{
		}

		/// <summary>
		/// Polled every frame while the quest is in qt_complete. It moves on only when the
		/// transition exists, has completion checks and check_complete() returns true; any failed
		/// test returns, and the check repeats on the next frame.
		/// </summary>
		public override void execute()
		{
			qt_transition _transi = _o_quest.get_curr_transition();

			if (null == _transi)
			{
				return;
			}

			if (_transi.is_exist_condi_complete() == false)
			{
				return;
			}

			if( _transi.check_complete() == false )
			{
				return;
			}

			_o_quest.change_state(StateID.qt_remove_quest);
		}

		/// <summary>
		/// Dialog-load callback. A null checker, or one without an interface object, skips the
		/// dialog and runs the follow-up actions at once. Otherwise the dialog panel is fetched
		/// from the interface object, the checker's node callback is pointed at dgs_query and the
		/// panel's finish callback at query_interface, and the panel is started and published to
		/// mgr_gui. If the interface object has no ui_panel_qt_dialog, nothing further is triggered
		/// from here.
		/// </summary>
		private void query_dgs_load(dgs_checker p_checker)
		{
			if (null == p_checker)
			{
				query_interface ();
				return;
			}

			if( null != p_checker._interface )
			{
				_pl_dialog = p_checker._interface.GetComponent<ui_panel_qt_dialog> ();

				if( null != _pl_dialog )
				{
					// Both callbacks are wired before start_panel, so the panel can report its
					// nodes and its end back to this state from the first node on.
					p_checker._query = new query_dgs_condi (dgs_query);

					_pl_dialog.set_dgs_checker (p_checker);

					_pl_dialog._query = new query_empty (query_interface);

					_pl_dialog.start_panel();

					mgr_gui.singleton._pl_qt_dialog = _pl_dialog;
				}
			}
			else
			{
				query_interface ();
			}
		}



		/// <summary>
		/// Dialog node callback. A parent node shows its first child, index 0 of _lst_condi, so a
		/// parent needs at least one child; an end node asks the panel to finish. Other node types
		/// are ignored here.
		/// </summary>
		private void dgs_query(dgs_condi p_condi)
		{
			if (p_condi._type == e_dgs_type._parent)
			{
				dgs_condi _child = p_condi._lst_condi [0];

				_pl_dialog.set_dgs_condi (_child);

			}
			else if (p_condi._type == e_dgs_type._end)
			{
				_pl_dialog.request_finish ();
			}
		}

		/// <summary>
		/// Follow-up after a completion dialog: runs _condi_e_end. It handles the same child kinds
		/// as enter plus a next-step selection, but has no dialog branch, and here a qt_result
		/// child does not hold the quest. Removal still waits while a load_scene child is present
		/// or completion checks exist.
		/// </summary>
		private void query_interface()
		{
			if( null != _condi_e_end )
			{
				if( _condi_e_end._type == e_qt_condi._e_check_child )
				{
					bool _b_quest = true;

					if( _condi_e_end._child_condi.Length > 0 )
					{
						foreach (qt_condi _child in _condi_e_end._child_condi)
						{
							if (_child._type == e_qt_condi._e_cam_pos)
							{
								if (null != mgr_loader.singleton)
								{
									db_scene pl = mgr_loader.singleton._db_scene;
									if (null != pl)
									{
										pd_look_game_point _point = pl.get_camera_info (_child._camera);

										if (null != _point)
										{
											mgr_loader.singleton._dh_cam.setting_cam (_point.gameObject.transform, _point._tf_target.transform);

										} 
										else
										{
											Camera _cam = pl.get_camera (_child._camera);
											obj_battle_area _area = pl.get_battle_area (_child._battle_area);

											if (null != _cam && null != _area)
											{
												mgr_loader.singleton._dh_cam.setting_cam (_cam.gameObject.transform, _area._tf_center);
											}
										}

										if (_child._boolean)
										{
											mgr_loader.singleton._dh_cam._dist_damping = _child._time;
										}
									}
								}
							}
							else if (_child._type == e_qt_condi._e_input_active)
							{
								mgr_input.singleton.set_lock_control( _child._boolean );
							}
							else if (_child._type == e_qt_condi._e_calc_fov_active)
							{
								mgr_blackboard.singleton.set_calc_fov (_child._boolean);
							}
							else if (_child._type == e_qt_condi._e_player_pos)
							{
								if (null != mgr_loader.singleton)
								{
									db_scene p_db = mgr_loader.singleton._db_scene;

									obj_control p_con = mgr_obj.singleton.get_self_control ();
									p_con.set_active_team_init_transform ();

									if (null != p_db)
									{
										for (int i = 0; i < 5; ++i)
										{
											Transform p_tf = p_db.get_team_pos (_child._tf_group, i);

											if (null != p_con)
											{
												p_con.set_tf_active_team (_child._tf_group, i, p_tf);
											}
										}
									}
								}
							}
							else if (_child._type == e_qt_condi._e_player_active)
							{
								if (null != mgr_loader.singleton)
								{
									obj_control p_con = mgr_obj.singleton.get_self_control ();

									if (null != p_con)
									{
										p_con.set_eanble_active_team (_child._boolean);
									}
								}
							}
							else if (_child._type == e_qt_condi._e_player_state_ai)
							{
								if (null != mgr_loader.singleton)
								{
									obj_control p_con = mgr_obj.singleton.get_self_control ();

									if (null != p_con)
									{
										p_con.change_state_ai (_child._state);
									}
								}
							}
							else if (_child._type == e_qt_condi._e_play_bgm)
							{
								if (0 == _child._delete)
								{
									mgr_sound.singleton.play_bgmusic (_child._res_idx, true);

								}
								else
								{
									mgr_sound.singleton.play_bgmusic (_child._res_idx, false);
								}
							}
							else if (_child._type == e_qt_condi._e_play_sfx)
							{
								mgr_sound.singleton.play_sfx (_child._res_idx);
							}
							else if (_child._type == e_qt_condi._e_game_init)
							{
								if (_child._boolean)
								{
									mgr_quest.singleton.pre_start_process (mgr_quest.singleton._active_quest);
								}
								else
								{
									mgr_quest.singleton.pre_start_process (mgr_quest.singleton._active_tut);
								}

								obj_control player_con = mgr_obj.singleton.get_self_control ();
								if (null != player_con)
								{
									player_con.add_active_team_into_blackboard ();
									player_con.set_active_team_shadow (true);
								}

								mgr_quest.singleton.start_check_dead ();
							}
							else if (_child._type == e_qt_condi._e_player_ui_char_info)
							{
								mgr_obj.singleton.view_hud_char_info (_child._boolean);
							}
							else if (_child._type == e_qt_condi._e_interface)
							{
								if (_child._e_qt_interface == e_qt_interface._e_pl_skill)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_skill_slot();
									}
									else
									{
										if( null != mgr_input.singleton._con_seleted )
										{
											mgr_gui.singleton.request_skill_slot( mgr_input.singleton._con_seleted );
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_bottom_left)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud_bottom_left();
									}
									else
									{
										mgr_gui.singleton.request_hud_bottom_left();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_main)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_lobby_main();
									}
									else
									{
										mgr_gui.singleton.request_lobby_main();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_current)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.request_finish_current_panel();
									}
									else
									{
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_hud)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud();
									}
									else
									{
										mgr_gui.singleton.request_hud();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_hud_char)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_hud_char();
									}
									else
									{
										mgr_gui.singleton.request_tut_hud_char();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_notice)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_notice();
									}
									else
									{
										mgr_gui.singleton.request_tut_notice( _child._res_idx, _child._time );
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_arrow)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_arrow( _child._code );
									}
									else
									{
										mgr_gui.singleton.request_tut_arrow( _child._code );
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_click)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_click();
									}
									else
									{
										ui_panel_tut_click pl = mgr_gui.singleton.request_tut_click();
										if (_child._e_qt_interface == e_qt_interface._e_pl_skill && null != mgr_gui.singleton._pl_skill_slot)
										{
											ui_panel_base pr = mgr_gui.singleton._pl_skill_slot;
											pl.set_info (pr, _child);
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_qt_result)
								{
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_select_next_step)
								{
									// Only _e_next_scenario changes anything: it sets
									// _b_next_quest on the quest, and the other next-step values
									// leave the quest as it is.
									if (_o_quest._e_next_step == e_qt_next_step._e_home)
									{

									}
									else if (_o_quest._e_next_step == e_qt_next_step._e_next_dungeon)
									{

									}
									else if (_o_quest._e_next_step == e_qt_next_step._e_next_scenario)
									{
										_o_quest._b_next_quest = true;

									}
									else if (_o_quest._e_next_step == e_qt_next_step._e_pre_dungeon)
									{

									}
									else if (_o_quest._e_next_step == e_qt_next_step._e_replay)
									{
										UnityEngine.Debug.Log( string.Format( "query_interface ----> {0} 1", _o_quest._e_next_step ) );

									}
									else if (_o_quest._e_next_step == e_qt_next_step._e_select_dungeon)
									{

									}

								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_boss_ui)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud_boss();
									}
									else
									{
										obj_container ob = mgr_quest.singleton.get_boss();
										if (null != ob)
										{
											mgr_gui.singleton.request_hud_boss (ob);
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_view_hud)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.active_hud_for_pd (false);
									}
									else
									{
										mgr_gui.singleton.active_hud_for_pd (true);
									}
								}
							}
							else if (_child._type == e_qt_condi._e_load_scene)
							{
								_b_quest = false;

								if (null != mgr_loader.singleton)
								{
									UnityEngine.Debug.Log( string.Format( "state_complete _e_load_scene {0}", _child._res_idx ) );
								}
							}
						}
					}

					if (_b_quest)
					{
						if( _b_condi_p == false )
						{
							_o_quest.change_state (StateID.qt_remove_quest);
						}
					}
				}
				else if( _condi_e_end._type == e_qt_condi._e_load_scene )
				{
					if( null != mgr_loader.singleton )
					{
					}
				}
			} 
			else
			{
				// No follow-up action: the same removal rule as in enter applies.
				if( _b_condi_p == false )
				{
					_o_quest.change_state (StateID.qt_remove_quest);
				}
			}
		}

		/// <summary>
		/// Scene-load continuation: removes the quest unless completion checks exist, then hands
		/// the scene info on to the loader's default handling.
		/// </summary>
		private void query_scene(scene_info _info)
		{
			UnityEngine.Debug.Log( string.Format( "{0}", ( _info.info_sc_name ) ) );

			if (!_b_condi_p)
			{
				_o_quest.change_state (StateID.qt_remove_quest);
			}

			if (null != mgr_loader.singleton)
			{
				mgr_loader.singleton.query_def_scene (_info);
			}
		}

		/// <summary>
		/// Result-panel continuation: runs the follow-up actions exactly as a finished dialog
		/// would.
		/// </summary>
		private void query_qt_result()
		{
			query_interface ();
		}
	}

	/// <summary>
	/// Final state of a finished quest. An instance tutorial is marked complete in mgr_quest
	/// instead of being removed; any other quest is removed from the quest manager.
	/// </summary>
	public class state_remove_quest : FSMState
	{
		public state_remove_quest()
		{
			this.stateID = StateID.qt_remove_quest;
		}

		public override void enter()
		{
			// The tutorial record is looked up by quest id, while the removal below takes the
			// quest object itself.
			if( mgr_quest.singleton.is_exist_inst_tuto( _o_quest.get_quest_id() ) )
			{
				mgr_quest.singleton.set_complete_inst_tuto( _o_quest.get_quest_id() );
			}
			else
			{
				mgr_quest.singleton.remove_quest( _o_quest );
			}
		}

		public override void exit()
		{
		}

		public override void execute()
		{
		}
	}

	/// <summary>
	/// Runs when the stage's rule check passes. It locks input, clears skill scene effects,
	/// restores the time scale and plays the end actions, then moves to the next stage (qt_start)
	/// or, after the last stage, to qt_update. Input is released in exit.
	/// </summary>
	public class state_end : FSMState
	{
		ui_panel_qt_dialog _pl_dialog;

		/// <summary>
		/// _condi_end holds the transition's _condi_end and is applied in enter; _condi_e_end runs
		/// in query_interface after an end dialog closes.
		/// </summary>
		qt_condi _condi_end;

		qt_condi _condi_e_end;

		public state_end()
		{
			this.stateID = StateID.qt_end;
		}

		public override void enter()
		{
			if( null != mgr_input.singleton )
			{
				if( null != mgr_input.singleton._con_seleted )
				{
				}

				if( mgr_prologue.singleton.is_Tutorial() == false )
				{
				}

				mgr_input.singleton.set_lock_control(true);
			}

			qt_transition _transi = _o_quest.get_curr_transition();
			// With no transition, the skill effects are always cleared and enter returns without
			// choosing a next state. With one, the clearing is skipped only when the transition
			// sets _skip_clear_skill_scene_effect.
			if( null == _transi )
			{
				mgr_skill_scene_effect.singleton.clear_all_skill_scene_effect();

				return;
			}
			else
			{
				if (!_transi._skip_clear_skill_scene_effect)
				{
					mgr_skill_scene_effect.singleton.clear_all_skill_scene_effect();
				}
			}

            // Any time scale at or below 0.001 is set back to normal speed: 0 or 0.0005 becomes
            // 1.0, while 0.3 is left alone.
            if (Time.timeScale <= 0.001f)
            {
                Time.timeScale = 1.0f;
            }

			_condi_end = _transi._condi_end;

			_condi_e_end = _transi._condi_e_end;

			// End actions. The single types handled are dialog, HUD character info, music, effect
			// sound, game init and check_child. Only a null action, the dialog path and the
			// check_child path advance the stage from here.
			if (null != _condi_end)
			{
				if (_condi_end._type == e_qt_condi._e_dialog)
				{
					int _new_idx = -1;

					if (_condi_end._form != e_quest_form_type._none)
					{
						info_quest_form _ifomr = _o_quest.get_form();

						if (_ifomr != null)
						{
							_new_idx = _ifomr.get_value (_condi_end._form);

							if (_new_idx > -1)
							{
								_condi_end._res_idx = _new_idx;

							} 
							else
							{
								UnityEngine.Debug.Log( string.Format( "{0}, {1}, {2} is not exist quest form", _condi_end._type, _condi_end._form, _new_idx ) );
							}
						} 
						else
						{
							UnityEngine.Debug.Log( string.Format( "{0}, {1} is not exist quest form", _condi_end._type, _condi_end._form ) );
						}
					}

					mgr_dgs.singleton.request_dgs (_condi_end._res_idx, new query_dgs_load (query_dgs_load));
				}
				else if (_condi_end._type == e_qt_condi._e_player_ui_char_info)
				{
					mgr_obj.singleton.view_hud_char_info (_condi_end._boolean);
				}
				else if (_condi_end._type == e_qt_condi._e_play_bgm)
				{
					if( 0 == _condi_end._delete )
					{
						mgr_sound.singleton.play_bgmusic( _condi_end._res_idx, true );

					}
					else
					{
						mgr_sound.singleton.play_bgmusic( _condi_end._res_idx, false );
					}
				}
				else if (_condi_end._type == e_qt_condi._e_play_sfx)
				{
					mgr_sound.singleton.play_sfx( _condi_end._res_idx );
				}
				else if (_condi_end._type == e_qt_condi._e_game_init)
				{
					if (_condi_end._boolean)
					{
						mgr_quest.singleton.pre_start_process(mgr_quest.singleton._active_quest);
					}
					else
					{
						mgr_quest.singleton.pre_start_process(mgr_quest.singleton._active_tut);
					}

					obj_control player_con = mgr_obj.singleton.get_self_control ();
					if (null != player_con)
					{
						player_con.add_active_team_into_blackboard ();

						player_con.set_active_team_shadow (true);

					}

					mgr_quest.singleton.start_check_dead ();
				}
				else if (_condi_end._type == e_qt_condi._e_check_child)
				{
					// Children run in order. Dialog and load_scene children hold the stage until a
					// callback; otherwise the stage advances after the loop. Unlike the completion
					// state, this pass has no camera, team placement, team activation or AI
					// children.
					bool _b_quest = true;

					if( null != _condi_end && _condi_end._child_condi.Length > 0 )
					{
						foreach (qt_condi _child in _condi_end._child_condi)
						{
							if (_child._type == e_qt_condi._e_dialog)
							{
								int _new_idx = -1;

								if (_child._form != e_quest_form_type._none)
								{
									info_quest_form _ifomr = _o_quest.get_form();

									if (_ifomr != null)
									{
										_new_idx = _ifomr.get_value (_child._form);

										if (_new_idx > -1)
										{
											_child._res_idx = _new_idx;
										} 
										else
										{
											UnityEngine.Debug.Log( string.Format( "{0}, {1}, {2} is not exist quest form", _child._type, _child._form, _new_idx ) );
										}
									} 
									else
									{
										UnityEngine.Debug.Log( string.Format( "{0}, {1} is not exist quest form", _child._type, _child._form ) );
									}
								}

								_b_quest = false;

								mgr_dgs.singleton.request_dgs (_child._res_idx, new query_dgs_load (query_dgs_load));
							}
							else if (_child._type == e_qt_condi._e_play_bgm)
							{
								if (0 == _child._delete)
								{
									mgr_sound.singleton.play_bgmusic (_child._res_idx, true);

								}
								else
								{
									mgr_sound.singleton.play_bgmusic (_child._res_idx, false);
								}
							}
							else if (_child._type == e_qt_condi._e_play_sfx)
							{
								mgr_sound.singleton.play_sfx (_child._res_idx);
							}
							else if (_child._type == e_qt_condi._e_game_init)
							{
								if (_child._boolean)
								{
									mgr_quest.singleton.pre_start_process (mgr_quest.singleton._active_quest);
								}
								else
								{
									mgr_quest.singleton.pre_start_process (mgr_quest.singleton._active_tut);
								}

								obj_control player_con = mgr_obj.singleton.get_self_control ();
								if (null != player_con)
								{
									player_con.add_active_team_into_blackboard ();

									player_con.set_active_team_shadow (true);

								}

								mgr_quest.singleton.start_check_dead ();
							}
							else if (_child._type == e_qt_condi._e_input_active)
							{
								mgr_input.singleton.set_lock_control( _child._boolean );
							}
							else if (_child._type == e_qt_condi._e_calc_fov_active)
							{
								mgr_blackboard.singleton.set_calc_fov (_child._boolean);
							}
							else if (_child._type == e_qt_condi._e_player_ui_char_info)
							{
								mgr_obj.singleton.view_hud_char_info (_child._boolean);
							}
							else if (_child._type == e_qt_condi._e_interface)
							{
								if (_child._e_qt_interface == e_qt_interface._e_pl_skill)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_skill_slot();
									}
									else
									{
										if( null != mgr_input.singleton._con_seleted )
										{
											mgr_gui.singleton.request_skill_slot( mgr_input.singleton._con_seleted );
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_bottom_left)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud_bottom_left();
									}
									else
									{
										mgr_gui.singleton.request_hud_bottom_left();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_main)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_lobby_main();
									}
									else
									{
										mgr_gui.singleton.request_lobby_main();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_current)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.request_finish_current_panel();
									}
									else
									{
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_hud)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud();
									}
									else
									{
										mgr_gui.singleton.request_hud();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_hud_char)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_hud_char();
									}
									else
									{
										mgr_gui.singleton.request_tut_hud_char();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_notice)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_notice();
									}
									else
									{
										mgr_gui.singleton.request_tut_notice( _child._res_idx, _child._time );
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_arrow)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_arrow( _child._code );
									}
									else
									{
										mgr_gui.singleton.request_tut_arrow( _child._code );
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_click)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_click();
									}
									else
									{
										ui_panel_tut_click pl = mgr_gui.singleton.request_tut_click();
										if (_child._e_qt_interface == e_qt_interface._e_pl_skill && null != mgr_gui.singleton._pl_skill_slot)
										{
											ui_panel_base pr = mgr_gui.singleton._pl_skill_slot;
											pl.set_info (pr, _child);
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_boss_ui)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud_boss();
									}
									else
									{
										obj_container ob = mgr_quest.singleton.get_boss();
										if (null != ob)
										{
											mgr_gui.singleton.request_hud_boss (ob);
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_view_hud)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.active_hud_for_pd (false);
									}
									else
									{
										mgr_gui.singleton.active_hud_for_pd (true);
									}
								}
							}
							else if (_child._type == e_qt_condi._e_load_scene)
							{
								_b_quest = false;

								if (null != mgr_loader.singleton)
								{
								}
							}
						}
					}

					// A null result from change_next_stage sends the quest to qt_update for result
					// settling; any other result goes back to qt_start, which plays the start
					// actions of the transition that is then current.
					if (_b_quest )
					{
						if (null == _o_quest.change_next_stage())
						{
							_o_quest.change_state(StateID.qt_update);
						}
						else
						{
							_o_quest.change_state(StateID.qt_start);
						}
					}
				}
			} 
			else
			{
				// No end action: the next state is chosen at once by the same rule.
				if (null == _o_quest.change_next_stage())
				{
					_o_quest.change_state(StateID.qt_update);
				}
				else
				{
					_o_quest.change_state(StateID.qt_start);
				}
			}
		}

		/// <summary>
		/// Releases the input lock taken in enter, whichever way the state is left.
		/// </summary>
		public override void exit()
		{
			mgr_input.singleton.set_lock_control (false);
		}

		public override void execute()
		{
		}

		/// <summary>
		/// Same dialog wiring as in the completion state: with no checker or no interface object,
		/// the follow-up actions run at once.
		/// </summary>
		private void query_dgs_load(dgs_checker p_checker)
		{
			if (null == p_checker)
			{
				query_interface ();
				return;
			}

			if( null != p_checker._interface )
			{
				_pl_dialog = p_checker._interface.GetComponent<ui_panel_qt_dialog> ();

				if( null != _pl_dialog )
				{
					p_checker._query = new query_dgs_condi (dgs_query);

					_pl_dialog.set_dgs_checker (p_checker);

					_pl_dialog._query = new query_empty (query_interface);

					_pl_dialog.start_panel();

					mgr_gui.singleton._pl_qt_dialog = _pl_dialog;
				}
			}
			else
			{
				query_interface ();
			}
		}



		/// <summary>
		/// Dialog node callback for end dialogs: a parent node shows its first child and an end
		/// node finishes the panel.
		/// </summary>
		private void dgs_query(dgs_condi p_condi)
		{
			if (p_condi._type == e_dgs_type._parent)
			{
				dgs_condi _child = p_condi._lst_condi [0];

				_pl_dialog.set_dgs_condi (_child);

			}
			else if (p_condi._type == e_dgs_type._end)
			{
				_pl_dialog.request_finish ();
			}
		}

		/// <summary>
		/// Follow-up end actions after a dialog. The child kinds handled are interface panels,
		/// music, effect sound, game init, input lock, field-of-view calculation, HUD character
		/// info and load_scene. A load_scene child holds the stage; otherwise the stage advances by
		/// the same next-stage rule as in enter.
		/// </summary>
		private void query_interface()
		{
			if( null != _condi_e_end )
			{
				UnityEngine.Debug.Log( string.Format( "state_end  {0}", _condi_e_end._type ) );
				if( _condi_e_end._type == e_qt_condi._e_check_child )
				{
					bool _b_quest = true;

					if( _condi_e_end._child_condi.Length > 0 )
					{
						UnityEngine.Debug.Log( string.Format( "state_end  _child_condi {0}", _condi_e_end._child_condi.Length ) );
						foreach (qt_condi _child in _condi_e_end._child_condi)
						{
							if (_child._type == e_qt_condi._e_interface)
							{
								if (_child._e_qt_interface == e_qt_interface._e_pl_skill)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_skill_slot();
									}
									else
									{
										if( null != mgr_input.singleton._con_seleted )
										{
											mgr_gui.singleton.request_skill_slot( mgr_input.singleton._con_seleted );
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_bottom_left)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud_bottom_left();
									}
									else
									{
										mgr_gui.singleton.request_hud_bottom_left();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_main)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_lobby_main();
									}
									else
									{
										mgr_gui.singleton.request_lobby_main();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_current)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.request_finish_current_panel();
									}
									else
									{
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_hud)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud();
									}
									else
									{
										mgr_gui.singleton.request_hud();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_hud_char)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_hud_char();
									}
									else
									{
										mgr_gui.singleton.request_tut_hud_char();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_notice)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_notice();
									}
									else
									{
										mgr_gui.singleton.request_tut_notice( _child._res_idx, _child._time );
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_arrow)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_arrow( _child._code );
									}
									else
									{
										mgr_gui.singleton.request_tut_arrow( _child._code );
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_click)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_click();
									}
									else
									{
										ui_panel_tut_click pl = mgr_gui.singleton.request_tut_click();
										if (_child._e_qt_interface == e_qt_interface._e_pl_skill && null != mgr_gui.singleton._pl_skill_slot)
										{
											ui_panel_base pr = mgr_gui.singleton._pl_skill_slot;
											pl.set_info (pr, _child);
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_boss_ui)
								{
									UnityEngine.Debug.Log( string.Format( " ****************************** _qt_end._e_qt_interface" ) );

									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud_boss();
									}
									else
									{
										obj_container ob = mgr_quest.singleton.get_boss();
										if (null != ob)
										{
											mgr_gui.singleton.request_hud_boss (ob);
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_view_hud)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.active_hud_for_pd (false);
									}
									else
									{
										mgr_gui.singleton.active_hud_for_pd (true);
									}
								}
							}
							else if (_child._type == e_qt_condi._e_play_bgm)
							{
								if( 0 == _child._delete )
								{
									mgr_sound.singleton.play_bgmusic( _child._res_idx, true );

								}
								else
								{
									mgr_sound.singleton.play_bgmusic( _child._res_idx, false );
								}
							}
							else if (_child._type == e_qt_condi._e_play_sfx)
							{
								mgr_sound.singleton.play_sfx( _child._res_idx );
							}
							else if (_child._type == e_qt_condi._e_game_init)
							{
								if (_child._boolean)
								{
									mgr_quest.singleton.pre_start_process(mgr_quest.singleton._active_quest);
								}
								else
								{
									mgr_quest.singleton.pre_start_process(mgr_quest.singleton._active_tut);
								}

								obj_control player_con = mgr_obj.singleton.get_self_control ();
								if (null != player_con)
								{
									player_con.add_active_team_into_blackboard ();

									player_con.set_active_team_shadow (true);

								}

								mgr_quest.singleton.start_check_dead ();
							}
							else if (_child._type == e_qt_condi._e_input_active)
							{
								mgr_input.singleton.set_lock_control( _child._boolean );
							}
							else if (_child._type == e_qt_condi._e_calc_fov_active)
							{
								mgr_blackboard.singleton.set_calc_fov (_child._boolean);
							}
							else if (_child._type == e_qt_condi._e_player_ui_char_info)
							{
								mgr_obj.singleton.view_hud_char_info (_child._boolean);
							}
							else if (_child._type == e_qt_condi._e_load_scene)
							{
								_b_quest = false;

								if (null != mgr_loader.singleton)
								{
									UnityEngine.Debug.Log( string.Format( "state_end _e_load_scene {0}", _child._res_idx ) );
								}
							}
						}
					}

					if (_b_quest)
					{
						if (null == _o_quest.change_next_stage())
						{
							_o_quest.change_state(StateID.qt_update);
						}
						else
						{
							_o_quest.change_state(StateID.qt_start);
						}
					}
				}
				else if( _condi_e_end._type == e_qt_condi._e_load_scene )
				{
					if( null != mgr_loader.singleton )
					{
					}
				}
			} 
			else
			{
				if (null == _o_quest.change_next_stage())
				{
					_o_quest.change_state(StateID.qt_update);
				}
				else
				{
					_o_quest.change_state(StateID.qt_start);
				}
			}
		}

		/// <summary>
		/// Scene-load continuation: picks the next state by the next-stage rule before handing the
		/// scene info to the loader.
		/// </summary>
		private void query_scene(scene_info _info)
		{
			if (null == _o_quest.change_next_stage())
			{
				_o_quest.change_state(StateID.qt_update);
			}
			else
			{
				_o_quest.change_state(StateID.qt_start);
			}


			if (null != mgr_loader.singleton)
			{
				mgr_loader.singleton.query_def_scene (_info);
			}
		}
	}

	/// <summary>
	/// Entered when the transition's fail check trips during play. It reports the failure, locks
	/// input, plays the fail actions and finally hands the quest to mgr_quest.remove_quest_fail,
	/// either at once or after a fail dialog and its follow-up actions.
	/// </summary>
	public class state_fail : FSMState
	{
		ui_panel_qt_dialog _pl_dialog;

		qt_condi _condi_end;

		qt_condi _condi_e_end;

		public state_fail()
		{
			this.stateID = StateID.qt_fail;
		}

		public override void enter()
		{
			UnityEngine.Debug.Log( string.Format( "-----------------------state_fail", ( 0 ) ) );

			if (null != mgr_ad_plugin.singleton) {
				mgr_ad_plugin.singleton.stage_failed ();
			}

			mgr_gui.singleton.set_ui_3d_cam(false);
			mgr_gui.singleton.disappear_hud_minimap();

			mgr_input.singleton.set_lock_control( true );

			// The failure is reported to the quest manager before the transition is examined, so
			// it is sent even when there is no transition.
			mgr_quest.singleton.send_quest_fail(_o_quest, false);

			obj_control self = mgr_obj.singleton._ctl_self;
			if( null != self )
			{
				obj_avatar_team team = self.get_active_avatar_team();

				if( null != team )
				{
				}
			}

			if (_o_quest != null)
			{
				mgr_ad_plugin.singleton.send_event("QUEST", _o_quest.get_type().ToString(), "QUEST FAIL", _o_quest.get_quest_id().ToString(), 0);
			}

			qt_transition _transi = _o_quest.get_curr_transition();
			// Without a transition, enter returns early and remove_quest_fail is not called from
			// this state.
			if( null == _transi )
			{
				return;
			}

			// Failure uses its own pair of actions: _condi_fail_complete now and
			// _condi_e_fail_complete after a fail dialog.
			_condi_end = _transi._condi_fail_complete;

			_condi_e_end = _transi._condi_e_fail_complete;

			// The single action types mirror the completion state. Only a null action, the dialog
			// path and the check_child path lead to remove_quest_fail.
			if (null != _condi_end)
			{
				UnityEngine.Debug.Log( string.Format( "state_fail" ) );
				if (_condi_end._type == e_qt_condi._e_dialog)
				{
					int _new_idx = -1;

					if (_condi_end._form != e_quest_form_type._none)
					{
						info_quest_form _ifomr = _o_quest.get_form();

						if (_ifomr != null)
						{
							_new_idx = _ifomr.get_value (_condi_end._form);

							if (_new_idx > -1)
							{
								_condi_end._res_idx = _new_idx;

							} 
							else
							{
								UnityEngine.Debug.Log( string.Format( "{0}, {1}, {2} is not exist quest form", _condi_end._type, _condi_end._form, _new_idx ) );
							}
						} 
						else
						{
							UnityEngine.Debug.Log( string.Format( "{0}, {1} is not exist quest form", _condi_end._type, _condi_end._form ) );
						}
					}

					mgr_dgs.singleton.request_dgs (_condi_end._res_idx, new query_dgs_load (query_dgs_load));
				}
				else if (_condi_end._type == e_qt_condi._e_cam_pos)
				{
					if (null != mgr_loader.singleton)
					{
						db_scene pl = mgr_loader.singleton._db_scene;
						if (null != pl)
						{
							pd_look_game_point _point = pl.get_camera_info (_condi_end._camera);

							if (null != _point)
							{
								mgr_loader.singleton._dh_cam.setting_cam (_point.gameObject.transform, _point._tf_target.transform);

							} 
							else
							{
								Camera _cam = pl.get_camera (_condi_end._camera);
								obj_battle_area _area = pl.get_battle_area (_condi_end._battle_area);

								if (null != _cam && null != _area)
								{
									mgr_loader.singleton._dh_cam.setting_cam (_cam.gameObject.transform, _area._tf_center);
								}
							}

							if (_condi_end._boolean)
							{
								mgr_loader.singleton._dh_cam._dist_damping = _condi_end._time;
							}
						}
					}
				}
				else if (_condi_end._type == e_qt_condi._e_player_pos)
				{
					// Here the scene database is checked before the team reset, so a missing
					// database leaves the team untouched.
					if (null != mgr_loader.singleton)
					{
						db_scene pl = mgr_loader.singleton._db_scene;
						if (null != pl)
						{
							obj_control pcon = mgr_obj.singleton.get_self_control ();
							pcon.set_active_team_init_transform ();
						
							for (int i = 0; i < 5; ++i)
							{
								Transform p_tf = pl.get_team_pos (_condi_end._tf_group, i);

								if (null != pcon)
								{
									pcon.set_tf_active_team (_condi_end._tf_group, i, p_tf);
								}
							}
						}
					}
				}
				else if (_condi_end._type == e_qt_condi._e_player_active)
				{
					if (null != mgr_loader.singleton)
					{
						obj_control pcon = mgr_obj.singleton.get_self_control ();

						if (null != pcon)
						{
							pcon.set_eanble_active_team (_condi_end._boolean);
						}
					}
				}
				else if (_condi_end._type == e_qt_condi._e_player_state_ai)
				{
					if (null != mgr_loader.singleton)
					{
						obj_control pcon = mgr_obj.singleton.get_self_control ();

						if (null != pcon)
						{
							pcon.change_state_ai (_condi_end._state);
						}
					}
				}
				else if (_condi_end._type == e_qt_condi._e_input_active)
				{
					mgr_input.singleton.set_lock_control( _condi_end._boolean );
				}
				else if (_condi_end._type == e_qt_condi._e_calc_fov_active)
				{
					mgr_blackboard.singleton.set_calc_fov (_condi_end._boolean);
				}
				else if (_condi_end._type == e_qt_condi._e_player_ui_char_info)
				{
					mgr_obj.singleton.view_hud_char_info (_condi_end._boolean);
				}
				else if (_condi_end._type == e_qt_condi._e_play_bgm)
				{
					if (0 == _condi_end._delete)
					{
						mgr_sound.singleton.play_bgmusic (_condi_end._res_idx, true);

					}
					else
					{
						mgr_sound.singleton.play_bgmusic (_condi_end._res_idx, false);
					}
				}
				else if (_condi_end._type == e_qt_condi._e_play_sfx)
				{
					mgr_sound.singleton.play_sfx (_condi_end._res_idx);
				}
				else if (_condi_end._type == e_qt_condi._e_game_init)
				{
					if (_condi_end._boolean)
					{
						mgr_quest.singleton.pre_start_process(mgr_quest.singleton._active_quest);
					}
					else
					{
						mgr_quest.singleton.pre_start_process(mgr_quest.singleton._active_tut);
					}

					obj_control player_con = mgr_obj.singleton.get_self_control ();
					if (null != player_con)
					{
						player_con.add_active_team_into_blackboard ();

						player_con.set_active_team_shadow (true);

					}

					mgr_quest.singleton.start_check_dead ();
				}
				else if (_condi_end._type == e_qt_condi._e_check_child)
				{
					// Dialog, qt_result interface and load_scene children hold the quest;
					// otherwise the failure removal runs once the loop ends.
					bool _b_quest = true;

					if( null != _condi_end && _condi_end._child_condi.Length > 0 )
					{
						foreach (qt_condi _child in _condi_end._child_condi)
						{
							if (_child._type == e_qt_condi._e_dialog)
							{
								int _new_idx = -1;

								if (_child._form != e_quest_form_type._none)
								{
									info_quest_form _ifomr = _o_quest.get_form();

									if (_ifomr != null)
									{
										_new_idx = _ifomr.get_value (_child._form);

										if (_new_idx > -1)
										{
											_child._res_idx = _new_idx;
										} 
										else
										{
											UnityEngine.Debug.Log( string.Format( "{0}, {1}, {2} is not exist quest form", _child._type, _child._form, _new_idx ) );
										}
									} 
									else
									{
										UnityEngine.Debug.Log( string.Format( "{0}, {1} is not exist quest form", _child._type, _child._form ) );
									}
								}

								_b_quest = false;

								mgr_dgs.singleton.request_dgs (_child._res_idx, new query_dgs_load (query_dgs_load));
							}
							else if (_child._type == e_qt_condi._e_play_bgm)
							{
								if (0 == _child._delete)
								{
									mgr_sound.singleton.play_bgmusic (_child._res_idx, true);

								}
								else
								{
									mgr_sound.singleton.play_bgmusic (_child._res_idx, false);
								}
							}
							else if (_child._type == e_qt_condi._e_play_sfx)
							{
								mgr_sound.singleton.play_sfx (_child._res_idx);
							}
							else if (_child._type == e_qt_condi._e_game_init)
							{
								if (_child._boolean)
								{
									mgr_quest.singleton.pre_start_process (mgr_quest.singleton._active_quest);
								}
								else
								{
									mgr_quest.singleton.pre_start_process (mgr_quest.singleton._active_tut);
								}

								obj_control player_con = mgr_obj.singleton.get_self_control ();
								if (null != player_con)
								{
									player_con.add_active_team_into_blackboard ();

									player_con.set_active_team_shadow (true);

								}

								mgr_quest.singleton.start_check_dead ();
							}
							else if (_child._type == e_qt_condi._e_input_active)
							{
								mgr_input.singleton.set_lock_control( _child._boolean );
							}
							else if (_child._type == e_qt_condi._e_calc_fov_active)
							{
								mgr_blackboard.singleton.set_calc_fov (_child._boolean);
							}
							else if (_child._type == e_qt_condi._e_cam_pos)
							{
								if (null != mgr_loader.singleton)
								{
									db_scene pl = mgr_loader.singleton._db_scene;
									if (null != pl)
									{
										pd_look_game_point _point = pl.get_camera_info (_child._camera);

										if (null != _point)
										{
											mgr_loader.singleton._dh_cam.setting_cam (_point.gameObject.transform, _point._tf_target.transform);

										} 
										else
										{
											Camera _cam = pl.get_camera (_child._camera);
											obj_battle_area _area = pl.get_battle_area (_child._battle_area);

											if (null != _cam && null != _area)
											{
												mgr_loader.singleton._dh_cam.setting_cam (_cam.gameObject.transform, _area._tf_center);
											}
										}

										if (_condi_end._boolean)
										{
											mgr_loader.singleton._dh_cam._dist_damping = _condi_end._time;
										}
									}
								}
							}
							else if (_child._type == e_qt_condi._e_player_pos)
							{
								if (null != mgr_loader.singleton)
								{
									db_scene p_db = mgr_loader.singleton._db_scene;

									obj_control p_con = mgr_obj.singleton.get_self_control ();
									p_con.set_active_team_init_transform ();

									if (null != p_db)
									{
										for (int i = 0; i < 5; ++i)
										{
											Transform p_tf = p_db.get_team_pos (_child._tf_group, i);

											if (null != p_con)
											{
												p_con.set_tf_active_team (_child._tf_group, i, p_tf);
											}
										}
									}
								}
							}
							else if (_child._type == e_qt_condi._e_player_active)
							{
								if (null != mgr_loader.singleton)
								{
									obj_control p_con = mgr_obj.singleton.get_self_control ();

									if (null != p_con)
									{
										p_con.set_eanble_active_team (_child._boolean);
									}
								}
							}
							else if (_child._type == e_qt_condi._e_player_state_ai)
							{
								if (null != mgr_loader.singleton)
								{
									obj_control p_con = mgr_obj.singleton.get_self_control ();

									if (null != p_con)
									{
										p_con.change_state_ai (_child._state);
									}
								}
							}
							else if (_child._type == e_qt_condi._e_player_ui_char_info)
							{
								mgr_obj.singleton.view_hud_char_info (_child._boolean);
							}
							else if (_child._type == e_qt_condi._e_interface)
							{
								if (_child._e_qt_interface == e_qt_interface._e_pl_skill)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_skill_slot();
									}
									else
									{
										if( null != mgr_input.singleton._con_seleted )
										{
											mgr_gui.singleton.request_skill_slot( mgr_input.singleton._con_seleted );
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_bottom_left)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud_bottom_left();
									}
									else
									{
										mgr_gui.singleton.request_hud_bottom_left();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_main)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_lobby_main();
									}
									else
									{
										mgr_gui.singleton.request_lobby_main();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_current)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.request_finish_current_panel();
									}
									else
									{
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_hud)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud();
									}
									else
									{
										mgr_gui.singleton.request_hud();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_hud_char)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_hud_char();
									}
									else
									{
										mgr_gui.singleton.request_tut_hud_char();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_notice)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_notice();
									}
									else
									{
										mgr_gui.singleton.request_tut_notice( _child._res_idx, _child._time );
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_arrow)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_arrow( _child._code );
									}
									else
									{
										mgr_gui.singleton.request_tut_arrow( _child._code );
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_click)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_click();
									}
									else
									{
										ui_panel_tut_click pl = mgr_gui.singleton.request_tut_click();
										if (_child._e_qt_interface == e_qt_interface._e_pl_skill && null != mgr_gui.singleton._pl_skill_slot)
										{
											ui_panel_base pr = mgr_gui.singleton._pl_skill_slot;
											pl.set_info (pr, _child);
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_qt_result)
								{
									_b_quest = false;
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_boss_ui)
								{
									UnityEngine.Debug.Log( string.Format( " ****************************** _qt_end._e_qt_interface" ) );

									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud_boss();
									}
									else
									{
										obj_container ob = mgr_quest.singleton.get_boss();
										if (null != ob)
										{
											mgr_gui.singleton.request_hud_boss (ob);
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_view_hud)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.active_hud_for_pd(false);
									}
									else
									{
										mgr_gui.singleton.active_hud_for_pd(true);
									}
								}
							}
							else if (_child._type == e_qt_condi._e_load_scene)
							{
								_b_quest = false;

								if (null != mgr_loader.singleton)
								{
								}
							}
						}
					}

					// Every remove_quest_fail call in this state passes false as its second
					// argument.
					if (_b_quest)
					{
						UnityEngine.Debug.Log( string.Format( "state_fail remove_quest" ) );

						mgr_quest.singleton.remove_quest_fail (_o_quest, false); 
					}
				}
			} 
			else
			{
				// No fail action: the quest is removed through the failure path right away.
				UnityEngine.Debug.Log( string.Format( "state_fail remove_quest" ) );

				mgr_quest.singleton.remove_quest_fail (_o_quest, false); 
			}
		}

		public override void exit()
		{
		}

		public override void execute()
		{
		}

		/// <summary>
		/// Same dialog wiring as in the other states, with an extra log line; a null checker or no
		/// interface object runs the follow-up actions at once.
		/// </summary>
		private void query_dgs_load(dgs_checker p_checker)
		{
			UnityEngine.Debug.Log( string.Format( "_query_dgs_load" ) );

			if (null == p_checker)
			{
				query_interface ();
				return;
			}

			if( null != p_checker._interface )
			{
				_pl_dialog = p_checker._interface.GetComponent<ui_panel_qt_dialog> ();

				if( null != _pl_dialog )
				{
					p_checker._query = new query_dgs_condi (dgs_query);

					_pl_dialog.set_dgs_checker (p_checker);

					_pl_dialog._query = new query_empty (query_interface);

					_pl_dialog.start_panel();

					mgr_gui.singleton._pl_qt_dialog = _pl_dialog;
				}
			}
			else
			{
				query_interface ();
			}
		}



		private void dgs_query(dgs_condi p_condi)
		{
			UnityEngine.Debug.Log( string.Format( "dgs_query" ) );

			if (p_condi._type == e_dgs_type._parent)
			{
				dgs_condi _child = p_condi._lst_condi [0];

				_pl_dialog.set_dgs_condi (_child);

			}
			else if (p_condi._type == e_dgs_type._end)
			{
				_pl_dialog.request_finish ();
			}
		}

		/// <summary>
		/// Follow-up fail actions after a dialog. The child kinds match the completion follow-up,
		/// including the next-step selection. A load_scene child holds the quest; otherwise
		/// remove_quest_fail runs.
		/// </summary>
		private void query_interface()
		{
			UnityEngine.Debug.Log( string.Format( "state_fail _query" ) );

			if( null != _condi_e_end )
			{
				UnityEngine.Debug.Log( string.Format( "state_fail  {0}", _condi_e_end._type ) );
				if( _condi_e_end._type == e_qt_condi._e_check_child )
				{
					bool _b_quest = true;

					if( _condi_e_end._child_condi.Length > 0 )
					{
						UnityEngine.Debug.Log( string.Format( "state_fail  _child_condi {0}", _condi_e_end._child_condi.Length ) );
						foreach (qt_condi _child in _condi_e_end._child_condi)
						{
							if (_child._type == e_qt_condi._e_cam_pos)
							{
								if (null != mgr_loader.singleton)
								{
									db_scene pl = mgr_loader.singleton._db_scene;
									if (null != pl)
									{
										pd_look_game_point _point = pl.get_camera_info (_child._camera);

										if (null != _point)
										{
											mgr_loader.singleton._dh_cam.setting_cam (_point.gameObject.transform, _point._tf_target.transform);

										} 
										else
										{
											Camera _cam = pl.get_camera (_child._camera);
											obj_battle_area _area = pl.get_battle_area (_child._battle_area);

											if (null != _cam && null != _area)
											{
												mgr_loader.singleton._dh_cam.setting_cam (_cam.gameObject.transform, _area._tf_center);
											}
										}

										if (_condi_end._boolean)
										{
											mgr_loader.singleton._dh_cam._dist_damping = _condi_end._time;
										}
									}
								}
							}
							else if (_child._type == e_qt_condi._e_input_active)
							{
								mgr_input.singleton.set_lock_control( _child._boolean );
							}
							else if (_child._type == e_qt_condi._e_calc_fov_active)
							{
								mgr_blackboard.singleton.set_calc_fov (_child._boolean);
							}
							else if (_child._type == e_qt_condi._e_player_pos)
							{
								if (null != mgr_loader.singleton)
								{
									db_scene p_db = mgr_loader.singleton._db_scene;

									obj_control p_con = mgr_obj.singleton.get_self_control ();
									p_con.set_active_team_init_transform ();

									if (null != p_db)
									{
										for (int i = 0; i < 5; ++i)
										{
											Transform p_tf = p_db.get_team_pos (_child._tf_group, i);

											if (null != p_con)
											{
												p_con.set_tf_active_team (_child._tf_group, i, p_tf);
											}
										}
									}
								}
							}
							else if (_child._type == e_qt_condi._e_player_active)
							{
								if (null != mgr_loader.singleton)
								{
									obj_control p_con = mgr_obj.singleton.get_self_control ();

									if (null != p_con)
									{
										p_con.set_eanble_active_team (_child._boolean);
									}
								}
							}
							else if (_child._type == e_qt_condi._e_player_state_ai)
							{
								if (null != mgr_loader.singleton)
								{
									obj_control p_con = mgr_obj.singleton.get_self_control ();

									if (null != p_con)
									{
										p_con.change_state_ai (_child._state);
									}
								}
							}
							else if (_child._type == e_qt_condi._e_player_ui_char_info)
							{
								mgr_obj.singleton.view_hud_char_info (_child._boolean);
							}
							else if (_child._type == e_qt_condi._e_play_bgm)
							{
								if (0 == _child._delete)
								{
									mgr_sound.singleton.play_bgmusic (_child._res_idx, true);

								}
								else
								{
									mgr_sound.singleton.play_bgmusic (_child._res_idx, false);
								}
							}
							else if (_child._type == e_qt_condi._e_play_sfx)
							{
								mgr_sound.singleton.play_sfx (_child._res_idx);
							}
							else if (_child._type == e_qt_condi._e_game_init)
							{
								if (_child._boolean)
								{
									mgr_quest.singleton.pre_start_process (mgr_quest.singleton._active_quest);
								}
								else
								{
									mgr_quest.singleton.pre_start_process (mgr_quest.singleton._active_tut);
								}

								obj_control player_con = mgr_obj.singleton.get_self_control ();
								if (null != player_con)
								{
									player_con.add_active_team_into_blackboard ();
									player_con.set_active_team_shadow (true);
								}

								mgr_quest.singleton.start_check_dead ();
							}
							else if (_child._type == e_qt_condi._e_interface)
							{
								if (_child._e_qt_interface == e_qt_interface._e_pl_skill)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_skill_slot();
									}
									else
									{
										if( null != mgr_input.singleton._con_seleted )
										{
											mgr_gui.singleton.request_skill_slot( mgr_input.singleton._con_seleted );
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_bottom_left)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud_bottom_left();
									}
									else
									{
										mgr_gui.singleton.request_hud_bottom_left();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_main)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_lobby_main();
									}
									else
									{
										mgr_gui.singleton.request_lobby_main();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_current)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.request_finish_current_panel();
									}
									else
									{
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_hud)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud();
									}
									else
									{
										mgr_gui.singleton.request_hud();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_hud_char)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_hud_char();
									}
									else
									{
										mgr_gui.singleton.request_tut_hud_char();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_notice)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_notice();
									}
									else
									{
										mgr_gui.singleton.request_tut_notice( _child._res_idx, _child._time );
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_arrow)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_arrow( _child._code );
									}
									else
									{
										mgr_gui.singleton.request_tut_arrow( _child._code );
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_click)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_click();
									}
									else
									{
										ui_panel_tut_click pl = mgr_gui.singleton.request_tut_click();
										if (_child._e_qt_interface == e_qt_interface._e_pl_skill && null != mgr_gui.singleton._pl_skill_slot)
										{
											ui_panel_base pr = mgr_gui.singleton._pl_skill_slot;
											pl.set_info (pr, _child);
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_qt_result)
								{
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_select_next_step)
								{
									UnityEngine.Debug.Log( string.Format( "query_interface ----> {0} 0", _o_quest._e_next_step ) );

									// As in the completion follow-up, only _e_next_scenario
									// changes anything, by setting _b_next_quest on the quest.
									if (_o_quest._e_next_step == e_qt_next_step._e_home)
									{

									}
									else if (_o_quest._e_next_step == e_qt_next_step._e_next_dungeon)
									{

									}
									else if (_o_quest._e_next_step == e_qt_next_step._e_next_scenario)
									{
										_o_quest._b_next_quest = true;

									}
									else if (_o_quest._e_next_step == e_qt_next_step._e_pre_dungeon)
									{

									}
									else if (_o_quest._e_next_step == e_qt_next_step._e_replay)
									{
										UnityEngine.Debug.Log( string.Format( "query_interface ----> {0} 1", _o_quest._e_next_step ) );

									}
									else if (_o_quest._e_next_step == e_qt_next_step._e_select_dungeon)
									{

									}

								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_boss_ui)
								{
									UnityEngine.Debug.Log( string.Format( " ****************************** _qt_end._e_qt_interface" ) );

									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud_boss();
									}
									else
									{
										obj_container ob = mgr_quest.singleton.get_boss();
										if (null != ob)
										{
											mgr_gui.singleton.request_hud_boss (ob);
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_view_hud)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.active_hud_for_pd (false);
									}
									else
									{
										mgr_gui.singleton.active_hud_for_pd (true);
									}
								}
							}
							else if (_child._type == e_qt_condi._e_load_scene)
							{
								_b_quest = false;

								if (null != mgr_loader.singleton)
								{
									UnityEngine.Debug.Log( string.Format( "state_fail _e_load_scene {0}", _child._res_idx ) );
								}
							}
						}
					}

					if (_b_quest)
					{
						mgr_quest.singleton.remove_quest_fail (_o_quest, false); 
					}
				}
				else if( _condi_e_end._type == e_qt_condi._e_load_scene )
				{
					if( null != mgr_loader.singleton )
					{
					}
				}
			} 
			else
			{
				mgr_quest.singleton.remove_quest_fail (_o_quest, false); 
			}
		}

		/// <summary>
		/// Scene-load continuation: removes the failed quest before letting the loader finish the
		/// scene.
		/// </summary>
		private void query_scene(scene_info _info)
		{
			UnityEngine.Debug.Log( string.Format( "{0}", ( _info.info_sc_name ) ) );

			mgr_quest.singleton.remove_quest_fail (_o_quest, false); 


			if (null != mgr_loader.singleton)
			{
				mgr_loader.singleton.query_def_scene (_info);
			}
		}

		private void query_qt_result()
		{
			query_interface ();
		}
	}

	/// <summary>
	/// The playing phase. enter routes the transition's dialog loads to this state, and execute
	/// checks every frame first for failure and then for the stage rule, moving to qt_fail or
	/// qt_end.
	/// </summary>
	public class state_process : FSMState
	{
		ui_panel_qt_dialog _pl_dialog;
		/// <summary>
		/// _t_cur counts seconds toward _t_hold (2.0 s). It is reset each time it passes the hold
		/// time but not on entry, so a partial count carries over between visits.
		/// </summary>
		float _t_cur;
		float _t_hold = 2.0f;


		public state_process()
		{
			this.stateID = StateID.qt_process;
		}

		public override void enter()
		{
			qt_transition _transi = _o_quest.get_curr_transition();

			if (null == _transi)
			{
				return;
			}

			// From here on the transition reports loaded dialogs to this state's query_dgs_load,
			// which binds dgs_query so that a finished dialog marks its quest condition complete.
			_transi._cb_dgs_load = new query_dgs_load (query_dgs_load);


			if (_o_quest != null)
			{
				// The start event is sent every time this state is entered, once per stage that
				// reaches play.
				mgr_ad_plugin.singleton.send_event("QUEST", _o_quest.get_type().ToString(), "QUEST START", _o_quest.get_quest_id().ToString(), 0);

				obj_control player_con = mgr_obj.singleton.get_self_control ();

				if( ( _o_quest.get_type() == ZENVOVIA.e_quest_type.EPISODE_QUEST ) && ( null != player_con ) && ( null != player_con._save_active_team ) )
				{
				}
			}
		}

		public override void exit()
		{
		}

		public override void execute()
		{
			// A quest flagged for removal is frozen here: no timer, field-of-view or rule work is
			// done.
			if (_o_quest._b_remove)
			{
				return;
			}

			qt_transition _transi = _o_quest.get_curr_transition();

			if (null == _transi)
			{
				return;
			}

			_t_cur += Time.deltaTime;

			// With frames of 0.5 s, _t_cur reads 0.5, 1.0, 1.5, 2.0 and then 2.5, so the reset
			// happens on the fifth frame, and the excess 0.5 is dropped rather than carried over.
			if( _t_cur > _t_hold )
			{
				if( _o_quest != null )
				{
					obj_control player_con = mgr_obj.singleton.get_self_control ();

					if( ( _o_quest.get_type() == ZENVOVIA.e_quest_type.EPISODE_QUEST ) && ( null != player_con ) && ( null != player_con._save_active_team ) )
					{
                    }
				}

				_t_cur = 0.0f;
			}

			// Recomputed every frame before the checks, so the field-of-view bounding box stays
			// current during play.
			mgr_blackboard.singleton.calc_bound_box_for_fov ();

			// Failure is tested before the rule, so a frame in which both hold ends in qt_fail.
			if (_transi.check_fail())
			{
				UnityEngine.Debug.Log( string.Format( "_transi.check_fail()-----------------------qt_fail", ( 0 ) ) );
				_o_quest.change_state (StateID.qt_fail);
				return;
			}

			// While the rule is not met the quest stays in play, and the rule is tested again on
			// the next frame.
			if( _transi.check_rule() == false )
			{
				return;
			}

			_o_quest.change_state(StateID.qt_end);
		}

		/// <summary>
		/// Unlike the other states, this one sets _query_qt on the checker, whose callback also
		/// receives the qt_condi the dialog belongs to. A null checker goes to query_interface,
		/// which does nothing in this state, and a checker without an interface object is left
		/// alone.
		/// </summary>
		private void query_dgs_load(dgs_checker p_checker)
		{
			if( null == p_checker )
			{
				query_interface ();
				return;
			}

			if( null != p_checker._interface )
			{
				_pl_dialog = p_checker._interface.GetComponent<ui_panel_qt_dialog> ();

				if (null != _pl_dialog)
				{
					// checker 에 query 를 넣음.
					p_checker._query_qt = new query_dgs_condi_qt (dgs_query);

					_pl_dialog.set_dgs_checker (p_checker);

					_pl_dialog._query = new query_empty (query_interface);

					_pl_dialog.start_panel();

					mgr_gui.singleton._pl_qt_dialog = _pl_dialog;
				}
			}
		}



		/// <summary>
		/// On an end node, the quest condition passed along with it, when not null, is flagged
		/// _complete before the panel is finished, which records in the quest data that this dialog
		/// has run.
		/// </summary>
		private void dgs_query(dgs_condi p_condi, qt_condi p_qt_condi)
		{
			if (p_condi._type == e_dgs_type._parent)
			{
				dgs_condi _child = p_condi._lst_condi [0];

				_pl_dialog.set_dgs_condi (_child);

			}
			else if (p_condi._type == e_dgs_type._end)
			{
				if (null != p_qt_condi)
				{
					p_qt_condi._complete = true;
				}

				_pl_dialog.request_finish ();
			}
		}

		private void query_interface()
		{

		}

		private void _query()
		{
			UnityEngine.Debug.Log( string.Format( "state_process _query" ) );


			if( null != mgr_gui.singleton )
			{
			}
		}
	}

	/// <summary>
	/// Shows and applies the quest's rewards once the results are settled. enter prepares the scene
	/// and resets the send flag, and execute sends the quest-end request once, after mgr_quest
	/// lifts _lock_quest_end. Network replies and offline reward tables both feed a chain of
	/// panels: confirm rewards one at a time, then one selection panel, each close callback showing
	/// the next. The chain ends in query_reward_finish, which moves to qt_complete or
	/// qt_hidden_quest.
	/// </summary>
	public class state_reward : FSMState
	{
		/// <summary>
		/// Guards execute so that the end request is sent only once per entry.
		/// </summary>
		bool _b_send_end;

		/// <summary>
		/// _lst_comfirm and _lst_select hold offline reward packages, while the two _net lists hold
		/// entries from the server reply. Confirm lists are consumed from index 0, one entry per
		/// panel.
		/// </summary>
		List<info_reward_package> _lst_comfirm = new List<info_reward_package>();

		List<info_reward_package> _lst_select = new List<info_reward_package>();

		List<FenteRio.st_content_create> _lst_net_comfirm = new List<FenteRio.st_content_create> ();

		List<FenteRio.st_content> _lst_net_select = new List<FenteRio.st_content> ();

		public state_reward()
		{
			this.stateID = StateID.qt_reward;
		}

		public override void enter()
		{
			if (null != mgr_ad_plugin.singleton) {
				mgr_ad_plugin.singleton.stage_complete ();
			}

			mgr_gui.singleton.disappear_hud_minimap();

			UnityEngine.Debug.Log( "------------------> state_reward : enter" );

			// Cleared on entry, so query_reward_finish applies only the reward containers added
			// during this reward step.
			mgr_blackboard.singleton._lst_reward_con.Clear ();

			mgr_gui.singleton.set_ui_3d_cam(false);

			mgr_quest.singleton.clear_all_drop_item_eff();

			mgr_gui.singleton.disappear_hud_bg ();

			// An instance tutorial skips rewards entirely and goes straight to qt_complete, before
			// the send flag is reset.
			if( mgr_quest.singleton.is_exist_inst_tuto( _o_quest.get_quest_id() ) )
			{
				_o_quest.change_state( StateID.qt_complete );
				return;
			}
				
			obj_control self = mgr_obj.singleton.get_self_control ();

			mgr_obj.singleton._b_change_mtl = false;

			// Reset here so that execute sends exactly one end request for this entry.
			_b_send_end = false;

            if (_o_quest != null)
            {
				if( null != mgr_ad_plugin.singleton )
				{
					mgr_ad_plugin.singleton.actionCompleted(_o_quest.get_info_quest().info_id);
				}

                // When this quest is the first one in the sequence, the prologue manager's
                // _b_is_notdead_friend flag is turned off.
                if (_o_quest.get_info_quest().info_id == mgr_quest.singleton._first_seq_quest)
                {
                    mgr_prologue.singleton._b_is_notdead_friend = false;
                }

                // The material change is requested off only for non-tutorial quests, and only when
                // the player control exists.
                if (!_o_quest._b_tut_quest)
                {
                    if (null != self)
                    {
                        self.request_change_mtl(false);
                    }
                }

            }
		}

		public override void exit()
		{
		}

		public override void execute()
		{
			// While mgr_quest holds _lock_quest_end, nothing is sent; the send flag is set only
			// after the lock is lifted, so each locked frame simply retries on the next one.
			if( mgr_quest.singleton._lock_quest_end )
			{
				return;
			}

			if( _b_send_end == false )
			{
				_b_send_end = true;

				// Offline play does not contact the server and builds its rewards from
				// table_reward instead.
				if( mgr_network.singleton._b_single )
				{
					query_reward_single();

				}
				else
				{
					// The saved info panel decides which end packet is sent. PvP, team PvP,
					// crusader and personal siege each register a save packet with their own
					// callback and send their own end request, and all four callbacks go straight
					// to qt_complete without reward panels. Any other panel type, or no saved
					// panel, falls through to the normal quest end.
					ui_panel_info _pl_info = mgr_blackboard.singleton._save_pl_info;

					// The save packet carries the quest id and is registered on the blackboard
					// before its request is sent.
					save_packet _packet = new save_packet ();
					_packet._val = _o_quest.get_quest_id ();

					if( null != _pl_info )
					{
						if (_pl_info._e_type == ui_panel_info.e_type._pvp)
						{
							_packet._e_type = e_save_packet._pvp;

							_packet._qy = new query_empty (query_pvp2_quest_end);

							mgr_blackboard.singleton.add_save_packet (_packet);

							mgr_quest.singleton.request_pvp2_qt_end( new query_empty( query_pvp2_quest_end ) );

							return;

						}
						else if( _pl_info._e_type == ui_panel_info.e_type._tpvp )
						{
							_packet._e_type = e_save_packet._tpvp;

							_packet._qy = new query_empty( query_tpvp_quest_end );

							mgr_blackboard.singleton.add_save_packet( _packet );

							mgr_quest.singleton.request_tpvp_qt_end( new query_empty( query_tpvp_quest_end ) );

							return;
						}
                        else if (_pl_info._e_type == ui_panel_info.e_type._crusader)
                        {
							_packet._e_type = e_save_packet._crusader;

							_packet._qy = new query_empty(query_crusader_quest_end);

							mgr_blackboard.singleton.add_save_packet(_packet);

							mgr_quest.singleton.request_crusader_qt_end(new query_empty(query_crusader_quest_end));

							return;
						}
						else if (_pl_info._e_type == ui_panel_info.e_type._personal_siege)
						{
							_packet._e_type = e_save_packet._personal_siege;

							_packet._qy = new query_empty(query_personal_siege_quest_end);

							mgr_blackboard.singleton.add_save_packet(_packet);

							mgr_quest.singleton.request_personal_siege_qt_end(new query_empty(query_personal_siege_quest_end));

							return;
						}
					}

					_packet._e_type = e_save_packet._normal_qt;

					_packet._qy_qt_end = new query_quest_end (query_quest_end);

					mgr_blackboard.singleton.add_save_packet (_packet);

					// Normal end request: the quest-end reply goes to query_quest_end and a
					// hidden-dungeon reply goes to query_hidden_quest_end.
					mgr_quest.singleton.request_qt_end (_o_quest.get_quest_id (), new query_quest_end (query_quest_end), new query_hidden_quest_end (query_hidden_quest_end));
				}
			}
		}

		private void query_scene(scene_info _info)
		{
			UnityEngine.Debug.Log( string.Format( "{0}", ( _info.info_sc_name ) ) );

			if (null != mgr_loader.singleton)
			{
				mgr_loader.singleton.query_def_scene (_info);
			}
		}

		/// <summary>
		/// Network reply handler. With no _st_reward the panel chain is skipped and
		/// query_reward_finish runs at once. Otherwise build_net_reward sorts the reply; with no
		/// confirm entries the selection step runs, else the first entry is shown on a type-A panel
		/// whose close callback is query_reward_net_finish_a. Example: two avatar entries A and B
		/// plus one selection entry show A, then B, then one type-B panel, then finish.
		/// </summary>
		public void query_quest_end(FenteRio.packet_quest_end.response _resp)
		{
			UnityEngine.Debug.Log( string.Format( "net--------------------query_quest_end {0}", _resp._next_quest_index ) );

			// Returns before the panel chain when the state has no quest; _resp itself is already
			// read by the log line above.
			if (null == _o_quest)
			{
				return;
			}

			if( _resp._st_reward == null )
			{
				UnityEngine.Debug.Log( "reward == null" );
				query_reward_finish();

				return;
			}

			build_net_reward (_resp);

			if (check_comfirm_net() == false)
			{
				query_reward_net_finish_a();

				return;
			}

			ZENVOVIA.e_quest_type val_qt_type = _o_quest.get_type();

			bool _b_query = false;

			FenteRio.st_content_create sc = _lst_net_comfirm [0];

			ui_panel_reward_type_a pl = mgr_gui.singleton.request_quest_reward_type_a (new query_empty (query_reward_net_finish_a));
			if (null != pl) {
				pl._quest = _o_quest;
				pl.set_info (_resp, sc);
				pl.start_panel ();
				_b_query = true;
			}

			// The shown entry is removed right after its panel is set up, so the next close
			// callback starts from the following entry.
			_lst_net_comfirm.Remove (sc);

			// When no panel could be created, the chain continues directly instead of waiting for
			// a close callback.
			if (false == _b_query) {
				
				query_reward_net_finish_a ();
			}

			// Clears the quest-end callback held by mgr_quest once this reply has been handled.
			mgr_quest.singleton._query_qt_end = null;
		}

        private bool check_comfirm_net()
        {
            if (_lst_net_comfirm.Count > 0)
            {
                return true;
            }
            
            return false;
        }

		private bool check_select_net()
		{
			if (_lst_net_select.Count > 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Sorts the reply's created contents. Entries typed "PASS_TICKET" are skipped, item
		/// entries are looked up in the user's item list and added to the inventory at once without
		/// a panel, and avatar entries are queued in _lst_net_comfirm for confirm panels; other
		/// content types are ignored. Every non-null selection entry is queued in _lst_net_select.
		/// Both lists are appended to, not replaced.
		/// </summary>
		private void build_net_reward(FenteRio.packet_quest_end.response _resp)
		{
			List<FenteRio.st_content_create> lst = _resp._st_reward._st_content_create_list;
			if (null != lst)
			{
				foreach( FenteRio.st_content_create _num in lst )
				{
                    if (null != _num)
                    {
                        if (_num._type == "PASS_TICKET")
                        {
                            continue;
                        }
                        else if (_num._e_content_type == FenteRio.e_content_type.e_item)
                        {
                            FenteRio.st_item _item = FenteRio.web.singleton._user_info.get_st_item(_num._id);
                            if (null != _item)
                            {
								// An item whose id is not found in the user's item list is skipped
								// without a panel or a log line.
								char_item _new_item = mgr_inven.singleton.create_and_add_item_from_st_item( obj_control.get_user_aid(), _item );
                                if (null != _new_item)
                                {
                                }
                            }
                        }
                        else if (_num._e_content_type == FenteRio.e_content_type.e_avatar)
                        {
                            _lst_net_comfirm.Add(_num);
                        }
                    }
					
				}
			}


			List<FenteRio.st_content> lst_s = _resp._st_reward._selection_st_content_list;
			if (null != lst_s)
			{
				foreach( FenteRio.st_content _num in lst_s )
				{
					if( null != _num )
					{
						_lst_net_select.Add( _num );
					}
				}
			}
		}

        private bool check_comfirm()
        {
            if (_lst_comfirm.Count > 0)
            {
                return true;
            }

            return false;
        }

        private bool check_select()
        {
            if (_lst_select.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Offline reward start: looks up the quest's reward entry, rolls the confirm packages into
        /// _lst_comfirm and shows the first one. A missing table entry or a failed roll skips to
        /// query_reward_single_finish_a, which then goes on to the selection step.
        /// </summary>
        private void query_reward_single()
        {
			if (null == _o_quest)
			{
				return;
			}

			ZENVOVIA.e_quest_type val_qt_type = _o_quest.get_type();

			info_reward_normal _data_normal = table_reward.singleton.find_data( _o_quest.get_reward() );
			if( null == _data_normal )
			{
				query_reward_single_finish_a();
				return;
			}


			bool _b_query = false;
			// calc_reward_package_prob fills _lst_comfirm through ref and reports whether it
			// produced packages; index 0 is read right after a true result.
			if( false == table_reward.singleton.calc_reward_package_prob( _data_normal.info_confirm, ref _lst_comfirm ) )
			{
				query_reward_single_finish_a();
				return;
			}

			info_reward_package _package = _lst_comfirm[0];

			ui_panel_reward_type_a pl = mgr_gui.singleton.request_quest_reward_type_a( new query_empty( query_reward_single_finish_a ) );
			if( null != pl )
			{
				pl.set_info_single( _o_quest, _package );
				pl.start_panel();
				_b_query = true;
			}
			_lst_comfirm.Remove( _package );

			if( !_b_query )
			{
				query_reward_single_finish_a();	
			}

			mgr_quest.singleton._query_qt_end = null;
		}

        /// <summary>
        /// Close callback of each offline confirm panel. While confirm packages remain, it shows
        /// the next one and removes it. When none remain, it rolls the selection packages into
        /// _lst_select and shows one type-B panel, falling through to query_reward_finish_single_b
        /// when there is no table entry, no selection roll or no panel.
        /// </summary>
        private void query_reward_single_finish_a()
        {
			UnityEngine.Debug.Log( "------------>query_reward_single_finish_a" );
            bool _b_query = false;

            info_reward_package _package = null;
            if ( check_comfirm() )
            {
				UnityEngine.Debug.Log( "check_comfirm" );
				_package = _lst_comfirm[0];

				ui_panel_reward_type_a pl = mgr_gui.singleton.request_quest_reward_type_a( new query_empty( query_reward_single_finish_a ) );
                if (null != pl)
                {
                    pl.set_info_single(_o_quest, _package);
                    pl.start_panel();
                    _b_query = true;
                }

                _lst_comfirm.Remove(_package);

                if (!_b_query)
                {
                    // When a panel cannot be created, the next package is handled by recursion,
                    // one level per remaining package, so the list still drains.
                    query_reward_single_finish_a();
                } 
            }
            else
            {
                info_reward_normal _data_normal = table_reward.singleton.find_data(_o_quest.get_reward());

                if (null == _data_normal)
                {
                    query_reward_finish_single_b();
                    return;
                }

                if (true == table_reward.singleton.calc_reward_package_prob(_data_normal.info_select, ref _lst_select))
                {
                    ui_panel_reward_type_b pl = mgr_gui.singleton.request_quest_reward_type_b( new query_empty( query_reward_finish_single_b ) );
                    if (null != pl)
                    {
                        pl.set_info_single(_o_quest, _lst_select);
                        pl.start_panel();
                        _b_query = true;
                    }
                }

                if (!_b_query)
                {
                    query_reward_finish_single_b();
                }
            }
        }

        private void query_reward_finish_single_b()
        {
			UnityEngine.Debug.Log( "------------>query_reward_finish_single_b" );
            query_reward_finish();
        }

        /// <summary>
        /// Close callback of each network confirm panel. It reads the reply stored in mgr_quest,
        /// not the one passed to query_quest_end, and finishes at once when none is stored.
        /// Remaining avatar entries are shown one per call; once they are gone, a non-empty
        /// selection list is shown once on a type-B panel, and an empty one finishes at once.
        /// </summary>
        private void query_reward_net_finish_a()
        {
            FenteRio.packet_quest_end.response _resp = mgr_quest.singleton._quest_end_resp;
            if (null == _resp)
            {
                query_reward_finish();
                return;
            }

            bool _b_query = false;

            if ( check_comfirm_net() )
            {
				FenteRio.st_content_create sc = _lst_net_comfirm [0];

				ui_panel_reward_type_a pl = mgr_gui.singleton.request_quest_reward_type_a( new query_empty( query_reward_net_finish_a ) );
                if (null != pl)
                {
                    pl._quest = _o_quest;
                    pl.set_info(_resp, sc);
                    pl.start_panel();
                    _b_query = true;
                }

                _lst_net_comfirm.Remove(sc);

                if (!_b_query)
                {
                    query_reward_net_finish_a();
                }

                return;
            }

			if( check_select_net() == false )
			{
				query_reward_finish_net_b();
				return;
			}
			
			ui_panel_reward_type_b pl_reward_b = mgr_gui.singleton.request_quest_reward_type_b( new query_empty( query_reward_finish_net_b ) );
			if( null != pl_reward_b )
			{
				pl_reward_b._quest = _o_quest;
				pl_reward_b.set_info( _resp, _lst_net_select );
				pl_reward_b.start_panel();
				_b_query = true;
			}

            // If the selection panel cannot be created, finishing goes through
            // query_reward_finish_single_b, which leads to the same query_reward_finish.
            if (!_b_query)
            {
                query_reward_finish_single_b();
            } 
        }

        private void query_reward_finish_net_b()
        {
            query_reward_finish();
        }

        /// <summary>
        /// Hidden-dungeon end reply. The response argument is passed over; query_hidden_finish
        /// reads the reply stored in mgr_quest instead.
        /// </summary>
        public void query_hidden_quest_end(FenteRio.packet_hidden_dungeon_end.response _resp)
        {
            query_hidden_finish();
        }

        /// <summary>
        /// End of the reward chain. Every reward container gathered on the blackboard is applied to
        /// the player's inventory data, and the list is cleared even when there is no player
        /// control. The stored quest-end reply then decides the next state: a hidden dungeon in it
        /// leads to qt_hidden_quest, anything else, including no reply at all, to qt_complete.
        /// </summary>
        private void query_reward_finish()
        {
            List<obj_container> _lst_con = mgr_blackboard.singleton._lst_reward_con;
            obj_control player_con = mgr_obj.singleton.get_self_control();
            if (null != player_con)
            {
                foreach (obj_container _tmp in _lst_con)
                {
                    player_con.apply_inven_item_data(_tmp);

                }
            }
            mgr_blackboard.singleton._lst_reward_con.Clear();

            
            FenteRio.packet_quest_end.response _resp = mgr_quest.singleton._quest_end_resp;
            if (null == _resp)
            {
                _o_quest.change_state(StateID.qt_complete);
                return;
            }

			if (_resp._st_hidden_dungeon == null)
			{
				_o_quest.change_state(StateID.qt_complete);
				return;
			}


			_o_quest.change_state(StateID.qt_hidden_quest);
        }

        /// <summary>
        /// Same decision as query_reward_finish, but based on the stored hidden-dungeon end reply
        /// and without applying any rewards.
        /// </summary>
        private void query_hidden_finish()
        {
            FenteRio.packet_hidden_dungeon_end.response _resp = mgr_quest.singleton._hidden_quest_end_resp;
            if (null == _resp)
            {
                _o_quest.change_state(StateID.qt_complete);
                return;
            }

			if (_resp._st_hidden_dungeon == null)
			{
				_o_quest.change_state(StateID.qt_complete);
				return;
			}
			_o_quest.change_state(StateID.qt_hidden_quest);
        }


		/// <summary>
		/// The four special-mode callbacks skip the reward panels and complete the quest directly.
		/// </summary>
		private void query_pvp2_quest_end()
		{
			_o_quest.change_state( StateID.qt_complete );
		}

		private void query_tpvp_quest_end()
		{
			_o_quest.change_state(StateID.qt_complete);
		}

		private void query_crusader_quest_end()
		{
			_o_quest.change_state(StateID.qt_complete);
		}

		private void query_personal_siege_quest_end()
		{
			_o_quest.change_state(StateID.qt_complete);
		}
	}

	/// <summary>
	/// A second reward state carrying the same qt_reward id. It differs from state_reward in three
	/// ways: enter sends the end request immediately instead of waiting in execute for
	/// _lock_quest_end; build_net_reward queues every non-null created entry for confirm panels
	/// without filtering types or creating items; and the first network confirm panel has finish()
	/// called on it instead of start_panel().
	/// </summary>
	public class state_reward__ : FSMState
	{
		List<info_reward_package> _lst_comfirm = new List<info_reward_package>();

		List<info_reward_package> _lst_select = new List<info_reward_package>();

		List<FenteRio.st_content_create> _lst_net_comfirm = new List<FenteRio.st_content_create> ();

		List<FenteRio.st_content> _lst_net_select = new List<FenteRio.st_content> ();

		public state_reward__()
		{
			this.stateID = StateID.qt_reward;
		}

		public override void enter()
		{
			mgr_gui.singleton.disappear_hud_minimap();

			UnityEngine.Debug.Log( "------------------> state_reward : enter" );

			mgr_blackboard.singleton._lst_reward_con.Clear ();

			mgr_gui.singleton.set_ui_3d_cam(false);

			// The request goes out in enter, so there is no once-only flag and no check of the
			// quest-end lock.
			if( mgr_network.singleton._b_single )
			{
				query_reward_single();

			}
			else
			{
				mgr_quest.singleton.request_qt_end( _o_quest.get_quest_id(), new query_quest_end( query_quest_end), new query_hidden_quest_end( query_hidden_quest_end ) );
			}
		}

		public override void exit()
		{
		}

		public override void execute()
		{
		}

		private void query_scene(scene_info _info)
		{
			UnityEngine.Debug.Log( string.Format( "{0}", ( _info.info_sc_name ) ) );

			if (null != mgr_loader.singleton)
			{
				mgr_loader.singleton.query_def_scene (_info);
			}
		}

		public void query_quest_end(FenteRio.packet_quest_end.response _resp)
		{
			UnityEngine.Debug.Log( string.Format( "net--------------------query_quest_end {0}", _resp._next_quest_index ) );

			if (null == _o_quest)
			{
				return;
			}

			if( _resp._st_reward == null )
			{
				UnityEngine.Debug.Log( "reward == null" );
				query_reward_finish();

				return;
			}



			build_net_reward (_resp);

			if (check_comfirm_net() == false)
			{
				query_reward_net_finish_a();
				return;
			}

			ZENVOVIA.e_quest_type val_qt_type = _o_quest.get_type();

			bool _b_query = false;

			FenteRio.st_content_create sc = _lst_net_comfirm[0];

			ui_panel_reward_type_a pl = mgr_gui.singleton.request_quest_reward_type_a( new query_empty( query_reward_net_finish_a ) );
			if( null != pl )
			{
				pl._quest = _o_quest;
				pl.set_info(_resp, sc);
				_b_query = true;
				// finish() is called on the first panel right after set_info; later panels opened
				// from query_reward_net_finish_a are started normally.
				pl.finish();
			}
			_lst_net_comfirm.Remove( sc );

			if( !_b_query )
			{
				query_reward_net_finish_a();

			}

			mgr_quest.singleton._query_qt_end = null;
		}

		private bool check_comfirm_net()
		{
			if (_lst_net_comfirm.Count > 0)
			{
				return true;
			}

			return false;
		}

		private bool check_select_net()
		{
			if (_lst_net_select.Count > 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Every non-null entry, whatever its content type, becomes a confirm panel here.
		/// </summary>
		private void build_net_reward(FenteRio.packet_quest_end.response _resp)
		{
			List<FenteRio.st_content_create> lst = _resp._st_reward._st_content_create_list;
			if (null != lst)
			{
				foreach( FenteRio.st_content_create _num in lst )
				{
					if( null != _num )
					{
						_lst_net_comfirm.Add( _num );
					}
				}
			}

			List<FenteRio.st_content> lst_s = _resp._st_reward._selection_st_content_list;
			if (null != lst_s)
			{
				foreach( FenteRio.st_content _num in lst_s )
				{
					if( null != _num )
					{
						_lst_net_select.Add( _num );
					}
				}
			}
		}


		private bool check_comfirm()
		{
			if (_lst_comfirm.Count > 0)
			{
				return true;
			}

			return false;
		}

		private bool check_select()
		{
			if (_lst_select.Count > 0)
			{
				return true;
			}

			return false;
		}

		private void query_reward_single()
		{
			if (null == _o_quest)
			{
				return;
			}

			ZENVOVIA.e_quest_type val_qt_type = _o_quest.get_type();

			info_reward_normal _data_normal = table_reward.singleton.find_data( _o_quest.get_reward() );
			if( null == _data_normal )
			{
				query_reward_single_finish_a();
				return;
			}


			bool _b_query = false;
			if( false == table_reward.singleton.calc_reward_package_prob( _data_normal.info_confirm, ref _lst_comfirm ) )
			{
				query_reward_single_finish_a();
				return;
			}

			info_reward_package _package = _lst_comfirm[0];

			ui_panel_reward_type_a pl = mgr_gui.singleton.request_quest_reward_type_a( new query_empty( query_reward_single_finish_a ) );
			if( null != pl )
			{
				pl.set_info_single( _o_quest, _package );
				pl.start_panel();
				_b_query = true;
			}
			_lst_comfirm.Remove( _package );

			if( !_b_query )
			{
				query_reward_single_finish_a();	
			}

			mgr_quest.singleton._query_qt_end = null;
		}

		private void query_reward_single_finish_a()
		{
			UnityEngine.Debug.Log( "------------>query_reward_single_finish_a" );
			bool _b_query = false;

			info_reward_package _package = null;
			if ( check_comfirm() )
			{
				UnityEngine.Debug.Log( "check_comfirm" );
				_package = _lst_comfirm[0];

				ui_panel_reward_type_a pl = mgr_gui.singleton.request_quest_reward_type_a( new query_empty( query_reward_single_finish_a ) );
				if (null != pl)
				{
					pl.set_info_single(_o_quest, _package);
					pl.start_panel();
					_b_query = true;
				}

				_lst_comfirm.Remove(_package);

				if (!_b_query)
				{
					query_reward_single_finish_a();
				} 
			}
			else
			{

				info_reward_normal _data_normal = table_reward.singleton.find_data (_o_quest.get_reward ());

				if( null == _data_normal )
				{
					query_reward_finish_single_b();
					return;
				}

				if (true == table_reward.singleton.calc_reward_package_prob (_data_normal.info_select, ref _lst_select))
				{
					ui_panel_reward_type_b pl = mgr_gui.singleton.request_quest_reward_type_b (new query_empty (query_reward_finish_single_b));
					if (null != pl)
					{
						pl.set_info_single (_o_quest, _lst_select);
						pl.start_panel();
						_b_query = true;
					}
				}
				else
				{
				}


				if( !_b_query )
				{
					query_reward_finish_single_b();	
				}
			}



		}

		private void query_reward_finish_single_b()
		{
			UnityEngine.Debug.Log( "------------>query_reward_finish_single_b" );
			query_reward_finish();
		}



		/// <summary>
		/// Same chain as in state_reward, with the confirm and selection steps placed in an if/else
		/// instead of an early return.
		/// </summary>
		private void query_reward_net_finish_a()
		{
			FenteRio.packet_quest_end.response _resp = mgr_quest.singleton._quest_end_resp;
			if (null == _resp)
			{
				query_reward_finish();
				return;
			}

			bool _b_query = false;

			if ( check_comfirm_net() )
			{
				FenteRio.st_content_create sc = _lst_net_comfirm[0];

				ui_panel_reward_type_a pl = mgr_gui.singleton.request_quest_reward_type_a( new query_empty( query_reward_net_finish_a ) );
				if (null != pl)
				{
					pl._quest = _o_quest;
					pl.set_info(_resp, sc);
					pl.start_panel();
					_b_query = true;
				}

				_lst_net_comfirm.Remove(sc);

				if (!_b_query)
				{
					query_reward_net_finish_a();

				}
			}
			else
			{
				if( check_select_net() == false )
				{
					query_reward_finish_net_b();
					return;
				}

				ui_panel_reward_type_b pl_reward_b = mgr_gui.singleton.request_quest_reward_type_b( new query_empty( query_reward_finish_net_b ) );
				if( null != pl_reward_b )
				{
					pl_reward_b._quest = _o_quest;
					pl_reward_b.set_info( _resp, _lst_net_select );
					pl_reward_b.start_panel();
					_b_query = true;
				}

				if (!_b_query)
				{
					query_reward_finish_single_b();

				} 
			}
		}

		private void query_reward_finish_net_b()
		{
			query_reward_finish();
		}





		public void query_hidden_quest_end(FenteRio.packet_hidden_dungeon_end.response _resp)
		{
			query_hidden_finish();
		}

		private void query_reward_finish()
		{
			List<obj_container> _lst_con = mgr_blackboard.singleton._lst_reward_con;
			obj_control player_con = mgr_obj.singleton.get_self_control();
			if (null != player_con)
			{
				foreach (obj_container _tmp in _lst_con)
				{
					player_con.apply_inven_item_data(_tmp);

				}
			}
			mgr_blackboard.singleton._lst_reward_con.Clear();


			FenteRio.packet_quest_end.response _resp = mgr_quest.singleton._quest_end_resp;
			if (null == _resp)
			{
				_o_quest.change_state(StateID.qt_complete);
				return;
			}

			if (_resp._st_hidden_dungeon == null)
			{
				_o_quest.change_state(StateID.qt_complete);
				return;
			}

			_o_quest.change_state(StateID.qt_hidden_quest);
		}

		private void query_hidden_finish()
		{
			FenteRio.packet_hidden_dungeon_end.response _resp = mgr_quest.singleton._hidden_quest_end_resp;
			if (null == _resp)
			{
				_o_quest.change_state(StateID.qt_complete);
				return;
			}

			if (_resp._st_hidden_dungeon == null)
			{
				_o_quest.change_state(StateID.qt_complete);
				return;
			}
			_o_quest.change_state(StateID.qt_hidden_quest);
		}
	}

	//---------------------------
	//	state_start().
	//---------------------------
	public class state_start : FSMState
	{
		float _cur_time;

		ui_panel_qt_dialog _pl_dialog;

		/// <summary>
		/// _condi_start runs in enter; _condi_e_start runs in query_interface after a start dialog
		/// closes.
		/// </summary>
		qt_condi _condi_start;

		qt_condi _condi_e_start;

		float _holding_time = 1.0f;


		public state_start()
		{
			this.stateID = StateID.qt_start;
		}

		/// <summary>
		/// Turns the 3D UI camera on, resets _cur_time and plays the current transition's start
		/// actions, then moves to qt_process. That happens at once when there is no start action,
		/// after the children of a check_child group when none of them waits, or after the dialog
		/// and its follow-up actions. A missing transition leaves the quest in this state.
		/// </summary>
		public override void enter()
		{
            mgr_gui.singleton.set_ui_3d_cam(true);

            if ( ( _o_quest != null ) )
			{
				obj_control player_con = mgr_obj.singleton.get_self_control ();

				if( ( _o_quest.get_type() == ZENVOVIA.e_quest_type.EPISODE_QUEST ) && ( null != player_con ) && ( null != player_con._save_active_team ) )
				{
				}
			}

			_cur_time = 0.0f;

			qt_transition _transi = _o_quest.get_curr_transition();

			if (null == _transi)
			{
				return;
			}

			_condi_start = _transi._condi_start;

			_condi_e_start = _transi._condi_e_start;

			// Single action types only apply their effect; apart from a null action, just the
			// dialog path and check_child lead on to qt_process.
			if (null != _condi_start)
			{
				if (_condi_start._type == e_qt_condi._e_dialog)
				{
					int _new_idx = -1;

					// Same form-table override as in the other states, except that a missing form
					// or value is not logged here.
					if (_condi_start._form != e_quest_form_type._none)
					{
						info_quest_form _ifomr = _o_quest.get_form();

						if (_ifomr != null)
						{
							_new_idx = _ifomr.get_value (_condi_start._form);

							if (_new_idx > -1)
							{
								_condi_start._res_idx = _new_idx;

							} 
							else
							{
							}
						} 
						else
						{
						}
					}

					mgr_dgs.singleton.request_dgs (_condi_start._res_idx, new query_dgs_load (query_dgs_load));
				}
				else if (_condi_start._type == e_qt_condi._e_cam_pos)
				{
					if (null != mgr_loader.singleton)
					{
						db_scene pl = mgr_loader.singleton._db_scene;
						if (null != pl)
						{
							pd_look_game_point _point = pl.get_camera_info (_condi_start._camera);

							if (null != _point)
							{
								mgr_loader.singleton._dh_cam.setting_cam (_point.gameObject.transform, _point._tf_target.transform);

							} 
							else
							{
								Camera _cam = pl.get_camera (_condi_start._camera);
								obj_battle_area _area = pl.get_battle_area (_condi_start._battle_area);

								if (null != _cam && null != _area)
								{
									mgr_loader.singleton._dh_cam.setting_cam (_cam.gameObject.transform, _area._tf_center);
								}
							}

							if (_condi_start._boolean)
							{
								mgr_loader.singleton._dh_cam._dist_damping = _condi_start._time;
							}
						}
					}
				}
				else if (_condi_start._type == e_qt_condi._e_player_pos)
				{
					if (null != mgr_loader.singleton)
					{
						db_scene p_db = mgr_loader.singleton._db_scene;

						obj_control p_con = mgr_obj.singleton.get_self_control ();
						p_con.set_active_team_init_transform ();

						if (null != p_db)
						{
							for (int i = 0; i < 5; ++i)
							{
								Transform p_tf = p_db.get_team_pos (_condi_start._tf_group, i);

								if (null != p_con)
								{
									p_con.set_tf_active_team (_condi_start._tf_group, i, p_tf);
								}
							}
						}
					}
				}
				else if (_condi_start._type == e_qt_condi._e_player_active)
				{
					if (null != mgr_loader.singleton)
					{
						obj_control p_con = mgr_obj.singleton.get_self_control ();

						if (null != p_con)
						{
							p_con.set_eanble_active_team (_condi_start._boolean);
						}
					}
				}
				else if (_condi_start._type == e_qt_condi._e_player_state_ai)
				{
					if (null != mgr_loader.singleton)
					{
						obj_control p_con = mgr_obj.singleton.get_self_control ();

						if (null != p_con)
						{
							p_con.change_state_ai (_condi_start._state);
						}
					}
				}
				else if (_condi_start._type == e_qt_condi._e_input_active)
				{
					mgr_input.singleton.set_lock_control( _condi_start._boolean );
				}
				else if (_condi_start._type == e_qt_condi._e_calc_fov_active)
				{
					mgr_blackboard.singleton.set_calc_fov (_condi_start._boolean);
				}
				else if (_condi_start._type == e_qt_condi._e_player_ui_char_info)
				{
					mgr_obj.singleton.view_hud_char_info (_condi_start._boolean);
				}
				else if (_condi_start._type == e_qt_condi._e_play_bgm)
				{
					if (0 == _condi_start._delete)
					{
						mgr_sound.singleton.play_bgmusic (_condi_start._res_idx, true);

					}
					else
					{
						mgr_sound.singleton.play_bgmusic (_condi_start._res_idx, false);
					}
				}
				else if (_condi_start._type == e_qt_condi._e_play_sfx)
				{
					mgr_sound.singleton.play_sfx (_condi_start._res_idx);
				}
				else if (_condi_start._type == e_qt_condi._e_game_init)
				{
					if (_condi_start._boolean)
					{
						mgr_quest.singleton.pre_start_process(mgr_quest.singleton._active_quest);
					}
					else
					{
						mgr_quest.singleton.pre_start_process(mgr_quest.singleton._active_tut);
					}

					obj_control player_con = mgr_obj.singleton.get_self_control ();
					if (null != player_con)
					{
						player_con.add_active_team_into_blackboard ();

						player_con.set_active_team_shadow (true);

					}

					mgr_quest.singleton.start_check_dead ();
				}
				else if (_condi_start._type == e_qt_condi._e_check_child)
				{
					// Dialog and load_scene children hold the start; otherwise qt_process follows
					// the loop.
					bool _b_quest = true;

					if( null != _condi_start && _condi_start._child_condi.Length > 0 )
					{
						foreach (qt_condi _child in _condi_start._child_condi)
						{
							if (_child._type == e_qt_condi._e_dialog)
							{
								int _new_idx = -1;

								if (_child._form != e_quest_form_type._none)
								{
									info_quest_form _ifomr = _o_quest.get_form();

									if (_ifomr != null)
									{
										_new_idx = _ifomr.get_value (_child._form);

										if (_new_idx > -1)
										{
											_child._res_idx = _new_idx;

										} 
										else
										{
										}
									} 
									else
									{
									}
								}

								_b_quest = false;

								mgr_dgs.singleton.request_dgs (_child._res_idx, new query_dgs_load (query_dgs_load));
							}
							else if (_child._type == e_qt_condi._e_play_bgm)
							{
								if (0 == _child._delete)
								{
									mgr_sound.singleton.play_bgmusic (_child._res_idx, true);

								}
								else
								{
									mgr_sound.singleton.play_bgmusic (_child._res_idx, false);
								}
							}
							else if (_child._type == e_qt_condi._e_play_sfx)
							{
								mgr_sound.singleton.play_sfx (_child._res_idx);
							}
							else if (_child._type == e_qt_condi._e_input_active)
							{
								mgr_input.singleton.set_lock_control( _child._boolean );
							}
							else if (_child._type == e_qt_condi._e_calc_fov_active)
							{
								mgr_blackboard.singleton.set_calc_fov (_child._boolean);
							}
							else if (_child._type == e_qt_condi._e_game_init)
							{
								if (_child._boolean)
								{
									mgr_quest.singleton.pre_start_process (mgr_quest.singleton._active_quest);
								}
								else
								{
									mgr_quest.singleton.pre_start_process (mgr_quest.singleton._active_tut);
								}

								obj_control player_con = mgr_obj.singleton.get_self_control ();
								if (null != player_con)
								{
									player_con.add_active_team_into_blackboard ();
									player_con.set_active_team_shadow (true);
								}

								mgr_quest.singleton.start_check_dead ();
							}
							else if (_child._type == e_qt_condi._e_cam_pos)
							{
								if (null != mgr_loader.singleton)
								{
									db_scene pl = mgr_loader.singleton._db_scene;
									if (null != pl)
									{
										pd_look_game_point _point = pl.get_camera_info (_child._camera);

										if (null != _point)
										{
											mgr_loader.singleton._dh_cam.setting_cam (_point.gameObject.transform, _point._tf_target.transform);

										} 
										else
										{
											Camera _cam = pl.get_camera (_child._camera);
											obj_battle_area _area = pl.get_battle_area (_child._battle_area);

											if (null != _cam && null != _area)
											{
												mgr_loader.singleton._dh_cam.setting_cam (_cam.gameObject.transform, _area._tf_center);
											}
										}

										if (_child._boolean)
										{
											mgr_loader.singleton._dh_cam._dist_damping = _child._time;
										}
									}
								}
							}
							else if (_child._type == e_qt_condi._e_player_pos)
							{
								if (null != mgr_loader.singleton)
								{
									db_scene p_db = mgr_loader.singleton._db_scene;

									obj_control p_con = mgr_obj.singleton.get_self_control ();
									p_con.set_active_team_init_transform ();

									if (null != p_db)
									{
										for (int i = 0; i < 5; ++i)
										{
											Transform p_tf = p_db.get_team_pos (_child._tf_group, i);

											if (null != p_con)
											{
												p_con.set_tf_active_team (_child._tf_group, i, p_tf);
											}
										}
									}
								}
							}
							else if (_child._type == e_qt_condi._e_player_active)
							{
								if (null != mgr_loader.singleton)
								{
									obj_control p_con = mgr_obj.singleton.get_self_control ();

									if (null != p_con)
									{
										p_con.set_eanble_active_team (_child._boolean);
									}
								}
							}
							else if (_child._type == e_qt_condi._e_player_state_ai)
							{
								if (null != mgr_loader.singleton)
								{
									obj_control p_con = mgr_obj.singleton.get_self_control ();

									if (null != p_con)
									{
										p_con.change_state_ai (_child._state);
									}
								}
							}
							else if (_child._type == e_qt_condi._e_player_ui_char_info)
							{
								mgr_obj.singleton.view_hud_char_info (_child._boolean);
							}
							else if (_child._type == e_qt_condi._e_interface)
							{
								if (_child._e_qt_interface == e_qt_interface._e_pl_skill)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_skill_slot();
									}
									else
									{
										if( null != mgr_input.singleton._con_seleted )
										{
											mgr_gui.singleton.request_skill_slot( mgr_input.singleton._con_seleted );
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_bottom_left)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud_bottom_left();
									}
									else
									{
										mgr_gui.singleton.request_hud_bottom_left();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_main)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_lobby_main();
									}
									else
									{
										mgr_gui.singleton.request_lobby_main();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_current)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.request_finish_current_panel();
									}
									else
									{
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_hud)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud();
									}
									else
									{
										mgr_gui.singleton.request_hud();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_hud_char)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_hud_char();
									}
									else
									{
										mgr_gui.singleton.request_tut_hud_char();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_notice)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_notice();
									}
									else
									{
										mgr_gui.singleton.request_tut_notice( _child._res_idx, _child._time );
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_arrow)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_arrow( _child._code );
									}
									else
									{
										mgr_gui.singleton.request_tut_arrow( _child._code );
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_click)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_click();
									}
									else
									{
										ui_panel_tut_click pl = mgr_gui.singleton.request_tut_click();
										if (_child._e_qt_interface == e_qt_interface._e_pl_skill && null != mgr_gui.singleton._pl_skill_slot)
										{
											ui_panel_base pr = mgr_gui.singleton._pl_skill_slot;
											pl.set_info (pr, _child);
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_boss_ui)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud_boss();
									}
									else
									{
										obj_container ob = mgr_quest.singleton.get_boss();
										if (null != ob)
										{
											mgr_gui.singleton.request_hud_boss (ob);
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_view_hud)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.active_hud_for_pd(false);
									}
									else
									{
										mgr_gui.singleton.active_hud_for_pd(true);
									}
								}
							}
							else if (_child._type == e_qt_condi._e_load_scene)
							{
								_b_quest = false;

								if (null != mgr_loader.singleton)
								{
								}
							}
						}
					}

					if (_b_quest)
					{
						_o_quest.change_state (StateID.qt_process);
					}
				}
				else if( _condi_start._type == e_qt_condi._e_load_scene )
				{
					if( null != mgr_loader.singleton )
					{
					}
				}
			} 
			else
			{
				// No start action: play begins immediately.
				_o_quest.change_state (StateID.qt_process);
			}
		}

		public override void exit()
		{
		}

		public override void execute()
		{
		}

		/// <summary>
		/// Same dialog wiring as in the completion state: with no checker or no interface object,
		/// the follow-up actions run at once.
		/// </summary>
		private void query_dgs_load(dgs_checker p_checker)
		{
			if( null == p_checker )
			{
				query_interface ();
				return;
			}

			if( null != p_checker._interface )
			{
				_pl_dialog = p_checker._interface.GetComponent<ui_panel_qt_dialog> ();

				if (null != _pl_dialog)
				{
					p_checker._query = new query_dgs_condi (dgs_query);

					_pl_dialog.set_dgs_checker (p_checker);

					_pl_dialog._query = new query_empty (query_interface);

					_pl_dialog.start_panel();

					mgr_gui.singleton._pl_qt_dialog = _pl_dialog;
				}
			}
			else
			{
				query_interface ();
			}
		}



		private void dgs_query(dgs_condi p_condi)
		{
			if (p_condi._type == e_dgs_type._parent)
			{
				dgs_condi _child = p_condi._lst_condi [0];

				_pl_dialog.set_dgs_condi (_child);

			}
			else if (p_condi._type == e_dgs_type._end)
			{
				_pl_dialog.request_finish ();
			}
		}

		/// <summary>
		/// Follow-up start actions after a dialog. A null _condi_e_start starts play at once; a
		/// check_child group runs its children and starts play unless a load_scene child is
		/// present; a load_scene action starts nothing here.
		/// </summary>
		private void query_interface()
		{
			if( null != _condi_e_start )
			{
				if( _condi_e_start._type == e_qt_condi._e_check_child )
				{
					bool _b_quest = true;

					if( _condi_e_start._child_condi.Length > 0 )
					{
						foreach (qt_condi _child in _condi_e_start._child_condi)
						{
							if (_child._type == e_qt_condi._e_interface)
							{
								if (_child._e_qt_interface == e_qt_interface._e_pl_skill)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_skill_slot();
									}
									else
									{
										if( null != mgr_input.singleton._con_seleted )
										{
											mgr_gui.singleton.request_skill_slot( mgr_input.singleton._con_seleted );
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_bottom_left)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud_bottom_left();
									}
									else
									{
										mgr_gui.singleton.request_hud_bottom_left();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_main)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_lobby_main();
									}
									else
									{
										mgr_gui.singleton.request_lobby_main();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_current)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.request_finish_current_panel();
									}
									else
									{
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_hud)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud();
									}
									else
									{
										mgr_gui.singleton.request_hud();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_hud_char)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_hud_char();
									}
									else
									{
										mgr_gui.singleton.request_tut_hud_char();
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_notice)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_notice();
									}
									else
									{
										mgr_gui.singleton.request_tut_notice( _child._res_idx, _child._time );
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_arrow)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_arrow( _child._code );
									}
									else
									{
										mgr_gui.singleton.request_tut_arrow( _child._code );
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_tut_click)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_tut_click();
									}
									else
									{
										ui_panel_tut_click pl = mgr_gui.singleton.request_tut_click();
										if (_child._e_qt_interface == e_qt_interface._e_pl_skill && null != mgr_gui.singleton._pl_skill_slot)
										{
											ui_panel_base pr = mgr_gui.singleton._pl_skill_slot;
											pl.set_info (pr, _child);
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_boss_ui)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.disappear_hud_boss();
									}
									else
									{
										obj_container ob = mgr_quest.singleton.get_boss();
										if (null != ob)
										{
											mgr_gui.singleton.request_hud_boss (ob);
										}
									}
								}
								else if (_child._e_qt_interface == e_qt_interface._e_pl_view_hud)
								{
									if( _child._delete > 0 )
									{
										mgr_gui.singleton.active_hud_for_pd (false);
									}
									else
									{
										mgr_gui.singleton.active_hud_for_pd (true);
									}
								}
							}
							else if (_child._type == e_qt_condi._e_player_ui_char_info)
							{
								mgr_obj.singleton.view_hud_char_info (_child._boolean);
							}
							else if (_child._type == e_qt_condi._e_load_scene)
							{
								_b_quest = false;

								if (null != mgr_loader.singleton)
								{
								}
							}
							else if (_child._type == e_qt_condi._e_input_active)
							{
								mgr_input.singleton.set_lock_control( _child._boolean );
							}
							else if (_child._type == e_qt_condi._e_calc_fov_active)
							{
								mgr_blackboard.singleton.set_calc_fov (_child._boolean);
							}
							else if (_child._type == e_qt_condi._e_play_bgm)
							{
								if( 0 == _child._delete )
								{
									mgr_sound.singleton.play_bgmusic( _child._res_idx, true );

								}
								else
								{
									mgr_sound.singleton.play_bgmusic( _child._res_idx, false );
								}
							}
							else if (_child._type == e_qt_condi._e_play_sfx)
							{
								mgr_sound.singleton.play_sfx( _child._res_idx );
							}
                            else if (_child._type == e_qt_condi._e_game_init)
                            {
								if (_child._boolean)
								{
									mgr_quest.singleton.pre_start_process(mgr_quest.singleton._active_quest);
								}
								else
								{
									mgr_quest.singleton.pre_start_process(mgr_quest.singleton._active_tut);
								}

                                obj_control player_con = mgr_obj.singleton.get_self_control ();
                                if (null != player_con)
                                {
                                    player_con.add_active_team_into_blackboard ();

                                    player_con.set_active_team_shadow (true);

                                }

                                mgr_quest.singleton.start_check_dead ();
							}
						}
					}

					if (_b_quest)
					{
						_o_quest.change_state (StateID.qt_process);
					}
				}
				else if( _condi_e_start._type == e_qt_condi._e_load_scene )
				{
					if( null != mgr_loader.singleton )
					{
					}
				}
			} 
			else
			{
				_o_quest.change_state (StateID.qt_process);
			}
		}

		/// <summary>
		/// Scene-load continuation: enters play before passing the scene info to the loader.
		/// </summary>
		private void query_scene(scene_info _info)
		{
			_o_quest.change_state (StateID.qt_process);

			if (null != mgr_loader.singleton)
			{
				mgr_loader.singleton.query_def_scene (_info);
			}
		}
	}
}
