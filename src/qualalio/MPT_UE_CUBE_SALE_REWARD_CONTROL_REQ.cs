using Lidgren.Network;

namespace qualalio
{
    //큐브 판매 보상 정보 컨트롤(목록조회,추가,수정,제거) - DB로드
    public class MPT_UE_CUBE_SALE_REWARD_CONTROL_REQ
    {
        //관련 처리(조회,추가,수정,삭제)
        public custom_service.e_cs_db_control _e_cs_db_control;
        //index
        public int _index;
        //최소
        public int _min;
        //최대
        public int _max;
        //보상 정보(item code&num*item code&num*item code&num 여러개일 경우 * 구분자)
        public string _reward_info;
        //컨텐츠
        public string _content;

        public MPT_UE_CUBE_SALE_REWARD_CONTROL_REQ() { }

        /// <summary>
        /// This follows the PVP layout without the range-type byte: control byte, index, _min,
        /// _max, then two strings.
        /// </summary>
        public void write(NetOutgoingMessage _om)
        {
            //_e_cs_db_control
            _om.Write((byte)_e_cs_db_control);

            //_index
            _om.Write(_index);

            //_min
            _om.Write(_min);

            //_max
            _om.Write(_max);

            //_reward_info
            _om.Write(_reward_info);

            //_content
            _om.Write(_content);
        }

        /// <summary>
        /// _min and _max are taken as sent; nothing here checks their order.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            //_e_cs_db_control
            _e_cs_db_control = (custom_service.e_cs_db_control)_im.ReadByte();

            //_index
            _index = _im.ReadInt32();

            //_min
            _min = _im.ReadInt32();

            //_max
            _max = _im.ReadInt32();

            //_reward_info
            _reward_info = _im.ReadString();

            //_content
            _content = _im.ReadString();
        }
    }
}
