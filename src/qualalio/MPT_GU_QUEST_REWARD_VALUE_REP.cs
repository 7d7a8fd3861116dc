

/*
 * Replies with a quest code, a reward type packed into one byte, and a 32-bit value, in that
 * order; read must mirror this exactly or the later fields shift.
 */
namespace qualalio
{
    public class MPT_GU_QUEST_REWARD_VALUE_REP
    {
        public int _quest_code;
        public e_quest_reward_type _e_quest_reward_type;
        public int _value;

        public MPT_GU_QUEST_REWARD_VALUE_REP() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_quest_code);
            _om.Write((byte)_e_quest_reward_type);
            _om.Write(_value);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _quest_code = _im.ReadInt32();
            _e_quest_reward_type = (e_quest_reward_type)_im.ReadByte();
            _value = _im.ReadInt32();
        }
    }
}
