/*
 * Same layout as the server-control request: a command packed into one byte, then a 32-bit value,
 * so command values must stay within 0 to 255.
 */
using custom_service;


namespace qualalio
{
    public class MPT_GM_SERVER_CONTROL_NOTIFY
    {
        public e_cs_command _e_cs_command;

        public int _value;

        public MPT_GM_SERVER_CONTROL_NOTIFY() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write((byte)_e_cs_command);

            _om.Write(_value);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _e_cs_command = (e_cs_command)_im.ReadByte();

            _value = _im.ReadInt32();
        }
    }
}
