/*
 * Adds a list of table_group_reward rows to the group-reward control request. write sends the base
 * control byte, the int index, and the group-name, reward-info and content strings. It then sends
 * a presence flag, a one-byte count and each row. read mirrors the sequence step for step, so
 * neither side can reorder fields alone.
 */
using Lidgren.Network;

using System.Collections.Generic;

namespace qualalio
{
    //그룹 보상 정보 컨트롤(목록조회,추가,수정,제거) - DB로드(MPT_UE_GROUP_REWARD_CONTROL_REQ 와 동일)
    public class MPT_EU_GROUP_REWARD_CONTROL_REP : MPT_UE_GROUP_REWARD_CONTROL_REQ
    {
        //그룹 보상 정보 리스트
        public List<custom_service.table_group_reward> _table_group_reward_list;

        /// <summary>
        /// No fields are set here. read or the caller must fill both the base values and the list
        /// before use.
        /// </summary>
        public MPT_EU_GROUP_REWARD_CONTROL_REP() : base() { }

        /// <summary>
        /// Declared with new, so calling write through a reference typed as
        /// MPT_UE_GROUP_REWARD_CONTROL_REQ sends no list. For two rows the tail after the base
        /// fields is flag 1, count 2, row, row.
        /// </summary>
        public new void write(NetOutgoingMessage _om)
        {
            //base 멤버들
            base.write(_om);

            //_table_group_reward_list
            _om.Write(_table_group_reward_list != null && 0 < _table_group_reward_list.Count ? true : false);

            //true
            if (_table_group_reward_list != null && 0 < _table_group_reward_list.Count)
            {
                //_table_group_reward_list.Count
                _om.Write((byte)_table_group_reward_list.Count);

                //_table_group_reward_list
                foreach (var table_group_reward in _table_group_reward_list)
                {
                    //table_group_reward
                    table_group_reward.write(_om);
                }
            }
        }

        /// <summary>
        /// The base fields are consumed before the flag, matching write. When the flag is false the
        /// list field keeps its null value.
        /// </summary>
        public new void read(NetIncomingMessage _im)
        {
            //base 멤버들
            base.read(_im);

            //_table_group_reward_list
            if (_im.ReadBoolean())
            {
                //_table_group_reward_list
                _table_group_reward_list = new List<custom_service.table_group_reward>();

                //table_group_reward 수
                var group_reward_count = _im.ReadByte();

                // Rebuilds exactly the number of rows given by the count byte, 0 to 255, appending
                // each in the order it was written.
                for (byte group_reward_index = 0; group_reward_index < group_reward_count; ++group_reward_index)
                {
                    var table_table_group_reward = new custom_service.table_group_reward();

                    //table_table_group_reward
                    table_table_group_reward.read(_im);

                    //_table_group_reward_list
                    _table_group_reward_list.Add(table_table_group_reward);
                }
            }
        }
    }
}
