/*
 * Extends the block request with a result string and optional table_block_user rows; on the wire
 * the base fields come first, then the result, a presence flag, a one-byte count and the rows.
 */
using System.Collections.Generic;

using custom_service;


namespace qualalio
{
    public class MPT_EU_ACCOUNT_BLOCK_REP : MPT_UE_ACCOUNT_BLOCK_REQ
    {
        public string _result;

        public List<table_block_user> _table_block_user_list;

        public MPT_EU_ACCOUNT_BLOCK_REP() { }

        /// <summary>
        /// Declared with new, not override, so a call through a MPT_UE_ACCOUNT_BLOCK_REQ reference
        /// runs only the base method and skips these fields.
        /// </summary>
        public new void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            base.write(_om);

            _om.Write(_result);

            _om.Write(_table_block_user_list != null && 0 < _table_block_user_list.Count ? true : false);
            if (_table_block_user_list != null && 0 < _table_block_user_list.Count)
            {
                // The count is a single byte, so the list must hold at most 255 rows.
                _om.Write((byte)_table_block_user_list.Count);
                foreach (table_block_user _value in _table_block_user_list)
                {
                    _value.write(_om);
                }
            }
        }

        public new void read(Lidgren.Network.NetIncomingMessage _im)
        {
            base.read(_im);

            _result = _im.ReadString();

            if (_im.ReadBoolean())
            {
                _table_block_user_list = new List<table_block_user>();
                byte _count = _im.ReadByte();
                for (byte i = 0; i < _count; i++)
                {
                    table_block_user _value = new table_block_user();
                    _value.read(_im);

                    _table_block_user_list.Add(_value);
                }
            }
        }
    }
}
