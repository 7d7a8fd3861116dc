/*
 * Declares buddy-rank messages for both the around-a-character and the range queries by
 * subclassing the matching total-rank types without adding members. Their wire layouts are
 * therefore identical to the total-rank ones, and only the C# type differs.
 */
using System.Data.SqlClient;
using Lidgren.Network;

namespace qualalio
{
    public class MPT_UG_WAVE_BUDDY_RANK_ARROUND_REQ : MPT_UG_WAVE_TOTAL_RANK_ARROUND_REQ
    {

    }

    public class MPT_GM_WAVE_BUDDY_RANK_ARROUND_REQ : MPT_GM_WAVE_TOTAL_RANK_ARROUND_REQ
    {

    }

    public class MPT_MG_WAVE_BUDDY_RANK_ARROUND_REP : MPT_MG_WAVE_TOTAL_RANK_ARROUND_REP
    {

    }

    public class MPT_GU_WAVE_BUDDY_RANK_ARROUND_REP : MPT_GU_WAVE_TOTAL_RANK_ARROUND_REP
    {

    }

    ////////////// range

    public class MPT_UG_WAVE_BUDDY_RANK_RANGE_REQ : MPT_UG_WAVE_TOTAL_RANK_RANGE_REQ
    {
        
    }

    public class MPT_GM_WAVE_BUDDY_RANK_RANGE_REQ : MPT_GM_WAVE_TOTAL_RANK_RANGE_REQ
    {
        
    }

    public class MPT_MG_WAVE_BUDDY_RANK_RANGE_REP : MPT_MG_WAVE_TOTAL_RANK_RANGE_REP
    {

    }

    public class MPT_GU_WAVE_BUDDY_RANK_RANGE_REP : MPT_GU_WAVE_TOTAL_RANK_RANGE_REP
    {

    }

}
