using System;
using Lidgren.Network;
using qualalio;
using Xunit;
using UnityEngine;

// The protocol job: a game server's message (its pid, then the packet, as the server writes it)
// read by Network.parsing, as Network.Process hands it each data message, into mgr_network.
public class protocol_tests : IDisposable
{
	public void Dispose()
	{
		EngineLoop.Reset();
	}

	static NetIncomingMessage arrive(eMobilePid p_pid, Action<NetOutgoingMessage> p_write)
	{
		NetOutgoingMessage om = new NetOutgoingMessage();
		om.Write((UInt16)p_pid);
		p_write(om);
		NetIncomingMessage im = new NetIncomingMessage();
		im.Data = om.Data;
		im.LengthBytes = om.LengthBytes;
		return im;
	}

	[Fact]
	public void network_parsing_reads_a_game_server_message_to_its_end_into_mgr_network()
	{
		EngineLoop.Reset();
		first_scene.build();
		Network network = mgr_network.singleton.network;

		// a character's data: its blocks after the id and time, an absent block as its length only,
		// then the status after them, read to the packet's end (what follows is left)
		st_char_data data = new st_char_data();
		data._charid = 1001;
		data._update_time = new DateTime(2016, 3, 3, 10, 0, 0, DateTimeKind.Local);
		data._data0 = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
		data._data2 = new byte[] { 0xff };
		data._char_status._lv = 4;
		NetIncomingMessage im = arrive(eMobilePid.MPID_GU_LOAD_CHAR_REP, om => { new MPT_GU_LOAD_CHAR_REP { _st_char_data = data }.write(om); om.Write(77); });
		network.parsing(im);
		Assert.Equal(77, im.ReadInt32());
		Assert.Equal(data._data0, mgr_network.singleton.get_char_data_stream(null, 0));
		Assert.Equal(data._data2, mgr_network.singleton.get_char_data_stream(null, 2));

		// a date as its flag and value, an unset one as its flag only
		DateTime gift = DateTime.Now.AddHours(1);
		im = arrive(eMobilePid.MPID_GU_STAMINA_NOTIFY, om => new MPT_GU_STAMINA_NOTIFY { _stamina = 30, _next_stamina_gift_time = gift }.write(om));
		network.parsing(im);
		Assert.InRange(mgr_network.singleton.get_next_stamina_charge_timespan().TotalMinutes, 59, 60);

		// a user update asked before a blocking load: its reply leaves the load's hold on the other
		// ruled requests
		packet_transaction tran = network.m_packet_transaction;
		Assert.False(tran.is_blocked((short)eMobilePid.MPID_UG_UPDATE_USER_REQ));
		Assert.False(tran.is_blocked((short)eMobilePid.MPID_UG_LOAD_CHAR_REQ));
		network.parsing(arrive(eMobilePid.MPID_GU_UPDATE_USER_REP, om => new MPT_GU_UPDATE_USER_REP().write(om)));
		Assert.True(tran.is_blocked((short)eMobilePid.MPID_UG_CREATE_ZONE_REQ));
	}
}
