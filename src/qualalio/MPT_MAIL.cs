/*
 * Message bodies for mail, battle invites and mail deletion, one class per hop; the prefix letters
 * pair up so a request and its reply differ mostly by an added or dropped user id. Each class
 * writes its fields in a fixed order and its read takes them back in that order. Lists go out as a
 * count (Int16 for mail items, byte for invite ids) followed by the items, and nested mail objects
 * are either always present or guarded by a bool. Several classes reuse a base layout by
 * inheritance and hide read and write with new, so the derived version runs only when called
 * through the derived type.
 */
using System;
using System.Collections.Generic;
using Lidgren.Network;

namespace qualalio
{
	public class MPT_UG_MAIL_LIST_REQ
	{
		/// <summary>
		/// Flag travels ahead of the page number; readers take them back in that order.
		/// </summary>
		public bool _b_recv_mail_box ;
		public Int16 _page ;

		public MPT_UG_MAIL_LIST_REQ(){
		}

		public void	read( NetIncomingMessage _im ){
			_b_recv_mail_box = _im.ReadBoolean() ;
			_page = _im.ReadInt16() ;
		}
		public void	write( NetOutgoingMessage _om ){
			_om.Write( _b_recv_mail_box ) ;
			_om.Write( _page ) ;
		}
	}

	public class MPT_GM_MAIL_LIST_REQ
	{
		public int _userid ;
		public bool _b_recv_mail_box ;
		public Int16 _page ;

		public MPT_GM_MAIL_LIST_REQ(){
		}

		public void	read( NetIncomingMessage _im ){
			_userid = _im.ReadInt32() ;
			_b_recv_mail_box = _im.ReadBoolean() ;
			_page = _im.ReadInt16() ;
		}
		public void	write( NetOutgoingMessage _om ){
			_om.Write( _userid ) ;
			_om.Write( _b_recv_mail_box ) ;
			_om.Write( _page ) ;
		}
	}

	public class MPT_MG_MAIL_LIST_REP
	{
		public int _userid ;
		public bool _b_recv_mail_box ;
		public Int16 _page ;
		public Int16 _total_page ;
		/// <summary>
		/// Null when the reply held no thumbnails, since read only allocates for a positive count.
		/// </summary>
		public List<mail_thumb> _mail_thumb_list ;

		public MPT_MG_MAIL_LIST_REP(){
		}

		public void	read( NetIncomingMessage _im ){
			_userid = _im.ReadInt32() ;
			_b_recv_mail_box = _im.ReadBoolean() ;
			_page = _im.ReadInt16() ;
			_total_page = _im.ReadInt16() ;
			// A count of 0 or a negative value skips allocation, so the list stays null or keeps
			// whatever it held before.
			int _count_ = _im.ReadInt16() ;
			if( 0 < _count_ ){
				_mail_thumb_list = new List<mail_thumb>() ;
				for( int i = 0 ; _count_ > i ; ++ i ){
					mail_thumb _mail_thumb = new mail_thumb() ;
					_mail_thumb.read( _im ) ;
					_mail_thumb_list.Add( _mail_thumb ) ;
				}
			}
		}
		public void	write( NetOutgoingMessage _om ){
			_om.Write( _userid ) ;
			_om.Write( _b_recv_mail_box ) ;
			_om.Write( _page ) ;
			_om.Write( _total_page ) ;
			// Null is sent as count 0; the count is an Int16, matched by ReadInt16 on the other
			// side.
			Int16 _count_ = ( null == _mail_thumb_list )? ( Int16 )0 : ( Int16 )_mail_thumb_list.Count ;
			_om.Write( _count_ ) ;
			if( null != _mail_thumb_list ){
				foreach( var _mail_thumb in _mail_thumb_list ){
					_mail_thumb.write( _om ) ;
				}
			}
		}
	}

	/// <summary>
	/// Same layout as MPT_MG_MAIL_LIST_REP without the leading user id.
	/// </summary>
	public class MPT_GU_MAIL_LIST_REP
	{
		public bool _b_recv_mail_box ;
		public Int16 _page ;
		public Int16 _total_page ;
		public List<mail_thumb> _mail_thumb_list ;

		public MPT_GU_MAIL_LIST_REP(){
		}

		public void	read( NetIncomingMessage _im ){
			_b_recv_mail_box = _im.ReadBoolean() ;
			_page = _im.ReadInt16() ;
			_total_page = _im.ReadInt16() ;
			int _count_ = _im.ReadInt16() ;
			if( 0 < _count_ ){
				_mail_thumb_list = new List<mail_thumb>() ;
				for( int i = 0 ; _count_ > i ; ++ i ){
					mail_thumb _mail_thumb = new mail_thumb() ;
					_mail_thumb.read( _im ) ;
					_mail_thumb_list.Add( _mail_thumb ) ;
				}
			}
		}
		public void	write( NetOutgoingMessage _om ){
			_om.Write( _b_recv_mail_box ) ;
			_om.Write( _page ) ;
			_om.Write( _total_page ) ;
			Int16 _count_ = ( null == _mail_thumb_list )? ( Int16 )0 : ( Int16 )_mail_thumb_list.Count ;
			_om.Write( _count_ ) ;
			if( null != _mail_thumb_list ){
				foreach( var _mail_thumb in _mail_thumb_list ){
					_mail_thumb.write( _om ) ;
				}
			}
		}
	}

	public class MPT_UG_MAIL_SEND_REQ
	{
		public send_mail _send_mail ;

		public MPT_UG_MAIL_SEND_REQ(){
		}

		public void	read( NetIncomingMessage _im ){
			// The holder is created on first read and reused afterwards, so one instance can be
			// read repeatedly.
			if( null == _send_mail ){
				_send_mail = new send_mail() ;
			}
			_send_mail.read( _im ) ;
		}
		public void	write( NetOutgoingMessage _om ){
			// _send_mail has to be set before write, as it is used with no null check.
			_send_mail.write( _om ) ;
		}
	}

	public class MPT_GM_MAIL_SEND_REQ
	{
		public int _userid ;
		public send_mail _send_mail ;

		public MPT_GM_MAIL_SEND_REQ(){
		}

		public void	read( NetIncomingMessage _im ){
			_userid = _im.ReadInt32() ;
			if( null == _send_mail ){
				_send_mail = new send_mail() ;
			}
			_send_mail.read( _im ) ;
		}
		public void	write( NetOutgoingMessage _om ){
			_om.Write( _userid ) ;
			// User id comes first, then the mail body, matching read.
			_send_mail.write( _om ) ;
		}
	}


	public class MPT_MG_MAIL_RECV_NOTIFY
	{
		public int _userid ;
		public mail_thumb	_mail_thumb ;

		public MPT_MG_MAIL_RECV_NOTIFY(){
		}

		public void	read( NetIncomingMessage _im ){
			_userid = _im.ReadInt32() ;
			if( null == _mail_thumb ){
				_mail_thumb = new mail_thumb() ;
			}
			// Unlike the open reply, no presence flag precedes the thumbnail, so it is always
			// expected on the wire.
			_mail_thumb.read( _im ) ;
		}
		public void	write( NetOutgoingMessage _om ){
			_om.Write( _userid ) ;
			_mail_thumb.write( _om ) ;
		}
	}

	public class MPT_GU_MAIL_RECV_NOTIFY
	{
		public mail_thumb	_mail_thumb ;

		public MPT_GU_MAIL_RECV_NOTIFY(){
		}

		public void	read( NetIncomingMessage _im ){
			if( null == _mail_thumb ){
				_mail_thumb = new mail_thumb() ;
			}
			_mail_thumb.read( _im ) ;
		}
		public void	write( NetOutgoingMessage _om ){
			_mail_thumb.write( _om ) ;
		}
	}

	public class MPT_MG_MAIL_SEND_REP
	{
		public int _userid ;
		public int _to_userid ;

		public MPT_MG_MAIL_SEND_REP(){
		}

		public void	read( NetIncomingMessage _im ){
			_userid = _im.ReadInt32() ;
			_to_userid = _im.ReadInt32() ;
		}
		public void	write( NetOutgoingMessage _om ){
			_om.Write( _userid ) ;
			_om.Write( _to_userid ) ;
		}
	}

	public class MPT_GU_MAIL_SEND_REP
	{
		public int _to_userid ;

		public MPT_GU_MAIL_SEND_REP(){
		}

		public void	read( NetIncomingMessage _im ){
			_to_userid = _im.ReadInt32() ;
		}
		public void	write( NetOutgoingMessage _om ){
			_om.Write( _to_userid ) ;
		}
	}

	public class MPT_UG_MAIL_OPEN_REQ
	{
		public int _mail_id ;

		public MPT_UG_MAIL_OPEN_REQ(){
		}

		public void	read( NetIncomingMessage _im ){
			_mail_id = _im.ReadInt32() ;
		}
		public void	write( NetOutgoingMessage _om ){
			_om.Write( _mail_id ) ;
		}
	}

	public class MPT_GM_MAIL_OPEN_REQ
	{
		public int _userid ;
		public int _mail_id ;

		public MPT_GM_MAIL_OPEN_REQ(){
		}

		public void	read( NetIncomingMessage _im ){
			_userid = _im.ReadInt32() ;
			_mail_id = _im.ReadInt32() ;
		}
		public void	write( NetOutgoingMessage _om ){
			_om.Write( _userid ) ;
			_om.Write( _mail_id ) ;
		}
	}

	public class MPT_MG_MAIL_OPEN_REP
	{
		public int _userid ;
		public mail_detail _mail_detail = null ;

		public MPT_MG_MAIL_OPEN_REP(){
		}

		public void	read( NetIncomingMessage _im ){
			_userid = _im.ReadInt32() ;
			// A bool tells whether a detail follows; false leaves _mail_detail null, or as it was
			// on a reused object.
			if( _im.ReadBoolean() ){
				if( null == _mail_detail ){
					_mail_detail = new mail_detail() ;
				}
				_mail_detail.read( _im ) ;
			}
		}
		public void	write( NetOutgoingMessage _om ){
			_om.Write( _userid ) ;
			{
				// Writes false for a null detail so read knows to stop after the user id.
				_om.Write( ((null == _mail_detail)?( false ):( true )) ) ;
				if( null != _mail_detail ){
					_mail_detail.write( _om ) ;
				}
			}
		}
	}

	public class MPT_GU_MAIL_OPEN_REP
	{
		public mail_detail _mail_detail = null ;

		public MPT_GU_MAIL_OPEN_REP(){
		}

		public void	read( NetIncomingMessage _im ){
			// Without a presence flag, the detail is read only when GetLeftLength() returns a
			// positive value, so an empty body yields a null detail.
			if( 0 < _im.GetLeftLength() ){
				if( null == _mail_detail ){
					_mail_detail = new mail_detail() ;
				}
				_mail_detail.read( _im ) ;
			}
		}
		public void	write( NetOutgoingMessage _om ){
			// A null detail writes nothing at all, which the reader above sees as no data left.
			if( null != _mail_detail ){
				_mail_detail.write( _om ) ;
			}
		}
	}

	public class MPT_UG_BATTLE_INVITE_REQ
	{
		public List<Int32>	_invite_userid_list ;

		public MPT_UG_BATTLE_INVITE_REQ(){
		}

		public void	read( NetIncomingMessage _im ){
			// Invite count is a single byte, so 0 to 255 user ids follow, each as Int32.
			int _count_ = _im.ReadByte() ;
			if( 0 < _count_ ){
				_invite_userid_list = new List<int>() ;
				for( int i = 0 ; _count_ > i ; ++ i ){
					_invite_userid_list.Add( _im.ReadInt32() ) ;
				}
			}
		}
		public void	write( NetOutgoingMessage _om ){
			byte _count_ = ( null == _invite_userid_list )? ( byte )0 : ( byte )_invite_userid_list.Count ;
			_om.Write( _count_ ) ;
			// Tests the count instead of the list, so an empty list writes only the zero byte.
			if( 0 < _count_ ){
				foreach( int _invite_userid in _invite_userid_list ){
					_om.Write( _invite_userid ) ;
				}
			}
		}
	}

	/// <summary>
	/// Layout is the base invite id list first, then the sender, zone, world and zone codes and
	/// password.
	/// </summary>
	public class MPT_GM_BATTLE_INVITE_REQ : MPT_UG_BATTLE_INVITE_REQ
	{
		public int _from_userid ;
		public int _zoneid ;
		public int _worldcode ;
		public int _zonecode ;
		public string _password ;

		public MPT_GM_BATTLE_INVITE_REQ(){
		}

		/// <summary>
		/// new hides the base method rather than overriding it, so a call made through an
		/// MPT_UG_BATTLE_INVITE_REQ reference runs only the base read and leaves the extra fields
		/// unread.
		/// </summary>
		new public void	read( NetIncomingMessage _im ){
			base.read( _im ) ;
			_from_userid = _im.ReadInt32() ;
			_zoneid = _im.ReadInt32() ;
			_worldcode = _im.ReadInt32() ;
			_zonecode = _im.ReadInt32() ;
			// Lidgren strings carry their own length prefix, so no separate length is written.
			_password = _im.ReadString() ;
		}
		new public void	write( NetOutgoingMessage _om ){
			base.write( _om ) ;
			_om.Write( _from_userid ) ;
			_om.Write( _zoneid ) ;
			_om.Write( _worldcode ) ;
			_om.Write( _zonecode ) ;
			_om.Write( _password ) ;
		}
	}

	public class MPT_MG_BATTLE_INVITE_NOTIFY
	{
		public int _userid ;
		public battle_invite _battle_invite ;

		public MPT_MG_BATTLE_INVITE_NOTIFY(){
		}

		public void	read( NetIncomingMessage _im ){
			_userid = _im.ReadInt32() ;
			if( null == _battle_invite ){
				_battle_invite = new battle_invite() ;
			}
			_battle_invite.read( _im ) ;
		}
		public void	write( NetOutgoingMessage _om ){
			_om.Write( _userid ) ;
			_battle_invite.write( _om ) ;
		}
	}

	public class MPT_GU_BATTLE_INVITE_NOTIFY
	{
		public battle_invite _battle_invite ;

		public MPT_GU_BATTLE_INVITE_NOTIFY(){
		}

		public void	read( NetIncomingMessage _im ){
			if( null == _battle_invite ){
				_battle_invite = new battle_invite() ;
			}
			_battle_invite.read( _im ) ;
		}
		public void	write( NetOutgoingMessage _om ){
			_battle_invite.write( _om ) ;
		}
	}

	/// <summary>
	/// Reuses the invite id list layout and appends the user id after it.
	/// </summary>
	public class MPT_MG_BATTLE_INVITE_REP : MPT_UG_BATTLE_INVITE_REQ
	{
		public int	_userid ;

		public MPT_MG_BATTLE_INVITE_REP(){
		}

		new public void	read( NetIncomingMessage _im ){
			base.read( _im ) ;
			_userid = _im.ReadInt32() ;
		}
		new public void	write( NetOutgoingMessage _om ){
			base.write( _om ) ;
			_om.Write( _userid ) ;
		}
	}

	/// <summary>
	/// Wire layout is exactly the base invite id list.
	/// </summary>
	public class MPT_GU_BATTLE_INVITE_REP : MPT_UG_BATTLE_INVITE_REQ
	{
		public MPT_GU_BATTLE_INVITE_REP(){
		}
	}

	public class MPT_UG_MAIL_DELETE_REQ
	{
		public List<int>	_mail_id_list ;

		public MPT_UG_MAIL_DELETE_REQ(){
		}

		public void	read( NetIncomingMessage _im ){
			// The count is read as Int16; zero or negative leaves the list untouched.
			Int16 _count_ = _im.ReadInt16() ;
			if( 0 < _count_ ){
				_mail_id_list = new List<int>() ;
				for( int i = 0 ; _count_ > i ; ++ i ){
					_mail_id_list.Add( _im.ReadInt32() ) ;
				}
			}
		}
		public void	write( NetOutgoingMessage _om ){
			Int16 _count_ = ( null == _mail_id_list )? ( Int16 )0 : ( Int16 )_mail_id_list.Count ;
			_om.Write( _count_ ) ;
			if( null != _mail_id_list ){
				foreach( int _mail_id in _mail_id_list ){
					_om.Write( _mail_id ) ;
				}
			}
		}
	}

	/// <summary>
	/// Unlike the battle invite subclasses, the user id is written before the base list, and read
	/// follows the same order.
	/// </summary>
	public class MPT_GM_MAIL_DELETE_REQ : MPT_UG_MAIL_DELETE_REQ
	{
		public int _userid ;

		public MPT_GM_MAIL_DELETE_REQ(){
		}

		new public void	read( NetIncomingMessage _im ){
			_userid = _im.ReadInt32() ;
			base.read( _im ) ;
		}
		new public void	write( NetOutgoingMessage _om ){
			_om.Write( _userid ) ;
			base.write( _om ) ;
		}
	}


	/// <summary>
	/// Inherits the user-id-then-list layout unchanged.
	/// </summary>
	public class MPT_MG_MAIL_DELETE_REP : MPT_GM_MAIL_DELETE_REQ
	{
		public MPT_MG_MAIL_DELETE_REP(){
		}
	}

	/// <summary>
	/// Inherits only the plain Int16-count list of mail ids.
	/// </summary>
	public class MPT_GU_MAIL_DELETE_REP : MPT_UG_MAIL_DELETE_REQ
	{
		public MPT_GU_MAIL_DELETE_REP(){
		}
	}

	public class MPT_UG_MAIL_ATTACH_RECV_REQ
	{
		public int _mail_id ;

		public MPT_UG_MAIL_ATTACH_RECV_REQ(){
		}

		public void	read( NetIncomingMessage _im ){
			_mail_id = _im.ReadInt32() ;
		}
		public void	write( NetOutgoingMessage _om ){
			_om.Write( _mail_id ) ;
		}
	}

	public class MPT_GM_MAIL_ATTACH_RECV_REQ
	{
		public int _userid ;
		public int _mail_id ;

		public MPT_GM_MAIL_ATTACH_RECV_REQ(){
		}

		public void	read( NetIncomingMessage _im ){
			_userid = _im.ReadInt32() ;
			_mail_id = _im.ReadInt32() ;
		}
		public void	write( NetOutgoingMessage _om ){
			_om.Write( _userid ) ;
			_om.Write( _mail_id ) ;
		}
	}

	public class MPT_MG_MAIL_ATTACH_RECV_REP
	{
		public int _userid ;
		public int _mail_id ;
		public byte[] _attach_data = null ;

		public MPT_MG_MAIL_ATTACH_RECV_REP(){
		}

		public void	read( NetIncomingMessage _im ){
			_userid = _im.ReadInt32() ;
			_mail_id = _im.ReadInt32() ;
			// The bool says whether a length and raw bytes follow.
			bool _b_attach = _im.ReadBoolean() ;
			if( _b_attach ){
				// Lidgren writes a byte array as bare bytes, so this Int32 length is what tells
				// ReadBytes how many to take.
				int _attach_data_len = _im.ReadInt32() ;
				_attach_data = _im.ReadBytes( _attach_data_len ) ;
			}
		}
		public void	write( NetOutgoingMessage _om ){
			_om.Write( _userid ) ;
			_om.Write( _mail_id ) ;
			// An empty array is treated like null and sends false, so it reads back as null, not a
			// zero-length array.
			bool _b_attach = (( null != _attach_data && 0 < _attach_data.Length ) ? true : false ) ;
			_om.Write( _b_attach ) ;
			if( _b_attach ){
				_om.Write( _attach_data.Length ) ;
				_om.Write( _attach_data ) ;
			}
		}
	}

	public class MPT_GU_MAIL_ATTACH_RECV_REP
	{
		public int _mail_id ;

		public MPT_GU_MAIL_ATTACH_RECV_REP(){
		}

		public void	read( NetIncomingMessage _im ){
			_mail_id = _im.ReadInt32() ;
		}
		public void	write( NetOutgoingMessage _om ){
			_om.Write( _mail_id ) ;
		}
	}
}
