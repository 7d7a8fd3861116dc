/*
 * Serializes a stats query and its reply to and from Lidgren messages, and each read consumes
 * fields in exactly the order the matching write produced them. The request carries a stats kind
 * as one byte, a database id, two optional dates and an int. The reply first writes every request
 * field through the base method, then appends an optional list of game stats and a message string.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using Lidgren.Network;

namespace qualalio
{
    public class MPT_UE_STATS_REQ
    {
        public custom_service.e_game_stats _e_game_stats;
        public int _database_id = -1;
        public int _value1;
        public DateTime _s_date = DateTime.MinValue;
        public DateTime _e_date = DateTime.MinValue;

        public void write(NetOutgoingMessage _om)
        {
            _om.Write((byte)_e_game_stats);
            _om.Write(_database_id);
            // A presence flag comes before each date so the reader knows whether an eight-byte
            // value follows; DateTime.MinValue means unset and goes out as the false flag alone,
            // and ToBinary keeps the DateTime kind along with the ticks.
            _om.Write( _s_date != DateTime.MinValue ? true : false );
            if( _s_date != DateTime.MinValue )
            {
                _om.Write( _s_date.ToBinary() );
            }
            
            _om.Write( _e_date != DateTime.MinValue ? true : false );
            if( _e_date != DateTime.MinValue )
            {
                _om.Write( _e_date.ToBinary() );
            }
            _om.Write(_value1);
        }

        public void read(NetIncomingMessage _im)
        {
            _e_game_stats = (custom_service.e_game_stats)_im.ReadByte();
            _database_id = _im.ReadInt32();
            // When the flag is false the field keeps its current value, which is MinValue on a
            // newly built object.
            if( _im.ReadBoolean() )
            {
                long value = _im.ReadInt64();
                _s_date = DateTime.FromBinary( value );
            }
            
            if( _im.ReadBoolean() )
            {
                long value = _im.ReadInt64();
                _e_date = DateTime.FromBinary( value );
            }
            _value1 = _im.ReadInt32();
        }
    }

    public class MPT_EU_STATS_REP : MPT_UE_STATS_REQ
    {
        public List<custom_service.game_stats> _game_stats_list;
        public string _rep_msg;

        /// <summary>
        /// This hides the base method rather than overriding it, so a call through a
        /// MPT_UE_STATS_REQ reference writes only the request fields.
        /// </summary>
        public new void write( NetOutgoingMessage _om )
        {
            base.write( _om );
            // A null list and an empty list both go out as one false flag, and the reader then
            // leaves the list null rather than empty.
            if( _game_stats_list != null && _game_stats_list.Count > 0 )
            {
                _om.Write(true);

                UInt16 count =  (UInt16)_game_stats_list.Count;
                _om.Write( count );
                foreach( var elem in _game_stats_list )
                {
                    elem.write( _om );
                }
            }
            else
            {
                _om.Write( false );
            }
            
            _om.Write( _rep_msg );
        }

        public new void read( NetIncomingMessage _im )
        {
            base.read( _im );
            if( _im.ReadBoolean() )
            {
                int count = _im.ReadUInt16();
                _game_stats_list = new List<custom_service.game_stats>();
                for( int i = 0; i < count; ++i )
                {
                    // The creator is given the message before the element's own read runs; a null
                    // result is skipped and not added, so the list can hold fewer than count
                    // entries.
                    custom_service.game_stats elem = custom_service.table_game_stats_creator.create( _im );
                    if( elem != null )
                    {
                        elem.read( _im );
                        _game_stats_list.Add( elem );
                    }
                }
            }

            _rep_msg = _im.ReadString();
        }
    }
}
