

/*
 * Wraps one st_pvp_team_status; read fills the existing object, so the field must be assigned
 * before read or write runs.
 */
namespace qualalio
{
    public class MPT_GU_PVP_TEAM_SELECT_NOTIFY
    {
        public st_pvp_team_status _st_pvp_team_status;

        public MPT_GU_PVP_TEAM_SELECT_NOTIFY() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _st_pvp_team_status.write(_om);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _st_pvp_team_status.read(_im);

        }
    }
}
