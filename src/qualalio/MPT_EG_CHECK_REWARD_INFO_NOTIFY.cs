/*
 * Carries one optional check_reward_info. write puts a presence flag and, only when the field is
 * set, that object's own serialized data. read takes the same flag and builds a new object only
 * when it is true, so both sides must keep this order.
 */
using Lidgren.Network;

namespace qualalio
{
    //체크 보상 정보 알림.
    public class MPT_EG_CHECK_REWARD_INFO_NOTIFY
    {
        //체크 보상
        public check_reward_info _check_reward_info;

        public MPT_EG_CHECK_REWARD_INFO_NOTIFY() { }

        public void write(NetOutgoingMessage _om)
        {
            //_check_reward_info
            _om.Write(_check_reward_info != null ? true : false);

            //true
            if (_check_reward_info != null)
            {
                //_check_reward_info
                _check_reward_info.write(_om);
            }
        }

        public void read(NetIncomingMessage _im)
        {
            //_check_reward_info
            if (_im.ReadBoolean())
            {
                _check_reward_info = new check_reward_info();

                //_check_reward_info
                _check_reward_info.read(_im);
            }
        }
    }
}
