using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The single-player arrow game reached from the lobby's main menu: the battle, the upgrade panels
// and the cash shop. The panels are the placeholders Resources/ ships; what the scenes hold (the
// stage, mgr_ingame's inspector: hero, arrows, effects) and the enemies are stood in here by blank
// objects carrying the game's classes, kept out of the woken scene as assets are. The physics
// stand-in simulates nothing, so hits are delivered through the game's own collision handlers.
public class arrow_tests : IDisposable
{
	const int HERO = 100001, SKILL_FIRE = 102, SKILL_ICE = 103;

	GameObject _assets;

	public void Dispose()
	{
		UM_InAppPurchaseManager.TestPurchaseAnswer = null;
		mgr_charge._b_delay = false;
		UltimateMobileSettings.Instance.InAppProducts.Clear();
		AndroidInAppPurchaseManager._Client.Inventory.Purchases.Clear();
		test_scene.end(null);
	}

	// ---- stand-ins ----

	// A prefab: a blank object carrying the classes, not woken (its holder is inactive); with a
	// folder, it is in mgr_resource's asset pool, as an asset already loaded from the folder's
	// bundle is (the bundle, empty, gives null for the rest).
	GameObject prefab(string p_folder, string p_path, params Type[] p_classes)
	{
		GameObject go = new GameObject(Path.GetFileName(p_path));
		go.transform.parent = _assets.transform;
		foreach (Type t in p_classes)
		{
			go.AddComponent(t);
		}
		if (null != p_folder)
		{
			pool_asset pool;
			if (!mgr_resource.singleton._www_dic_pool.TryGetValue(p_folder, out pool))
			{
				pool = new pool_asset();
				pool._bundle = (AssetBundle)Activator.CreateInstance(typeof(AssetBundle), true);
				mgr_resource.singleton._www_dic_pool.Add(p_folder, pool);
			}
			pool._dic_obj[mgr_resource.singleton.get_name(p_path)] = go;
		}
		return go;
	}

	static T child<T>(GameObject p_parent, string p_name) where T : Component
	{
		GameObject go = new GameObject(p_name);
		go.transform.parent = p_parent.transform;
		return null == go.GetComponent<T>() ? go.AddComponent<T>() : go.GetComponent<T>();
	}

	static void frames(int p_n)
	{
		for (int i = 0; i < p_n; ++i)
			EngineLoop.Frame();
	}

	static void errors_none()
	{
		Assert.True(0 == EngineLoop.errors.Count, string.Join("\n", EngineLoop.errors));
	}

	// ---- the lobby ----

	// The first scene in single play, its tables loaded and the player made as the launch does
	// (part launch takes the launch itself there; its kick-off, web.Start, is left out here), up
	// to the lobby's main menu.
	ui_panel_main_menu to_lobby()
	{
		test_scene.fresh("arrow_tests");
		first_scene.build();
		FenteRio.web.singleton.enabled = false;
		_assets = new GameObject("assets");
		_assets.SetActive(false);
		frames(1);

		// the load-table panel's work: the tables, the player's control, then the game's start
		mgr_loader.singleton.load_table_base();
		ui_panel_load_table load = Resources.Load<GameObject>("res_ui_base/panel/panel_load_table").GetComponent<ui_panel_load_table>();
		IEnumerator tables = load.load_table();
		while (tables.MoveNext())
		{
		}
		FenteRio.web.singleton._user_info.init();
		load.set_base_data();
		mgr_loader.singleton.game_initailize();
		frames(10);
		errors_none();
		Assert.NotNull(mgr_gui.singleton._pl_main_menu);
		return mgr_gui.singleton._pl_main_menu;
	}

	// ---- battle ----

	// The stage scene's root (named as the scene, found after its load).
	static Bottom_FinishControl stage_root()
	{
		GameObject stage = new GameObject("stage_01");
		db_scene scene = stage.AddComponent<db_scene>();
		scene._tf_hero_position = child<Transform>(stage, "hero_position");
		scene._list_tf_enermy_respawn_pos.Add(child<Transform>(stage, "respawn_0"));
		scene._list_tf_enermy_respawn_pos[0].position = new Vector3(0, -10, 0);
		return child<Bottom_FinishControl>(stage, "bottom_line");
	}

	// The stage scene's root, the battle's prefabs in mgr_ingame's inspector, the enemy prefabs.
	Bottom_FinishControl to_battle_stand_ins()
	{
		Bottom_FinishControl bottom = stage_root();

		mgr_ingame ingame = mgr_ingame.singleton;
		GameObject hero = prefab(null, "hero", typeof(SpriteRenderer), typeof(Animator), typeof(HeroControl));
		child<SpriteRenderer>(hero, "sp_stand");
		ingame._pf_hero = hero;
		foreach (ZENVOVIA.e_arrow_weapon w in Enum.GetValues(typeof(ZENVOVIA.e_arrow_weapon)))
		{
			GameObject arrow = prefab(null, "arrow_" + w, typeof(ArrowControl), typeof(Rigidbody2D));
			arrow.GetComponent<ArrowControl>()._aw_type = w;
			ingame._list_pf_arrow.Add(arrow);
		}
		for (int i = 0; i < 3; ++i)
		{
			ingame._list_sprite_atk_ready.Add(new Sprite());
		}
		ingame._list_effect = new List<GameObject>();
		for (int i = 0; i < 4; ++i)
		{
			ingame._list_effect.Add(prefab(null, "effect_" + i));
		}
		// the battle's sounds: the pull, a shot and a hit per arrow, a hit and a death per grade
		mgr_sound sound = mgr_sound.singleton;
		foreach (List<AudioClip> clips in new List<AudioClip>[] { sound.sfxClips, sound.shootingArrowsClips, sound.hitArrowsClips, sound.mobhitClips, sound.mobdeadClips })
		{
			for (int i = 0; i < 14; ++i)
			{
				clips.Add(new AudioClip());
			}
		}

		foreach (string name in new string[] { "enemy_01", "enemy_02" })
		{
			GameObject enemy = prefab("enermy", name, typeof(EnermyControl), typeof(Rigidbody2D), typeof(Animator), typeof(CapsuleCollider2D));
			enemy.tag = "enermy";
			BalloonControl balloon = child<BalloonControl>(enemy, "balloon");
			balloon.gameObject.AddComponent<Animator>();
			balloon.gameObject.AddComponent<CapsuleCollider2D>();
			balloon.tag = "balloon";
			balloon._enermy = enemy.GetComponent<EnermyControl>();
			enemy.GetComponent<EnermyControl>()._ctrl_balloon = balloon;
		}
		return bottom;
	}

	// Seeds the engine's random so that the next Range(0, 100) rolls in [p_lo, p_hi): a kill's drop
	// roll (mgr_gui.request_reward_up: 5..14 gold, 15 and up nothing).
	static void next_roll(int p_lo, int p_hi)
	{
		int seed = 0;
		for (int roll = -1; roll < p_lo || roll >= p_hi; ++seed)
		{
			roll = new System.Random(seed).Next(0, 100);
		}
		UnityEngine.Random.InitState(seed - 1);
	}

	// Frames until the battle has an enemy on the field (spawns are random, one roll each 1.5 s).
	static EnermyControl next_enemy()
	{
		for (int i = 0; i < 6000 && 0 == mgr_ingame.singleton._list_enermy.Count; ++i)
		{
			EngineLoop.Frame();
		}
		Assert.NotEmpty(mgr_ingame.singleton._list_enermy);
		return mgr_ingame.singleton._list_enermy[0];
	}

	// A pull on the field and its release, as mgr_input reads the pointer.
	static void pull_and_release()
	{
		Input.test_mouse_position = new Vector3(100, 100, 0);
		Input.test_mouse.Add(0);
		Input.test_mouse_down.Add(0);
		EngineLoop.Frame();
		Input.test_mouse_position = new Vector3(120, 90, 0);
		EngineLoop.Frame();
		Input.test_mouse.Remove(0);
		Input.test_mouse_up.Add(0);
		EngineLoop.Frame();
	}

	// The rest of the stage's enemies reach the bottom line (a kill each), dropping nothing.
	static void rest_reach_the_bottom(Bottom_FinishControl p_bottom, HashSet<int> p_enemy_ids = null)
	{
		while (mgr_ingame.singleton._kill_mob_count < mgr_ingame.singleton._info_quest.info_mob_count)
		{
			EnermyControl enemy = next_enemy();
			p_enemy_ids?.Add(enemy._if_enermy.info_id);
			next_roll(15, 100);
			p_bottom.SendMessage("OnTriggerEnter2D", enemy.GetComponent<Collider2D>());
		}
		frames(100);
	}

	// Stage 1 from the lobby's main menu, with the battle's stand-ins and, as saved progress, the
	// fire arrow in the first skill slot, run until the HUD's tweens (1 s) have opened it; gives the
	// stage's bottom line.
	Bottom_FinishControl to_stage_1()
	{
		ui_panel_main_menu menu = to_lobby();
		Bottom_FinishControl bottom = to_battle_stand_ins();
		mgr_storage.singleton.set_skill_slot(0, SKILL_FIRE);
		// the engine's random seeded: the package's draws give enemy 1 first (hp 110, 10 gold)
		UnityEngine.Random.InitState(1);
		menu.on_battle();
		frames(70);
		errors_none();
		return bottom;
	}

	[Fact]
	public void battle_from_the_main_menu_fires_from_its_open_hud_kills_wins_and_credits_the_drop_once()
	{
		// stage 1 from the main menu: the single player's team, the scene, the HUD and its skill slots open
		Bottom_FinishControl bottom = to_stage_1();
		// the main menu closed for the battle, and mgr_gui's main-menu reference with it
		Assert.Null(mgr_gui.singleton._pl_main_menu);
		Assert.NotNull(mgr_obj.singleton.get_self_control().get_active_avatar_team());
		Assert.Equal(200001, mgr_ingame.singleton._info_quest.info_id);
		Assert.NotNull(mgr_gui.singleton._pl_hud);
		Assert.NotNull(mgr_gui.singleton.get_ui_pl(ui_panel_hud_top_left.type_name()));
		Assert.Equal(30, mgr_ingame.singleton._limit_arrow_count);

		// the fire arrow picked on the HUD, one pull and release fires it
		EnermyControl enemy = next_enemy();
		ui_ingame_slot_skill slot = mgr_gui.singleton._pl_hud_top_left._lst_slot[0];
		slot.on_press_apply_skill();
		slot.on_release_apply_skill();
		EngineLoop.Frame();
		pull_and_release();
		errors_none();
		GameObject arrow = GameObject.Find("arrow_FIRE(Clone)");
		Assert.NotNull(arrow);
		Assert.Equal(29, mgr_ingame.singleton._limit_arrow_count);
		Assert.NotEqual(Vector2.zero, arrow.GetComponent<Rigidbody2D>().velocity);

		// its hit kills the enemy (hp 110, fire 150), drops gold and throws fire pieces
		next_roll(5, 15);
		arrow.SendMessage("OnTriggerEnter2D", enemy.GetComponent<Collider2D>());
		errors_none();
		Assert.Equal(1, mgr_ingame.singleton._kill_mob_count);
		Assert.Equal(10, mgr_ingame.singleton._reward_coin);
		GameObject piece = GameObject.Find("arrow_FIRE_PIECE(Clone)");
		Assert.Equal(ZENVOVIA.e_arrow_weapon.FIRE_PIECE, piece.GetComponent<ArrowControl>()._aw_type);

		// two normal arrows (100 each) pop the next enemy's balloon (its hp, 110): the enemy falls,
		// to die at the bottom line
		enemy = next_enemy();
		for (int i = 0; i < 2; ++i)
		{
			pull_and_release();
			GameObject.Find("arrow_NORMAL(Clone)").SendMessage("OnTriggerEnter2D", enemy._ctrl_balloon.GetComponent<Collider2D>());
			EngineLoop.Frame();
		}
		errors_none();
		Assert.True(null == enemy._ctrl_balloon);
		Assert.Equal(2f, enemy.GetComponent<Rigidbody2D>().gravityScale);

		// the win: the stage stored, the drop credited
		rest_reach_the_bottom(bottom);
		errors_none();
		Assert.NotNull(mgr_gui.singleton._pl_result);
		Assert.Equal(200001, PlayerPrefs.GetInt("ClearQuestId"));
		Assert.Equal(1010UL, FenteRio.web.singleton._user_info._coin);
		Assert.Equal(0f, Time.timeScale);
		mgr_gui.singleton._pl_result.on_next();
		Assert.Equal(2, mgr_storage.singleton.get_stage());

		// the next stage loads the same scene again; its win credits no drop of the last one
		frames(10);
		Assert.Equal(200002, mgr_ingame.singleton._info_quest.info_id);
		Assert.Equal(30, mgr_ingame.singleton._limit_arrow_count);
		Assert.Equal(1f, Time.timeScale);
		// the package's enemies all come, its last one (enemy 2) too
		HashSet<int> enemy_ids = new HashSet<int>();
		rest_reach_the_bottom(bottom, enemy_ids);
		Assert.Contains(2, enemy_ids);
		errors_none();
		Assert.NotNull(mgr_gui.singleton._pl_result);
		Assert.Equal(1010UL, FenteRio.web.singleton._user_info._coin);
		Assert.Equal(1010, mgr_storage.singleton.get_gold());

		// back to the lobby (the stage's root goes), the game runs again; a battle from there
		// loads the scene again
		mgr_gui.singleton._pl_result.on_exit();
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(mgr_gui.singleton._pl_hud);
		frames(10);
		stage_root();
		mgr_gui.singleton._pl_main_menu.on_battle();
		frames(10);
		errors_none();
		Assert.NotNull(mgr_gui.singleton._pl_hud);
	}

	[Fact]
	public void battle_refuses_a_shot_with_no_arrows_left_and_is_lost_when_the_arrows_run_out()
	{
		to_stage_1();

		// the arrows run out: the next shot is refused with the lobby notice, the hero's HP is
		// zeroed and the stage is lost
		// at most a shot an arrow: a shot that spends none fails the test rather than hanging it
		for (int shots = mgr_ingame.singleton._limit_arrow_count; 0 < shots && 0 < mgr_ingame.singleton._limit_arrow_count; --shots)
		{
			pull_and_release();
		}
		Assert.Equal(0, mgr_ingame.singleton._limit_arrow_count);
		pull_and_release();
		errors_none();
		Assert.Equal("Arrow is not enough", mgr_gui.singleton._pl_notice_lobby._lbl_notice.text);
		Assert.Equal(0f, mgr_ingame.singleton._hero_hp);
		frames(100);
		errors_none();
		Assert.False(mgr_gui.singleton._pl_result._b_success);
	}

	// a windshot's hit (ArrowControl.Do_AfterEffect calls Wind) stops the enemy's steering toward
	// the hero for about two seconds; after them it steers again
	[Fact]
	public void an_enemy_in_the_wind_steers_toward_the_hero_again_after_two_seconds()
	{
		to_stage_1();
		EnermyControl enemy = next_enemy();
		Rigidbody2D body = enemy.GetComponent<Rigidbody2D>();
		// the physics stand-in moves nothing: the enemy's heading set here, away from the hero
		Vector2 away = new Vector2(1f, 0f);
		body.velocity = away;
		enemy.Wind(100f);
		frames(60);
		Assert.Equal(away, body.velocity);
		frames(120);
		errors_none();
		Assert.NotEqual(away, body.velocity);
	}

	// ---- upgrade ----

	// The open message box's OK, then the frame its closing answers in.
	static void ok_msg()
	{
		GameObject.Find("panel_msg(Clone)").GetComponent<ui_panel_msg>().on_click_ok();
		EngineLoop.Frame();
	}

	static T unit_of<T>(GameObject p_scroll, Func<T, bool> p_match) where T : Component
	{
		foreach (T unit in p_scroll.GetComponentsInChildren<T>())
		{
			if (p_match(unit))
				return unit;
		}
		return null;
	}

	[Fact]
	public void upgrade_buys_equips_over_a_skill_and_refuses_a_level_up_short_of_its_price()
	{
		ui_panel_main_menu menu = to_lobby();

		menu.on_upgrade();
		frames(5);
		ui_panel_equip pl_equip = mgr_gui.singleton._pl_equip;
		Assert.NotNull(pl_equip);
		ui_unit_skill fire = unit_of<ui_unit_skill>(pl_equip.obj_skill_scroll, u => SKILL_FIRE == (int)u._st_skill._index);
		ui_unit_skill ice = unit_of<ui_unit_skill>(pl_equip.obj_skill_scroll, u => SKILL_ICE == (int)u._st_skill._index);

		// both skills bought with cash (100 - 30 - 40)
		fire.on_buy();
		ok_msg();
		ice.on_buy();
		ok_msg();
		errors_none();
		Assert.Equal(30UL, FenteRio.web.singleton._user_info._cash);
		Assert.Equal(e_equip_state.RELEASE, mgr_storage.singleton.get_skill_state(SKILL_ICE));
		// a level-up of a skill the player does not hold changes nothing
		FenteRio.web.singleton._user_info.do_levelup_skill(999);
		Assert.Equal(1, mgr_storage.singleton.get_skill_level(999));

		// the fire arrow into the first slot, then the ice arrow over it: the fire arrow is owned,
		// no longer equipped, and the hero's HP counts the ice arrow only
		fire.on_equip();
		pl_equip.on_slot_1();
		ice.on_equip();
		pl_equip.on_slot_1();
		Assert.Equal(SKILL_ICE, mgr_storage.singleton.get_skill_slot(0));
		Assert.Equal(e_equip_state.EQUIP, mgr_storage.singleton.get_skill_state(SKILL_ICE));
		Assert.Equal(e_equip_state.RELEASE, mgr_storage.singleton.get_skill_state(SKILL_FIRE));

		// the skill list and the hero roster open from the upgrade panel
		pl_equip.Equip_Skill();
		frames(5);
		Assert.NotNull(mgr_gui.singleton._pl_skill);
		Assert.NotNull(unit_of<ui_unit_skill>(mgr_gui.singleton._pl_skill.obj_scroll, u => SKILL_ICE == (int)u._st_skill._index));
		// the list's own equip button (no upgrade panel behind it) does nothing
		unit_of<ui_unit_skill>(mgr_gui.singleton._pl_skill.obj_scroll, u => SKILL_ICE == (int)u._st_skill._index).on_equip();
		errors_none();
		Assert.Equal(SKILL_ICE, mgr_storage.singleton.get_skill_slot(0));
		pl_equip.Equip_Hero();
		frames(5);
		Assert.NotNull(mgr_gui.singleton._pl_hero);
		ui_unit_hero hero = unit_of<ui_unit_hero>(mgr_gui.singleton._pl_hero.obj_scroll, u => null != u._obj_con);
		Assert.Equal(HERO, hero._obj_con.get_info_avatar().info_id);
		// its stats, built through the hero's enchant row: HP and attack
		Assert.Equal("HP:1000 ATTACK_POWER:110", hero._lbl_hp.text + " " + hero._lbl_attack.text);

		// the hero is not for sale; its next level shows 100 * (1 + 1) = 200 coins
		Assert.False(hero._obj_equip_cost.activeSelf);
		Assert.False(hero._sp_btn.gameObject.activeSelf);
		Assert.Equal("200", hero._lbl_levelup_price.text);

		// 150 coins are short of it: refused
		mgr_storage.singleton.set_gold(150);
		mgr_storage.singleton.update_pay_data();
		hero.on_levelup();
		ok_msg();
		Assert.Equal(1, hero._obj_con.get_avatar_level());
		Assert.Equal(150UL, FenteRio.web.singleton._user_info._coin);

		// with 1000 it goes up, charged the price shown, and is stored as the hero's level
		mgr_storage.singleton.set_gold(1000);
		mgr_storage.singleton.update_pay_data();
		hero.on_levelup();
		errors_none();
		Assert.Equal(2, hero._obj_con.get_avatar_level());
		Assert.Equal(800UL, FenteRio.web.singleton._user_info._coin);
		Assert.Equal(2, mgr_storage.singleton.get_hero_level());
		Assert.Equal("300", hero._lbl_levelup_price.text);
	}

	// ---- cash shop ----

	[Fact]
	public void shop_sells_gold_and_stamina_for_cash_and_credits_a_store_purchase_only_when_paid()
	{
		ui_panel_main_menu menu = to_lobby();

		// a store's device, the billing settings' product, billing connected as the launch does it
		Application.test_platform = RuntimePlatform.Android;
		UM_InAppProduct product = new UM_InAppProduct();
		product.id = "cash_100";
		product.AndroidTemplate.SKU = "cash_100";
		UltimateMobileSettings.Instance.InAppProducts.Add(product);
		mgr_charge._b_delay = false;
		mgr_charge.singleton.Initailize();
		frames(2);

		menu.on_store();
		frames(2);
		ui_panel_shop_cash pl_shop = mgr_gui.singleton._pl_shop_cash;
		Assert.NotNull(pl_shop);
		ui_unit_shop_cash cash = unit_of<ui_unit_shop_cash>(pl_shop._obj_scroll, u => u._lbl_desc.text == "x100");
		ui_unit_shop_cash gold = unit_of<ui_unit_shop_cash>(pl_shop._obj_scroll, u => u._lbl_desc.text == "x1000");
		ui_unit_shop_cash stamina = unit_of<ui_unit_shop_cash>(pl_shop._obj_scroll, u => u._lbl_desc.text == "x10");
		FenteRio.user_info info = FenteRio.web.singleton._user_info;

		// gold (1000 for 10 cash) and stamina (10 for 5 cash), each confirmed
		gold.on_purchase();
		ok_msg();
		ok_msg();
		stamina.on_purchase();
		ok_msg();
		ok_msg();
		errors_none();
		Assert.Equal(2000UL, info._coin);
		Assert.Equal(20UL, info._stamina);
		Assert.Equal(85UL, info._cash);
		Assert.Equal(85, mgr_storage.singleton.get_cash());

		// cash from the store: unpaid, nothing is credited
		cash.on_purchase();
		frames(2);
		Assert.Equal(85UL, info._cash);

		// paid (a test's own answer): credited, and consumed so the product can be bought again
		UM_InAppPurchaseManager.TestPurchaseAnswer = delegate(UM_InAppProduct p)
		{
			UM_PurchaseResult paid = new UM_PurchaseResult();
			paid.isSuccess = true;
			paid.Google_PurchaseInfo = new GooglePurchaseTemplate();
			paid.Google_PurchaseInfo.SKU = p.AndroidTemplate.SKU;
			paid.Google_PurchaseInfo.OriginalJson = "{}";
			paid.Google_PurchaseInfo.Signature = "signature";
			return paid;
		};
		cash.on_purchase();
		frames(2);
		errors_none();
		Assert.Equal(185UL, info._cash);
		Assert.Equal(185, mgr_storage.singleton.get_cash());
		Assert.Empty(AndroidInAppPurchaseManager._Client.Inventory.Purchases);
	}
}
