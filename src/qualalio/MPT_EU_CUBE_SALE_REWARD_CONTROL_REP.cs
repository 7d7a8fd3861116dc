/*
 * Adds a list of table_cube_sale_reward rows to the cube-sale-reward control request. write sends
 * the base fields first: the control byte, three ints (index, min, max), and the reward-info and
 * content strings. Then it sends a presence flag, a one-byte count and each row. read mirrors that
 * order, so the base layout and the list layout must change together.
 */
using Lidgren.Network;

using System.Collections.Generic;

namespace qualalio
{
    //큐브 판매 보상 정보 컨트롤(목록조회,추가,수정,제거) - DB로드(MPT_UE_CUBE_SALE_REWARD_CONTROL_REQ 와 동일)
    public class MPT_EU_CUBE_SALE_REWARD_CONTROL_REP : MPT_UE_CUBE_SALE_REWARD_CONTROL_REQ
    {
        //큐브 판매 보상 정보 리스트
        public List<custom_service.table_cube_sale_reward> _table_cube_sale_reward_list;

        /// <summary>
        /// Chaining to base() keeps whatever defaults the base request sets. read then overwrites
        /// every base field.
        /// </summary>
        public MPT_EU_CUBE_SALE_REWARD_CONTROL_REP() : base() { }

        /// <summary>
        /// With new instead of override, this method runs only when the static type is this reply
        /// class. A three-row list goes out as flag 1, count byte 3, then three rows. An empty or
        /// null list goes out as a lone 0 flag.
        /// </summary>
        public new void write(NetOutgoingMessage _om)
        {
            //base 멤버들
            base.write(_om);

            //_table_cube_sale_reward_list
            _om.Write(_table_cube_sale_reward_list != null && 0 < _table_cube_sale_reward_list.Count ? true : false);

            //true
            if (_table_cube_sale_reward_list != null && 0 < _table_cube_sale_reward_list.Count)
            {
                //_table_cube_sale_reward_list.Count
                _om.Write((byte)_table_cube_sale_reward_list.Count);

                //_table_cube_sale_reward_list
                foreach (var table_cube_sale_reward in _table_cube_sale_reward_list)
                {
                    //table_cube_sale_reward
                    table_cube_sale_reward.write(_om);
                }
            }
        }

        /// <summary>
        /// Reads the base fields first and then the flag. When the flag is false the list stays
        /// null, which differs from an empty list.
        /// </summary>
        public new void read(NetIncomingMessage _im)
        {
            //base 멤버들
            base.read(_im);

            //_table_cube_sale_reward_list
            if (_im.ReadBoolean())
            {
                //_table_cube_sale_reward_list
                _table_cube_sale_reward_list = new List<custom_service.table_cube_sale_reward>();

                //table_cube_sale_reward 수
                var cube_sale_reward_count = _im.ReadByte();

                // The count is a single byte, so read can rebuild from 0 to 255 rows and reads
                // exactly that many.
                for (byte cube_sale_reward_index = 0; cube_sale_reward_index < cube_sale_reward_count; ++cube_sale_reward_index)
                {
                    var table_table_cube_sale_reward = new custom_service.table_cube_sale_reward();

                    //table_table_cube_sale_reward
                    table_table_cube_sale_reward.read(_im);

                    //_table_cube_sale_reward_list
                    _table_cube_sale_reward_list.Add(table_table_cube_sale_reward);
                }
            }
        }
    }
}
