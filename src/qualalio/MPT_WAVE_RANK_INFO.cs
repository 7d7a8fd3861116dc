/*
 * Serializes a wave rank lookup in four shapes: a request with a character id, a request that adds
 * the user id in front, a reply with user id, character id, rank and wave point, and a reply
 * without the user id. Each type writes plain 32-bit ints and reads them back in the same order,
 * with no flags or optional fields.
 */
using System.Data.SqlClient;
using Lidgren.Network;

namespace qualalio
{
    public class MPT_UG_WAVE_RANK_INFO_REQ
    {
        public int _charid;
        
        public void read(NetIncomingMessage _im)
        {
            _charid = _im.ReadInt32();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_charid);
        }
    }

    public class MPT_GM_WAVE_RANK_INFO_REQ
    {
        public int _userid;
        public int _charid;

        public void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
            _charid = _im.ReadInt32();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);
            _om.Write(_charid);
        }
    }

    public class MPT_MG_WAVE_RANK_INFO_REP
    {
        public int _userid;
        public int _charid;
        public int _rank;
        public int _wave_point;

        /// <summary>
        /// The read order must mirror write: user id, character id, rank, wave point.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
            _charid = _im.ReadInt32();
            _rank = _im.ReadInt32();
            _wave_point = _im.ReadInt32();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);
            _om.Write(_charid);
            _om.Write(_rank);
            _om.Write(_wave_point);
        }
    }

    /// <summary>
    /// Same fields as the MG reply without the leading user id, so the two layouts can't be read as
    /// each other.
    /// </summary>
    public class MPT_GU_WAVE_RANK_INFO_REP
    {
        public int _charid;
        public int _rank;
        public int _wave_point;

        public void read(NetIncomingMessage _im)
        {
            _charid = _im.ReadInt32();
            _rank = _im.ReadInt32();
            _wave_point = _im.ReadInt32();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_charid);
            _om.Write(_rank);
            _om.Write(_wave_point);
        }
    }
}
