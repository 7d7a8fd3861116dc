using Lidgren.Network;

namespace qualalio
{
    //체크용 보상 추가(DB).
    public class MPT_EU_INSERT_CHECK_REWARD_REP
    {
        //추가 결과
        public string _result_str;
        //보상 정보(item code&num*item code&num*item code&num 여러개일 경우 * 구분자)
        public string _reward_info;
        //컨텐츠
        public string _content;

        public MPT_EU_INSERT_CHECK_REWARD_REP() { }

        /// <summary>
        /// This class does not derive from MPT_UE_INSERT_CHECK_REWARD_REQ. _result_str goes first,
        /// ahead of the two fields that match the request.
        /// </summary>
        public void write(NetOutgoingMessage _om)
        {
            //_result_str
            _om.Write(_result_str);

            //_reward_info
            _om.Write(_reward_info);

            //_content
            _om.Write(_content);
        }

        public void read(NetIncomingMessage _im)
        {
            //_result_str
            _result_str = _im.ReadString();

            //_reward_info
            _reward_info = _im.ReadString();

            //_content
            _content = _im.ReadString();
        }
    }
}
