using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using System.Text.Json;
using Xunit;
using UnityEngine;
using FenteRio;

// The web packet library: request bodies and reply reading (src/FenteRio/packet*.cs, web).
public class web_tests
{
	// The web client of the first scene, holding the token a login gave (null before login).
	static web start_web(string _token)
	{
		EngineLoop.Reset();
		web _web = new GameObject("web").AddComponent<web>();
		typeof(web).GetField("_token", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_web, _token);
		return _web;
	}

	static JsonElement body(packet _packet)
	{
		return JsonDocument.Parse(_packet.write()).RootElement;
	}

	// A reply as www_request hands it on: is_readable first, read only when it passes.
	static packet_relogin reply(string _text)
	{
		packet_relogin _packet = new packet_relogin();
		if (_packet.is_readable(ref _text))
			_packet.read(_text);
		return _packet;
	}

	// What the server sends for a compressed reply: base64 of a zlib stream.
	static string zipped(string _json)
	{
		MemoryStream _out = new MemoryStream();
		using (ZLibStream _z = new ZLibStream(_out, CompressionLevel.Optimal))
		{
			byte[] _bytes = Encoding.UTF8.GetBytes(_json);
			_z.Write(_bytes, 0, _bytes.Length);
		}
		return Convert.ToBase64String(_out.ToArray());
	}

	[Fact]
	public void request_bodies_carry_the_token_and_the_keys_of_their_server()
	{
		start_web("tk-1");
		packet_relogin _relogin = new packet_relogin();
		_relogin._request = new packet_relogin.request { _aid = "a1", _market_type = 1, _bundle_ver = "1.0.0", _server_open_unxs = 7, _buddy_version = 3 };
		JsonElement _json = body(_relogin);
		Assert.Equal("tk-1", _json.GetProperty("token").GetString());
		Assert.Equal("a1", _json.GetProperty("_aid").GetString());
		Assert.Equal(1, _json.GetProperty("mt").GetInt32());
		Assert.Equal(7, _json.GetProperty("_server_open_unxs").GetInt32());
		Assert.Equal(3, _json.GetProperty("bv").GetInt32());

		// A request without fields sends the token alone.
		JsonElement _list = body(new packet_hd_list());
		Assert.Equal("tk-1", _list.GetProperty("token").GetString());
		Assert.Single(_list.EnumerateObject());

		// Before login there is no token key at all.
		start_web(null);
		Assert.False(body(new packet_hd_list()).TryGetProperty("token", out _));
	}

	[Fact]
	public void plain_and_compressed_replies_are_read_into_the_response()
	{
		Assert.Equal("n1", reply("{\"token\":\"n1\"}")._response._token);
		Assert.Equal("n2", reply("0{\"token\":\"n2\"}")._response._token);
		packet_relogin _zipped = reply("1" + zipped("{\"token\":\"n3\"}"));
		Assert.Null(_zipped.get_error());
		Assert.Equal("n3", _zipped._response._token);

		// A '1' reply that does not unzip is a local error and is not read.
		packet_relogin _broken = reply("1not-a-zlib-stream");
		Assert.Equal("local_system_fail", _broken.get_error()._err);
		Assert.Null(_broken._response);
	}

	[Fact]
	public void a_system_fail_reply_becomes_the_packet_error()
	{
		packet_relogin _packet = reply("1" + zipped("{\"err\":\"system_fail\",\"msg\":\"invalid token\"}"));
		Assert.Equal("system_fail", _packet.get_error()._err);
		Assert.Equal("invalid token", _packet.get_error()._msg);
		Assert.Null(_packet._response);
	}

	[Fact]
	public void a_mission_list_in_a_reply_is_kept_as_mission_progress()
	{
		packet_relogin _packet = reply("{\"token\":\"n4\",\"mission\":[{\"id\":11,\"prog\":2},{\"id\":12,\"prog\":5}]}");
		Assert.Equal("n4", _packet._response._token);
		Assert.Equal(2, _packet._st_mission_prog_info._prog_list.Count);
		Assert.Equal(12u, _packet._st_mission_prog_info._prog_list[1]._id);
		Assert.Equal(5u, _packet._st_mission_prog_info._prog_list[1]._progress_value);
	}

	[Fact]
	public void a_pid_waits_for_its_own_reply_and_an_unknown_pid_is_never_sent()
	{
		start_web("t");
		web_packet_tran _tran = new web_packet_tran();
		Assert.False(_tran.is_blocked("/on_hd_list"));
		_tran.begin_tran("/on_hd_list");
		Assert.True(_tran.is_blocked("/on_hd_list"));
		Assert.False(_tran.is_blocked("/on_mission_select"));
		_tran.end_tran("/on_hd_list", null);
		Assert.False(_tran.is_blocked("/on_hd_list"));
		Assert.True(_tran.is_blocked("/on_no_such_pid"));
	}
}
