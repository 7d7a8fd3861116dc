/*
 * Extends the act-info control request with a list of table_act_info rows sent after every base
 * field. write emits the base fields, then a presence flag, then a one-byte count and each row in
 * list order. read consumes them in the same sequence, so a change to either side must be mirrored
 * on the other.
 */
using Lidgren.Network;

using System.Collections.Generic;

namespace qualalio
{
    //이벤트 해피 타임 정보 컨트롤(목록조회,추가,수정,제거) - DB로드(MPT_UE_ACT_INFO_CONTROL_REQ 와 동일)
    public class MPT_EU_ACT_INFO_CONTROL_REP : MPT_UE_ACT_INFO_CONTROL_REQ
    {
        //이벤트 해피 타임 정보 리스트
        public List<custom_service.table_act_info> _table_act_info_list;

        public MPT_EU_ACT_INFO_CONTROL_REP() : base() { }

        /// <summary>
        /// This hides the base write rather than overriding it. A caller that holds the object as
        /// MPT_UE_ACT_INFO_CONTROL_REQ therefore sends only the base fields and no list.
        /// </summary>
        public new void write(NetOutgoingMessage _om)
        {
            //base 멤버들
            base.write(_om);

            //_table_act_info_list
            _om.Write(_table_act_info_list != null && 0 < _table_act_info_list.Count ? true : false);

            //true
            if (_table_act_info_list != null && 0 < _table_act_info_list.Count)
            {
                //_table_act_info_list.Count
                _om.Write((byte)_table_act_info_list.Count);

                //_table_act_info_list
                foreach (var table_act_info in _table_act_info_list)
                {
                    //table_act_info
                    table_act_info.write(_om);
                }
            }
        }

        /// <summary>
        /// A false flag leaves the list null, so a null list and an empty list both arrive as null
        /// rather than as an empty list.
        /// </summary>
        public new void read(NetIncomingMessage _im)
        {
            //base 멤버들
            base.read(_im);

            //_table_act_info_list
            if (_im.ReadBoolean())
            {
                //_table_act_info_list
                _table_act_info_list = new List<custom_service.table_act_info>();

                //table_act_info 수
                var act_info_count = _im.ReadByte();

                // Runs once per row announced by the one-byte count, so at most 255 rows can be
                // rebuilt. The byte index stops at the count and cannot wrap.
                for (byte act_info_index = 0; act_info_index < act_info_count; ++act_info_index)
                {
                    var table_act_info = new custom_service.table_act_info();

                    //table_act_info
                    table_act_info.read(_im);

                    //_table_act_info_list
                    _table_act_info_list.Add(table_act_info);
                }
            }
        }
    }
}
