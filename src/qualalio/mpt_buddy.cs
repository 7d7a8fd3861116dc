/*
 * Message classes that copy fixed sequences of fields between objects and Lidgren
 * NetIncomingMessage/NetOutgoingMessage buffers; each read must consume fields in exactly the
 * order the matching write emits them, because the buffer carries no field names or tags. Lists go
 * out behind a count prefix (Int16 or Byte), sometimes after a bool presence flag, and single
 * optional records go out behind a bool flag alone. MG and GM classes generally place an Int32
 * _userid ahead of the same body their UG or GU counterparts carry. Many classes add no fields and
 * exist only to reuse a base class layout byte for byte, so changing a base changes every derived
 * message.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Lidgren.Network;

namespace qualalio
{
    /// <summary>
    /// Holds a single Int32 _userid; read and write touch only that field, so the payload is four
    /// bytes.
    /// </summary>
    public class MPT_GM_LOBBY_COMMUNITY_COUNT_REQ
    {
        public int _userid;

        public MPT_GM_LOBBY_COMMUNITY_COUNT_REQ()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);
        }
    }

    /// <summary>
    /// Carries _userid followed by two Int16 counters; MPT_GU_LOBBY_COMMUNITY_COUNT_REP below has
    /// the same two counters without the leading id.
    /// </summary>
    public class MPT_MG_LOBBY_COMMUNITY_COUNT_REP
    {
        public int _userid;
        public Int16 _buddy_count;
        public Int16 _mail_count;

        public MPT_MG_LOBBY_COMMUNITY_COUNT_REP()
        {
            ;
        }
        /// <summary>
        /// Reads Int32, Int16, Int16 in the order write emits them; reordering either method alone
        /// would shift every later value in the buffer.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
            _buddy_count = _im.ReadInt16();
            _mail_count = _im.ReadInt16();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);
            _om.Write(_buddy_count);
            _om.Write(_mail_count);
        }
    }

    /// <summary>
    /// Same two Int16 counters as the MG reply minus the id, so the payload is four bytes.
    /// </summary>
    public class MPT_GU_LOBBY_COMMUNITY_COUNT_REP
    {
        public Int16 _buddy_count;
        public Int16 _mail_count;

        public MPT_GU_LOBBY_COMMUNITY_COUNT_REP()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            _buddy_count = _im.ReadInt16();
            _mail_count = _im.ReadInt16();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_buddy_count);
            _om.Write(_mail_count);
        }
    }

    /// <summary>
    /// Only _userid goes on the wire.
    /// </summary>
    public class MPT_GM_RECOMMEND_BUDDY_LIST_REQ //최근 동료/추천 동료 리스트
    {
        public int _userid;

        public MPT_GM_RECOMMEND_BUDDY_LIST_REQ()
        {
            ;
        }

        public void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);
        }
    }

    /// <summary>
    /// An Int32 id followed by an Int16-counted list of st_buddy_user_base records.
    /// </summary>
    public class MPT_MG_RECOMMEND_BUDDY_LIST_REP
    {
        public int _userid;
        public List<st_buddy_user_base> _list;

        public MPT_MG_RECOMMEND_BUDDY_LIST_REP()
        {
        }
        /// <summary>
        /// The Int16 count is read first, then that many records, each reading its own fields from
        /// the same message. A count of zero or below creates no list and leaves _list as it was,
        /// which is null on a fresh object rather than empty.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
            Int16 buddy_Count = _im.ReadInt16();
            if (0 < buddy_Count)
            {
                _list = new List<st_buddy_user_base>();
                for (int ii = 0; ii < buddy_Count; ii++)
                {
                    st_buddy_user_base info = new st_buddy_user_base();
                    info.read(_im);
                    _list.Add(info);
                }
            }
        }

        /// <summary>
        /// Null and empty lists both go out as a count of 0 with no records, and read turns that
        /// back into a null list; the count is cast to Int16, so the prefix ranges up to 32767.
        /// </summary>
        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);

            Int16 buddycount = (_list == null) ? (Int16)0 : (Int16)_list.Count;
            _om.Write(buddycount);
            if (_list != null)
            {
                foreach (st_buddy_user_base a in _list)
                {
                    a.write(_om);
                }
            }
        }
    }

    /// <summary>
    /// Same list layout as MPT_MG_RECOMMEND_BUDDY_LIST_REP without the leading id.
    /// </summary>
    public class MPT_GU_RECOMMEND_BUDDY_LIST_REP
    {
        public List<st_buddy_user_base> _list;

        public MPT_GU_RECOMMEND_BUDDY_LIST_REP()
        {
        }

        /// <summary>
        /// With a count of 2, read consumes two st_buddy_user_base bodies right after the two count
        /// bytes; a count of 0 leaves _list null.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            Int16 buddy_count = _im.ReadInt16();
            if (0 < buddy_count)
            {
                _list = new List<st_buddy_user_base>();
                for (int ii = 0; ii < buddy_count; ii++)
                {
                    st_buddy_user_base info = new st_buddy_user_base();
                    info.read(_im);
                    _list.Add(info);
                }
            }
        }

        public void write(NetOutgoingMessage _om)
        {
            Int16 buddycount = (_list == null) ? (Int16)0 : (Int16)_list.Count;
            _om.Write(buddycount);
            if (_list != null)
            {
                foreach (st_buddy_user_base a in _list)
                {
                    a.write(_om);
                }
            }
        }
    }

    /// <summary>
    /// Carries one Int16 page number; several request classes below inherit this layout unchanged.
    /// </summary>
    public class MPT_UG_BUDDY_LIST_REQ
    {
        public Int16 _page;

        public MPT_UG_BUDDY_LIST_REQ()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            _page = _im.ReadInt16();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_page);
        }
    }

    /// <summary>
    /// Puts _userid ahead of the page, so the wire order is Int32 then Int16; the GM invite and
    /// received-invite list requests derive from it.
    /// </summary>
    public class MPT_GM_BUDDY_LIST_REQ
    {
        public int _userid;
        public Int16 _page;

        public MPT_GM_BUDDY_LIST_REQ()
        {
            ;
        }
        public void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
            _page = _im.ReadInt16();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);
            _om.Write(_page);
        }
    }

    /// <summary>
    /// Paged reply: _userid, _page, _total_page, then an Int16-counted list of st_buddy_user
    /// entries.
    /// </summary>
    public class MPT_MG_BUDDY_LIST_REP
    {
        public int _userid;
        public Int16 _page;
        public Int16 _total_page;
        public List<st_buddy_user> _list;

        public MPT_MG_BUDDY_LIST_REP()
        {
        }
        /// <summary>
        /// The header fields come before the count, so the count is the fourth value read; with a
        /// count of 3 it then reads three st_buddy_user bodies, and with 0 it leaves _list
        /// unassigned.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
            _page = _im.ReadInt16();
            _total_page = _im.ReadInt16();
            Int16 buddy_Count = _im.ReadInt16();
            if (0 < buddy_Count)
            {
                _list = new List<st_buddy_user>();
                for (int ii = 0; ii < buddy_Count; ii++)
                {
                    st_buddy_user info = new st_buddy_user();
                    info.read(_im);
                    _list.Add(info);
                }
            }
        }

        /// <summary>
        /// Writes the header in the same order read expects and encodes a null list as a zero count
        /// with no entries.
        /// </summary>
        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);
            _om.Write(_page);
            _om.Write(_total_page);

            Int16 buddycount = (_list == null) ? (Int16)0 : (Int16)_list.Count;
            _om.Write(buddycount);
            if (_list != null)
            {
                foreach (st_buddy_user a in _list)
                {
                    a.write(_om);
                }
            }
        }
    }

    /// <summary>
    /// Same paged layout as MPT_MG_BUDDY_LIST_REP after dropping the leading _userid.
    /// </summary>
    public class MPT_GU_BUDDY_LIST_REP
    {
        public Int16 _page;
        public Int16 _total_page;
        public List<st_buddy_user> _list;

        public MPT_GU_BUDDY_LIST_REP()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            _page = _im.ReadInt16();
            _total_page = _im.ReadInt16();
            Int16 buddy_count = _im.ReadInt16();
            if (0 < buddy_count)
            {
                _list = new List<st_buddy_user>();
                for (int ii = 0; ii < buddy_count; ii++)
                {
                    st_buddy_user info = new st_buddy_user();
                    info.read(_im);
                    _list.Add(info);
                }
            }
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_page);
            _om.Write(_total_page);

            Int16 buddycount = (_list == null) ? (Int16)0 : (Int16)_list.Count;
            _om.Write(buddycount);
            if (_list != null)
            {
                foreach (st_buddy_user a in _list)
                {
                    a.write(_om);
                }
            }
        }
    }

    /// <summary>
    /// Adds no fields, so its wire form is identical to MPT_UG_BUDDY_LIST_REQ: one Int16 page.
    /// </summary>
    public class MPT_UG_BUDDY_INVITE_LIST_REQ : MPT_UG_BUDDY_LIST_REQ
    {
        public MPT_UG_BUDDY_INVITE_LIST_REQ()
        {
            ;
        }
    }
    /// <summary>
    /// Inherits the Int32 id plus Int16 page layout unchanged.
    /// </summary>
    public class MPT_GM_BUDDY_INVITE_LIST_REQ : MPT_GM_BUDDY_LIST_REQ
    {
        public MPT_GM_BUDDY_INVITE_LIST_REQ()
        {
            ;
        }
    }
    /// <summary>
    /// Same paging layout as MPT_MG_BUDDY_LIST_REP, but the entries are st_invite_buddy_user, whose
    /// own read and write decide the per-entry bytes.
    /// </summary>
    public class MPT_MG_BUDDY_INVITE_LIST_REP
    {
        public int _userid;
        public Int16 _page;
        public Int16 _total_page;
        public List<st_invite_buddy_user> _list;

        public MPT_MG_BUDDY_INVITE_LIST_REP()
        {
            ;
        }
        public void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
            _page = _im.ReadInt16();
            _total_page = _im.ReadInt16();
            Int16 buddy_Count = _im.ReadInt16();
            if (0 < buddy_Count)
            {
                _list = new List<st_invite_buddy_user>();
                for (int ii = 0; ii < buddy_Count; ii++)
                {
                    st_invite_buddy_user info = new st_invite_buddy_user();
                    info.read(_im);
                    _list.Add(info);
                }
            }
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);
            _om.Write(_page);
            _om.Write(_total_page);

            Int16 buddycount = (_list == null) ? (Int16)0 : (Int16)_list.Count;
            _om.Write(buddycount);
            if (_list != null)
            {
                foreach (st_invite_buddy_user a in _list)
                {
                    a.write(_om);
                }
            }
        }
    }

    /// <summary>
    /// Paged st_invite_buddy_user list without the leading _userid.
    /// </summary>
    public class MPT_GU_BUDDY_INVITE_LIST_REP
    {
        public Int16 _page;
        public Int16 _total_page;
        public List<st_invite_buddy_user> _list;

        public MPT_GU_BUDDY_INVITE_LIST_REP()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            _page = _im.ReadInt16();
            _total_page = _im.ReadInt16();
            Int16 buddy_count = _im.ReadInt16();
            if (0 < buddy_count)
            {
                _list = new List<st_invite_buddy_user>();
                for (int ii = 0; ii < buddy_count; ii++)
                {
                    st_invite_buddy_user info = new st_invite_buddy_user();
                    info.read(_im);
                    _list.Add(info);
                }
            }
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_page);
            _om.Write(_total_page);

            Int16 buddycount = (_list == null) ? (Int16)0 : (Int16)_list.Count;
            _om.Write(buddycount);
            if (_list != null)
            {
                foreach (st_invite_buddy_user a in _list)
                {
                    a.write(_om);
                }
            }
        }
    }

    /// <summary>
    /// This class and the three after it add nothing to their bases, so the received-invite list
    /// messages are byte for byte the same as the invite list messages.
    /// </summary>
    public class MPT_UG_BUDDY_INVITE_RECV_LIST_REQ : MPT_UG_BUDDY_LIST_REQ
    {
        public MPT_UG_BUDDY_INVITE_RECV_LIST_REQ()
        {
            ;
        }
    }
    public class MPT_GM_BUDDY_INVITE_RECV_LIST_REQ : MPT_GM_BUDDY_LIST_REQ
    {
        public MPT_GM_BUDDY_INVITE_RECV_LIST_REQ()
        {
            ;
        }
    }
    /// <summary>
    /// Reuses the MG invite-list reply layout, including its st_invite_buddy_user entries.
    /// </summary>
    public class MPT_MG_BUDDY_INVITE_RECV_LIST_REP : MPT_MG_BUDDY_INVITE_LIST_REP
    {
        public MPT_MG_BUDDY_INVITE_RECV_LIST_REP()
        {
            ;
        }
    }
    public class MPT_GU_BUDDY_INVITE_RECV_LIST_REP : MPT_GU_BUDDY_INVITE_LIST_REP
    {
        public MPT_GU_BUDDY_INVITE_RECV_LIST_REP()
        {
            ;
        }
    }

    /// <summary>
    /// A list of Int32 user ids behind a one-byte count; the accept, reject, cancel and delete
    /// messages below reuse this layout either directly or through MPT_GM_BUDDY_INVITE_REQ.
    /// </summary>
    public class MPT_UG_BUDDY_INVITE_REQ
    {
        public List<int> _userid_list = null;

        public MPT_UG_BUDDY_INVITE_REQ()
        {
            ;
        }

        /// <summary>
        /// A zero count creates no list and leaves _userid_list as it was, null by default;
        /// otherwise a new list is filled with that many Int32 ids.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            Byte list_count = _im.ReadByte();
            if (0 < list_count)
            {
                _userid_list = new List<int>();
                for (int ii = 0; ii < list_count; ii++)
                {
                    int userid = _im.ReadInt32();
                    _userid_list.Add(userid);
                }
            }
        }

        /// <summary>
        /// A null list is written as a single zero byte. The count occupies one byte, so it ranges
        /// 0 to 255; each id follows as an Int32, so two ids give 1 + 8 = 9 bytes.
        /// </summary>
        public void write(NetOutgoingMessage _om)
        {
            Byte list_count = 0;
            if (_userid_list == null)
            {
                _om.Write(list_count);
            }
            else
            {
                list_count = (byte)_userid_list.Count;
                _om.Write(list_count);
                foreach (int userid in _userid_list)
                {
                    _om.Write(userid);
                }
            }
        }
    }

    /// <summary>
    /// Prepends an Int32 _userid to the base id list. read and write hide the base methods with new
    /// rather than overriding them, so they run only when the object is referenced as this type or
    /// a subclass; through a MPT_UG_BUDDY_INVITE_REQ reference the base methods run and _userid is
    /// neither read nor written.
    /// </summary>
    public class MPT_GM_BUDDY_INVITE_REQ : MPT_UG_BUDDY_INVITE_REQ
    {
        public int _userid;

        public MPT_GM_BUDDY_INVITE_REQ()
        {
            ;
        }
        /// <summary>
        /// _userid is read before base.read because write emits it ahead of the count and ids.
        /// </summary>
        public new void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
            base.read(_im);
        }

        public new void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);
            base.write(_om);
        }
    }

    /// <summary>
    /// Uses a bool presence flag before an Int16 count, unlike the request classes, which send a
    /// bare Byte count.
    /// </summary>
    public class MPT_MG_BUDDY_INVITE_REP
    {
        public int _userid;
        public List<int> _userid_list;

        public MPT_MG_BUDDY_INVITE_REP()
        {
        }
        /// <summary>
        /// If the flag is false no count follows and _userid_list stays as it was; if true, a new
        /// list is created even when the count that follows is zero.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
            bool nextStep = _im.ReadBoolean();
            if (nextStep == true)
            {
                _userid_list = new List<int>();
                Int16 count = _im.ReadInt16();
                for (int ii = 0; ii < count; ii++)
                    _userid_list.Add(_im.ReadInt32());
            }
        }

        /// <summary>
        /// The flag is true only for a non-null list with at least one id, so an empty list is sent
        /// as just a false flag and is read back as null.
        /// </summary>
        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);

            _om.Write(_userid_list != null && 0 < _userid_list.Count ? true : false);
            if (_userid_list != null && 0 < _userid_list.Count)
            {
                _om.Write((Int16)_userid_list.Count);
                foreach (int userid in _userid_list)
                {
                    _om.Write(userid);
                }
            }
        }
    }

    /// <summary>
    /// Same flag-then-count layout as MPT_MG_BUDDY_INVITE_REP without the leading _userid.
    /// </summary>
    public class MPT_GU_BUDDY_INVITE_REP
    {
        public List<int> _userid_list;

        public MPT_GU_BUDDY_INVITE_REP()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            bool nextStep = _im.ReadBoolean();
            if (nextStep == true)
            {
                _userid_list = new List<int>();
                Int16 count = _im.ReadInt16();
                for (int ii = 0; ii < count; ii++)
                    _userid_list.Add(_im.ReadInt32());
            }
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid_list != null && 0 < _userid_list.Count ? true : false);
            if (_userid_list != null && 0 < _userid_list.Count)
            {
                _om.Write((Int16)_userid_list.Count);
                foreach (int userid in _userid_list)
                {
                    _om.Write(userid);
                }
            }
        }
    }
    /// <summary>
    /// Cancel, and further down reject and delete, reuse the invite request layouts: the UG and GU
    /// classes derive from MPT_UG_BUDDY_INVITE_REQ (byte count, then ids) and the GM and MG classes
    /// from MPT_GM_BUDDY_INVITE_REQ (id, byte count, then ids).
    /// </summary>
    public class MPT_UG_BUDDY_INVITE_CANCEL_REQ : MPT_UG_BUDDY_INVITE_REQ
    {
        public MPT_UG_BUDDY_INVITE_CANCEL_REQ()
        {
            ;
        }
    }
    public class MPT_GM_BUDDY_INVITE_CANCEL_REQ : MPT_GM_BUDDY_INVITE_REQ
    {
        public MPT_GM_BUDDY_INVITE_CANCEL_REQ()
        {
            ;
        }
    }
    /// <summary>
    /// This reply is encoded like MPT_GM_BUDDY_INVITE_REQ (Int32 id, one-byte count, ids), not in
    /// the bool-flagged form of MPT_MG_BUDDY_INVITE_REP.
    /// </summary>
    public class MPT_MG_BUDDY_INVITE_CANCEL_REP : MPT_GM_BUDDY_INVITE_REQ
    {
        public MPT_MG_BUDDY_INVITE_CANCEL_REP()
        {
            ;
        }
    }
    /// <summary>
    /// Encoded as a byte-counted id list, the same as the UG request.
    /// </summary>
    public class MPT_GU_BUDDY_INVITE_CANCEL_REP : MPT_UG_BUDDY_INVITE_REQ
    {
        public MPT_GU_BUDDY_INVITE_CANCEL_REP()
        {
            ;
        }
    }

    /// <summary>
    /// Accept requests follow the same invite request layouts with no added fields.
    /// </summary>
    public class MPT_UG_BUDDY_ACCEPT_REQ : MPT_UG_BUDDY_INVITE_REQ
    {
        public MPT_UG_BUDDY_ACCEPT_REQ()
        {
            ;
        }
    }
    public class MPT_GM_BUDDY_ACCEPT_REQ : MPT_GM_BUDDY_INVITE_REQ
    {
        public MPT_GM_BUDDY_ACCEPT_REQ()
        {
            ;
        }
    }

    /// <summary>
    /// Prepends an Int32 _userid to the flag-then-Int16-count body of MPT_GU_BUDDY_INVITE_REP; as
    /// with MPT_GM_BUDDY_INVITE_REQ, read and write hide the base methods with new, so the id is
    /// handled only when called through this type.
    /// </summary>
    public class MPT_MG_BUDDY_ACCEPT_REP : MPT_GU_BUDDY_INVITE_REP
    {
        public int _userid;

        public MPT_MG_BUDDY_ACCEPT_REP()
        {
            ;
        }
        public new void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
            base.read(_im);
        }

        /// <summary>
        /// _userid is written before base.write so the bytes line up with the order read consumes
        /// them.
        /// </summary>
        public new void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);
            base.write(_om);
        }
    }

    /// <summary>
    /// Standalone class whose flag-then-count layout matches MPT_GU_BUDDY_INVITE_REP, and so
    /// matches the bytes of MPT_MG_BUDDY_ACCEPT_REP after its leading id.
    /// </summary>
    public class MPT_GU_BUDDY_ACCEPT_REP
    {
        public List<int> _userid_list;

        public MPT_GU_BUDDY_ACCEPT_REP()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            bool nextStep = _im.ReadBoolean();
            if (nextStep == true)
            {
                _userid_list = new List<int>();
                Int16 count = _im.ReadInt16();
                for (int ii = 0; ii < count; ii++)
                    _userid_list.Add(_im.ReadInt32());
            }
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid_list != null && 0 < _userid_list.Count ? true : false);
            if (_userid_list != null && 0 < _userid_list.Count)
            {
                _om.Write((Int16)_userid_list.Count);
                foreach (int userid in _userid_list)
                {
                    _om.Write(userid);
                }
            }
        }
    }

    /// <summary>
    /// Reject messages, replies included, reuse the byte-counted invite request layouts.
    /// </summary>
    public class MPT_UG_BUDDY_REJECT_REQ : MPT_UG_BUDDY_INVITE_REQ
    {
        public MPT_UG_BUDDY_REJECT_REQ()
        {
            ;
        }
    }
    public class MPT_GM_BUDDY_REJECT_REQ : MPT_GM_BUDDY_INVITE_REQ
    {
        public MPT_GM_BUDDY_REJECT_REQ()
        {
            ;
        }
    }
    public class MPT_MG_BUDDY_REJECT_REP : MPT_GM_BUDDY_INVITE_REQ
    {
        public MPT_MG_BUDDY_REJECT_REP()
        {
            ;
        }
    }
    public class MPT_GU_BUDDY_REJECT_REP : MPT_UG_BUDDY_INVITE_REQ
    {
        public MPT_GU_BUDDY_REJECT_REP()
        {
            ;
        }
    }

    /// <summary>
    /// Delete messages likewise reuse the byte-counted id list layouts for both requests and
    /// replies.
    /// </summary>
    public class MPT_UG_BUDDY_DELETE_REQ : MPT_UG_BUDDY_INVITE_REQ
    {
        public MPT_UG_BUDDY_DELETE_REQ()
        {
            ;
        }
    }
    public class MPT_GM_BUDDY_DELETE_REQ : MPT_GM_BUDDY_INVITE_REQ
    {
        public MPT_GM_BUDDY_DELETE_REQ()
        {
            ;
        }
    }
    public class MPT_MG_BUDDY_DELETE_REP : MPT_GM_BUDDY_INVITE_REQ
    {
        public MPT_MG_BUDDY_DELETE_REP()
        {
            ;
        }
    }
    public class MPT_GU_BUDDY_DELETE_REP : MPT_UG_BUDDY_INVITE_REQ
    {
        public MPT_GU_BUDDY_DELETE_REP()
        {
            ;
        }
    }

    /// <summary>
    /// ///////////////////////// 동료 검색
    /// </summary>
    public class MPT_UG_BUDDY_FIND_REQ
    {
        /// <summary>
        /// The nickname is sent with Lidgren's string encoding, which read mirrors with ReadString.
        /// </summary>
        public string _nick_name;

        public MPT_UG_BUDDY_FIND_REQ()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            _nick_name = _im.ReadString();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_nick_name);
        }
    }


    /// <summary>
    /// Same nickname query with _userid written first.
    /// </summary>
    public class MPT_GM_BUDDY_FIND_REQ
    {
        public int _userid;
        public string _nick_name;

        public MPT_GM_BUDDY_FIND_REQ()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
            _nick_name = _im.ReadString();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);
            _om.Write(_nick_name);
        }
    }

    /// <summary>
    /// Reply that may hold one st_buddy_user_base, preceded by a bool that says whether it is
    /// present.
    /// </summary>
    public class MPT_MG_BUDDY_FIND_REP
    {
        public int _userid;
        public st_buddy_user_base _st_buddy_user_base;

        public MPT_MG_BUDDY_FIND_REP()
        {
        }

        /// <summary>
        /// When the flag is false nothing more is read and _st_buddy_user_base keeps its previous
        /// value, which is null on a fresh object.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();

            bool nextStep = _im.ReadBoolean();
            if (nextStep == true)
            {
                _st_buddy_user_base = new st_buddy_user_base();
                _st_buddy_user_base.read(_im);
            }
        }

        /// <summary>
        /// A null result is sent as a single false flag; otherwise a true flag is followed by the
        /// record's own write.
        /// </summary>
        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);

            bool nextStep = _st_buddy_user_base == null ? false : true;
            _om.Write(nextStep);
            if (nextStep == true)
            {
                _st_buddy_user_base.write(_om);
            }
        }
    }

    /// <summary>
    /// Same optional record as MPT_MG_BUDDY_FIND_REP without the _userid.
    /// </summary>
    public class MPT_GU_BUDDY_FIND_REP
    {
        public st_buddy_user_base _st_buddy_user_base;

        public MPT_GU_BUDDY_FIND_REP()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            bool nextStep = _im.ReadBoolean();
            if (nextStep == true)
            {
                _st_buddy_user_base = new st_buddy_user_base();
                _st_buddy_user_base.read(_im);
            }
        }

        public void write(NetOutgoingMessage _om)
        {
            bool nextStep = _st_buddy_user_base == null ? false : true;
            _om.Write(nextStep);
            if (nextStep == true)
            {
                _st_buddy_user_base.write(_om);
            }
        }
    }

    /// <summary>
    /// Names the user whose details are requested, as a single Int32 id.
    /// </summary>
    public class MPT_UG_BUDDY_DETAIL_REQ
    {
        public int _target_userid;

        public MPT_UG_BUDDY_DETAIL_REQ()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            _target_userid = _im.ReadInt32();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_target_userid);
        }
    }

    /// <summary>
    /// _userid then _target_userid, both Int32; read must take them in that same order.
    /// </summary>
    public class MPT_GM_BUDDY_DETAIL_REQ
    {
        public int _userid;
        public int _target_userid;

        public MPT_GM_BUDDY_DETAIL_REQ()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
            _target_userid = _im.ReadInt32();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);
            _om.Write(_target_userid);
        }
    }

    /// <summary>
    /// Reply carrying both ids and a one-byte-counted list of st_buddy_char records.
    /// </summary>
    public class MPT_MG_BUDDY_DETAIL_REP
    {
        public int _userid;
        public int _target_userid;
        public List<st_buddy_char> _st_buddy_char_list;

        public MPT_MG_BUDDY_DETAIL_REP()
        {
        }
        /// <summary>
        /// A zero count leaves _st_buddy_char_list unassigned; otherwise exactly char_count records
        /// are read in sequence.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
            _target_userid = _im.ReadInt32();

            Byte char_count = _im.ReadByte();
            if (0 < char_count)
            {
                _st_buddy_char_list = new List<st_buddy_char>();

                for (int ii = 0; ii < char_count; ii++)
                {
                    st_buddy_char st = new st_buddy_char();
                    st.read(_im);
                    _st_buddy_char_list.Add(st);
                }
            }
        }

        /// <summary>
        /// The count is cast to Byte before writing, and the loop runs only when that byte is
        /// non-zero, so a null or empty list produces just the two ids and a 0.
        /// </summary>
        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);
            _om.Write(_target_userid);

            Byte char_count = (_st_buddy_char_list == null) ? (Byte)0 : (Byte)_st_buddy_char_list.Count;
            _om.Write(char_count);
            if (0 < char_count)
            {
                foreach (st_buddy_char a in _st_buddy_char_list)
                {
                    a.write(_om);
                }
            }
        }
    }

    /// <summary>
    /// Same character list as MPT_MG_BUDDY_DETAIL_REP, keeping _target_userid but not _userid.
    /// </summary>
    public class MPT_GU_BUDDY_DETAIL_REP
    {
        public int _target_userid;
        public List<st_buddy_char> _list;

        public MPT_GU_BUDDY_DETAIL_REP()
        {
        }

        public void read(NetIncomingMessage _im)
        {
            _target_userid = _im.ReadInt32();

            Byte char_count = _im.ReadByte();
            if (0 < char_count)
            {
                _list = new List<st_buddy_char>();

                for (int ii = 0; ii < char_count; ii++)
                {
                    st_buddy_char st = new st_buddy_char();
                    st.read(_im);
                    _list.Add(st);
                }
            }
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_target_userid);

            Byte char_count = (_list == null) ? (Byte)0 : (Byte)_list.Count;
            _om.Write(char_count);
            if (0 < char_count)
            {
                foreach (st_buddy_char a in _list)
                {
                    a.write(_om);
                }
            }
        }
    }

}
