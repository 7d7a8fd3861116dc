using Xunit;
using FenteRio;

// The web client's reply reading (src/FenteRio/packet*.cs), as www_request hands a reply on: the
// plain '0' reply, a compressed '1' one and a broken one (the unmarked replies, the system_fail
// reply and the mission progress: web_content_tests, through route).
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

	[Fact]
	public void a_plain_and_a_compressed_reply_are_read_and_a_broken_compressed_one_is_a_local_error()
	{
		Assert.Equal("n2", reply("0{\"token\":\"n2\"}")._response._token);
		Assert.Equal("n3", reply("1eNqrVirJz07NU7JSyjNWqgUAI+gEfQ==")._response._token);	// {"token":"n3"}, zlib, base64

		// A '1' reply that does not unzip is a local error and is not read.
		packet_relogin _broken = reply("1not-a-zlib-stream");
		Assert.Equal("local_system_fail", _broken.get_error()._err);
		Assert.Null(_broken._response);
	}
}
