using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using ZENVOVIA;

// The party battle and the quest stages, in the first scene's managers (first_scene.build).
// Prefabs are stood in by blank objects carrying the game's classes, with what their inspector
// would set, under an inactive root (as assets they do not run) and in mgr_resource's bundle
// cache, where mgr_resource.Load and load_async find them; their table_resource rows and the
// tables' rows the units need are test data.
public class party_quest_tests : IDisposable
{
	GameObject _assets;

	public void Dispose()
	{
		Time.timeScale = 1f;
		test_scene.end(null);
	}

	// PlayerPrefs (the language the dialog reads) in a folder of this test's own, removed after it.
	void build_scene()
	{
		test_scene.fresh("party_quest_tests");
		first_scene.build();
		FenteRio.web.singleton.enabled = false;	// the launch's kick-off (web.Start) is left out
		frames(1);
		_assets = new GameObject("assets");
		_assets.SetActive(false);
		// the shipped tables the battle reads, as ui_panel_load_table loads them
		table_resource.singleton.load_data("game_data/info_resource");
		table_buff.singleton.load_data("game_data/info_buff");
		table_skill_res.singleton.load_data("game_data/info_skill_res");
		table_skill.singleton.load_data("game_data/info_skill");
		table_avatar.singleton.load_data("game_data/info_avatar");
		table_common.singleton.load_data("game_data/info_common");
	}

	GameObject prefab(int p_res, string p_name)
	{
		table_resource.singleton._dic_info[p_res] = new data_resource { _index = p_res, _bundle_name = "test", _name = p_name };
		return prefab("test", p_name);
	}

	GameObject prefab(string p_bundle, string p_name)
	{
		GameObject go = new GameObject(p_name);
		go.transform.parent = _assets.transform;
		if (!mgr_resource.singleton._www_dic_pool.ContainsKey(p_bundle))
			mgr_resource.singleton._www_dic_pool[p_bundle] = new pool_asset();
		mgr_resource.singleton._www_dic_pool[p_bundle]._dic_obj[p_name] = go;
		return go;
	}

	static void frames(int p_count)
	{
		for (int i = 0; i < p_count; i++)
			EngineLoop.Frame();
	}

	// ---- party battle ----

	const int RES_CONTAINER = 9001, RES_AVATAR = 9002, RES_CHECKER = 9003, RES_TRIGGER = 9004, RES_BUFF = 9005;
	const int AVATAR = 9101, SKILL = 9201, SKILL_RES = 9301, BUFF_STUN = 9401;

	// The unit prefabs: a container with its parts and an attack slot, an avatar with its two
	// machines; the base skill's checker picks the nearest enemy; its trigger.
	void build_unit_prefabs()
	{
		GameObject con = prefab(RES_CONTAINER, "container");
		obj_container c = con.AddComponent<obj_container>();
		c._tf_obj = con.transform;
		c._move = con.AddComponent<obj_move>();
		c._skill = con.AddComponent<obj_skill>();
		c._skill._con_owner = c;
		c._stat = con.AddComponent<obj_stat>();
		c._stat._con_owner = c;
		c._agro = con.AddComponent<obj_agro>();
		c._obj_col = con.AddComponent<obj_collision>();
		c._obj_col._con_owner = c;
		GameObject slot = new GameObject("slot");
		slot.transform.parent = con.transform;
		c._attack_lock = con.AddComponent<obj_attack_lock>();
		c._attack_lock._lst_pos.Add(slot.transform);
		GameObject save = new GameObject("save_trigger");
		save.transform.parent = con.transform;
		c._trigger_skill = save.AddComponent<trigger_skill>();
		save.SetActive(false);

		GameObject ava = prefab(RES_AVATAR, "avatar");
		obj_avatar a = ava.AddComponent<obj_avatar>();
		a._state = ava.AddComponent<state_char>();
		a._state_ai = ava.AddComponent<state_ai_base>();
		a._condition = ava.AddComponent<obj_condition>();
		a._anim = ava.AddComponent<obj_anim>();
		a._anim._animation = ava.AddComponent<Animation>();
		// the inspector keeps every clip list, empty when it holds no clip
		foreach (System.Reflection.FieldInfo f in typeof(obj_anim).GetFields())
			if (f.FieldType == typeof(AnimationClip[]))
				f.SetValue(a._anim, new AnimationClip[0]);
		ava.AddComponent<obj_evt_anim>()._avatar = a;

		GameObject chk = prefab(RES_CHECKER, "checker");
		skill_checker checker = chk.AddComponent<skill_checker>();
		skill_condi nearest = chk.AddComponent<skill_condi>();
		nearest._condi = skill_condi.e_condi._e_distance;
		nearest._op = skill_condi.e_operator._e_sort_ascending;
		checker._lst_condi.Add(nearest);

		GameObject tri = prefab(RES_TRIGGER, "trigger");
		tri.AddComponent<trigger_skill>();
		tri.AddComponent<BoxCollider>().isTrigger = true;
		tri.layer = LayerMask.NameToLayer("layer_skill");
		prefab(RES_BUFF, "buff").AddComponent<obj_buff>();

		table_skill_res.singleton._dic_info[SKILL_RES] = new info_skill_res { info_id = SKILL_RES, info_checker = RES_CHECKER,
			info_trigger = RES_TRIGGER, info_skilltype = ZENVOVIA.e_skill_type.TARGET, info_area = e_area.CIRCLE };
		table_skill.singleton._dic_skill[SKILL] = new info_skill { info_id = SKILL, info_res = SKILL_RES, info_level = 1,
			info_max_level = 1, info_equip_type = e_skill_equip.BASE, info_attack_power = 100, info_max_range = 5,
			info_interface_target = e_interface_target.TARGET_ENEMY };
		table_skill.singleton._dic_skill[SKILL + 1] = new info_skill { info_id = SKILL + 1, info_res = SKILL_RES, info_level = 1,
			info_max_level = 1, info_equip_type = e_skill_equip.ACTIVE, info_cost = 10 };
		table_avatar.singleton._dic_info[AVATAR] = new info_avatar { info_id = AVATAR, info_res_container = RES_CONTAINER,
			info_res_avatar = RES_AVATAR, info_base_skill = SKILL, info_active_skill = SKILL + 1, info_HP = 1000, info_ATK = 100, info_hit_rate = 1000,
			info_weight_en_id = AVATAR };
		table_avatar.singleton._dic_enchant[AVATAR] = new info_avatar_enchant { info_id = AVATAR };
		table_buff.singleton._dic_buff[BUFF_STUN] = new info_buff { info_id = BUFF_STUN, info_key = e_buff.PT_STUN,
			info_type = e_buff_type.DEBUFF, info_durable_type = e_buff_durable.DURABLE, info_duration = 1f,
			info_probability = 1000, info_res = RES_BUFF };
	}

	[Fact]
	public void the_ai_picks_its_skill_the_enemy_loses_hp_and_a_stun_ends_with_its_buff()
	{
		build_scene();
		build_unit_prefabs();

		// two units, as a stage spawns them (mgr_quest.create_char_by_avatar starts load_avatar)
		obj_container hero = mgr_quest.singleton.create_char_by_avatar(AVATAR, e_friendship._e_friend, 0, 0, null);
		obj_container foe = mgr_quest.singleton.create_char_by_avatar(AVATAR, e_friendship._e_enemy, 0, 0, null);
		foe.set_position(new Vector3(2f, 0f, 0f));
		frames(5);
		Assert.True(hero.is_loaded() && foe.is_loaded());
		Assert.NotNull(hero._skill._base._checker);

		// the stage sends its side to fight: the checker picks the foe, the unit casts at it
		mgr_quest.singleton.change_state_by_friendship(StateID.ai_targeting, e_friendship._e_friend);
		frames(30);
		Assert.Same(foe, hero.get_target());
		Assert.Equal(StateID.ai_use_skill, hero.get_cur_ai_state_id());

		// the engine's part: the clip's hit event, then the trigger's contact with the foe
		int hp = foe.get_hp();
		hero._avatar.SendMessage("event_enter_hit", (object)0);
		GameObject hit = GameObject.Find("trigger(Clone)");
		foe._obj_col.SendMessage("OnTriggerEnter", hit.GetComponent<BoxCollider>());
		Assert.True(foe.get_hp() < hp);

		// a stun holds the foe until its buff ends; mgr_buff_release then sends it back to fight
		foe.add_buff(BUFF_STUN, hero, 1);
		frames(2);
		Assert.Equal(StateID.ai_stun, foe.get_cur_ai_state_id());
		frames(70);
		Assert.NotEqual(StateID.ai_stun, foe.get_cur_ai_state_id());
		Assert.Same(hero, foe.get_target());
	}

	// a trigger whose prefab sets a delay waits hidden, then comes out and strikes
	[Fact]
	public void a_delayed_skill_trigger_comes_out_after_its_delay_and_hits()
	{
		build_scene();
		build_unit_prefabs();
		trigger_skill delayed = ((GameObject)mgr_resource.singleton._www_dic_pool["test"]._dic_obj["trigger"]).GetComponent<trigger_skill>();
		delayed._time_delay = 0.2f;
		delayed._time_apply = 1f;
		obj_container hero = mgr_quest.singleton.create_char_by_avatar(AVATAR, e_friendship._e_friend, 0, 0, null);
		obj_container foe = mgr_quest.singleton.create_char_by_avatar(AVATAR, e_friendship._e_enemy, 0, 0, null);
		foe.set_position(new Vector3(2f, 0f, 0f));
		frames(5);
		mgr_quest.singleton.change_state_by_friendship(StateID.ai_targeting, e_friendship._e_friend);
		frames(30);

		hero._avatar.SendMessage("event_enter_hit", (object)0);
		frames(2);
		Assert.Null(GameObject.Find("trigger(Clone)"));
		frames(20);
		GameObject hit = GameObject.Find("trigger(Clone)");
		Assert.NotNull(hit);
		int hp = foe.get_hp();
		foe._obj_col.SendMessage("OnTriggerEnter", hit.GetComponent<BoxCollider>());
		Assert.True(foe.get_hp() < hp);
	}

	// a skill condition on the distance to the current target (no sort): a target within range
	// matches, so the skill is picked
	[Fact]
	public void a_distance_condition_matches_a_target_within_its_range()
	{
		build_scene();
		build_unit_prefabs();
		obj_container hero = mgr_quest.singleton.create_char_by_avatar(AVATAR, e_friendship._e_friend, 0, 0, null);
		obj_container foe = mgr_quest.singleton.create_char_by_avatar(AVATAR, e_friendship._e_enemy, 0, 0, null);
		foe.set_position(new Vector3(2f, 0f, 0f));
		frames(5);

		skill_checker checker = new GameObject("checker").AddComponent<skill_checker>();
		checker._owner = hero;
		skill_condi within = checker.gameObject.AddComponent<skill_condi>();
		within._condi = skill_condi.e_condi._e_distance;
		within._op = skill_condi.e_operator._e_less_than_or_equal;
		within._value_a = 5f;
		checker._lst_condi.Add(within);
		hero.set_target(foe);
		Assert.True(checker.check_skill());
	}

	// a hero list sorted by level: descending gives the highest first, ascending the lowest; the
	// avatar table's rows sorted by grade, descending, the highest first
	[Fact]
	public void heroes_sorted_descending_come_highest_first_and_ascending_lowest_first()
	{
		build_scene();
		List<obj_container> heroes = new List<obj_container>();
		foreach (int level in new[] { 2, 3, 1 })
		{
			obj_container hero = new GameObject("hero").AddComponent<obj_container>();
			hero._char._lvl_char = level;
			heroes.Add(hero);
		}
		util_avatar.sort_avatar_list(e_avatar_sort_by.level, e_sort_order.descending, false, false, ref heroes);
		Assert.Equal(new[] { 3, 2, 1 }, heroes.ConvertAll(h => h.get_avatar_level()));
		util_avatar.sort_avatar_list(e_avatar_sort_by.level, e_sort_order.ascending, false, false, ref heroes);
		Assert.Equal(new[] { 1, 2, 3 }, heroes.ConvertAll(h => h.get_avatar_level()));

		List<info_avatar> rows = new List<info_avatar> { new info_avatar { info_grade = 1 }, new info_avatar { info_grade = 3 }, new info_avatar { info_grade = 2 } };
		util_avatar.sort_avatar_list__info_avatar(e_sort_by.grade, e_sort_order.descending, ref rows);
		Assert.Equal(new[] { 3, 2, 1 }, rows.ConvertAll(r => r.info_grade));
	}

	// ---- quest stages ----

	const int QUEST = 200001, DGS_LINE = 1, ENEMY = 9701;

	static qt_condi condi(GameObject p_parent, e_qt_condi p_type)
	{
		qt_condi c = new GameObject(p_type.ToString()).AddComponent<qt_condi>();
		c.transform.parent = p_parent.transform;
		c._type = p_type;
		c._child_condi = new qt_condi[0];
		return c;
	}

	static qt_transition stage(GameObject p_quest, qt_condi[] p_condi, qt_condi[] p_fail)
	{
		GameObject go = new GameObject("stage");
		go.transform.parent = p_quest.transform;
		qt_transition t = go.AddComponent<qt_transition>();
		t._condi = p_condi;
		t._fail_condi = p_fail;
		t._condi_p_complete = new qt_condi[0];
		return t;
	}

	// A stage's spawn of one character of the enemy or avatar table.
	static qt_condi spawn(GameObject p_quest, e_sub_create p_table, int p_id, e_friendship p_side)
	{
		qt_condi c = condi(p_quest, e_qt_condi._e_complete_create);
		c._type_create = p_table;
		c._lst_res.Add(p_id);
		c._lst_tf_index.Add(0);
		c._e_friendship = p_side;
		return c;
	}

	// The quest prefab of the shipped quest's resource row (prefabs, quest/qt_stage): stage 1 ends
	// when its dialog has been read; stage 2 spawns the hero, sent to fight, and an enemy, and ends
	// when the enemy is killed; stage 3 fails when its half second has passed before the hunt is
	// done. The dialog's prefab (a checker with one closing line) at the shipped dialog
	// row's resource (prefabs, dgs/dgs_200001); its panel is the shipped placeholder.
	void build_quest_prefabs()
	{
		GameObject qt = prefab("prefabs", "qt_stage");
		obj_quest quest = qt.AddComponent<obj_quest>();
		quest._state = qt.AddComponent<st_quest_base>();
		qt_condi dialog = condi(qt, e_qt_condi._e_dialog);
		dialog._res_idx = QUEST;
		quest._lst_transition.Add(stage(qt, new[] { dialog }, new qt_condi[0]));
		qt_condi hero = spawn(qt, e_sub_create._e_tbl_avatar, AVATAR, e_friendship._e_friend);
		hero._state = StateID.ai_targeting;
		qt_condi kill = condi(qt, e_qt_condi._e_hunt);
		kill._code = ENEMY;
		kill._limit_count = 1;
		quest._lst_transition.Add(stage(qt, new[] { hero, spawn(qt, e_sub_create._e_tbl_enemy, ENEMY, e_friendship._e_enemy), kill }, new qt_condi[0]));
		qt_condi hunt = condi(qt, e_qt_condi._e_hunt);
		hunt._code = 1;
		hunt._limit_count = 1;
		qt_condi late = condi(qt, e_qt_condi._e_check_time);
		late._time = 0.5f;
		quest._lst_transition.Add(stage(qt, new[] { hunt }, new[] { late }));

		GameObject dgs = prefab("prefabs", "dgs_200001");
		dgs_checker checker = dgs.AddComponent<dgs_checker>();
		dgs_condi line = new GameObject("line").AddComponent<dgs_condi>();
		line.transform.parent = dgs.transform;
		line._type = e_dgs_type._end;
		line._conversation = DGS_LINE;
		checker._current = line;

		// the shipped dialog row of the quest (its lines in game_data/dgs_string_200001, its panel
		// the shipped placeholder prefabs/ui/quest/panel_qt_dialog)
		table_dgs.singleton.load_data("game_data/data_dgs");
	}

	[Fact]
	public void stages_end_when_a_dialog_is_read_and_an_enemy_killed_and_the_last_fails_when_its_time_runs_out()
	{
		build_scene();
		table_quest.singleton.load_data("game_data/info_quest");
		table_quest_form.singleton.load_data("game_data/info_quest_form");
		build_unit_prefabs();
		table_enemy.singleton._dic_info[ENEMY] = new info_enemy { info_id = ENEMY, info_avatar_id = AVATAR };
		build_quest_prefabs();
		// what the scene's inspector sets: single-player (the story plays without a signed-in
		// user) and the camera rig mgr_loader holds
		mgr_network.singleton._b_single = true;
		dh_camera rig = new GameObject("dh_camera").AddComponent<dh_camera>();
		rig._camera = rig.gameObject.AddComponent<Camera>();
		rig._orbit_cam = rig.gameObject.AddComponent<pr_camera>();
		rig._prod_skill_cam = rig.gameObject.AddComponent<pd_camera>();
		rig._tw_fov = rig.gameObject.AddComponent<TweenFOV>();
		mgr_loader.singleton._dh_cam = rig;

		// a stage's interface condition opens the bottom-left HUD; with 2x on, its stop button's quit
		// prompt pauses the battle, and the prompt's cancel resumes it at 2x; 2x off, the HUD closed
		mgr_gui.singleton.request_hud_bottom_left();
		frames(70);
		ui_panel_hud_bottom_left hud = mgr_gui.singleton._pl_hud_bottom_left;
		hud._tg_fast_battle.value = true;
		hud.on_change_2X();
		hud.on_release_stop();
		Assert.Equal(0f, Time.timeScale);
		mgr_gui.singleton.m_dic_type_msg[e_ui_msg_type._e_quite].on_click_cancel();
		frames(2);
		Assert.Equal(2f, Time.timeScale);
		hud._tg_fast_battle.value = false;
		hud.on_change_2X();
		mgr_gui.singleton.disappear_hud_bottom_left();
		frames(70);

		obj_quest quest = mgr_quest.singleton.request_quest_by_id(QUEST);
		quest.change_state(StateID.qt_start);
		frames(5);

		// stage 1 plays: its dialog (table_dgs row of the quest) is open, tied to its condition
		Assert.Equal(StateID.qt_process, quest.get_cur_state_id());
		ui_panel_qt_dialog dialog = mgr_gui.singleton._pl_qt_dialog;
		Assert.NotNull(dialog);
		Assert.Equal(QUEST, dialog._dgs_checker._dgs._index);
		Assert.Same(quest._lst_transition[0]._condi[0], dialog._dgs_checker._qt_condi);
		frames(30);
		Assert.Equal("Here they come.", dialog._lbl_explain.text);
		Assert.Equal(0, quest._curr_trans);

		// read to its end (OK on the shown line): the stage is complete and the next one plays
		dialog.SendMessage("on_ok");
		frames(2);
		Assert.True(quest._lst_transition[0]._condi[0]._complete);
		Assert.Equal(1, quest._curr_trans);
		Assert.Equal(StateID.qt_process, quest.get_cur_state_id());

		// stage 2: the hero, sent to fight, picks the enemy and casts at it; the hit (100) at the
		// enemy's last 100 HP kills it, which ends the hunt
		frames(30);
		obj_container hero = quest._lst_transition[1]._condi[0]._lst_comp_con[0], foe = quest._lst_transition[1]._condi[1]._lst_comp_con[0];
		Assert.Same(foe, hero.get_target());
		foe.set_hp(100);
		hero._avatar.SendMessage("event_enter_hit", (object)0);
		foe._obj_col.SendMessage("OnTriggerEnter", GameObject.Find("trigger(Clone)").GetComponent<BoxCollider>());
		frames(2);
		Assert.True(foe.is_dead());
		Assert.Equal(2, quest._curr_trans);

		// stage 3: no kill in half a second, the fail condition fails the quest: it is removed and
		// the base scene loads again
		frames(40);
		Assert.False(quest._lst_transition[2]._condi[0]._complete);
		Assert.True(null == quest);
		Assert.Equal(mgr_loader.singleton._base_scene, mgr_loader.singleton._next_scene);
	}

	// a stage tallies a code under the condition type given: two deaths of the enemy add up
	// under that type, and none of them counts as its hunt
	[Fact]
	public void a_stage_tallies_a_count_under_its_own_condition_type()
	{
		build_scene();
		qt_transition t = stage(new GameObject("qt_stage"), new qt_condi[0], new qt_condi[0]);
		t.calc_perform(e_friendship._e_enemy, e_qt_condi._e_dead, ENEMY, 1);
		t.calc_perform(e_friendship._e_enemy, e_qt_condi._e_dead, ENEMY, 1);
		Assert.Equal(2, t.get_perform_result(e_qt_condi._e_dead, ENEMY)._count);
		Assert.Null(t.get_perform_result(e_qt_condi._e_hunt, ENEMY));
	}

	// A tutorial pointer on an open panel's control, its owner and condition as set_info sets
	// them, while the quest's dialog (the shipped row's placeholder panel, as query_dgs_load opens
	// it) is open; tapped while the dialog closes, the tap is refused and, the dialog gone, the
	// input is as the dialog gave it back: unlocked.
	[Fact]
	public void a_tutorial_pointer_tapped_while_the_quest_dialog_closes_leaves_the_input_unlocked()
	{
		build_scene();
		table_dgs.singleton.load_data("game_data/data_dgs");
		dgs_checker checker = new GameObject("dgs").AddComponent<dgs_checker>();
		checker._dgs = table_dgs.singleton.find_info(QUEST);
		checker._current = new GameObject("line").AddComponent<dgs_condi>();
		checker.request_load_interface();
		ui_panel_qt_dialog dialog = checker._interface.GetComponent<ui_panel_qt_dialog>();
		dialog.set_dgs_checker(checker);
		dialog.start_panel();

		GameObject owner = new GameObject("owner", typeof(UIPanel));
		ui_panel_skill_slot owner_panel = owner.AddComponent<ui_panel_skill_slot>();
		owner_panel._list_trsSkillUnit = new List<Transform> { new GameObject("control").transform };
		owner_panel._list_trsSkillUnit[0].parent = owner.transform;
		ui_panel_tuto_inst_idx pointer = new GameObject("pointer").AddComponent<ui_panel_tuto_inst_idx>();
		pointer._pl_ui = owner_panel;
		pointer._condi = new GameObject("pointer_condi").AddComponent<qt_condi>();
		pointer._ui_index = new GameObject("pointer_index");
		frames(70);
		Assert.Same(dialog, mgr_gui.singleton.get_ui_pl(ui_panel_qt_dialog.type_name()));
		Assert.True(mgr_input.singleton.is_lock());

		dialog.SendMessage("on_ignore");
		frames(2);
		pointer.on_press();
		pointer.on_btn_apply();
		Assert.False(pointer._condi._complete);
		frames(70);
		Assert.Null(mgr_gui.singleton.get_ui_pl(ui_panel_qt_dialog.type_name()));
		Assert.False(mgr_input.singleton.is_lock());
	}
}
