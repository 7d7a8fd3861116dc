// Stand-in for Lidgren.Network's NetException: what a message read past its end, or a peer
// misused, throws. The protocol code throws it itself when a length in a message overruns it.
using System;

namespace Lidgren.Network
{
	public class NetException : Exception
	{
		public NetException(string message) : base(message)
		{
		}
	}
}
