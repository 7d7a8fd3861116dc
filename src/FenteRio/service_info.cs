/*
 * Fetches the game's service configuration over HTTP and parses the JSON into patch, notice,
 * game-server and player records. It then pulls an XML event feed into the GUI manager's event
 * list. load() requests service info from the URL chosen by m_e_access_server_type, and that
 * response supplies select_account_url, which load_server_status() then posts to, so the two calls
 * must run in that order. Both go through the www_request coroutine, which sets _b_load_succeed,
 * sends the parsed dictionary to read() and reports back to web.singleton by callback type. Later
 * selection and recommendation queries all read the shared _st_gsg_info_list built from gsg_list.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using CodeStage.AntiCheat.ObscuredTypes;

namespace FenteRio {
	
	//------------------------------------------------------------------------------
	//------------------------------------------------------------------------------
	//------------------------------------------------------------------------------
	public class service_info : MonoBehaviour {
		/// <summary>
		/// Picks which of the six URL fields get_serverinfo_url returns; a value with no matching
		/// case yields an empty URL, and load() then sends nothing and returns false.
		/// </summary>
		public eServerURL				m_e_access_server_type;

		public string					m_serviceinfo_dev_url;
		public string					m_serviceinfo_QA_Test_Server;
		public string					m_serviceinfo_Japan_Test_Server;
		public string					m_serviceinfo_Indonesia_Open_Server;
		public string					m_serviceinfo_Indonesia_Test_Server;
		public string					m_serviceinfo_Pridaro_Open_Sever;

		/// <summary>
		/// Set true when a request returns without error, and false when a request returns with an
		/// error.
		/// </summary>
		public ObscuredBool				_b_load_succeed = false;
		public ObscuredString			_server_addr = string.Empty;
		public bool						_has_protocol = true;
		public ObscuredString			_protocol = "http://";

		// service_info
		public string					_name;
		public ObscuredInt				_status;
		public ObscuredString			_status_desc;
		/// <summary>
		/// Notices grouped by their type field; read_service_info only appends to the lists and
		/// never clears the dictionary, so entries accumulate across loads.
		/// </summary>
		public Dictionary<string, List<st_notice>>	_type_st_notice_list_dic = new Dictionary<string, List<st_notice>>();
		public List<st_patch>			_st_pacth_list;
		public ObscuredString			_select_account_url;
		public List<st_gsg_info>		_st_gsg_info_list;
		public List<ObscuredString>		_terms_url_list;
		ObscuredUInt					_event_info_ver;
		public ObscuredString			_event_info_url;
		public ObscuredString			_coupon_url;
		public List<ObscuredString>		_ui_list;

		/// <summary>
		/// Assigned in Awake, so it stays null until this component has awoken; _st_check reads
		/// through it rather than through this.
		/// </summary>
		private static service_info		m_singleton;
		public static service_info singleton { get { return m_singleton; } }

		ObscuredUInt					_selected_gsg_code = 0;
		ObscuredUInt					_latest_gsg_code = 0;
		/// <summary>
		/// Starts at 1, is overwritten by a NEW status from gsg_list or server_status and then by
		/// the highest-tcu entry; get_recommend_st_gsg_info turns 0 back into 1.
		/// </summary>
		ObscuredUInt					_recommend_gsg_code = 1;

		/// <summary>
		/// One store's version record; read maps the type string to e_market_type, and an
		/// unrecognised type leaves _e_market_type at its default value.
		/// </summary>
		public class st_patch {
			public ObscuredString		_store_type;
			public e_market_type		_e_market_type;

			public ObscuredString		_min;
			public ObscuredString		_current;
			public ObscuredString		_app_url;
			public ObscuredString		_bundle_url;

			public void read(Dictionary<string, object> _dic) {
				_store_type = json_dic_parse.parse_str("type", _dic);
				switch( (string)_store_type ) {
				case "google":		_e_market_type = e_market_type.GOOGLE;			break;
				case "nstore":		_e_market_type = e_market_type.NSTORE;			break;
				case "onestore":	_e_market_type = e_market_type.ONESTORE;		break;
				case "apple":		_e_market_type = e_market_type.APPLE;			break;
				}

				_min			= json_dic_parse.parse_str("min", _dic);
				_current		= json_dic_parse.parse_str("cur", _dic);
				_app_url		= json_dic_parse.parse_str("app_url", _dic);
				_bundle_url		= json_dic_parse.parse_str("bundle_url", _dic);
			}
		}

		/// <summary>
		/// Returns the first patch whose market matches, or null when no patch list was parsed or
		/// none matches.
		/// </summary>
		public st_patch get_st_patch(e_market_type _e_market_type) {
			if( null == _st_pacth_list ) {
				return null;
			}

			return _st_pacth_list.Find(delegate(st_patch _st_patch) {
				return _st_patch._e_market_type == _e_market_type;
			});
		}

		public class st_notice {
			public ObscuredString		_type;
			public ObscuredLong			_start_unxs;	// long
			public ObscuredLong			_end_unxs;		// long
			public ObscuredString		_title;
			public ObscuredString		_msg;
			public ObscuredString		_url;
			
			public void read(Dictionary<string, object> _dic) {
				_type			= json_dic_parse.parse_str("type", _dic);
				_start_unxs		= json_dic_parse.parse_int64("start_unxs", _dic);
				_end_unxs		= json_dic_parse.parse_int64("end_unxs", _dic);
				_title			= json_dic_parse.parse_str("title", _dic);
				_msg			= json_dic_parse.parse_str("msg", _dic);
				_url			= json_dic_parse.parse_str("url", _dic);
			}

			/// <summary>
			/// True when now lies between start and end inclusive, in UTC Unix seconds; e.g. start
			/// 100 and end 200 give true at 100 and at 200, false at 201.
			/// </summary>
			public bool is_in_time() {
				long _now_unxs = DateTime.UtcNow.ToUnixTimestamp();
				if( _now_unxs < _start_unxs ) {
					return false;
				}
				if( _end_unxs < _now_unxs ) {
					return false;
				}
				
				return true;
			}
		}

		/// <summary>
		/// Game-server entry; _status reads FULL until gsg_list or server_status supplies a value,
		/// and _ccu and _tcu are filled only from server_status.
		/// </summary>
		public class st_gsg_info {
			public string				_status = "FULL";
			
			public ObscuredUInt			_code;
			public ObscuredString		_url;
			public string				_name;
			public uint					_ccu;
			public uint					_tcu;

			public user_info			_user_info;
		}
		
		//------------------------------------------------------------------------------
		void Awake() {
			m_singleton = this;
		}

		//------------------------------------------------------------------------------
		//------------------------------------------------------------------------------
		//------------------------------------------------------------------------------
		private string get_serverinfo_url()
		{
			Debug.Log("get_serverinfo_url()");
			string		_url = string.Empty;
			//------------------------------------------------------------------------------
			switch (m_e_access_server_type) {
			case eServerURL.Develop_External:		_url = m_serviceinfo_dev_url;		break;
			case eServerURL.Japan_Test_Server:		_url = m_serviceinfo_Japan_Test_Server;		break;
			case eServerURL.QA_Test_Server:			_url = m_serviceinfo_QA_Test_Server;		break;
			case eServerURL.Indonesia_Open_Server:	_url = m_serviceinfo_Indonesia_Open_Server; break;
			case eServerURL.Indonesia_Test_Server:	_url = m_serviceinfo_Indonesia_Test_Server; break;
			case eServerURL.Pridaro_Open_Server:	_url = m_serviceinfo_Pridaro_Open_Sever;		break;
			}

			//------------------------------------------------------------------------------
			return _url;
		}

		private string get_serverstatus_url() {
			return _select_account_url;
		}
		
		/// <summary>
		/// Starts the request coroutine and returns true at once without waiting; the result
		/// reaches web.singleton later through the callback named by _callback_type. An empty URL
		/// returns false and sends nothing.
		/// </summary>
		private bool load(string _url, string _callback_type, Dictionary<string, object> _arg_dic) {
			if( string.Empty == _url ) {
				return false;
			}
			
			try {
				StartCoroutine(www_request(_callback_type, _url, _arg_dic));
			}
			catch {
			}
			
			return true;
		}
		
		public bool load(Dictionary<string, object> _arg_dic) {
			return load(get_serverinfo_url(), "service_info", _arg_dic);
		}

		/// <summary>
		/// An empty argument falls back to the device id, but a non-empty web.singleton._account_id
		/// replaces either. The target URL comes from the service info response, so load() must
		/// have completed first.
		/// </summary>
		public bool load_server_status(string _account_id) {
			if( string.Empty == _account_id || true == string.IsNullOrEmpty(_account_id)) {
				_account_id = util.get_device_id();
			}

			if( string.Empty != web.singleton._account_id && false == string.IsNullOrEmpty(web.singleton._account_id)) {
				_account_id = web.singleton._account_id;
			}

			var _args = new Dictionary<string, object>();
			_args.Add("acc_id", _account_id);
			return load(get_serverstatus_url(), "server_status", _args);
		}

		/// <summary>
		/// Copies the service info object into the fields. Lists are replaced only when the
		/// response carries a non-empty one, so a missing or empty list keeps the earlier values.
		/// </summary>
		private void read_service_info(Dictionary<string, object> _dic) {
			_name				= json_dic_parse.parse_str("name", _dic);
			_status				= json_dic_parse.parse_int("status", _dic);
			// Only status 0 and 1 set a description; any other value keeps the previous
			// _status_desc.
			switch( (int)_status ) {
			case 0: _status_desc = "서비스 CLOSE"; break;
			case 1: _status_desc = "서비스 OPEN"; break;
			}
			
			List<object> _list		= json_dic_parse.parse_list("patch_list", _dic);
			if( null != _list && 0 < _list.Count ) {
				_st_pacth_list = new List<st_patch>();
				foreach( object _obj in _list ) {
					st_patch _st_patch = new st_patch();
					_st_patch.read((Dictionary<string,object>)_obj);
					_st_pacth_list.Add(_st_patch);
				}
			}

			_list = json_dic_parse.parse_list("popup_list", _dic);
			if( null != _list && 0 < _list.Count ) {
				foreach( object _obj in _list ) {
					st_notice _st_notice = new st_notice();
					_st_notice.read((Dictionary<string,object>)_obj);
					
					List<st_notice> _type_list;
					if( false == _type_st_notice_list_dic.TryGetValue((string)_st_notice._type, out _type_list) ) {
						_type_list = new List<st_notice>();
						_type_st_notice_list_dic.Add((string)_st_notice._type, _type_list);
					}
					_type_list.Add(_st_notice);
				}
			}

			_server_addr		= json_dic_parse.parse_str("server_addr", _dic);
			if( string.Empty != _server_addr ) {
				string _server_addr_str = (string)_server_addr;
				// Contains matches the scheme anywhere in the string, not only at its start.
				if( _server_addr_str.Contains("http://") ) {
					_has_protocol = true;
					_protocol = "http://";
				}
				else if( _server_addr_str.Contains("https://") ) {
					_has_protocol = true;
					_protocol = "https://";
				}
				else {
					_has_protocol = false;
				}
			}
			else {
				_has_protocol = true;
			}

			_select_account_url	= json_dic_parse.parse_str("select_account_url", _dic);
			if( _select_account_url != string.Empty ) {
				// The suffix is added only when a URL was received; get_serverstatus_url returns
				// the result unchanged.
				_select_account_url	+= "/on_service_info_select";
			}

			_list	= json_dic_parse.parse_list("gsg_list", _dic);
			if( null != _list && 0 < _list.Count ) {
				_st_gsg_info_list	= new List<st_gsg_info>();
				foreach( object _obj in _list ) {
					Dictionary<string,object> _dic2 = (Dictionary<string,object>)_obj;

					st_gsg_info _st_gsg_info	= new st_gsg_info();
					_st_gsg_info._code			= json_dic_parse.parse_uint("code", _dic2);
					_st_gsg_info._url			= json_dic_parse.parse_str("url", _dic2);
					_st_gsg_info._name			= json_dic_parse.parse_str("name", _dic2);
					_st_gsg_info._status		= json_dic_parse.parse_str("status", _dic2);
					// When several entries are NEW, the last one in the list becomes the
					// recommendation.
					if( "NEW" == _st_gsg_info._status ) {
						_recommend_gsg_code		= _st_gsg_info._code;
					}
					
					_st_gsg_info_list.Add(_st_gsg_info);
				}
			}

			_list = json_dic_parse.parse_list("terms_url_list", _dic);
			if( null != _list && 0 < _list.Count ) {
				_terms_url_list = new List<ObscuredString>();
				foreach (object _obj in _list) {
					_terms_url_list.Add(_obj.ToString());
				}
			}

			_event_info_ver		= json_dic_parse.parse_uint("event_info_ver", _dic);
			_event_info_url		= json_dic_parse.parse_str("event_info_url", _dic);
			_coupon_url			= json_dic_parse.parse_str("coupon_url", _dic);

			_list = json_dic_parse.parse_list("ui_list", _dic);
			if( null != _list && 0 < _list.Count ) {
				_ui_list = new List<ObscuredString>();
				foreach (object _obj in _list) {
					_ui_list.Add(_obj.ToString());
				}
			}
		}

		/// <summary>
		/// Updates existing gsg entries from three maps keyed by code strings; codes with no entry
		/// in _st_gsg_info_list are skipped, and a non-numeric key makes uint.Parse throw.
		/// </summary>
		private void read_server_status(Dictionary<string, object> _dic)
		{
			//------------------------------------------------------------------------------
			// status
			Dictionary<string,object> _dic2 = json_dic_parse.parse_dic("status", _dic);
			if( null != _dic2 && 0 < _dic2.Count ) {
				foreach( KeyValuePair<string,object> _kv in _dic2) {
					uint _gsg_code			= 0;
					_gsg_code = uint.Parse(_kv.Key);
					
					st_gsg_info _st_gsg_info = get_st_gsg_info(_gsg_code);
					if( null == _st_gsg_info ) {
						_gsg_code = 0;
						continue;
					}

					string _status		= _kv.Value.ToString();
					_st_gsg_info._status	= _status;
					if( "NEW" == _status ) {
						_recommend_gsg_code		= _gsg_code;
					}
				}
			}

			//------------------------------------------------------------------------------
			// ccu
			_dic2 = json_dic_parse.parse_dic("ccu", _dic);
			if( null != _dic2 && 0 < _dic2.Count ) {
				foreach( KeyValuePair<string,object> _kv in _dic2) {
					uint _gsg_code			= 0;
					_gsg_code = uint.Parse(_kv.Key);
					
					st_gsg_info _st_gsg_info = get_st_gsg_info(_gsg_code);
					if( null == _st_gsg_info ) {
						continue;
					}

					_st_gsg_info._ccu		= uint.Parse(_kv.Value.ToString());
				}
			}

			//------------------------------------------------------------------------------
			// tcu
			_dic2 = json_dic_parse.parse_dic("tcu", _dic);
			// Picks the entry with the largest tcu, keeping the first seen on ties, and overrides
			// any NEW recommendation set above; e.g. tcu {1:50, 2:80, 3:80} recommends 2. If no
			// key matches an entry the recommendation becomes 0.
			if( null != _dic2 && 0 < _dic2.Count ) {
				uint _max_tcu_gsg_code	= 0;
				uint _max_tcu			= uint.MaxValue;
				foreach( KeyValuePair<string,object> _kv in _dic2) {
					uint _gsg_code			= 0;
					_gsg_code = uint.Parse(_kv.Key);
					
					st_gsg_info _st_gsg_info = get_st_gsg_info(_gsg_code);
					if( null == _st_gsg_info ) {
						continue;
					}

					_st_gsg_info._tcu		= uint.Parse(_kv.Value.ToString());
					if( 0 == _max_tcu_gsg_code || _max_tcu < _st_gsg_info._tcu ) {
						_max_tcu_gsg_code	= _gsg_code;
						_max_tcu			= _st_gsg_info._tcu;
					}
				}
				_recommend_gsg_code		= _max_tcu_gsg_code;
			}
		}

		/// <summary>
		/// Attaches a freshly built user_info to each player's gsg entry and keeps the code whose
		/// player has the largest _last_time, first seen on ties. Players on unknown codes are
		/// skipped, and if none match _latest_gsg_code becomes 0.
		/// </summary>
		private void read_user_info(List<object> _user_list) {
			uint _latest_gsg_code		= 0;
			user_info _latest_user_info	= null;

			foreach( object _obj in _user_list ) {
				Dictionary<string,object> _dic = (Dictionary<string,object>)_obj;

				uint _gsg_code			= 0;
				_gsg_code				= json_dic_parse.parse_uint("gsgc", _dic);

				st_gsg_info _st_gsg_info	= get_st_gsg_info(_gsg_code);
				if( null == _st_gsg_info ) {
					continue;
				}

				_st_gsg_info._user_info		= new user_info();
				_st_gsg_info._user_info._st_player = new st_player();
				_st_gsg_info._user_info._st_player.read(_dic);
				if( null == _latest_user_info ) {
					_latest_gsg_code		= _gsg_code;
					_latest_user_info	= _st_gsg_info._user_info;
				}
				else {
					if( _latest_user_info._st_player._last_time < _st_gsg_info._user_info._st_player._last_time ) {
						_latest_gsg_code		= _gsg_code;
						_latest_user_info	= _st_gsg_info._user_info;
					}
				}
			}
			
			this._latest_gsg_code		= _latest_gsg_code;
		}
		
		/// <summary>
		/// A top-level name key means the response is the service info object itself. Otherwise the
		/// nested sections are read in this order, because server_status and players look up
		/// entries that gsg_list creates.
		/// </summary>
		private void read(Dictionary<string, object> _dic) {
			//------------------------------------------------------------------------------
			// RAW
			object _obj;
			if( true == _dic.TryGetValue("name", out _obj) ) {
				read_service_info(_dic);
				return;
			}

			//------------------------------------------------------------------------------
			// service_info
			Dictionary<string,object> _dic2 = json_dic_parse.parse_dic("service_info", _dic);
			if( null != _dic2 && 0 < _dic2.Count ) {
				read_service_info(_dic2);
			}

			//------------------------------------------------------------------------------
			// server_status
			_dic2 = json_dic_parse.parse_dic("server_status", _dic);
			if( null != _dic2 && 0 < _dic2.Count ) {
				read_server_status(_dic2);
			}

			//------------------------------------------------------------------------------
			// player list
			List<object> _list = json_dic_parse.parse_list("players", _dic);
			if( null != _list && 0 < _list.Count ) {
				read_user_info(_list);
			}
		}
		
		/// <summary>
		/// Sends a UTF-8 JSON POST when arguments exist, else a GET. On success it parses and reads
		/// the response, then fetches the event XML if an event URL is known; a failed event fetch
		/// is ignored. The callback runs after errors too, so callers must check _b_load_succeed.
		/// </summary>
		private IEnumerator www_request(string _callback_type, string _url, Dictionary<string, object> _arg_dic) {
			WWW		www = null;
			if( null != _arg_dic && 0 < _arg_dic.Count ) {
				string			_bunddle = MiniJSON.Json.Serialize(_arg_dic);
				byte[]			_postdata = new System.Text.UTF8Encoding().GetBytes(_bunddle);

				www		= new WWW(_url, _postdata);
			}
			else {
				www		= new WWW(_url);
			}
			
			yield return www;
			
			if( null != www.error ) {
				_b_load_succeed		= false;
				Debug.Log("service_info.www_request() error : " + www.error);
			}
			else {
				_b_load_succeed		= true;
				Debug.Log("service_info.www_request() response text : " + www.text);
				Dictionary<string, object> _dic = (Dictionary<string, object>)MiniJSON.Json.Deserialize_custom(www.text);
				read(_dic);

				if( string.Empty != _event_info_url ) {
					www	= new WWW(_event_info_url);
					yield return www;
					
					if( null == www.error ) {
						Set_XmlData(www.text);
					}
				}
			}

			//------------------------------------------------------------------------------
			if( null != _callback_type ) {
				switch( _callback_type ) {
				case "service_info":
					web.singleton.on_service_status(this);
					break;
					
				case "server_status":
					web.singleton.on_server_status(this);
					break;
				}
			}

			yield return 0;
		}
		
		public List<st_notice> get_notice_list(string _type) {
			List<st_notice> _notice_list;
			if( false == _type_st_notice_list_dic.TryGetValue(_type, out _notice_list) ) {
				return null;
			}

			return _notice_list;
		}
		
		/// <summary>
		/// First CHK notice, or null when there is none; is_in_time is not checked here.
		/// </summary>
		public st_notice _st_check {
			get {
				List<st_notice> _notice_list = singleton.get_notice_list("CHK");
				if( null == _notice_list || _notice_list.Count <= 0 ) {
					return null;
				}
				
				return _notice_list[0];
			}
		}

		public uint get_current_server_code() {
			return _selected_gsg_code;
		}

		/// <summary>
		/// The code is stored even when no entry matches; only a matching entry with a non-empty
		/// URL changes _server_addr and the protocol fields.
		/// </summary>
		public void set_selected_gsg(uint _gsg_code) {
			_selected_gsg_code = _gsg_code;

			st_gsg_info	_st_gsg_info = get_st_gsg_info(_gsg_code);
			if( null== _st_gsg_info ) {
				return;
			}

			if( string.Empty != _st_gsg_info._url ) {
				string _url = (string)_st_gsg_info._url;
				if( _url.Contains("http://") ) {
					_has_protocol = true;
					_protocol = "http://";
				}
				else if( _url.Contains("https://") ) {
					_has_protocol = true;
					_protocol = "https://";
				}
				else {
					_has_protocol = false;
				}
				
				_server_addr = _st_gsg_info._url;
			}
			else {
				_has_protocol = true;
			}
		}

		/// <summary>
		/// Returns the first entry with that code, or null; _st_gsg_info_list must already be built
		/// from gsg_list, since Find is called on it directly.
		/// </summary>
		public st_gsg_info get_st_gsg_info(uint _gsg_code) {
			st_gsg_info _st_gsg_info	= _st_gsg_info_list.Find(delegate(st_gsg_info _info) {
				if( _info._code == _gsg_code ) {
					return true;
				}
				return false;
			});

			return _st_gsg_info;
		}

		public st_gsg_info get_latest_st_gsg_info() {
			return get_st_gsg_info(_latest_gsg_code);
		}

		/// <summary>
		/// A recommendation of 0, as left by a tcu map with no known codes, falls back to code 1.
		/// </summary>
		public st_gsg_info get_recommend_st_gsg_info() {
			if( 0 == _recommend_gsg_code ) {
				_recommend_gsg_code				= 1;
			}
			
			return get_st_gsg_info(_recommend_gsg_code);
		}

		/// <summary>
		/// The comparison is negated, so later end times sort first; e.g. ends at 100 and 200
		/// return 1, placing 200 before 100.
		/// </summary>
		public static int compare__event_enddate_ascending(xml_event_elem _event_elem_1, xml_event_elem _event_elem_2)
		{
			ulong _unxs1		= (ulong)_event_elem_1._tm_end.ToUnixTimestamp();
			ulong _unxs2		= (ulong)_event_elem_2._tm_end.ToUnixTimestamp();
			
			return -1 * _unxs1.CompareTo(_unxs2);
		}
		private void sort_event_by_enddate(List<xml_event_elem> p_event_list)
		{
			p_event_list.Sort(compare__event_enddate_ascending);
		}

		public static int compare__event_startdate_ascending(xml_event_elem _event_elem_1, xml_event_elem _event_elem_2)
		{
			ulong _unxs1		= (ulong)_event_elem_1._tm_start.ToUnixTimestamp();
			ulong _unxs2		= (ulong)_event_elem_2._tm_start.ToUnixTimestamp();
			
			return -1 * _unxs1.CompareTo(_unxs2);
		}
		private void sort_event_by_startdate(List<xml_event_elem> p_event_list)
		{
			p_event_list.Sort(compare__event_startdate_ascending);
		}

		/// <summary>
		/// Parses the event feed into mgr_gui's shared list but returns without changes once that
		/// list holds any events, so only the first feed fills it. Items whose ShowLobby is 0 are
		/// skipped; every other item must carry each node read below, as a missing one yields a
		/// null node.
		/// </summary>
		void Set_XmlData(string p_xml) {
			XmlDocument _xml_doc = new XmlDocument();
			// A null resolver stops the parser from resolving external resources such as DTDs.
			_xml_doc.XmlResolver = null;
			_xml_doc.LoadXml(p_xml);
			
			List<xml_event_elem>		_xml_event_list	= mgr_gui.singleton._xml_event_list;
			if( 0 < _xml_event_list.Count ) {
				return;
			}
			
			XmlNodeList _node_list = _xml_doc.SelectNodes("data/event");
			foreach (XmlNode _node in _node_list) {
				XmlNode _lst_node = _node.SelectSingleNode("lst");
				XmlNodeList _lst = _lst_node.SelectNodes("item");
				foreach (XmlNode _item in _lst) {
					XmlNode _show_lobby = _item.SelectSingleNode("ShowLobby");
					if( "0" == _show_lobby.InnerText ) {
						continue;
					}
					
					xml_event_elem _element = new xml_event_elem();
					
					XmlNode _use = _item.SelectSingleNode("use");
					string _use_val = _use.InnerText;
					_element._use = (uint)int.Parse(_use_val);
					_element._str_subject = _item.SelectSingleNode("name").InnerText;
					_element._str_content = util.parse_string(_item.SelectSingleNode("Desc").InnerText);
					
					string _str_date = _item.SelectSingleNode("StartDate").InnerText;
					DateTime _dt_date = Convert.ToDateTime(_str_date);
					string _str_time = _item.SelectSingleNode("StartTime").InnerText;
					DateTime _dt_time = Convert.ToDateTime(_str_time);
					// The date comes from the date node and the time of day from the time node;
					// the remaining parts of each parsed value are dropped.
					_element._tm_start = new DateTime(_dt_date.Year,_dt_date.Month, _dt_date.Day, _dt_time.Hour, _dt_time.Minute, _dt_time.Second);
					
					
					_str_date = _item.SelectSingleNode("EndDate").InnerText;
					_dt_date = Convert.ToDateTime(_str_date);
					_str_time = _item.SelectSingleNode("EndTime").InnerText;
					_dt_time = Convert.ToDateTime(_str_time);
					_element._tm_end = new DateTime(_dt_date.Year,_dt_date.Month, _dt_date.Day, _dt_time.Hour, _dt_time.Minute, _dt_time.Second);
					
					
					_element._str_event_act = _item.SelectSingleNode("EventActNo").InnerText;
					
					
					XmlNode _actRewardValues = _item.SelectSingleNode("ActRewardValues");
					// Reward values and counts are kept as two separate text lists in document
					// order.
					foreach (XmlNode _val in _actRewardValues.SelectNodes("item")) {
						_element._list_actRewardValues.Add(_val.InnerText);
					}
					
					XmlNode _actRewardCounts = _item.SelectSingleNode("ActRewardCounts");
					foreach (XmlNode _cou in _actRewardCounts.SelectNodes("item")) {
						_element._list_actRewardCounts.Add(_cou.InnerText);
					}
					
					_xml_event_list.Add(_element);
				}
			}
			
			// Sorted by start time with the latest first, through the negated comparer.
			sort_event_by_startdate(_xml_event_list);
		}
	}

}
