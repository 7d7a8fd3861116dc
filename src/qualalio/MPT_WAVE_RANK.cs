/*
 * Serializes wave total-rank queries and replies in two query shapes: around a character id, and a
 * range from a starting index, each with a byte-sized element count. The GM request variants put a
 * user id in front of the base layout. The reply base writes a total rank, a byte count and that
 * many wave_rank_info records, and the MG reply puts a user id and a total rank in front of that.
 * The range replies reuse the around reply classes unchanged.
 */
using System.Data.SqlClient;
using System.Collections.Generic;
using Lidgren.Network;

namespace qualalio
{
    public class MPT_UG_WAVE_TOTAL_RANK_ARROUND_REQ
    {
        public int _charid;
        public byte _elem_count;

        public void read(NetIncomingMessage _im)
        {
            _charid = _im.ReadInt32();
            _elem_count = _im.ReadByte();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_charid);
            _om.Write(_elem_count);
        }
    }

    public class MPT_GM_WAVE_TOTAL_RANK_ARROUND_REQ : MPT_UG_WAVE_TOTAL_RANK_ARROUND_REQ
    {
        public int _userid;

        /// <summary>
        /// The user id is read first because write sends it before the base fields; swapping the
        /// order would misread every field.
        /// </summary>
        public new void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();

            base.read(_im);
        }

        public new void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);

            base.write(_om);
        }
    }

    public class MPT_MG_WAVE_TOTAL_RANK_ARROUND_REP : MPT_GU_WAVE_TOTAL_RANK_ARROUND_REP
    {
        public int _userid;

        /// <summary>
        /// Wire order is user id, total rank, then the base layout, which starts with the total
        /// rank again; the second read overwrites the first.
        /// </summary>
        public new void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();
            _total_rank = _im.ReadInt32();

            base.read(_im);
        }

        public new void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);
            _om.Write(_total_rank);

            base.write(_om);
        }
    }

    public class MPT_GU_WAVE_TOTAL_RANK_ARROUND_REP
    {
        public int _total_rank;
        public List<wave_rank_info> _wave_rank_info_list;
        

        public void read(NetIncomingMessage _im)
        {
            _total_rank = _im.ReadInt32();
            // A count of 0 leaves the list null rather than creating an empty one.
            byte count = _im.ReadByte();

            if (0 < count)
            {
                _wave_rank_info_list = new List<wave_rank_info>();
                for (int i = 0; i < count; ++i)
                {
                    wave_rank_info wave_rank = new wave_rank_info();
                    wave_rank.read(_im);

                    _wave_rank_info_list.Add(wave_rank);
                }
            }
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_total_rank);
            
            // A null list is sent as count 0. Example: two entries produce the total rank, the
            // byte 2, then two records.
            byte _count = 0;
            if (_wave_rank_info_list != null)
            {
                _count = (byte)_wave_rank_info_list.Count;
            }
            _om.Write(_count);
            if (0 < _count)
            {
                foreach (var elem in _wave_rank_info_list)
                {
                    elem.write(_om);
                }
            }
        }
    }


    ////////////// range


    public class MPT_UG_WAVE_TOTAL_RANK_RANGE_REQ
    {
        public int _begin_index;
        /// <summary>
        /// A single byte, so this count ranges from 0 to 255.
        /// </summary>
        public byte _elem_count;

        public void read(NetIncomingMessage _im)
        {
            _begin_index = _im.ReadInt32();
            _elem_count = _im.ReadByte();
        }

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_begin_index);
            _om.Write(_elem_count);
        }
    }

    public class MPT_GM_WAVE_TOTAL_RANK_RANGE_REQ : MPT_UG_WAVE_TOTAL_RANK_RANGE_REQ
    {
        public int _userid;

        public new void read(NetIncomingMessage _im)
        {
            _userid = _im.ReadInt32();

            base.read(_im);
        }

        public new void write(NetOutgoingMessage _om)
        {
            _om.Write(_userid);

            base.write(_om);
        }
    }

    public class MPT_MG_WAVE_TOTAL_RANK_RANGE_REP : MPT_MG_WAVE_TOTAL_RANK_ARROUND_REP
    {

    }

    public class MPT_GU_WAVE_TOTAL_RANK_RANGE_REP : MPT_GU_WAVE_TOTAL_RANK_ARROUND_REP
    {

    }

}
