/*
 * Sends only the coupon id string; MPT_GU_COUPON_REWARD_REP carries the same id after its result
 * byte.
 */
namespace qualalio
{
    public class MPT_UG_COUPON_REWARD_REQ
    {
        public string _coupon_id;

        public MPT_UG_COUPON_REWARD_REQ() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_coupon_id);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _coupon_id = _im.ReadString();
        }
    }
}
