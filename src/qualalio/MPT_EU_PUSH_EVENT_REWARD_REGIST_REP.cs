/*
 * Echoes the push-event request's dates and reward info, then appends a return string; new hides
 * the base methods, so callers need a reference of this type.
 */
using custom_service;


namespace qualalio
{
    public class MPT_EU_PUSH_EVENT_REWARD_REGIST_REP : MPT_UE_PUSH_EVENT_REWARD_REGIST_REQ
    {
        public string _return;

        public MPT_EU_PUSH_EVENT_REWARD_REGIST_REP() { }

        public new void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            base.write(_om);

            _om.Write(_return);
        }

        public new void read(Lidgren.Network.NetIncomingMessage _im)
        {
            base.read(_im);

            _return = _im.ReadString();
        }
    }
}
