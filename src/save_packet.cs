/*
 * Holds the data for one quest-end request so it can be sent again later; resend picks the
 * mgr_quest.singleton request that matches _e_type.
 */
using UnityEngine;

public class save_packet
{
    public e_save_packet _e_type;

    public query_empty _qy;

    public query_quest_end _qy_qt_end;

    public query_hidden_quest_end _qy_hidden;

    /// <summary>
    /// Read only for _normal_qt requests, as the first argument to request_qt_end.
    /// </summary>
    public int _val;

    public bool _b_resend;

    public save_packet()
    {
    }

    /// <summary>
    /// PvP, team PvP, crusader and personal-siege types send only _qy, normal quests send _val,
    /// _qy_qt_end and _qy_hidden, and any other type sends nothing.
    /// </summary>
    public void resend()
    {
        if (this._e_type == e_save_packet._pvp)
        {
            mgr_quest.singleton.request_pvp2_qt_end(this._qy);
        }
        else if (this._e_type == e_save_packet._tpvp)
        {
            mgr_quest.singleton.request_tpvp_qt_end(this._qy);
        }
        else if (this._e_type == e_save_packet._crusader)
        {
            mgr_quest.singleton.request_crusader_qt_end(this._qy);
        }
        else if (this._e_type == e_save_packet._personal_siege)
        {
            mgr_quest.singleton.request_personal_siege_qt_end(this._qy);
        }
        else if (this._e_type == e_save_packet._normal_qt)
        {
            mgr_quest.singleton.request_qt_end(this._val, this._qy_qt_end, this._qy_hidden);
        }
    }
}
