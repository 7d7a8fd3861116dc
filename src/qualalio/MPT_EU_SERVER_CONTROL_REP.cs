/*
 * Mirrors the server-control request and adds a result string, written after the byte-sized
 * command and 32-bit value; read must take them in that same order.
 */
using custom_service;


namespace qualalio
{
    public class MPT_EU_SERVER_CONTROL_REP
    {
        public e_cs_command _e_cs_command;

        public int _value;

        public string _result;

        public MPT_EU_SERVER_CONTROL_REP() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write((byte)_e_cs_command);

            _om.Write(_value);

            _om.Write(_result);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _e_cs_command = (e_cs_command)_im.ReadByte();

            _value = _im.ReadInt32();

            _result = _im.ReadString();
        }
    }
}
