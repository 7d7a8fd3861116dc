/*
 * Fills five socket slots from the dictionary keys "0" to "4"; a slot whose key is missing, null
 * or zero stays 0.
 */
using System.Collections.Generic;

namespace FenteRio
{
	public class st_avatar_sock : IPacket
	{
		public uint[] _list = new uint[5];

		public st_avatar_sock ()
		{
		}
		public void read( Dictionary<string, object> _dic)
		{
			for( int i = 0; i < _list.Length; ++i ){
				_list[i] = 0;
				uint? _ui = json_dic_parse.parse_uint_nullable( i.ToString(), _dic);
				if(null != _ui && 0 != _ui ) {
					_list[i] = (uint)_ui;
				}
			}

		}


	}

}
