/*
 * Carries one byte slot index, so only slots 0 to 255 can be named.
 */
namespace qualalio
{
    public class MPT_GU_CHAR_SLOT_OPEN_REP
    {
        public byte _slot_index;

        public MPT_GU_CHAR_SLOT_OPEN_REP() { }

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
