/*
 * Serializes an optional gs_status_info list with a presence flag and a 32-bit count, each entry
 * encoding itself; unlike MPT_EG_CHANNEL_LIST_REP, no user id precedes the flag.
 */
using System.Collections.Generic;

namespace qualalio
{
    public class MPT_GU_CHANNEL_LIST_REP
    {
        public List<gs_status_info> _gs_status_info_list;

        public MPT_GU_CHANNEL_LIST_REP() { }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            // A false flag keeps the list null; a zero or negative count gives an empty list
            // because the loop never runs.
            if (_im.ReadBoolean())
            {
                _gs_status_info_list = new List<gs_status_info>();
                int _gs_status_info_count = _im.ReadInt32();
                for (int i = 0; i < _gs_status_info_count; ++i)
                {
                    gs_status_info _gs_status_info = new gs_status_info();
                    _gs_status_info.read(_im);

                    _gs_status_info_list.Add(_gs_status_info);
                }
            }
        }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write((_gs_status_info_list != null && 0 < _gs_status_info_list.Count) ? true : false);

            if (_gs_status_info_list != null && 0 < _gs_status_info_list.Count)
            {
                _om.Write(_gs_status_info_list.Count);
                foreach (var _imsi in _gs_status_info_list)
                {
                    _imsi.write(_om);
                }
            }
        }
    }
}
