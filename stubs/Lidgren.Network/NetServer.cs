// Stand-in for Lidgren.Network's NetServer: a NetPeer that also accepts connections. The game
// uses one both to reach its servers and to accept its peers.
namespace Lidgren.Network
{
	public class NetServer : NetPeer
	{
		public NetServer(NetPeerConfiguration config) : base(config)
		{
		}
	}
}
