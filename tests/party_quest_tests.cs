using System;
using System.IO;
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
		EngineLoop.Reset();
	}

	void build_scene()
	{
		EngineLoop.Reset();
		first_scene.build();
		_assets = new GameObject("assets");
		_assets.SetActive(false);
		mgr_resource.singleton._www_dic_pool["test"] = new pool_asset();
		// the shipped tables the battle reads, as ui_panel_load_table loads them
		table_resource.singleton.load_data("game_data/info_resource");
		table_buff.singleton.load_data("game_data/info_buff");
		table_skill_res.singleton.load_data("game_data/info_skill_res");
		table_skill.singleton.load_data("game_data/info_skill");
		table_avatar.singleton.load_data("game_data/info_avatar");
		// the common table in its layout, with the level weight the hit formulas divide by
		table_common.singleton.load_data(resource("party_quest_common", w =>
		{
			int count = Enum.GetValues(typeof(e_constant)).Length;
			w.Write(count);
			for (int i = 0; i < count; ++i)
				w.Write(i == (int)e_constant.CONSTANT_CALC_HIT_RATE_LEVEL_WEIGHT ? 100.0 : 0.0);
			w.Write(0);
			w.Write(0);
			w.Write(0);
		}));
	}

	// Puts a file where Resources.Load finds it and returns its resource path.
	static string resource(string p_name, Action<BinaryWriter> p_write)
	{
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "game_data", p_name + ".bytes");
		using (BinaryWriter writer = new BinaryWriter(File.Open(file, FileMode.Create)))
		{
			p_write(writer);
		}
		return "game_data/" + p_name;
	}

	GameObject prefab(int p_res, string p_name)
	{
		GameObject go = new GameObject(p_name);
		go.transform.parent = _assets.transform;
		table_resource.singleton._dic_info[p_res] = new data_resource { _index = p_res, _bundle_name = "test", _name = p_name };
		mgr_resource.singleton._www_dic_pool["test"]._dic_obj[p_name] = go;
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
}
