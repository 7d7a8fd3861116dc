/*
 * Holds the shop request fields plus a value and a price type, but write and read move only _value
 * and _e_type_price, 32 bits then one byte.
 */
using System.Collections.Generic;



namespace qualalio
{
    public class MPT_GU_SHOP_VALUE_REP
    {
        public e_shop_table _e_shop_table;

        public e_shop_act _e_shop_act;

        public byte _lv;

        public List<shop_trade_basis> _shop_trade_basis_list;

        public int _value;

        public e_type_price _e_type_price;// 1:소지금, 2:수은량

        public MPT_GU_SHOP_VALUE_REP() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_value);

            // The price type is cast to one byte, so its enum values must fit 0 to 255.
            _om.Write((byte)_e_type_price);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _value = _im.ReadInt32();

            _e_type_price = (e_type_price)_im.ReadByte();
        }
    }
}
