/*
 * Sends a start and an end DateTime, each packed by ToBinary into a 64-bit value, then the reward
 * info string; MPT_EU_PUSH_EVENT_REWARD_REGIST_REP writes these first and appends its return
 * string.
 */
using System;

using custom_service;


namespace qualalio
{
    public class MPT_UE_PUSH_EVENT_REWARD_REGIST_REQ
    {
        public DateTime _start_date;
        public DateTime _end_date;
        public string _reward_info;

        public MPT_UE_PUSH_EVENT_REWARD_REGIST_REQ() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_start_date.ToBinary());
            _om.Write(_end_date.ToBinary());
            _om.Write(_reward_info);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _start_date = DateTime.FromBinary(_im.ReadInt64());
            _end_date = DateTime.FromBinary(_im.ReadInt64());
            _reward_info = _im.ReadString();
        }
    }
}
