/*
 * Carries a database id, a user id, a message, a gift info string and an object class byte;
 * MPT_EG_MAIL_REWARD_NOTIFY inherits this layout unchanged.
 */
using custom_service;


namespace qualalio
{
    public class MPT_UE_MAIL_REWARD_REQ
    {
        public int _database_id;
        public int _userid;
        public string _msg;
        public string _gift_info;
        public e_obj_class _e_obj_class;

        public MPT_UE_MAIL_REWARD_REQ() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_database_id);

            _om.Write(_userid);

            _om.Write(_msg);

            _om.Write(_gift_info);

            // The object class is cast to one byte, so its enum values must fit 0 to 255.
            _om.Write((byte)_e_obj_class);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _database_id = _im.ReadInt32();

            _userid = _im.ReadInt32();

            _msg = _im.ReadString();

            _gift_info = _im.ReadString();

            _e_obj_class = (e_obj_class)_im.ReadByte();
        }
    }
}
