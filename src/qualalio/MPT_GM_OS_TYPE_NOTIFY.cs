

/*
 * Sends a 32-bit user id followed by a one-byte OS type; the type travels as a raw byte, with no
 * enum mapping.
 */
namespace qualalio
{
    public class MPT_GM_OS_TYPE_NOTIFY
    {
        public int _userid;
        public byte _os_type;

        public MPT_GM_OS_TYPE_NOTIFY() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_userid);
            _om.Write(_os_type);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
            _os_type = _im.ReadByte();
        }
    }
}
