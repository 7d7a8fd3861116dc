/*
 * Describes one shop-price control operation as six fixed-size values. write sends three enums as
 * single bytes and three ints, 15 bytes in all, and read consumes them in the same order.
 * MPT_EU_SHOP_PRICE_CONTROL_REP extends this class and appends its list after these 15 bytes, so
 * any field change here also shifts that reply's layout.
 */
using Lidgren.Network;

namespace qualalio
{
    //상점 가격 정보 컨트롤(목록조회,추가,수정,제거) - DB로드
    public class MPT_UE_SHOP_PRICE_CONTROL_REQ
    {
        //관련 처리(조회,추가,수정,삭제)
        public custom_service.e_cs_db_control _e_control;
        //index
        public int _index;
        //상점 테이블
        public e_shop_table _e_shop_table;
        /// <summary>
        /// Sent as a full 32-bit int right after the shop-table byte.
        /// </summary>
        public int _shop_index;
        //물건 판매&*구매
        public e_shop_act _e_shop_act;
        //가격
        public int _price;

        public MPT_UE_SHOP_PRICE_CONTROL_REQ() { }

        /// <summary>
        /// Each enum is cast to a byte, so only values from 0 to 255 survive the trip. A larger
        /// value would lose its high bits.
        /// </summary>
        public void write(NetOutgoingMessage _om)
        {
            //_e_control
            _om.Write((byte)_e_control);

            //_index
            _om.Write(_index);

            //_e_shop_table
            _om.Write((byte)_e_shop_table);

            //_shop_index
            _om.Write(_shop_index);

            //_e_shop_act
            _om.Write((byte)_e_shop_act);

            //_price
            _om.Write(_price);
        }

        /// <summary>
        /// Each byte is cast back to its enum without any check, so an unknown byte yields an enum
        /// value that has no named member.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            //_e_control
            _e_control = (custom_service.e_cs_db_control)_im.ReadByte();

            //_index
            _index = _im.ReadInt32();

            //_e_shop_table
            _e_shop_table = (e_shop_table)_im.ReadByte();

            //_shop_index
            _shop_index = _im.ReadInt32();

            //_e_shop_act
            _e_shop_act = (e_shop_act)_im.ReadByte();

            //_price
            _price = _im.ReadInt32();
        }
    }
}
