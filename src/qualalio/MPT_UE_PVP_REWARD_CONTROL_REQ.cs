using Lidgren.Network;

namespace qualalio
{
    //PVP 보상 정보 컨트롤(목록조회,추가,수정,제거) - DB로드
    public enum e_rank_reward_range_type { TOP = 0, RANK };

    /// <summary>
    /// e_rank_reward_range_type is also used by MPT_UE_WAVE_REWARD_CONTROL_REQ and goes out as one
    /// byte, so renumbering TOP or RANK changes the wire for both messages.
    /// </summary>
    public class MPT_UE_PVP_REWARD_CONTROL_REQ
    {
        //관련 처리(조회,추가,수정,삭제)
        public custom_service.e_cs_db_control _e_cs_db_control;
        //index
        public int _index;
        //랭킹 보상 범위 타입
        public e_rank_reward_range_type _e_rank_reward_range_type;
        /// <summary>
        /// Nothing here checks that _min is not above _max; both are sent as given.
        /// </summary>
        public int _min;
        public int _max;
        //보상 정보(item code&num*item code&num*item code&num 여러개일 경우 * 구분자)
        public string _reward_info;
        //컨텐츠
        public string _content;

        public MPT_UE_PVP_REWARD_CONTROL_REQ() { }

        /// <summary>
        /// Each enum is cast to byte, so every value sent must be 0..255.
        /// </summary>
        public void write(NetOutgoingMessage _om)
        {
            //_e_cs_db_control
            _om.Write((byte)_e_cs_db_control);

            //_index
            _om.Write(_index);

            //_e_rank_reward_range_type
            _om.Write((byte)_e_rank_reward_range_type);

            //_min
            _om.Write(_min);

            //_max
            _om.Write(_max);

            //_reward_info
            _om.Write(_reward_info);

            //_content
            _om.Write(_content);
        }

        public void read(NetIncomingMessage _im)
        {
            //_e_cs_db_control
            _e_cs_db_control = (custom_service.e_cs_db_control)_im.ReadByte();

            //_index
            _index = _im.ReadInt32();

            //_e_rank_reward_range_type
            _e_rank_reward_range_type = (e_rank_reward_range_type)_im.ReadByte();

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
