using Lidgren.Network;

namespace qualalio
{
    //존 정보 컨트롤(목록조회,추가,수정,제거) - DB로드
    public class MPT_UE_ZONE_INFO_CONTROL_REQ
    {
        //관련 처리(조회,추가,수정,삭제)
        public custom_service.e_cs_db_control _e_control;
        //존 코드
        public int _zone_code;
        //경험치 배율
        public float _exp_mag = 1.0f;
        //대미지 배율
        public float _dmg_mag = 1.0f;
        //드롭 배율
        public float _drop_mag = 1.0f;
        //웨이브 룰렛 개수
        public int _roullet_count = 8;
        //머니 배율
        public float _money_mag = 1.0f;

        /// <summary>
        /// The field initializers give 1.0 multipliers and an _roullet_count of 8 only to a freshly
        /// built sender; read overwrites every field.
        /// </summary>
        public MPT_UE_ZONE_INFO_CONTROL_REQ() { }

        /// <summary>
        /// The four multipliers are 4-byte floats and _roullet_count is a 4-byte int. With the
        /// one-byte control and the int zone code, the body is 25 bytes.
        /// </summary>
        public void write(NetOutgoingMessage _om)
        {
            //_e_control
            _om.Write((byte)_e_control);

            //_zone_code
            _om.Write(_zone_code);

            //_exp_mag
            _om.Write(_exp_mag);

            //_dmg_mag
            _om.Write(_dmg_mag);

            //_drop_mag
            _om.Write(_drop_mag);

            //_roullet_count
            _om.Write(_roullet_count);

            //_money_mag
            _om.Write(_money_mag);
        }

        public void read(NetIncomingMessage _im)
        {
            //_e_control
            _e_control = (custom_service.e_cs_db_control)_im.ReadByte();

            //_zone_code
            _zone_code = _im.ReadInt32();

            //_exp_mag
            _exp_mag = _im.ReadFloat();

            //_dmg_mag
            _dmg_mag = _im.ReadFloat();

            //_drop_mag
            _drop_mag = _im.ReadFloat();

            //_roullet_count
            _roullet_count = _im.ReadInt32();

            //_money_mag
            _money_mag = _im.ReadFloat();
        }
    }
}
