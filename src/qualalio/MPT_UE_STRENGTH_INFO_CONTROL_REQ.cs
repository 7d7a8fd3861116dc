using Lidgren.Network;

namespace qualalio
{
    //강화 정보 컨트롤(목록조회,추가,수정,제거) - DB로드
    public class MPT_UE_STRENGTH_INFO_CONTROL_REQ
    {
        //관련 처리(조회,추가,수정,삭제)
        public custom_service.e_cs_db_control _e_control;
        //index
        public int _index;
        //강화 단계
        public byte _str_lv;
        //강화 성공 확률
        public float _success_ratio;
        //강화 필요 재화
        public e_money_type _e_money_type;
        public int _money;

        public MPT_UE_STRENGTH_INFO_CONTROL_REQ() { }

        /// <summary>
        /// _str_lv is written as a raw byte (0..255). _success_ratio goes out as a 4-byte float, so
        /// its bits round-trip exactly.
        /// </summary>
        public void write(NetOutgoingMessage _om)
        {
            //_e_control
            _om.Write((byte)_e_control);

            //_index
            _om.Write(_index);

            //_str_lv
            _om.Write(_str_lv);

            //_success_ratio
            _om.Write(_success_ratio);

            //_e_money_type
            _om.Write((byte)_e_money_type);

            //_money
            _om.Write(_money);
        }

        /// <summary>
        /// Reads follow write's order: byte, int, byte, float, byte, int, which is 15 bytes.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            //_e_control
            _e_control = (custom_service.e_cs_db_control)_im.ReadByte();

            //_index
            _index = _im.ReadInt32();

            //_str_lv
            _str_lv = _im.ReadByte();

            //_success_ratio
            _success_ratio = _im.ReadFloat();

            //_e_money_type
            _e_money_type = (e_money_type)_im.ReadByte();

            //_money
            _money = _im.ReadInt32();
        }
    }
}
