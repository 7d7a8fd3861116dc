

/*
 * Replies with a result code and the coupon id; the code is sent as one byte, e.g. e_expired goes
 * out as 3 because numbering starts at e_succeed = 1.
 */
namespace qualalio
{
    public class MPT_GU_COUPON_REWARD_REP
    {
        public enum e_result
        {
            e_succeed = 1,
            e_invalid_coupon_id,
            e_expired,
            e_rewarded,
        }

        public e_result _e_result;
        public string _coupon_id;


        public MPT_GU_COUPON_REWARD_REP() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write((byte)_e_result);
            _om.Write(_coupon_id);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _e_result = (e_result)_im.ReadByte();
            _coupon_id = _im.ReadString();
        }
    }
}
