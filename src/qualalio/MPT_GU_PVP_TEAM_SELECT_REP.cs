

/*
 * Replies with the team index as a single byte, the same layout as MPT_UG_PVP_TEAM_SELECT_REQ.
 */
namespace qualalio
{
    public class MPT_GU_PVP_TEAM_SELECT_REP
    {
        public byte _team_index;

        public MPT_GU_PVP_TEAM_SELECT_REP() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_team_index);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _team_index = _im.ReadByte();
        }
    }
}
