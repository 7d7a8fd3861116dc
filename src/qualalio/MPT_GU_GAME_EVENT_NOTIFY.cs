/*
 * Serializes a game event notification: one byte for the event phase, then an optional list of
 * events. The list is framed by a presence flag and a 16-bit count. game_event_creator builds each
 * element from the message before that element's own read runs.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using Lidgren.Network;

namespace qualalio
{
    public class MPT_GU_GAME_EVENT_NOTIFY
    {
        /// <summary>
        /// These values are cast to one byte on the wire, so 0 to 3 follow declaration order, and
        /// reordering the members changes what existing messages mean.
        /// </summary>
        public enum e_event_type
        {
            e_event_begin,
            e_event_ing,
            e_event_end,
            e_event_timed,
        }

        public e_event_type _e_event_type;
        public List<game_event> _game_event_list;

        public void write( NetOutgoingMessage _om)
        {
            _om.Write((byte)_e_event_type);

            // A null or empty list is sent as a false flag alone, and read then leaves the list
            // null rather than empty.
            if (_game_event_list != null
                && _game_event_list.Count > 0)
            {
                _om.Write(true);

                UInt16 count = (UInt16)_game_event_list.Count;
                _om.Write(count);
                foreach (var elem in _game_event_list)
                {
                    elem.write(_om);
                }
            }
            else
            { 
                _om.Write(false);
            }
        }

        public void read( NetIncomingMessage _im)
        {
            _e_event_type = (e_event_type)_im.ReadByte();

            if( _im.ReadBoolean() )
            {
                int count = _im.ReadUInt16();
                _game_event_list = new List<game_event>();
                for (int i = 0; i < count; ++i)
                {
                    // Elements for which the creator returns null are skipped, so the list can end
                    // up shorter than count.
                    game_event elem = game_event_creator.create( _im);
                    if (elem != null)
                    {
                        elem.read( _im );
                        _game_event_list.Add(elem);
                    }
                }
            }
            
        }
    }
}
