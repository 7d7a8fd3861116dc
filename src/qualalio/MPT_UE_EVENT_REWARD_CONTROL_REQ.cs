using Lidgren.Network;

using System;

namespace qualalio
{
    //이벤트 보상 정보 컨트롤(목록조회,추가,수정,제거) - DB로드
    public class MPT_UE_EVENT_REWARD_CONTROL_REQ
    {
        //관련 처리(조회,추가,수정,삭제)
        public custom_service.e_cs_db_control _e_cs_db_control;
        //index
        public int _index;
        //시작기간
        public DateTime _start_date;
        //종료기간
        public DateTime _end_date;
        //보상 정보(item code&num*item code&num*item code&num 여러개일 경우 * 구분자)
        public string _reward_info;
        //컨텐츠
        public string _content;

        public MPT_UE_EVENT_REWARD_CONTROL_REQ() { }

        /// <summary>
        /// The field order here must match read exactly, because nothing on the wire marks where a
        /// field ends. _e_cs_db_control goes out as a single byte, so its values must lie in
        /// 0..255.
        /// </summary>
        public void write(NetOutgoingMessage _om)
        {
            //_e_cs_db_control
            _om.Write((byte)_e_cs_db_control);

            //_index
            _om.Write(_index);

            //_start_date
            _om.Write(_start_date.ToBinary());

            //_end_date
            _om.Write(_end_date.ToBinary());

            //_reward_info
            _om.Write(_reward_info);

            //_content
            _om.Write(_content);
        }

        /// <summary>
        /// ToBinary packs the DateTime Kind together with the ticks, so FromBinary gives back the
        /// same Kind.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            //_e_cs_db_control
            _e_cs_db_control = (custom_service.e_cs_db_control)_im.ReadByte();

            //_index
            _index = _im.ReadInt32();

            //_start_date
            _start_date = DateTime.FromBinary(_im.ReadInt64());

            //_end_date
            _end_date = DateTime.FromBinary(_im.ReadInt64());

            //_reward_info
            _reward_info = _im.ReadString();

            //_content
            _content = _im.ReadString();
        }
    }
}
