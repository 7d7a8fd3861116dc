/*
 * Encodes a shop table, a shop action and a level as single bytes, then an optional list of
 * shop_trade_basis entries behind a presence flag and a one-byte count; read mirrors each step,
 * and each entry encodes itself.
 */
using System.Collections.Generic;

namespace qualalio
{
    // 소지금 & 수은량 얻기
    public class MPT_UG_SHOP_VALUE_REQ
    {
        public e_shop_table _e_shop_table;

        public e_shop_act _e_shop_act;

        public byte _lv;

        public List<shop_trade_basis> _shop_trade_basis_list;

        public MPT_UG_SHOP_VALUE_REQ() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write((byte)_e_shop_table);

            _om.Write((byte)_e_shop_act);

            _om.Write(_lv);

            _om.Write(_shop_trade_basis_list != null && 0 < _shop_trade_basis_list.Count ? true : false);
            if (_shop_trade_basis_list != null && 0 < _shop_trade_basis_list.Count)
            {	// 교역소에서 판매시에 필요한 정보
                // The count is a single byte, so the list can hold at most 255 entries; e.g. a
                // three-entry list goes out as true, 3, then three records.
                _om.Write((byte)_shop_trade_basis_list.Count);
                foreach (shop_trade_basis _shop_trade_basis in _shop_trade_basis_list)
                {
                    _shop_trade_basis.write(_om);
                }
            }
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _e_shop_table = (e_shop_table)_im.ReadByte();

            _e_shop_act = (e_shop_act)_im.ReadByte();

            _lv = _im.ReadByte();

            // Null and empty lists both arrive as false, which leaves the list null on a fresh
            // instance.
            if (_im.ReadBoolean())
            {	// 교역소에서 판매시에 필요한 정보
                _shop_trade_basis_list = new List<shop_trade_basis>();
                byte _count = _im.ReadByte();
                for (byte i = 0; i < _count; i++)
                {
                    shop_trade_basis _value = new shop_trade_basis();
                    _value.read(_im);

                    _shop_trade_basis_list.Add(_value);
                }
            }
        }
    }
}
