/*
 * Encodes a control kind as one byte, then a world code, an open flag and a level limit, in that
 * order; the flag goes as a Lidgren boolean, so read must call ReadBoolean at the same point to
 * keep the later int aligned.
 */
using custom_service;


namespace qualalio
{
    public class MPT_UE_ACT_INFO_CONTROL_REQ
    {
        public e_cs_db_control _e_control;

        public int _world_code;

        public bool _b_open;

        public int _level_up_limit_level;

        public MPT_UE_ACT_INFO_CONTROL_REQ() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write((byte)_e_control);

            _om.Write(_world_code);

            _om.Write(_b_open);

            _om.Write(_level_up_limit_level);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _e_control = (e_cs_db_control)_im.ReadByte();

            _world_code = _im.ReadInt32();

            _b_open = _im.ReadBoolean();

            _level_up_limit_level = _im.ReadInt32();
        }
    }
}
