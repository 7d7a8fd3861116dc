using Lidgren.Network;

namespace qualalio
{
    //체크용 보상 추가(DB)
    public class MPT_UE_INSERT_CHECK_REWARD_REQ
    {
        //보상 정보(item code&num*item code&num*item code&num 여러개일 경우 * 구분자)
        public string _reward_info;
        //컨텐츠
        public string _content;

        public MPT_UE_INSERT_CHECK_REWARD_REQ() { }

        /// <summary>
        /// The message carries just two strings with no presence flags, and read must take them in
        /// this order.
        /// </summary>
        public void write(NetOutgoingMessage _om)
        {
            //_reward_info
            _om.Write(_reward_info);

            //_content
            _om.Write(_content);
        }

        public void read(NetIncomingMessage _im)
        {
            //_reward_info
            _reward_info = _im.ReadString();

            //_content
            _content = _im.ReadString();
        }
    }
}
