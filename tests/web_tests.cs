using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Xunit;
using FenteRio;

// The web client's reply reading (src/FenteRio/packet*.cs), as www_request hands a reply on: plain
// and compressed (the error replies and the mission progress: web_content_tests, through route).
public class web_tests
{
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
}
