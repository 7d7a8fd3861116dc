using System;
using System.Collections.Generic;
using System.Reflection;

namespace FenteRio
{
	/// <summary>
	/// Rebuilds the reply wrapped in a dev_cmd reply ("route_pid" and its "_doc") as the packet of
	/// that pid, so web.route handles it like a reply to a normal request.
	/// </summary>
	public class dev_cmd_packet_converter
	{
		Dictionary<string, Type> m_packet_prototype_dic = new Dictionary<string, Type>();

		/// <summary>
		/// Registers the packet type of every pid of the client.
		/// </summary>
		public void create_packet_prototype()
		{
			foreach (Type _type in typeof(packet).Assembly.GetTypes())
			{
				if (false == _type.IsSubclassOf(typeof(packet)) || _type.IsAbstract || null == _type.GetConstructor(Type.EmptyTypes))
					continue;

				packet _packet = (packet)Activator.CreateInstance(_type);
				m_packet_prototype_dic[_packet._pid] = _type;
			}
		}

		/// <summary>
		/// A new packet of the pid, read from the reply text; null for an unknown pid. Its response
		/// is created first, as write() does for the packets whose read fills it. Text that
		/// is_readable rejects is not read, as with a normal reply.
		/// </summary>
		public packet convert(string _route_pid, string _resp_text)
		{
			Type _type;
			if (false == m_packet_prototype_dic.TryGetValue(_route_pid, out _type))
				return null;

			packet _packet = (packet)Activator.CreateInstance(_type);
			FieldInfo _response = _type.GetField("_response");
			if (null != _response && null != _response.FieldType.GetConstructor(Type.EmptyTypes))
				_response.SetValue(_packet, Activator.CreateInstance(_response.FieldType));
			if (_packet.is_readable(ref _resp_text))
				_packet.read(_resp_text);

			return _packet;
		}
	}
}
