/*
 * Encodes a command, an integer value and a notify code in that fixed order, with the command cast
 * to a single byte.
 */
using custom_service;


namespace qualalio
{
    public class MPT_EG_SERVER_CONTROL_NOTIFY
    {
        public e_cs_command _e_cs_command;

        public int _value;

        public int _ms_notify_gs_code;

        public MPT_EG_SERVER_CONTROL_NOTIFY() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            // Command values must fit 0 to 255, since only one byte is sent.
            _om.Write((byte)_e_cs_command);

            _om.Write(_value);

            _om.Write(_ms_notify_gs_code);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _e_cs_command = (e_cs_command)_im.ReadByte();

            _value = _im.ReadInt32();

            _ms_notify_gs_code = _im.ReadInt32();
        }
    }
}
