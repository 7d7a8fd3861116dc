/*
 * One byte slot index, the same layout as MPT_GU_CHAR_SLOT_OPEN_REP, so values run 0 to 255.
 */
namespace qualalio
{
    public class MPT_UG_CHAR_SLOT_OPEN_REQ
    {
        public byte _slot_index;

        public MPT_UG_CHAR_SLOT_OPEN_REQ() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_slot_index);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _slot_index = _im.ReadByte();
        }
    }
}
