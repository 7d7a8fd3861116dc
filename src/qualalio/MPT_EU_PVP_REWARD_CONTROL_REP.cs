/*
 * Adds a list of table_pvp_reward rows to the PVP-reward control request. The base part is the
 * control byte, the int index, the range-type byte, the min and max ints, and two strings. It is
 * followed by a presence flag, a one-byte count and each row. Reader and writer walk this
 * identical sequence.
 */
using Lidgren.Network;

using System.Collections.Generic;

namespace qualalio
{
    //PVP 보상 정보 컨트롤(목록조회,추가,수정,제거) - DB로드(MPT_UE_PVP_REWARD_CONTROL_REQ 와 동일)
    public class MPT_EU_PVP_REWARD_CONTROL_REP : MPT_UE_PVP_REWARD_CONTROL_REQ
    {
        //PVP 보상 정보 리스트
        public List<custom_service.table_pvp_reward> _table_pvp_reward_list;

        /// <summary>
        /// The base constructor runs first, then read overwrites every base field from the message.
        /// </summary>
        public MPT_EU_PVP_REWARD_CONTROL_REP() : base() { }

        /// <summary>
        /// This hides instead of overriding the base write, so the list goes out only through a
        /// reference of this reply type. A null or empty list writes just a false flag.
        /// </summary>
        public new void write(NetOutgoingMessage _om)
        {
            //base 멤버들
            base.write(_om);

            //_table_pvp_reward_list
            _om.Write(_table_pvp_reward_list != null && 0 < _table_pvp_reward_list.Count ? true : false);

            //true
            if (_table_pvp_reward_list != null && 0 < _table_pvp_reward_list.Count)
            {
                //_table_pvp_reward_list.Count
                _om.Write((byte)_table_pvp_reward_list.Count);

                //_table_pvp_reward_list
                foreach (var table_pvp_reward in _table_pvp_reward_list)
                {
                    //table_pvp_reward
                    table_pvp_reward.write(_om);
                }
            }
        }

        /// <summary>
        /// A null list after reading means the flag was false, whether the sender had a null list
        /// or an empty one.
        /// </summary>
        public new void read(NetIncomingMessage _im)
        {
            //base 멤버들
            base.read(_im);

            //_table_pvp_reward_list
            if (_im.ReadBoolean())
            {
                //_table_pvp_reward_list
                _table_pvp_reward_list = new List<custom_service.table_pvp_reward>();

                //table_pvp_reward 수
                var pvp_reward_count = _im.ReadByte();

                // Reads as many rows as the one-byte count states, from 1 to 255 here, because a
                // zero count is never written.
                for (byte pvp_reward_index = 0; pvp_reward_index < pvp_reward_count; ++pvp_reward_index)
                {
                    var table_table_pvp_reward = new custom_service.table_pvp_reward();

                    //table_table_pvp_reward
                    table_table_pvp_reward.read(_im);

                    //_table_pvp_reward_list
                    _table_pvp_reward_list.Add(table_table_pvp_reward);
                }
            }
        }
    }
}
