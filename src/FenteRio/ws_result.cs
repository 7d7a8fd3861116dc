using WebSocketSharp;

namespace FenteRio
{
	/// <summary>
	/// One WebSocket event queued by the socket threads for web.process(): _result names the event
	/// ("on_connect", "on_message", "on_dcs_error" ...), _ws_packet is the message read, _e the error.
	/// </summary>
	public class ws_result
	{
		public string _result;
		public ws_packet _ws_packet;
		public ErrorEventArgs _e;
	}
}
