/*
 * Adds a list of table_wave_reward rows to the wave-reward control request. The base part is the
 * control byte, the int index, the range-type byte, the min and max ints, and two strings. It is
 * followed by a presence flag, a one-byte count and each row, with read consuming the identical
 * sequence.
 */
using Lidgren.Network;

using System.Collections.Generic;

namespace qualalio
{
    //웨이브 보상 정보 컨트롤(목록조회,추가,수정,제거) - DB로드(MPT_UE_WAVE_REWARD_CONTROL_REQ 와 동일)
    public class MPT_EU_WAVE_REWARD_CONTROL_REP : MPT_UE_WAVE_REWARD_CONTROL_REQ
    {
        //웨이브 보상 정보 리스트
        public List<custom_service.table_wave_reward> _table_wave_reward_list;

        /// <summary>
        /// The base constructor runs first, then read overwrites every base field.
        /// </summary>
        public MPT_EU_WAVE_REWARD_CONTROL_REP() : base() { }

        /// <summary>
        /// Declared with new, so a reference typed as the base request writes no list. A null or
        /// empty list yields only a false flag after the base fields.
        /// </summary>
        public new void write(NetOutgoingMessage _om)
        {
            //base 멤버들
            base.write(_om);

            //_table_wave_reward_list
            _om.Write(_table_wave_reward_list != null && 0 < _table_wave_reward_list.Count ? true : false);

            //true
            if (_table_wave_reward_list != null && 0 < _table_wave_reward_list.Count)
            {
                //_table_wave_reward_list.Count
                _om.Write((byte)_table_wave_reward_list.Count);

                //_table_wave_reward_list
                foreach (var table_wave_reward in _table_wave_reward_list)
                {
                    //table_wave_reward
                    table_wave_reward.write(_om);
                }
            }
        }

        /// <summary>
        /// A false flag keeps the list null, so a null list and an empty list both arrive as null.
        /// </summary>
        public new void read(NetIncomingMessage _im)
        {
            //base 멤버들
            base.read(_im);

            //_table_wave_reward_list
            if (_im.ReadBoolean())
            {
                //_table_wave_reward_list
                _table_wave_reward_list = new List<custom_service.table_wave_reward>();

                //table_wave_reward 수
                var wave_reward_count = _im.ReadByte();

                // The count byte limits the rows read here to 255, and a zero count is never sent.
                for (byte wave_reward_index = 0; wave_reward_index < wave_reward_count; ++wave_reward_index)
                {
                    var table_table_wave_reward = new custom_service.table_wave_reward();

                    //table_table_wave_reward
                    table_table_wave_reward.read(_im);

                    //_table_wave_reward_list
                    _table_wave_reward_list.Add(table_table_wave_reward);
                }
            }
        }
    }
}
