using System;
using System.Collections.Generic;
using Lidgren.Network;
using qualalio;
using Xunit;

public class manager_tests
{
	// The bytes of a written message wrapped for reading, as obj_control.read wraps team data.
	static NetIncomingMessage arrive(NetOutgoingMessage _om)
	{
		NetIncomingMessage _im = new NetIncomingMessage();
		_im.Data = _om.Data;
		_im.LengthBytes = _om.LengthBytes;
		return _im;
	}

	[Fact]
	public void each_log_comes_back_as_its_own_record_and_a_ccu_entry_is_skipped()
	{
		var _req = new MPT_UG_LOG_REQ();
		_req._game_log_list = new List<game_log> { new cheat_log(), new shop_log(), new wave_log() };
		var _om = new NetOutgoingMessage();
		_req.write(_om);

		var _back = new MPT_UG_LOG_REQ();
		_back.read(arrive(_om));
		Assert.Collection(_back._game_log_list,
			gl => Assert.IsType<cheat_log>(gl),
			gl => Assert.IsType<shop_log>(gl),
			gl => Assert.IsType<wave_log>(gl));

		// e_ccu is counted by custom_service.ccu_status, not by a game_log
		var _om2 = new NetOutgoingMessage();
		_om2.Write(7);
		_om2.Write(true);
		_om2.Write((ushort)2);
		_om2.Write((byte)e_game_log.e_ccu);
		_om2.Write((byte)e_game_log.e_level_up);
		var _back2 = new MPT_UG_LOG_REQ();
		_back2.read(arrive(_om2));
		Assert.IsType<level_up_log>(Assert.Single(_back2._game_log_list));
	}

	[Fact]
	public void notices_and_events_keep_their_kind_and_unknown_kinds_are_skipped()
	{
		// as MPT_GU_GAME_EVENT_NOTIFY.write lays it out, with a second entry of no known kind
		var _om = new NetOutgoingMessage();
		_om.Write((byte)MPT_GU_GAME_EVENT_NOTIFY.e_event_type.e_event_begin);
		_om.Write(true);
		_om.Write((ushort)2);
		new game_event(e_game_event.e_stamina_give_event).write(_om);
		_om.Write((byte)77);

		var _back = new MPT_GU_GAME_EVENT_NOTIFY();
		_back.read(arrive(_om));
		var _again = new NetOutgoingMessage();
		Assert.Single(_back._game_event_list).write(_again);
		Assert.Equal((byte)e_game_event.e_stamina_give_event, _again.Data[0]);

		var _req = new MPT_GM_SYSTEM_NOTICE_BROADCAST_REQ();
		_req._game_notice_list = new List<game_notice> { new game_notice(e_game_notice.e_strength) };
		var _om2 = new NetOutgoingMessage();
		_req.write(_om2);
		var _back2 = new MPT_GM_SYSTEM_NOTICE_BROADCAST_REQ();
		_back2.read(arrive(_om2));
		var _again2 = new NetOutgoingMessage();
		Assert.Single(_back2._game_notice_list).write(_again2);
		Assert.Equal((byte)e_game_notice.e_strength, _again2.Data[0]);
	}

	[Fact]
	public void a_user_travels_with_ids_and_names_and_a_copy_keeps_the_picture()
	{
		var _user = new storage_user();
		_user._id = 42;
		_user._aid = "a-42";
		_user._account_name = "acc";
		_user._nickname = "nick";
		_user._profile_image_url = "http://127.0.0.1/p.png";
		_user._dw_tx_event = new UnityEngine.Texture2D(2, 2);
		_user._b_complete = true;
		var _om = new NetOutgoingMessage();
		_user.write(_om);
		_om.Write(3);									// what obj_control.get_data writes next

		var _back = new storage_user();
		NetIncomingMessage _im = arrive(_om);
		_back.read(_im);
		Assert.Equal(3, _im.ReadInt32());
		Assert.Equal(new object[] { 42, "a-42", "acc", "nick", "http://127.0.0.1/p.png" },
			new object[] { _back._id, _back._aid, _back._account_name, _back._nickname, _back._profile_image_url });
		// the picture is downloaded again by whoever reads the data
		Assert.Null(_back._dw_tx_event);
		Assert.False(_back._b_complete);

		var _copy = new storage_user();
		_copy.copy(_user);
		Assert.Same(_user._dw_tx_event, _copy._dw_tx_event);
		Assert.True(_copy._b_complete);
		Assert.Equal("nick", _copy._nickname);
	}
}
