/*
 * Reads a pvp avatar and its weapon from positional lists, then create_st_avatar turns them into
 * an st_avatar with an equipped weapon item, table info and sockets. read must run before
 * create_st_avatar, because create_st_avatar reads _dic_sock without a null check.
 */
using System.Collections;
using System.Collections.Generic;

namespace FenteRio
{
	public class st_pvp_weapon
	{
		public uint _index;
		public uint _enchant_step;
		public st_pvp_weapon ()
		{
		}

		/// <summary>
		/// Needs at least two items, index then enchant step; a value that fails TryParse becomes
		/// 0.
		/// </summary>
		public void read( List<object> _list){
			uint.TryParse(_list[0].ToString(),out _index);
			uint.TryParse(_list[1].ToString(),out _enchant_step);
		}

	}

	public class st_pvp_avatar
	{

		public uint _index;
		public uint _enchant_step;
		public uint _exp;
		public st_pvp_weapon _weapon;
		Dictionary<string, object> _dic_sock;

		public st_pvp_avatar ()
		{
		}
		/// <summary>
		/// Expected order: index, enchant step, exp, socket dictionary, weapon list.
		/// </summary>
		public void read( List<object> _list){
			IEnumerator _enumerator = _list.GetEnumerator();
			_enumerator.MoveNext();
			uint.TryParse(_enumerator.Current.ToString(),out _index);
			_enumerator.MoveNext();
			uint.TryParse(_enumerator.Current.ToString(),out _enchant_step);
			_enumerator.MoveNext();
			uint.TryParse(_enumerator.Current.ToString(),out _exp);
			_enumerator.MoveNext();
			_dic_sock = (Dictionary<string, object>)_enumerator.Current;//{0: None, 1: None, 2: None, 3: None, 4: None}
			_enumerator.MoveNext();
			List<object> _lst =(List<object>)_enumerator.Current;//[None, (1, 0)]

			if(_lst.Count>0)
			{
				_weapon = new st_pvp_weapon();
				// If item 1 is itself a list, that inner list is read as the weapon. Otherwise the
				// outer list is read directly. For example, [7, 2] gives index 7 and enchant step
				// 2.
				_weapon.read(_lst.Count > 1 && _lst[1] is List<object> ? (List<object>)_lst[1] : _lst);
			}
		}

		/// <summary>
		/// weapon_id becomes the item's own id and the weapon index becomes its table code. If the
		/// item table returns null, _st_equips exists but has no weapon. A missing avatar table
		/// entry is only logged, and the avatar is still returned. Sockets are attached only when
		/// the socket dictionary has entries.
		/// </summary>
		public st_avatar create_st_avatar(string aid, string avatar_id, string weapon_id){
			st_avatar _st_avatar = new st_avatar();
			_st_avatar._aid = aid;
			_st_avatar._id = avatar_id;
			_st_avatar._index = _index;
			_st_avatar._exp = _exp;
			_st_avatar._enchant_step = _enchant_step;

			if( null != _weapon){
				_st_avatar._st_equips = new st_equips();

				st_content_create _st_content_create = new st_content_create();
				_st_content_create._e_content_type = e_content_type.e_item;
				_st_content_create._id = weapon_id;//내가등록 고유값
				_st_content_create._code = _weapon._index;//관리툴 고유값
				st_item _st_item = table_item.singleton.create_item(_st_content_create, aid);
				if(null != _st_item ){
					_st_item._enchant_step = _weapon._enchant_step;

					_st_avatar._st_equips._weapon_st_item = _st_item;
				}
			}
			_st_avatar._info_avatar = table_avatar.singleton.find_avatar((int)_st_avatar._index);
			if(null == _st_avatar._info_avatar){
				UnityEngine.Debug.LogError(string.Format("info_id[{0}] info_avatar is null", _st_avatar._index));
			}

			if( _dic_sock.Count > 0){
				st_avatar_sock _st_avatar_sock = new st_avatar_sock();
				_st_avatar_sock.read(_dic_sock);
				_st_avatar._st_avatar_sock = _st_avatar_sock;

			}
			return _st_avatar;
		}
	}

}
