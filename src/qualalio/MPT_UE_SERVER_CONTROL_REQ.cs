/*
 * Encodes a command as one byte and a 32-bit value; MPT_EU_SERVER_CONTROL_REP and the
 * server-control notifies repeat this prefix before any extra fields.
 */
using custom_service;


namespace qualalio
{
    public class MPT_UE_SERVER_CONTROL_REQ
    {
        public e_cs_command _e_cs_command;

        public int _value;

        public MPT_UE_SERVER_CONTROL_REQ() { }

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
