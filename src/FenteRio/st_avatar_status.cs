/*
 * Keeps one avatar's hp and cost in ObscuredInt fields behind plain int properties that log every
 * assignment, and converts them to and from a dictionary under the keys "hp" and "cost". The log
 * lines print _ava_id, so an owner that sets the id before hp and cost gets readable logs.
 * st_avatar_status_list and st_crusader create these objects and update them through the same
 * setters.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

namespace FenteRio
{
    public class st_avatar_status
    {
        public ObscuredString _ava_id;
        ObscuredInt __hp = 0;
        ObscuredInt __cost = 0;
        public int _hp { get {return (int)__hp;}  set {
				Debug.Log("set st_crusader.avatar_id [" + (string)_ava_id + "]._hp: " + value);
                __hp  = value;                  
            } 
        }
        public int _cost { get {return (int)__cost;}  set {
				Debug.Log("set st_crusader.avatar_id [" + (string)_ava_id + "]._cost: " + value);
                __cost  = value;                  
            } 
        }

        public void read(Dictionary<string, object> _dic)
        {
            // An empty dictionary returns early, so hp and cost keep their current values; a
            // non-empty one without those keys gets whatever parse_int returns for a missing key.
            if (_dic.Count == 0)
            {
                return;
            }            
            _hp = (json_dic_parse.parse_int("hp", _dic));
            _cost = (json_dic_parse.parse_int("cost", _dic));
        }
		public Dictionary<string, object> write()
        {
			Dictionary<string, object> _dic = new Dictionary<string, object>();

			_dic.Add( "hp", this._hp);
			_dic.Add( "cost", this._cost);
			
			return _dic; 
        }

    }
}
