/*
 * Carries a user's current game page and, only for GAME_LOBBY, an optional class and level, two
 * new-character flags and, for a newly created character, its id, account name and nickname. For
 * any other page just the user id and page byte go on the wire, and read leaves the remaining
 * fields at their defaults.
 */
using Lidgren.Network;

namespace qualalio
{
	public class MPT_GM_GAME_PAGE_NOTIFY
	{
		public int _userid ;
		public e_game_page _e_game_page = e_game_page.NOT_ACCESS ;
		/// <summary>
		/// byte.MaxValue is the "not set" marker tested by is_class_empty and is_lv_empty, so a
		/// real class or level of 255 cannot be sent.
		/// </summary>
		public byte _class = byte.MaxValue ;
		public byte _lv = byte.MaxValue ;
		public bool _b_new_loaded ;
		public bool _b_new_create ;

		public int	_charid ;
		public string _account_name = string.Empty ;
		public string _nick_name = string.Empty ;

		public MPT_GM_GAME_PAGE_NOTIFY(){
		}

		public bool is_class_empty(){ return byte.MaxValue == _class ; }
		public bool is_lv_empty()   { return byte.MaxValue == _lv ; }

		public void read( NetIncomingMessage _im ){
			_userid = _im.ReadInt32() ;
			_e_game_page = ( e_game_page ) _im.ReadByte() ;
			// Everything after the page byte exists on the wire only for the lobby page.
			if( _e_game_page == e_game_page.GAME_LOBBY ){
				// Each optional byte is preceded by a bool; when false the field keeps
				// byte.MaxValue.
				if( _im.ReadBoolean() ) _class = _im.ReadByte() ;
				if( _im.ReadBoolean() ) _lv = _im.ReadByte() ;
				_b_new_loaded = _im.ReadBoolean() ;
				_b_new_create = _im.ReadBoolean() ;
				// Id and names are only sent for a newly created character; otherwise they stay 0
				// and empty strings.
				if( _b_new_create ){
					_charid = _im.ReadInt32() ;
					_account_name = _im.ReadString() ;
					_nick_name = _im.ReadString() ;
				}
			}
		}
		public void write( NetOutgoingMessage _om ){
			_om.Write( _userid ) ;
			byte _protocol_ = ( byte )_e_game_page ;
			_om.Write( _protocol_ ) ;
			if( _e_game_page == e_game_page.GAME_LOBBY ){
				// Example: _class 3 and _lv 255 write true, 3, false, and read restores _class 3
				// with _lv left at 255.
				bool _bool_ = (( byte.MaxValue != _class ) ? true : false ) ;
				_om.Write( _bool_ ) ;
				if(_bool_)_om.Write( _class ) ;
				_bool_ = (( byte.MaxValue != _lv ) ? true : false ) ;
				_om.Write( _bool_ ) ;
				if(_bool_)_om.Write( _lv ) ;
				_om.Write( _b_new_loaded ) ;
				_om.Write( _b_new_create ) ;
				if( _b_new_create ){
					_om.Write( _charid ) ;
					_om.Write( _account_name ) ;
					_om.Write( _nick_name ) ;
				}
			}
		}
	}
}
