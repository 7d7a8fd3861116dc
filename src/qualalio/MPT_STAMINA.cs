/*
 * Serializes the stamina messages for spending, notification, gifting and a receive-button toggle.
 * Each reply type that extends a request hides its base read and write with new, calls the base
 * first and then adds its own fields, so the reply layout is the request layout plus a tail. The
 * notify sends two optional dates behind presence flags, with DateTime.MinValue meaning unset.
 */
using System;
using System.Data.SqlClient;
using Lidgren.Network;

namespace qualalio
{
    public class MPT_UG_STAMINA_USE_REQ
    {
        public e_stamina_consume _e_stamina_consume;

        public void write(NetOutgoingMessage _om)
        {
            _om.Write( (byte)_e_stamina_consume);
        }

        public void read(NetIncomingMessage _im)
        {
            _e_stamina_consume = (e_stamina_consume)(_im.ReadByte());
        }
    }

    public class MPT_GU_STAMINA_USE_REP : MPT_UG_STAMINA_USE_REQ
    {
        public enum e_fail_code
        {
            e_not_enough_stamina,
        }

        /// <summary>
        /// This is a plain byte, not e_fail_code, so comparing it with the enum needs a cast; the
        /// enum's only member has the value 0.
        /// </summary>
        public byte _failcode;
        public int _left_stamina;

        /// <summary>
        /// Hiding, not overriding: a call through a MPT_UG_STAMINA_USE_REQ reference writes only
        /// the consumption byte.
        /// </summary>
        public new void write(NetOutgoingMessage _om)
        {
            base.write(_om);

            _om.Write( _failcode );
            _om.Write( _left_stamina );
        }

        public new void read(NetIncomingMessage _im)
        {
            base.read(_im);

            _failcode = _im.ReadByte();
            _left_stamina = _im.ReadInt32();
        }
    }

    public class MPT_GU_STAMINA_NOTIFY
    {
        public enum e_value_type
        {
            e_add,
            e_update,
        }

        public e_value_type _e_value_type;
        public int _stamina;
        public DateTime _next_stamina_gift_time = DateTime.MinValue; // 스테미너 선물 시간
        public DateTime _cur_server_time = DateTime.MinValue; //서버로그인으로 synch 된 서버 시간

        public void write(NetOutgoingMessage _om)
        {
            _om.Write((byte)_e_value_type);
            _om.Write(_stamina);
            // Each date has a flag before it so the reader knows whether an eight-byte binary date
            // follows.
            _om.Write(_next_stamina_gift_time != DateTime.MinValue ? true : false);
            if (_next_stamina_gift_time != DateTime.MinValue)
            {
                _om.Write(_next_stamina_gift_time.ToBinary());
            }
            _om.Write(_cur_server_time != DateTime.MinValue ? true : false);
            if( _cur_server_time != DateTime.MinValue )
            {
                _om.Write( _cur_server_time.ToBinary() );
            }
        }

        public void read(NetIncomingMessage _im)
        {
            _e_value_type = (e_value_type)_im.ReadByte();
            _stamina = _im.ReadInt32();

            if (_im.ReadBoolean())
            {
                long value = _im.ReadInt64();
                _next_stamina_gift_time = DateTime.FromBinary(value);
            }

            // If nothing is left after the gift time, read returns early and _cur_server_time
            // stays MinValue, so a message that ends before the server-time flag still parses.
            if(0 >= _im.GetLeftLength())
            {
                return;
            }

            if( _im.ReadBoolean() )// cur_server_time
            {
                long value = _im.ReadInt64();
                _cur_server_time = DateTime.FromBinary(value);
            }
        }

    }

    public class MPT_UG_STAMINA_GIFT_REQ
    {
        public int _to_userid;
        public int _present_stamina;

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(this._to_userid);
            _om.Write(this._present_stamina);
        }

        public void read(NetIncomingMessage _im)
        {
            this._to_userid = _im.ReadInt32();
            this._present_stamina = _im.ReadInt32();
        }
    }

    public class MPT_GU_STAMINA_GIFT_REP : MPT_UG_STAMINA_GIFT_REQ
    {
        /// <summary>
        /// Written as one byte after the base fields, so it ranges from 0 to 255.
        /// </summary>
        public byte _left_stamina_gift_try_count; // 오늘 스태미나 선물 시도 횟수

        public new void write(NetOutgoingMessage _om)
        {
            base.write(_om);
            _om.Write(_left_stamina_gift_try_count);
        }

        public new void read(NetIncomingMessage _im)
        {
            base.read(_im);
            _left_stamina_gift_try_count = _im.ReadByte();
        }
    }

    public class MPT_UG_STAMINA_RECV_BTN_ACTIVE_REQ
    {
        public bool _b_active;

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_b_active);
        }

        public void read(NetIncomingMessage _im)
        {
            _b_active = _im.ReadBoolean();
        }
    }

    /// <summary>
    /// Adds nothing, so its layout is the request's single bool.
    /// </summary>
    public class MPT_GU_STAMINA_RECV_BTN_ACTIVE_REP : MPT_UG_STAMINA_RECV_BTN_ACTIVE_REQ
    {

    }
}
