/*
 * Sends one optional shop_price_table as a presence flag followed, only when the table is set, by
 * its own serialized data. read builds a new table only when the flag is true.
 */
using Lidgren.Network;

namespace qualalio
{
    //상점 가격 테이블 통지
    public class MPT_GU_SHOP_PRICE_TABLE_NOTIFY
    {
        //상점 가격 테이블
        public shop_price_table _shop_price_table;

        public MPT_GU_SHOP_PRICE_TABLE_NOTIFY() { }

        public void write(NetOutgoingMessage _om)
        {
            //_shop_price_table
            _om.Write(_shop_price_table != null ? true : false);

            if (_shop_price_table != null)
            {
                _shop_price_table.write(_om);
            }
        }

        /// <summary>
        /// When the flag is false nothing more is read and the field stays null.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            //_shop_price_table
            if (_im.ReadBoolean())
            {
                _shop_price_table = new shop_price_table();

                _shop_price_table.read(_im);
            }
        }
    }
}
