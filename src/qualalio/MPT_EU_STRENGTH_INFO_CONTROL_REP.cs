/*
 * Adds a list of table_strength_info rows to the strength-info control request. The base part is
 * the control byte, the int index, the level byte, the success-ratio float, the money-type byte
 * and the money int. It is followed by a presence flag, a one-byte count and each row, and read
 * has to take them back in the same order.
 */
using Lidgren.Network;

using System.Collections.Generic;

namespace qualalio
{
    //강화 정보 컨트롤(목록조회,추가,수정,제거) - DB로드(MPT_UE_STRENGTH_INFO_CONTROL_REQ 와 동일)
    public class MPT_EU_STRENGTH_INFO_CONTROL_REP : MPT_UE_STRENGTH_INFO_CONTROL_REQ
    {
        //강화 정보 리스트
        public List<custom_service.table_strength_info> _table_strength_info_list;

        /// <summary>
        /// The base constructor runs first, then read fills every base field from the message.
        /// </summary>
        public MPT_EU_STRENGTH_INFO_CONTROL_REP() : base() { }

        /// <summary>
        /// Hiding with new means the list is written only when write is called through this reply
        /// type. Because the count is cast to a byte, the list must hold at most 255 rows to be
        /// described correctly.
        /// </summary>
        public new void write(NetOutgoingMessage _om)
        {
            //base 멤버들
            base.write(_om);

            //_table_strength_info_list
            _om.Write(_table_strength_info_list != null && 0 < _table_strength_info_list.Count ? true : false);

            //true
            if (_table_strength_info_list != null && 0 < _table_strength_info_list.Count)
            {
                //_table_strength_info_list.Count
                _om.Write((byte)_table_strength_info_list.Count);

                //_table_strength_info_list
                foreach (var table_strength_info in _table_strength_info_list)
                {
                    //table_strength_info
                    table_strength_info.write(_om);
                }
            }
        }

        /// <summary>
        /// A false flag leaves the list null, which covers both a null list and an empty list on
        /// the sending side.
        /// </summary>
        public new void read(NetIncomingMessage _im)
        {
            //base 멤버들
            base.read(_im);

            //_table_strength_info_list
            if (_im.ReadBoolean())
            {
                //_table_strength_info_list
                _table_strength_info_list = new List<custom_service.table_strength_info>();

                //table_strength_info 수
                var strength_info_count = _im.ReadByte();

                // Reads exactly the counted number of rows. Each row consumes its own serialized
                // fields before the next row begins.
                for (byte strength_info_index = 0; strength_info_index < strength_info_count; ++strength_info_index)
                {
                    var table_table_strength_info = new custom_service.table_strength_info();

                    //table_table_strength_info
                    table_table_strength_info.read(_im);

                    //_table_strength_info_list
                    _table_strength_info_list.Add(table_table_strength_info);
                }
            }
        }
    }
}
