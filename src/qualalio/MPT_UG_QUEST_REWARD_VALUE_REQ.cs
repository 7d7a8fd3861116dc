/*
 * Sends only a 32-bit quest code; MPT_GU_QUEST_REWARD_VALUE_REP starts with the same code.
 */
namespace qualalio
{
    public class MPT_UG_QUEST_REWARD_VALUE_REQ
    {
        public int _quest_code;

        public MPT_UG_QUEST_REWARD_VALUE_REQ() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_quest_code);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _quest_code = _im.ReadInt32();
        }
    }
}
