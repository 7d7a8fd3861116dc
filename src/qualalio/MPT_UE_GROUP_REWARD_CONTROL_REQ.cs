using Lidgren.Network;

namespace qualalio
{
    //그룹 보상 정보 컨트롤(목록조회,추가,수정,제거) - DB로드
    public class MPT_UE_GROUP_REWARD_CONTROL_REQ
    {
        //관련 처리(조회,추가,수정,삭제)
        public custom_service.e_cs_db_control _e_cs_db_control;
        //index
        public int _index;
        //그룹명(BEGINNER,COMMON,INTERMEDIATE,ADVANCUE,PRO)
        public string _group_name;
        //보상 정보(item code&num*item code&num*item code&num 여러개일 경우 * 구분자)
        public string _reward_info;
        //컨텐츠
        public string _content;

        public MPT_UE_GROUP_REWARD_CONTROL_REQ() { }

        /// <summary>
        /// _group_name is a free string on the wire; nothing here limits it to the names listed in
        /// its comment.
        /// </summary>
        public void write(NetOutgoingMessage _om)
        {
            //_e_cs_db_control
            _om.Write((byte)_e_cs_db_control);

            //_index
            _om.Write(_index);

            //_group_name
            _om.Write(_group_name);

            //_reward_info
            _om.Write(_reward_info);

            //_content
            _om.Write(_content);
        }

        /// <summary>
        /// The order must match write, since the three strings carry no tags.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            //_e_cs_db_control
            _e_cs_db_control = (custom_service.e_cs_db_control)_im.ReadByte();

            //_index
            _index = _im.ReadInt32();

            //_group_name
            _group_name = _im.ReadString();

            //_reward_info
            _reward_info = _im.ReadString();

            //_content
            _content = _im.ReadString();
        }
    }
}
