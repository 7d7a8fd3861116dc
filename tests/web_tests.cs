using Xunit;
using FenteRio;

// The web client's reply reading (src/FenteRio/packet*.cs), as www_request hands a reply on: the
// plain '0' reply and a broken compressed one (the unmarked and compressed replies, the error
// replies and the mission progress: web_content_tests, through route).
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
	public void a_plain_reply_is_read_and_a_broken_compressed_one_is_a_local_error()
	{
		Assert.Equal("n2", reply("0{\"token\":\"n2\"}")._response._token);

		// A '1' reply that does not unzip is a local error and is not read.
		packet_relogin _broken = reply("1not-a-zlib-stream");
		Assert.Equal("local_system_fail", _broken.get_error()._err);
		Assert.Null(_broken._response);
	}
}
