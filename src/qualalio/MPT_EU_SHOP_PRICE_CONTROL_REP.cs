/*
 * Adds a list of table_shop_price rows to the shop-price control request. The base part is three
 * enum bytes and three ints, 15 bytes in all. It is followed by a presence flag, a one-byte count
 * and each row, which read consumes in exactly that order.
 */
using Lidgren.Network;

using System.Collections.Generic;

namespace qualalio
{
    //상점 가격 정보 컨트롤(목록조회,추가,수정,제거) - DB로드(MPT_UE_SHOP_PRICE_CONTROL_REQ 와 동일)
    public class MPT_EU_SHOP_PRICE_CONTROL_REP : MPT_UE_SHOP_PRICE_CONTROL_REQ
    {
        //상점 가격 정보 리스트
        public List<custom_service.table_shop_price> _table_shop_price_list;

        /// <summary>
        /// The base constructor runs first. Before sending, the caller fills the base fields and
        /// optionally the list.
        /// </summary>
        public MPT_EU_SHOP_PRICE_CONTROL_REP() : base() { }

        /// <summary>
        /// Declared with new, so a caller holding this object as MPT_UE_SHOP_PRICE_CONTROL_REQ
        /// writes only the 15 base bytes. Four rows would follow those as flag 1, count 4, then
        /// four rows.
        /// </summary>
        public new void write(NetOutgoingMessage _om)
        {
            //base 멤버들
            base.write(_om);

            //_table_shop_price_list
            _om.Write(_table_shop_price_list != null && 0 < _table_shop_price_list.Count ? true : false);

            //true
            if (_table_shop_price_list != null && 0 < _table_shop_price_list.Count)
            {
                //_table_shop_price_list.Count
                _om.Write((byte)_table_shop_price_list.Count);

                //_table_shop_price_list
                foreach (var table_shop_price in _table_shop_price_list)
                {
                    //table_shop_price
                    table_shop_price.write(_om);
                }
            }
        }

        /// <summary>
        /// A false flag leaves the list null, so receivers must handle null rather than expect an
        /// empty list.
        /// </summary>
        public new void read(NetIncomingMessage _im)
        {
            //base 멤버들
            base.read(_im);

            //_table_shop_price_list
            if (_im.ReadBoolean())
            {
                //_table_shop_price_list
                _table_shop_price_list = new List<custom_service.table_shop_price>();

                //table_shop_price 수
                var shop_price_count = _im.ReadByte();

                // The loop is bounded by the one-byte count, so at most 255 rows can be rebuilt.
                for (byte shop_price_index = 0; shop_price_index < shop_price_count; ++shop_price_index)
                {
                    var table_table_shop_price = new custom_service.table_shop_price();

                    //table_table_shop_price
                    table_table_shop_price.read(_im);

                    //_table_shop_price_list
                    _table_shop_price_list.Add(table_table_shop_price);
                }
            }
        }
    }
}
