using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Xunit;
using UnityEngine;

// The table loading's error paths: a file the loader meets with a repeated key or cut short.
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

	// A game_data file as the downloaded game_data bundle holds it, where mgr_resource.Load looks
	// before Resources (the engine stand-in makes text assets only from files: made here as it
	// would). Returns its resource path.
	static string resource(string p_name, Action<BinaryWriter> p_write)
	{
		MemoryStream bytes = new MemoryStream();
		using (BinaryWriter writer = new BinaryWriter(bytes))
		{
			p_write(writer);
		}
		if (!mgr_resource.singleton._www_dic_pool.ContainsKey("game_data"))
			mgr_resource.singleton._www_dic_pool["game_data"] = new pool_asset();
		mgr_resource.singleton._www_dic_pool["game_data"]._dic_obj[p_name] = (TextAsset)Activator.CreateInstance(typeof(TextAsset),
			BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { p_name, bytes.ToArray() }, null);
		return "game_data/" + p_name;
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

	[Fact]
	public void an_avatar_table_saved_and_loaded_keeps_its_series_ids()
	{
		table_avatar saved = table<table_avatar>();
		saved._dic_info.Add(7, new info_avatar { info_id = 7, info_series_id = 3, info_icon = "icon_7", info_release = ZENVOVIA.e_collection_type.OPEN });
		string path = Path.GetTempFileName();
		saved.save_data(path);
		string avatars = resource("test_avatar", w => w.Write(File.ReadAllBytes(path)));
		File.Delete(path);
		table_avatar loaded = table<table_avatar>();
		loaded.load_data(avatars);
		Assert.Equal(3, loaded.get_avatar(7).info_series_id);
		Assert.Equal("icon_7", loaded.get_avatar(7).info_icon);
	}

	[Fact]
	public void the_shipped_achieve_table_loads_its_dates_on_a_device_of_another_culture()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			table_achieve achieve = table<table_achieve>();
			achieve.load_data("game_data/info_achieve");
			Assert.Equal(new DateTime(2099, 12, 31), achieve.find_info(1).info_end_date);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}
}
