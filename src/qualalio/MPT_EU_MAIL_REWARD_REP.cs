/*
 * Carries one string reply; Lidgren writes it length-prefixed, so read recovers it without a
 * separate size field.
 */
using custom_service;


namespace qualalio
{
    public class MPT_EU_MAIL_REWARD_REP
    {
        public string _return;


        public MPT_EU_MAIL_REWARD_REP() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_return);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _return = _im.ReadString();
        }
    }
}
