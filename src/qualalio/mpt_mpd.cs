/*
 * Defines the value-check request and its reply as network messages. Each message's read and write
 * move the same three fields in the same order: an Int32 character id, the value type as one byte,
 * then a second Int32. Sender and receiver must keep that order and those widths matching.
 */
using Lidgren.Network;

namespace qualalio
{
    //value check
    public class MPT_UG_VALUE_CHECK_REQ
    {
        public int _charid;
        public e_char_value_type _e_char_value_type;
        public int _check_value;

        public MPT_UG_VALUE_CHECK_REQ() { }

        public void read(NetIncomingMessage _im)
        {
            _charid = _im.ReadInt32();
            _e_char_value_type = (e_char_value_type)_im.ReadByte();
            _check_value = _im.ReadInt32();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_charid);
            // The enum is sent as a single byte, so read casts the ReadByte result back to
            // e_char_value_type; both sides depend on this one-byte width.
            _om.Write((byte)_e_char_value_type);
            _om.Write(_check_value);
        }
    }

    public class MPT_GU_VALUE_CHECK_REP
    {
        public int _charid;
        public e_char_value_type _e_char_value_type;
        public int _value_gap;

        public MPT_GU_VALUE_CHECK_REP() { }

        public void read(NetIncomingMessage _im)
        {
            _charid = _im.ReadInt32();
            _e_char_value_type = (e_char_value_type)_im.ReadByte();
            _value_gap = _im.ReadInt32();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_charid);
            _om.Write((byte)_e_char_value_type);
            _om.Write(_value_gap);
        }
    }
}
