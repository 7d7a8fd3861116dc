/*
 * Carries a user id plus an optional list of gs_status_info entries over a Lidgren message; read
 * consumes fields in exactly the order write emits them, and each entry encodes itself.
 */
using System.Collections.Generic;

namespace qualalio
{
    public class MPT_EG_CHANNEL_LIST_REP
    {
        public int _userid;

        public List<gs_status_info> _gs_status_info_list;

        public MPT_EG_CHANNEL_LIST_REP() { }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();

            // When the flag is false the list is left as it is, so a fresh instance keeps it null.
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
            _om.Write(_userid);

            // Null and empty lists both send false, so a reader never gets an empty list from this
            // path.
            _om.Write(_gs_status_info_list != null && 0 < _gs_status_info_list.Count ? true : false);
            if (_gs_status_info_list != null && 0 < _gs_status_info_list.Count)
            {
                _om.Write(_gs_status_info_list.Count);
                foreach (gs_status_info _imsi in _gs_status_info_list)
                {
                    _imsi.write(_om);
                }
            }
        }
    }
}
