/*
 * Replies with a money type packed into one byte and two 32-bit values, in that order; read
 * reverses the cast, so the enum values must fit in a byte.
 */
namespace qualalio
{
    public class MPT_GU_CASHTEM_VALUE_REP
    {
        public e_gmoney_type _buy_cashtem_type;
        public int _value_1;
        public int _value_2;

        public MPT_GU_CASHTEM_VALUE_REP() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write((byte)_buy_cashtem_type);
            _om.Write(_value_1);
            _om.Write(_value_2);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _buy_cashtem_type = (e_gmoney_type)_im.ReadByte();
            _value_1 = _im.ReadInt32();
            _value_2 = _im.ReadInt32();
        }
    }
}
