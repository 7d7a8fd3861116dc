/*
 * Adds a list of table_event_reward rows to the event-reward control request. The base fields go
 * first: the control byte and int index, both dates as ToBinary longs, then the two strings. After
 * them come a presence flag, a one-byte count and each row. read must consume this layout in
 * exactly the order write produced it.
 */
using Lidgren.Network;

using System.Collections.Generic;

namespace qualalio
{
    //이벤트 보상 정보 컨트롤(목록조회,추가,수정,제거) - DB로드(MPT_UE_EVENT_REWARD_CONTROL_REQ 와 동일)
    public class MPT_EU_EVENT_REWARD_CONTROL_REP : MPT_UE_EVENT_REWARD_CONTROL_REQ
    {
        //이벤트 보상 정보 리스트
        public List<custom_service.table_event_reward> _table_event_reward_list;

        /// <summary>
        /// The base constructor runs first, then read fills the base fields from the message.
        /// </summary>
        public MPT_EU_EVENT_REWARD_CONTROL_REP() : base() { }

        /// <summary>
        /// This hides the base write rather than overriding it, so the list is sent only when the
        /// caller's variable has this reply type. A null list and an empty list both produce a
        /// single false flag.
        /// </summary>
        public new void write(NetOutgoingMessage _om)
        {
            //base 멤버들
            base.write(_om);

            //_table_event_reward_list
            _om.Write(_table_event_reward_list != null && 0 < _table_event_reward_list.Count ? true : false);

            //true
            if (_table_event_reward_list != null && 0 < _table_event_reward_list.Count)
            {
                //_table_event_reward_list.Count
                _om.Write((byte)_table_event_reward_list.Count);

                //_table_event_reward_list
                foreach (var table_event_reward in _table_event_reward_list)
                {
                    //table_event_reward
                    table_event_reward.write(_om);
                }
            }
        }

        /// <summary>
        /// A false flag leaves the list null. A true flag is followed by a one-byte count from 1 to
        /// 255 and that many rows.
        /// </summary>
        public new void read(NetIncomingMessage _im)
        {
            //base 멤버들
            base.read(_im);

            //_table_event_reward_list
            if (_im.ReadBoolean())
            {
                //_table_event_reward_list
                _table_event_reward_list = new List<custom_service.table_event_reward>();

                //table_event_reward 수
                var event_reward_count = _im.ReadByte();

                // The byte counter matches the one-byte count written by write, so a list of more
                // than 255 rows cannot be described by this layout.
                for (byte event_reward_index = 0; event_reward_index < event_reward_count; ++event_reward_index)
                {
                    var table_event_reward = new custom_service.table_event_reward();

                    //table_event_reward
                    table_event_reward.read(_im);

                    //_table_event_reward_list
                    _table_event_reward_list.Add(table_event_reward);
                }
            }
        }
    }
}
