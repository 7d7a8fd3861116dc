/*
 * Sends a money type packed into one byte, then a 32-bit push index; MPT_GU_CASHTEM_VALUE_REP also
 * starts with the same type byte.
 */
namespace qualalio
{
    public class MPT_UG_CASHTEM_VALUE_REQ
    {
        public e_gmoney_type _buy_cashtem_type;
        public int _push_index;

        public MPT_UG_CASHTEM_VALUE_REQ() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write((byte)_buy_cashtem_type);
            _om.Write(_push_index);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _buy_cashtem_type = (e_gmoney_type)_im.ReadByte();
            _push_index = _im.ReadInt32();
        }
    }
}
