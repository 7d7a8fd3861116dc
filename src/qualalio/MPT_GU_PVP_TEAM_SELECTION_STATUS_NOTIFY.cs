/*
 * Carries an optional list of st_pvp_team_status entries: a presence flag, a one-byte count, then
 * each entry written by its own write method.
 */
using System.Collections.Generic;



namespace qualalio
{
    public class MPT_GU_PVP_TEAM_SELECTION_STATUS_NOTIFY
    {
        public List<st_pvp_team_status> _st_pvp_team_status_list;

        public MPT_GU_PVP_TEAM_SELECTION_STATUS_NOTIFY() { }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            // A false flag, sent for both null and empty lists, leaves the list null on a fresh
            // instance.
            if (_im.ReadBoolean())
            {
                _st_pvp_team_status_list = new List<st_pvp_team_status>();
                byte _count = _im.ReadByte();
                for (byte i = 0; i < _count; i++)
                {
                    st_pvp_team_status _status = new st_pvp_team_status();
                    _status.read(_im);

                    _st_pvp_team_status_list.Add(_status);
                }
            }
        }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_st_pvp_team_status_list != null && 0 < _st_pvp_team_status_list.Count ? true : false);
            if (_st_pvp_team_status_list != null && 0 < _st_pvp_team_status_list.Count)
            {
                // The count is cast to a byte, so the list must hold at most 255 entries for read
                // to stay aligned.
                _om.Write((byte)_st_pvp_team_status_list.Count);
                foreach (st_pvp_team_status _team_status in _st_pvp_team_status_list)
                {
                    _team_status.write(_om);
                }
            }
        }
    }
}
