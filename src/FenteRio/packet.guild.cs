/*
 * Builds the client-side request and response packets for guild actions, with one class per server
 * endpoint path that is passed to the base packet constructor. Every write starts from
 * create_request_dic, adds the fields of _request under short keys, serializes the dictionary with
 * MiniJSON and returns the UTF-8 bytes. Four of the write methods return null when _request is
 * null; the others need _request set before they are called. Every read replaces _response with a
 * new object and reads "err" first. A non-empty error is logged and ends the parse, so the other
 * response fields keep their defaults.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace FenteRio
{
	//길드 수색.
	public class packet_guild_search : packet
	{
		public class request
		{
			/// <summary>
			/// Sent under the key "gid"; it is the only field this request adds.
			/// </summary>
			public string _guild_id;
		}

		public class response
		{
			public string _error = string.Empty;
			/// <summary>
			/// Left null when "out" is missing or is an empty list, so it can be null even when
			/// _error is empty.
			/// </summary>
			public st_guild_search_info _st_guild_search_info;
		}

		public request _request;
		public response _response;

		public packet_guild_search() : base("/on_guild_search")
		{
		}

		public override byte[] write()
		{
			// create_request_dic supplies the fields shared by all packets. Dictionary.Add throws
			// on a duplicate key, so a key added here must not match one already placed there.
			Dictionary<string, object> dic_base = create_request_dic();

			dic_base.Add("gid", _request._guild_id);

			string text = MiniJSON.Json.Serialize(dic_base);
			// UTF8 설정을 안해서 외국어 깨지는 현상이 발생.
			UTF8Encoding utf8 = new UTF8Encoding();
			// Non-ASCII text becomes a multi-byte sequence in this buffer; for example, one Hangul
			// syllable takes three bytes.
			byte[] buffer = utf8.GetBytes(text);

			return buffer;
		}

		public override void read(string _text)
		{
			// A new response on every read means nothing from an earlier reply carries over into
			// this one.
			_response = new packet_guild_search.response();

			Dictionary<string, object> dic_base = MiniJSON.Json.Deserialize_custom(_text) as Dictionary<string, object>;
			_response._error = json_dic_parse.parse_str("err", dic_base);
			// Any non-empty "err" value counts as failure. The early return leaves
			// _st_guild_search_info null, so callers check _error before they use it.
			if (string.Empty != _response._error)
			{
				Debug.LogError("_error:" + _response._error);

				return;
			}

			// The search result arrives as a list, not a dictionary, and st_guild_search_info.read
			// takes that list as it is.
			List<object> list_out = json_dic_parse.parse_list("out", dic_base);
			if (null != list_out
			&& 0 < list_out.Count)
			{
				_response._st_guild_search_info = new st_guild_search_info();
				_response._st_guild_search_info.read(list_out);
			}
		}
	}

	//길드 탈퇴.
	public class packet_guild_leave : packet
	{
		public class request
		{
			public string _guild_id;
		}

		public class response
		{
			public string _error = string.Empty;
		}

		public request _request;
		public response _response;

		public packet_guild_leave() : base("/on_guild_leave")
		{
		}

		public override byte[] write()
		{
			Dictionary<string, object> dic_base = create_request_dic();

			dic_base.Add("gid", _request._guild_id);

			string text = MiniJSON.Json.Serialize(dic_base);
			// UTF8 설정을 안해서 외국어 깨지는 현상이 발생.
			UTF8Encoding utf8 = new UTF8Encoding();
			byte[] buffer = utf8.GetBytes(text);

			return buffer;
		}

		public override void read(string _text)
		{
			// This response holds only the error, so success means only that _error is empty after
			// read.
			_response = new packet_guild_leave.response();

			Dictionary<string, object> dic_base = MiniJSON.Json.Deserialize_custom(_text) as Dictionary<string, object>;
			_response._error = json_dic_parse.parse_str("err", dic_base);
			// Nothing more is parsed here, so a failed leave and a successful one differ only in
			// _error.
			if (string.Empty != _response._error)
			{
				Debug.LogError("_error:" + _response._error);

				return;
			}
		}
	}

	//길드 가입 승인.
	public class packet_guild_application_grant : packet
	{
		public class request
		{
			public string _guild_id;
			public string _target_user_id;
		}

		public class response
		{
			public string _error = string.Empty;
			public string _target_user_id;
		}

		public request _request;
		public response _response;

		public packet_guild_application_grant() : base("/on_guild_application_grant")
		{
		}

		public override byte[] write()
		{
			Dictionary<string, object> dic_base = create_request_dic();

			dic_base.Add("gid", _request._guild_id);
			// The key "user_id" carries the applicant being granted, not the player who sends the
			// request.
			dic_base.Add("user_id", _request._target_user_id);

			string text = MiniJSON.Json.Serialize(dic_base);
			// UTF8 설정을 안해서 외국어 깨지는 현상이 발생.
			UTF8Encoding utf8 = new UTF8Encoding();
			byte[] buffer = utf8.GetBytes(text);

			return buffer;
		}

		public override void read(string _text)
		{
			_response = new packet_guild_application_grant.response();

			Dictionary<string, object> dic_base = MiniJSON.Json.Deserialize_custom(_text) as Dictionary<string, object>;
			_response._error = json_dic_parse.parse_str("err", dic_base);
			if (string.Empty != _response._error)
			{
				Debug.LogError("_error:" + _response._error);

				return;
			}

			// The target id is read back from the reply, so callers can match the result to a
			// pending application without keeping their own copy.
			_response._target_user_id = json_dic_parse.parse_str("user_id", dic_base);
		}
	}

	//길드 가입 거절.
	public class packet_guild_application_reject : packet
	{
		public class request
		{
			public string _guild_id;
			public string _target_user_id;
		}

		public class response
		{
			public string _error = string.Empty;
			/// <summary>
			/// Defaults to an empty string, while the grant and kickout responses leave their
			/// target id null until it is parsed.
			/// </summary>
			public string _target_user_id = string.Empty;
		}

		public request _request;
		public response _response;

		public packet_guild_application_reject() : base("/on_guild_application_reject")
		{
		}

		public override byte[] write()
		{
			Dictionary<string, object> dic_base = create_request_dic();

			dic_base.Add("gid", _request._guild_id);
			dic_base.Add("user_id", _request._target_user_id);

			string text = MiniJSON.Json.Serialize(dic_base);
			// UTF8 설정을 안해서 외국어 깨지는 현상이 발생.
			UTF8Encoding utf8 = new UTF8Encoding();
			byte[] buffer = utf8.GetBytes(text);

			return buffer;
		}

		public override void read(string _text)
		{
			_response = new packet_guild_application_reject.response();

			Dictionary<string, object> dic_base = MiniJSON.Json.Deserialize_custom(_text) as Dictionary<string, object>;
			_response._error = json_dic_parse.parse_str("err", dic_base);
			if (string.Empty != _response._error)
			{
				Debug.LogError("_error:" + _response._error);

				return;
			}

			// Like the grant reply, this one echoes the rejected applicant's id under "user_id".
			_response._target_user_id = json_dic_parse.parse_str("user_id", dic_base);
		}
	}

	//길드 가입 신청 리스트.
	public class packet_guild_application_list : packet
	{
		public class request
		{
			public string _guild_id;
		}

		public class response
		{
			public string _error = string.Empty;
			/// <summary>
			/// Stays null when "appz" is missing or empty, so null here means that no applications
			/// were returned.
			/// </summary>
			public List<st_guild_application> _st_guild_application_list;
		}

		public request _request;
		public response _response;

		public packet_guild_application_list() : base("/on_guild_application_list")
		{
		}

		public override byte[] write()
		{
			Dictionary<string, object> dic_base = create_request_dic();

			dic_base.Add("gid", _request._guild_id);

			string text = MiniJSON.Json.Serialize(dic_base);
			// UTF8 설정을 안해서 외국어 깨지는 현상이 발생.
			UTF8Encoding utf8 = new UTF8Encoding();
			byte[] buffer = utf8.GetBytes(text);

			return buffer;
		}

		public override void read(string _text)
		{
			_response = new packet_guild_application_list.response();

			Dictionary<string, object> dic_base = MiniJSON.Json.Deserialize_custom(_text) as Dictionary<string, object>;
			_response._error = json_dic_parse.parse_str("err", dic_base);
			if (string.Empty != _response._error)
			{
				Debug.LogError("_error:" + _response._error);

				return;
			}

			// "appz" is a list in which each entry is itself a list that st_guild_application.read
			// parses.
			List<object> list_appz = json_dic_parse.parse_list("appz", dic_base);
			if (null != list_appz
			&& 0 < list_appz.Count)
			{
				_response._st_guild_application_list = new List<st_guild_application>();
				// The typed foreach casts each element to List<object>, so an element of any other
				// type throws InvalidCastException.
				foreach (List<object> item in list_appz)
				{
					st_guild_application app = new st_guild_application();
					app.read(item);
					_response._st_guild_application_list.Add(app);
				}
			}
		}
	}

	//길드원 방출.
	public class packet_guild_kickout : packet
	{
		public class request
		{
			public string _guild_id;
			public string _target_user_id;
		}

		public class response
		{
			public string _error = string.Empty;
			/// <summary>
			/// Filled from "user_id" in the reply only when the kick succeeds.
			/// </summary>
			public string _target_user_id;
		}

		public request _request;
		public response _response;

		public packet_guild_kickout() : base("/on_guild_kickout")
		{
		}

		public override byte[] write()
		{
			Dictionary<string, object> dic_base = create_request_dic();

			dic_base.Add("gid", _request._guild_id);
			dic_base.Add("user_id", _request._target_user_id);

			string text = MiniJSON.Json.Serialize(dic_base);
			// UTF8 설정을 안해서 외국어 깨지는 현상이 발생.
			UTF8Encoding utf8 = new UTF8Encoding();
			byte[] buffer = utf8.GetBytes(text);

			return buffer;
		}

		public override void read(string _text)
		{
			_response = new packet_guild_kickout.response();

			Dictionary<string, object> dic_base = MiniJSON.Json.Deserialize_custom(_text) as Dictionary<string, object>;
			_response._error = json_dic_parse.parse_str("err", dic_base);
			if (string.Empty != _response._error)
			{
				Debug.LogError("_error:" + _response._error);

				return;
			}

			// The same key "user_id" that the request sends is read back as the member who was
			// removed.
			_response._target_user_id = json_dic_parse.parse_str("user_id", dic_base);
		}
	}

	//길드 옵션 변경.
	public class packet_guild_config_set : packet
	{
		public class request
		{
			public string _guild_id;
			public st_guild_config _st_guild_config;
		}

		public class response
		{
			public string _error = string.Empty;
			public st_guild_config _st_guild_config;
		}

		public request _request;
		public response _response;

		public packet_guild_config_set() : base("/on_guild_config_set")
		{
		}

		public override byte[] write()
		{
			Dictionary<string, object> dic_base = create_request_dic();

			dic_base.Add("gid", _request._guild_id);

			// A missing config is only logged, and the request is still serialized and sent with
			// "gid" as its only added field.
			if (null == _request._st_guild_config)
			{
				Debug.LogError("_request._st_guild_config is null");
			}
			else
			{
				// st_guild_config.write adds its own keys directly into dic_base, so none of them
				// may clash with "gid" or with the base fields.
				_request._st_guild_config.write(dic_base);
			}

			string text = MiniJSON.Json.Serialize(dic_base);
			// UTF8 설정을 안해서 외국어 깨지는 현상이 발생.
			UTF8Encoding utf8 = new UTF8Encoding();
			byte[] buffer = utf8.GetBytes(text);

			return buffer;
		}

		public override void read(string _text)
		{
			_response = new packet_guild_config_set.response();

			Dictionary<string, object> dic_base = MiniJSON.Json.Deserialize_custom(_text) as Dictionary<string, object>;
			_response._error = json_dic_parse.parse_str("err", dic_base);
			if (string.Empty != _response._error)
			{
				Debug.LogError("_error:" + _response._error);

				return;
			}

			// The config is read from the top level of the reply, not from a nested entry, with
			// the same object type that write used.
			_response._st_guild_config = new st_guild_config();
			_response._st_guild_config.read(dic_base);
		}
	}

	//길드 등급 변경.
	public class packet_guild_change_grade : packet
	{
		public class request
		{
			public string _guild_id;
			public string _target_user_id;
			public e_GUILD_MEMBER_GRADE _e_grade;
		}

		public class response
		{
			public string _error = string.Empty;
			public string _target_user_id;
			public e_GUILD_MEMBER_GRADE _e_grade;
		}

		public request _request;
		public response _response;

		public packet_guild_change_grade() : base("/on_guild_change_grade")
		{
		}

		public override byte[] write()
		{
			Dictionary<string, object> dic_base = create_request_dic();

			dic_base.Add("gid", _request._guild_id);
			dic_base.Add("user_id", _request._target_user_id);
			// The grade is sent as the underlying integer value of the enum.
			dic_base.Add("grd", (int)_request._e_grade);

			string text = MiniJSON.Json.Serialize(dic_base);
			// UTF8 설정을 안해서 외국어 깨지는 현상이 발생.
			UTF8Encoding utf8 = new UTF8Encoding();
			byte[] buffer = utf8.GetBytes(text);

			return buffer;
		}

		public override void read(string _text)
		{
			_response = new packet_guild_change_grade.response();

			Dictionary<string, object> dic_base = MiniJSON.Json.Deserialize_custom(_text) as Dictionary<string, object>;
			_response._error = json_dic_parse.parse_str("err", dic_base);
			if (string.Empty != _response._error)
			{
				Debug.LogError("_error:" + _response._error);

				return;
			}

			_response._target_user_id = json_dic_parse.parse_str("user_id", dic_base);

			string grd = json_dic_parse.parse_str("grd", dic_base);
			// Enum.Parse accepts either a member name or a numeric string. The text "2" maps to
			// the member whose value is 2, and text matching neither throws ArgumentException.
			_response._e_grade = (e_GUILD_MEMBER_GRADE)System.Enum.Parse(typeof(e_GUILD_MEMBER_GRADE), grd);
		}
	}

	//길드 길드장 권한 넘기기. 길드장 권한과 지정하는 유저의 권한이 교채됨.
	public class packet_guild_transfer_master : packet
	{
		public class request
		{
			public string _guild_id;
			public string _target_user_id;
		}

		public class response
		{
			public string _error = string.Empty;

			public string _target_id;
			/// <summary>
			/// Two grades come back because the transfer changes both the target member and the
			/// requesting player.
			/// </summary>
			public e_GUILD_MEMBER_GRADE _e_target_grade;
			public e_GUILD_MEMBER_GRADE _e_user_grade;
		}

		public request _request;
		public response _response;

		public packet_guild_transfer_master() : base("/on_guild_transfer_master")
		{
		}

		public override byte[] write()
		{
			Dictionary<string, object> dic_base = create_request_dic();

			dic_base.Add("gid", _request._guild_id);
			dic_base.Add("user_id", _request._target_user_id);

			string text = MiniJSON.Json.Serialize(dic_base);
			// UTF8 설정을 안해서 외국어 깨지는 현상이 발생.
			UTF8Encoding utf8 = new UTF8Encoding();
			byte[] buffer = utf8.GetBytes(text);

			return buffer;
		}

		public override void read(string _text)
		{
			_response = new packet_guild_transfer_master.response();

			Dictionary<string, object> dic_base = MiniJSON.Json.Deserialize_custom(_text) as Dictionary<string, object>;
			_response._error = json_dic_parse.parse_str("err", dic_base);
			if (string.Empty != _response._error)
			{
				Debug.LogError("_error:" + _response._error);

				return;
			}

			// The reply uses "tuser_id", while the request sent "user_id" for the same person.
			_response._target_id = json_dic_parse.parse_str("tuser_id", dic_base);

			string tUerGrd = json_dic_parse.parse_str("tuser_grd", dic_base);
			// The target's new grade is parsed from text in the same way as in
			// packet_guild_change_grade, so a missing or unknown value throws.
			_response._e_target_grade = (e_GUILD_MEMBER_GRADE)System.Enum.Parse(typeof(e_GUILD_MEMBER_GRADE), tUerGrd);

			string userGrd = json_dic_parse.parse_str("user_grd", dic_base);
			// The requesting player's own new grade is returned under "user_grd".
			_response._e_user_grade = (e_GUILD_MEMBER_GRADE)System.Enum.Parse(typeof(e_GUILD_MEMBER_GRADE), userGrd);
		}
	}

	//용병 등록.
	public class packet_guild_mercenary_register : packet
	{
		public class request
		{
			public string _guild_id;
			public int _slot_index;
			public string _avatar_id;
		}

		public class response
		{
			public string _error = string.Empty;

			public List<st_guild_avatar> _st_guild_avatar_list = null;
		}

		public request _request;
		public response _response;

		public packet_guild_mercenary_register() : base("/on_guild_mercenary_register")
		{
		}

		public override byte[] write()
		{
			// Returns null without building any JSON, so the caller must handle a null buffer.
			if (null == _request)
			{
				return null;
			}

			Dictionary<string, object> dic_base = create_request_dic();

			dic_base.Add("gid", _request._guild_id);
			// "idx" is the mercenary slot being filled and "ava_id" is the avatar placed in it.
			dic_base.Add("idx", _request._slot_index);
			dic_base.Add("ava_id", _request._avatar_id);

			string text = MiniJSON.Json.Serialize(dic_base);
			// UTF8 설정을 안해서 외국어 깨지는 현상이 발생.
			UTF8Encoding utf8 = new UTF8Encoding();
			byte[] buffer = utf8.GetBytes(text);

			return buffer;
		}

		public override void read(string _text)
		{
			Dictionary<string, object> dic_base = MiniJSON.Json.Deserialize_custom(_text) as Dictionary<string, object>;

			_response = new packet_guild_mercenary_register.response();
			_response._error = json_dic_parse.parse_str("err", dic_base);
			if (string.Empty != _response._error)
			{
				Debug.LogError("_error:" + _response._error);

				return;
			}

			// "out" is a dictionary keyed by slot numbers in text form, not a JSON list.
			Dictionary<string, object> dic_out = json_dic_parse.parse_dic("out", dic_base);
			if (null != dic_out)
			{
				_response._st_guild_avatar_list = new List<st_guild_avatar>();

				// The number of slots comes from a game constant table, not from the reply. If
				// that constant is 3, the keys "0", "1" and "2" are looked up.
				int MAX_COUNT = (int)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_GUILD_HIRED_DEFAULT_MAX_MEMBER);
				for (int i = 0; i < MAX_COUNT; ++i)
				{
					st_guild_avatar avatar = new st_guild_avatar();

					Dictionary<string, object> dic_item = json_dic_parse.parse_dic(i.ToString(), dic_out);
					if (null != dic_item)
					{
						// A slot missing from "out" is skipped here, but its empty avatar is still
						// added below.
						avatar.read(dic_item);
					}

					// When "out" has only "0" and "2" and MAX_COUNT is 3, the list holds three
					// entries, and the middle one is a default st_guild_avatar. The list length
					// therefore always equals MAX_COUNT.
					_response._st_guild_avatar_list.Add(avatar);
				}
			}
		}
	}

	//용병 해제.
	public class packet_guild_mercenary_unregister : packet
	{
		public class request
		{
			public string _guild_id;
			public int _slot_index;
			public string _avatar_id;
		}

		public class response
		{
			public string _error = string.Empty;

			public string _avatar_id;
			public List<st_content_create> _st_content_create_list = null;
			public st_player_update _st_player_update;
		}

		public request _request;
		public response _response;

		public packet_guild_mercenary_unregister() : base("/on_guild_mercenary_unregister")
		{
		}

		public override byte[] write()
		{
			if (null == _request)
			{
				return null;
			}

			Dictionary<string, object> dic_base = create_request_dic();

			dic_base.Add("gid", _request._guild_id);
			// Only the guild id and the slot index are written; the slot alone identifies what is
			// released.
			dic_base.Add("idx", _request._slot_index);

			string text = MiniJSON.Json.Serialize(dic_base);
			// UTF8 설정을 안해서 외국어 깨지는 현상이 발생.
			UTF8Encoding utf8 = new UTF8Encoding();
			byte[] buffer = utf8.GetBytes(text);

			return buffer;
		}

		public override void read(string _text)
		{
			_response = new packet_guild_mercenary_unregister.response();

			Dictionary<string, object> dic_base = MiniJSON.Json.Deserialize_custom(_text) as Dictionary<string, object>;
			_response._error = json_dic_parse.parse_str("err", dic_base);
			if (string.Empty != _response._error)
			{
				Debug.LogError("_error:" + _response._error);

				return;
			}

			// The released avatar's id is taken from the reply under "ava_id".
			_response._avatar_id = json_dic_parse.parse_str("ava_id", dic_base);

			Dictionary<string, object> dic_upi = null;
			// "upi" is optional. A player update is created only when the entry exists and holds
			// at least one key; otherwise _st_player_update stays null.
			if (dic_base.TryGetValue("upi", out object out_upi))
			{
				dic_upi = out_upi as Dictionary<string, object>;
				if (0 < dic_upi.Count)
				{
					_response._st_player_update = new st_player_update();
					_response._st_player_update.read(dic_upi);
				}
			}

			List<object> list_ccl = json_dic_parse.parse_list("ccl", dic_base);
			if (null != list_ccl
			&& 0 < list_ccl.Count)
			{
				_response._st_content_create_list = new List<st_content_create>();
				// Each "ccl" element is cast to a dictionary, so an element of any other type
				// throws InvalidCastException.
				foreach (Dictionary<string, object> item in list_ccl)
				{
					var st_content_create = new st_content_create();
					st_content_create.read(item);

					_response._st_content_create_list.Add(st_content_create);
				}
			}
		}
	}

	//용병 리스트.
	public class packet_guild_mercenary_list : packet
	{
		public class request
		{
			public string _guild_id;
			public st_guild_mercenary_version _st_guild_mercenary_version;
		}

		public class response
		{
			public string _error = string.Empty;
			public st_guild_mercenary_version _st_guild_mercenary_version = null;
			public List<st_guild_mercenary> _st_guild_mercenary_list;
		}

		public request _request;
		public response _response;

		public packet_guild_mercenary_list() : base("/on_guild_mercenary_list")
		{
		}

		public override byte[] write()
		{
			Dictionary<string, object> dic_base = create_request_dic();

			dic_base.Add("gid", _request._guild_id);
			// The version object writes itself under the key "ver", so _st_guild_mercenary_version
			// must be set on the request before write.
			_request._st_guild_mercenary_version.write("ver", dic_base);

			string text = MiniJSON.Json.Serialize(dic_base);
			// UTF8 설정을 안해서 외국어 깨지는 현상이 발생.
			UTF8Encoding utf8 = new UTF8Encoding();
			byte[] buffer = utf8.GetBytes(text);

			return buffer;
		}

		public override void read(string _text)
		{
			_response = new packet_guild_mercenary_list.response();

			Dictionary<string, object> dic_base = MiniJSON.Json.Deserialize_custom(_text) as Dictionary<string, object>;
			_response._error = json_dic_parse.parse_str("err", dic_base);
			if (string.Empty != _response._error)
			{
				Debug.LogError("_error:" + _response._error);

				return;
			}

			// The reply's version comes back as a list, which st_guild_mercenary_version.read
			// parses. It stays null when absent or empty.
			List<object> list_ver = json_dic_parse.parse_list("ver", dic_base);
			if (null != list_ver
			&& 0 < list_ver.Count)
			{
				_response._st_guild_mercenary_version = new st_guild_mercenary_version();
				_response._st_guild_mercenary_version.read(list_ver);
			}

			List<object> list_mcn = json_dic_parse.parse_list("mcn", dic_base);
			if (null != list_mcn
			&& 0 < list_mcn.Count)
			{
				_response._st_guild_mercenary_list = new List<st_guild_mercenary>();
				// Each "mcn" entry must be a list; st_guild_mercenary.read takes that list, and
				// any other element type throws on the cast.
				foreach (List<object> item in list_mcn)
				{
					var st_mercenary = new st_guild_mercenary();
					st_mercenary.read(item);

					_response._st_guild_mercenary_list.Add(st_mercenary);
				}
			}
		}
	}

	//용병 소환.
	public class packet_guild_mercenary_summon : packet
	{
		public class request
		{
			public string _guild_id;
			public string _summon_aid;
			public int _slot_index;
			public string _avatar_id;
		}

		public class response
		{
			public string _error = string.Empty;

			public user_info _summon_user_info;
			public st_player_update _st_player_update;
			public st_guild_mercenary_summon_record _st_guild_mercenary_summon_record;
		}

		public request _request;
		public response _response;

		public packet_guild_mercenary_summon() : base("/on_guild_mercenary_summon")
		{
		}

		public override byte[] write()
		{
			if (null == _request)
			{
				return null;
			}

			Dictionary<string, object> dic_base = create_request_dic();

			dic_base.Add("gid", _request._guild_id);
			// "summon_aid" is sent along with the guild id, the slot index and the avatar id.
			dic_base.Add("summon_aid", _request._summon_aid);
			dic_base.Add("idx", _request._slot_index);
			dic_base.Add("ava_id", _request._avatar_id);

			string text = MiniJSON.Json.Serialize(dic_base);
			// UTF8 설정을 안해서 외국어 깨지는 현상이 발생.
			UTF8Encoding utf8 = new UTF8Encoding();
			byte[] buffer = utf8.GetBytes(text);

			return buffer;
		}

		public override void read(string _text)
		{
			Dictionary<string, object> dic_base = MiniJSON.Json.Deserialize_custom(_text) as Dictionary<string, object>;

			_response = new packet_guild_mercenary_summon.response();
			_response._error = json_dic_parse.parse_str("err", dic_base);
			if (string.Empty != _response._error)
			{
				Debug.LogError("_error:" + _response._error);

				return;
			}

			_response._summon_user_info = new user_info();
			// user_info reads its fields from the top level of the reply, the same dictionary that
			// holds "err", "upi" and "rec".
			_response._summon_user_info.read(dic_base);

			// This uses the shared parse_st_player_update helper for "upi", not the manual
			// TryGetValue path used in packet_guild_mercenary_unregister.
			_response._st_player_update = json_dic_parse.parse_st_player_update("upi", dic_base);

			// The summon record is built through the generic parse_ipacket helper from the "rec"
			// entry.
			_response._st_guild_mercenary_summon_record = json_dic_parse.parse_ipacket<st_guild_mercenary_summon_record>("rec", dic_base);
		}
	}

	//길드 이름 변경.
	public class packet_guild_change_name : packet
	{
		public class request
		{
			public string _guild_id;
			public string _name;
		}

		public class response
		{
			public string _error = string.Empty;

			public string _name;
			public st_player_update _st_player_update;
		}

		public request _request;
		public response _response;

		public packet_guild_change_name() : base("/on_guild_change_name")
		{
		}

		public override byte[] write()
		{
			if (null == _request)
			{
				return null;
			}

			Dictionary<string, object> dic_base = create_request_dic();

			dic_base.Add("gid", _request._guild_id);
			dic_base.Add("name", _request._name);

			string text = MiniJSON.Json.Serialize(dic_base);
			// UTF8 설정을 안해서 외국어 깨지는 현상이 발생.
			UTF8Encoding utf8 = new UTF8Encoding();
			byte[] buffer = utf8.GetBytes(text);

			return buffer;
		}

		public override void read(string _text)
		{
			_response = new packet_guild_change_name.response();

			Dictionary<string, object> dic_base = MiniJSON.Json.Deserialize_custom(_text) as Dictionary<string, object>;
			_response._error = json_dic_parse.parse_str("err", dic_base);
			if (string.Empty != _response._error)
			{
				Debug.LogError("_error:" + _response._error);

				return;
			}

			// The name is read back from the reply, so _name holds the value the server stored,
			// not a copy of the request.
			_response._name = json_dic_parse.parse_str("name", dic_base);

			Dictionary<string, object> dic_up = null;
			// This reply uses the key "up", unlike the "upi" key read by the mercenary packets.
			// _st_player_update stays null when the entry is absent or empty.
			if (dic_base.TryGetValue("up", out object out_up))
			{
				dic_up = out_up as Dictionary<string, object>;
				if (0 < dic_up.Count)
				{
					_response._st_player_update = new st_player_update();
					_response._st_player_update.read(dic_up);
				}
			}
		}
	}
}
