/*
 * Sends a device id string, then a one-byte OS type; MPT_GM_OS_TYPE_NOTIFY carries the same type
 * byte but pairs it with a user id.
 */
namespace qualalio
{
    public class MPT_UG_OS_RECORD_NOTIFY
    {
        public string _device_id;
        public byte _os_type;

        public MPT_UG_OS_RECORD_NOTIFY() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_device_id);
            _om.Write(_os_type);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _device_id = _im.ReadString();
            _os_type = _im.ReadByte();
        }
    }
}
