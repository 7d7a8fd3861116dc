using System;
using System.IO;
using System.Collections.Generic;
using Xunit;
using UnityEngine;
using ZENVOVIA;

public class table_tests : IDisposable
{
	public table_tests()
	{
		EngineLoop.Reset();
		new GameObject("mgr_resource").AddComponent<mgr_resource>();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
	}

	static T table<T>() where T : MonoBehaviour
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	/// <summary>
	/// Puts a file where Resources.Load finds it and returns its resource path.
	/// </summary>
	static string resource(string p_name, Action<BinaryWriter> p_write)
	{
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "game_data", p_name + ".bytes");
		using (BinaryWriter writer = new BinaryWriter(File.Open(file, FileMode.Create)))
		{
			p_write(writer);
		}
		return "game_data/" + p_name;
	}

	[Fact]
	public void launch_and_battle_tables_load_the_shipped_files()
	{
		// the launch: mgr_loader.game_initailize, load_data_by_language, load_table_base
		table_string str = table<table_string>();
		str.load_data("data_base/info_str_base");
		Assert.Equal("Checking patch", str.find_info(2068)._en_text);
		table_banned_word banned = table<table_banned_word>();
		banned.load_data("data_base/banned_word_us");
		Assert.Equal(e_banned_word._nick, banned.find_info(1).info_type);
		table_coding_string coding = table<table_coding_string>();
		coding.load_data("game_data/info_coding_string");
		Assert.Equal("SHOP", coding._dic_info[e_coding_string.SHOP]._en_text);
		table_resource res = table<table_resource>();
		res.load_data("game_data/info_resource");
		Assert.Equal("ui", res.find_info(1)._bundle_name);

		// ui_panel_load_table.load_table, in its order
		table_shop_product shop = table<table_shop_product>();
		shop.load_data("game_data/info_shop_product");
		Assert.Equal(1000, shop._gold_charge.info_charge);
		table_item item = table<table_item>();
		item.load_item("game_data/info_item");
		Assert.Equal(e_weapon.BOW, item.find_item(300001).info_type);
		Assert.Equal(1, item.find_weapon_set_buff(300001)._lst_target[0]._buff);
		table_scene scene = table<table_scene>();
		scene.load_data("game_data/info_scene");
		table_buff buff = table<table_buff>();
		buff.load_data("game_data/info_buff");
		Assert.Equal(e_buff.GD_ATK, buff.find_buff(1).info_key);
		table_skill_res skill_res = table<table_skill_res>();
		skill_res.load_data("game_data/info_skill_res");
		table_skill skill = table<table_skill>();
		skill.load_data("game_data/info_skill");
		Assert.True(skill_res._dic_info.ContainsKey(skill.find_data(101).info_res));
		table_avatar avatar = table<table_avatar>();
		avatar.load_data("game_data/info_avatar");
		Assert.Equal(e_weapon.BOW, avatar.find_avatar(100001).info_weapon_type);
		table_common common = table<table_common>();
		common.load_data("game_data/info_common");
		Assert.Equal(0, common.get_constant(e_constant.CONSTANT_ATK_FACTOR));
		Assert.NotNull(common.get_element_atlas(e_elem.FIRE));
		table_enemy enemy = table<table_enemy>();
		enemy.load_data("game_data/info_enemy");
		table_quest quest = table<table_quest>();
		quest.load_data("game_data/info_quest");
		table_quest_form form = table<table_quest_form>();
		form.load_data("game_data/info_quest_form");
		table_pre_load pre_load = table<table_pre_load>();
		pre_load.load_data("game_data/info_preload");
		Assert.NotNull(pre_load.find_info_ava(avatar.find_avatar(100001).info_set_group_id));
		table_player player = table<table_player>();
		player.load_data("game_data/info_player");
		Assert.Equal(200, player.find_info(2).info_need_exp);
		table_buff_string buff_string = table<table_buff_string>();
		buff_string.load_data("game_data/info_buff_string");
		Assert.NotNull(buff_string.find_info(buff.find_buff(1).info_desc_id));
		table_skill_price price = table<table_skill_price>();
		price.load_data("game_data/info_skill_price");
		Assert.Equal(100, price.get_cost(e_skill_equip.ACTIVE, 2));
		table_str_result result = table<table_str_result>();
		result.load_data("game_data/info_str_result");
		Assert.NotNull(str.find_info(result.find_info_list(1)[0].info_str_code));

		// the arrow battle: the stage-1 quest, its form (by quest id, as the lobby finds it), the
		// scene it loads and the enemies its package spawns
		info_quest stage_1 = null;
		foreach (info_quest q in quest._dic_info.Values)
		{
			if (1 == q.info_stage_num)
				stage_1 = q;
		}
		info_quest_form stage_form = form.find_quest_form(stage_1.info_id);
		Assert.Same(stage_form, form.find_quest_form(stage_1.info_quest_form_idx));
		Assert.Equal("stage_01", scene.find_info(stage_form.load_scene).info_sc_name);
		List<info_enemy_package> spawn = new List<info_enemy_package>();
		Assert.True(enemy.calc_package_prob(stage_form.enermy_package_idx, ref spawn));
		Assert.NotNull(enemy.find_enemy(spawn[0].info_enemy_id));
		Assert.NotNull(quest.find_quest(stage_1.info_open_quest));
	}

	[Fact]
	public void a_duplicate_key_throws_or_is_skipped_as_the_loader_does()
	{
		info_buff buff = new info_buff { info_id = 7 };
		string dup_buff = resource("test_dup_buff", w => { w.Write(2); buff.write_file(w); buff.write_file(w); });
		Assert.Throws<ArgumentException>(() => table<table_buff>().load_data(dup_buff));

		// table_quest reports a repeated id and keeps the first row
		string dup_quest = resource("test_dup_quest", w =>
		{
			w.Write(2);
			new info_quest { info_id = 7, info_stage_num = 1 }.write_file(w);
			new info_quest { info_id = 7, info_stage_num = 2 }.write_file(w);
		});
		table_quest quest = table<table_quest>();
		quest.load_data(dup_quest);
		Assert.Equal(1, quest.find_quest(7).info_stage_num);
		Assert.Single(quest._list_by_group_dic[0]);
	}

	[Fact]
	public void a_short_file_stops_the_load()
	{
		string short_file = resource("test_short_player", w => { w.Write(2); new info_player { info_rank = 1 }.write_file(w); });
		table_player player = table<table_player>();
		Assert.Throws<EndOfStreamException>(() => player.load_data(short_file));
		Assert.NotNull(player.find_info(1));
	}
}
