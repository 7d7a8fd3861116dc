/*
 * One byte team index, the same layout as MPT_GU_PVP_TEAM_SELECT_REP, so indexes run 0 to 255.
 */
namespace qualalio
{
    public class MPT_UG_PVP_TEAM_SELECT_REQ
    {
        public byte _team_index;

        public MPT_UG_PVP_TEAM_SELECT_REQ() { }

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
