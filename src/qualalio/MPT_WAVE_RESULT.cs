/*
 * Carries a character id and an acquired wave point count as two 32-bit ints, read in the order
 * they are written.
 */
using System.Data.SqlClient;
using Lidgren.Network;

namespace qualalio
{
    public class MPT_UG_WAVE_RESULT_NOTIFY
    {
        public int _charid;
        public int _acqu_wave_point;

        public void read(NetIncomingMessage _im)
        {
            _charid = _im.ReadInt32();
            _acqu_wave_point = _im.ReadInt32();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_charid);
            _om.Write(_acqu_wave_point);
        }
    }

    /// <summary>
    /// Adds nothing, so its layout matches the request it extends.
    /// </summary>
    public class MPT_GM_WAVE_RESULT_NOTIFY : MPT_UG_WAVE_RESULT_NOTIFY
    {
    }

}
