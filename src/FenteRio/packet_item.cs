/*
 * These classes turn server replies, already parsed into Dictionary<string, object> and
 * List<object> trees, into typed client records. Each one has a read method that copies the keys
 * it knows into its fields. Absent keys leave fields at their defaults. Some read methods build
 * child records and hand them sub-dictionaries: mail attachments create st_content_create entries,
 * a hidden dungeon creates st_enemy entries, a dungeon detail creates st_hd_participant entries,
 * and st_vip fills its st_event_record fields. lobby_ui_new_info does no parsing; it compares
 * insert times held by web.singleton's user info against refresh times it stores. st_opponent also
 * has a read that takes values by position from a plain list.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace FenteRio {
  /// <summary>
  /// One party deployment: the team number, an ordered list of avatar ids, and which slot holds the
  /// leader.
  /// </summary>
  public class st_party : IPacket {
    public uint                     _team;
    public List<string>             _array;
    public string                   _name;
    public string                   _leader_id;
    /// <summary>
    /// A value of -1 means no slot has matched the leader id yet. refresh_leader_index never resets
    /// it, so when nothing matches it keeps whatever value it had before.
    /// </summary>
    public int                      _leader_idx = -1;

    public st_party() {}

    /// <summary>
    /// The outgoing keys "lst" and "leader_idx" differ from the keys read takes ("array" and
    /// "leader"). _name and _leader_id are not written.
    /// </summary>
    public Dictionary <string, object> write() {
      return new Dictionary <string, object> {
        {"leader_idx", _leader_idx},
        {"lst", _array},
        {"team", _team}
      };
    }

    public void read(Dictionary <string, object> _dic) {
      _team = json_dic_parse.parse_uint("team", _dic);
      _leader_id = json_dic_parse.parse_str("leader", _dic);
      // The null check below shows this may return no list. _array is always replaced by a fresh
      // list, so refresh_leader_index can iterate it even when the reply carries no array.
      List<object> _list = json_dic_parse.parse_list("array", _dic);
      _array = new List<string>();
      string _string = String.Empty;
      if (_list != null) {
        foreach (object _entry in _list ){
          _array.Add(_entry.ToString());
          _string += _entry.ToString() + ", ";
        }
      }
      // This must run after _array is filled, because the leader's slot is found by matching
      // _leader_id against the ids just read.
      refresh_leader_index();
    }

    /// <summary>
    /// Takes the first slot whose non-empty id equals _leader_id. Example: _array ["a","b","c"]
    /// with leader "b" gives _leader_idx 1. Empty slots are skipped, so an empty leader id never
    /// matches an empty slot.
    /// </summary>
    public void refresh_leader_index() {
      for (int i = 0; i < _array.Count; ++i) {
        if (String.Empty != _array[i] && _leader_id == _array[i]) {
          _leader_idx = i;
          break;
        }
      }
    }

    /// <summary>
    /// Compares position by position over this party's count only. The argument must hold at least
    /// that many ids or indexing throws, and any extra ids are ignored. Example: party ["a","b"]
    /// against ["a","b","x"] returns true, and an empty party always returns true.
    /// </summary>
    public bool is_same_deploy(List <string> _avatar_id_list) {
      bool isSameDeploy = true;
      for (int i = 0; i < _array.Count; ++i) {
        if (_array[i] != _avatar_id_list[i]) {
          isSameDeploy = false;
          break;
        }
      }
      return isSameDeploy;
    }
  }

  /// <summary>
  /// One content change: an operation, a content kind, and three integers that read fills from the
  /// reply.
  /// </summary>
  public class st_content_update {
    public e_command        _e_command  = e_command.e_invalid;
    public e_content        _e_content  = e_content.e_invalid;
    public int              _item_id;
    public int              _code;
    public int              _value;

    public enum e_command {
      e_invalid             = -1,
      e_insert              = 1,
      e_update              = 2,
      e_delete              = 3,
    }

    public enum e_content {
      e_invalid             = -1,
      e_coin                = 1,
      e_gold                = 2,
      e_stamina             = 3,
      e_energy              = 4,
      e_item                = 5,
      e_avatar              = 6,
      e_consume             = 7,
      e_equipment           = 8,
    }

    public st_content_update() {}

    /// <summary>
    /// Keys that are absent leave e_invalid and 0 in place.
    /// </summary>
    public void read(Dictionary <string, object> _dic) {
      if (_dic.TryGetValue("command", out object _command)) {
        // The value must be a string, or the cast throws. Enum.Parse matches member names
        // case-sensitively (for example "e_update") and also accepts numeric strings such as "2".
        // Any other text throws.
        _e_command = (e_command)Enum.Parse(typeof(e_command), (string)_command);
      }

      if (_dic.TryGetValue("content", out object _content)) {
        _e_content = (e_content)Enum.Parse(typeof(e_content), (string)_content);
      }

      if (_dic.TryGetValue("item_id", out object _item_id_obj)) {
        // Parsing the ToString form accepts the number whether it was boxed as a string or as an
        // integer type. A value outside int range or a non-numeric value throws.
        _item_id = int.Parse(_item_id_obj.ToString());
      }

      if (_dic.TryGetValue("code", out object _code_obj)) {
        _code = int.Parse(_code_obj.ToString());
      }

      if (_dic.TryGetValue("value", out object _value_obj)) {
        _value = int.Parse(_value_obj.ToString());
      }
    }
  }

  /// <summary>
  /// The rewards carried by a received mail attachment: point amounts, an optional player update,
  /// and created avatars or items.
  /// </summary>
  public class st_mail_attach_recieved {
    public string                 _mail_id;
    public bool                   _is_gacha;
    public uint                   _exp;
    public uint                   _stamina;
    public uint                   _energy;
    public uint                   _cash;
    public uint                   _coin;
    public uint                   _honor_point;
    public List <st_content_create> _st_content_create_list;
    public st_player_update       _st_player_update;

    public st_mail_attach_recieved() {}

    /// <summary>
    /// The three branches are exclusive and checked in order. If "etc_points" is present, "AVATAR"
    /// and "ITEM" are not read. If "AVATAR" is present, "ITEM" is not read. An attachment
    /// dictionary that has both lists therefore yields only the avatars.
    /// </summary>
    public void read(Dictionary <string, object> _dic) {
      if (_dic.TryGetValue("mail_id", out object _string)) {
        _mail_id = _string.ToString();
      }

      if (_dic.TryGetValue("is_gacha", out object _gacha)) {
        // bool.Parse accepts "True" or "False" in any letter case. Any other text throws.
        _is_gacha = bool.Parse(_gacha.ToString());
      }

      if (_dic.TryGetValue("etc_points", out object _points)) {
        var dic = (Dictionary <string, object>)_points;
        if (dic.TryGetValue("exp", out object _value)) {
          _exp = uint.Parse(_value.ToString());
        }
        if (dic.TryGetValue("stamina", out object _value2)) {
          _stamina = uint.Parse(_value2.ToString());
        }
        if (dic.TryGetValue("energy", out object _value3)) {
          _energy = uint.Parse(_value3.ToString());
        }
        if (dic.TryGetValue("cash", out object _value4)) {
          _cash = uint.Parse(_value4.ToString());
        }
        if (dic.TryGetValue("coin", out object _value5)) {
          _coin = uint.Parse(_value5.ToString());
        }
        if (dic.TryGetValue("honor_point", out object _value6)) {
          _honor_point = uint.Parse(_value6.ToString());
        }
        // A player update object is created only when the "upi" dictionary has entries. Otherwise
        // _st_player_update stays null, and callers can test for null.
        if (dic.TryGetValue("upi", out object _upi)) {
          var upi = (Dictionary <string, object>)_upi;
          if (0 < upi.Count) {
            _st_player_update = new st_player_update();
            _st_player_update.read(upi);
          }
        }
      }
      else if (_dic.TryGetValue("AVATAR", out object _avatar)) {
        // Each element must be a dictionary. The content type and "AVATAR" tag are set before
        // st_content_create.read runs on the entry.
        var _list = (List <object>)_avatar;
        if (0 < _list.Count) {
          // The list is created lazily, so it stays null when no avatars or items arrive.
          if (null == _st_content_create_list) {
            _st_content_create_list = new List<st_content_create>();
          }
          foreach (object _inst in _list) {
            var st_content_create = new st_content_create();
            st_content_create._e_content_type = e_content_type.e_avatar;
            st_content_create._type = "AVATAR";
            st_content_create.read((Dictionary <string, object>)_inst);
            _st_content_create_list.Add(st_content_create);
          }
        }
      }
      else if (_dic.TryGetValue("ITEM", out object _item)) {
        // Same flow as the avatar branch, but each entry is tagged as an item.
        var _list = (List <object>)_item;
        if (0 < _list.Count) {
          if (null == _st_content_create_list) {
            _st_content_create_list = new List<st_content_create>();
          }
          foreach (object _inst in _list) {
            var st_content_create = new st_content_create();
            st_content_create._e_content_type = e_content_type.e_item;
            st_content_create._type = "ITEM";
            st_content_create.read((Dictionary <string, object>)_inst);
            _st_content_create_list.Add(st_content_create);
          }
        }
      }
    }
  }

  /// <summary>
  /// Channel server connection data: a channel name, a host and a port.
  /// </summary>
  public class st_cs_access_info {
    public string _name;
    public string _host;
    public uint   _port;

    public st_cs_access_info() {
    }

    public void read(Dictionary <string, object> _dic) {
      if (_dic.TryGetValue("ch_name", out object _name_obj)) {
        _name = _name_obj.ToString();
      }
      if (_dic.TryGetValue("host", out object _host_obj)) {
        _host = _host_obj.ToString();
      }
      if (_dic.TryGetValue("port", out object _port_obj)) {
        // uint.Parse throws on negative or non-numeric ports.
        _port = uint.Parse(_port_obj.ToString());
      }
    }

    /// <summary>
    /// Two records are equal only when host, port and name all match. A null argument gives false.
    /// </summary>
    public bool is_equal(st_cs_access_info _info) {
      if (null == _info) {
        return false;
      }
      return (_host == _info._host && _port == _info._port && _name == _info._name);
    }

    /// <summary>
    /// Ignores the name, so two channels with different names on the same host and port count as
    /// the same endpoint.
    /// </summary>
    public bool is_endpoint_equal(st_cs_access_info _info) {
      if (null == _info) {
        return false;
      }
      return (_host == _info._host && _port == _info._port);
    }
  }

  /// <summary>
  /// Mission progress pairs: a mission id and its progress value.
  /// </summary>
  public class st_mission_prog_info {
    public List <st_prog_info> _prog_list;
    public class st_prog_info {
      public uint   _id;
      public uint   _progress_value;

      public st_prog_info() {
      }

      public override string ToString() {
        return "{_id:" + _id + ", _prog:" + _progress_value + "}";
      }
    }

    /// <summary>
    /// The list is created here so that Add works before any read.
    /// </summary>
    public st_mission_prog_info() {
      _prog_list = new List<st_prog_info>();
    }

    public void Add(uint mission_id, uint progress_value) {
      var prog_info = new st_prog_info();
      prog_info._id = mission_id;
      prog_info._progress_value = progress_value;
      _prog_list.Add(prog_info);
    }

    /// <summary>
    /// Appends to the list and never clears it, so calling read twice keeps the earlier entries. An
    /// entry without "id" or "prog" keeps 0 for that field. Every element must be a dictionary or
    /// the cast throws.
    /// </summary>
    public void read(List <object> _missions) {
      if (0 < _missions.Count) {
        if (null == _prog_list) {
          _prog_list = new List<st_prog_info>();
        }
        foreach (object _mission_info in _missions) {
          var st_prog_info = new st_prog_info();
          var dic = (Dictionary <string, object>)_mission_info;
          if (dic.TryGetValue("id", out object _id)) {
            st_prog_info._id = uint.Parse(_id.ToString());
          }
          if (dic.TryGetValue("prog", out object _prog)) {
            st_prog_info._progress_value = uint.Parse(_prog.ToString());
          }
          Debug.Log("mission - id:" + st_prog_info._id + " progress_value:" + st_prog_info._progress_value);
          _prog_list.Add(st_prog_info);
        }
      }
    }
  }

  /// <summary>
  /// A mission's id, current progress, and optional start and reward times.
  /// </summary>
  public class st_mission_info {
    public uint           _id;
    public uint           _progress_value;
    public DateTime?      _start_time;  // 미션 시작 시간.
    public DateTime?      _reward_time; // 보상 받은 시간.

    public st_mission_info() {
    }

    public void read(Dictionary <string, object> _dic) {
      if (_dic.TryGetValue("m_id", out object _id_obj)) {
        _id = uint.Parse(_id_obj.ToString());
      }

      if (_dic.TryGetValue("curr_v", out object _progress_value_obj)) {
        _progress_value = uint.Parse(_progress_value_obj.ToString());
      }

      _start_time = json_dic_parse.parse_date_nullable("start_tm", _dic);
      _reward_time = json_dic_parse.parse_date_nullable("rwd_tm", _dic);
    }
  }

  /// <summary>
  /// One enemy in a hidden dungeon: its group number and enemy id.
  /// </summary>
  public class st_enemy {
    public uint           _group;
    public uint           _enemy_id;

    public st_enemy() {
    }

    public void read(Dictionary <string, object> _dic) {
      if (_dic.TryGetValue("grp", out object _grp)) {
        _group = uint.Parse(_grp.ToString());
      }

      if (_dic.TryGetValue("id", out object _id)) {
        _enemy_id = uint.Parse(_id.ToString());
      }
      Debug.Log("enemy info - _group:" + _group + " _enemy_id:" + _enemy_id);
    }
  }

  /// <summary>
  /// A hidden dungeon instance: ids, quest index, expiry, boss id and hit points, the finder's
  /// name, and the enemies inside.
  /// </summary>
  public class st_hidden_dungeon {
    public string         _id;
    public string         _uuid;
    public uint           _qst_index;
    public DateTime?      _expire_tm;
    public uint           _boss_id;
    public uint           _boss_hp;
    public uint           _boss_hp_curr;
    public string         _finder_name;
    public List <st_enemy> _enemies;
    public st_hidden_dungeon() {
    }

    public void read(Dictionary <string, object> _dic) {
      if (_dic.TryGetValue("_id", out object _id_obj)) {
        _id = _id_obj.ToString();
      }

      if (_dic.TryGetValue("uuid", out object _uuid_obj)) {
        _uuid = _uuid_obj.ToString();
      }

      if (_dic.TryGetValue("qst_idx", out object _qstidx)) {
        _qst_index = uint.Parse(_qstidx.ToString());
      }

      _expire_tm = json_dic_parse.parse_date_nullable("expire_tm", _dic);

      // The boss values sit in a nested dictionary. Without "boss", all three boss fields stay 0.
      if (_dic.TryGetValue("boss", out object _boss)) {
        var boss_dic = (Dictionary <string, object>)_boss;
        if (boss_dic.TryGetValue("id", out object _boss_id_obj)) {
          _boss_id = uint.Parse(_boss_id_obj.ToString());
        }

        if (boss_dic.TryGetValue("hp", out object _boss_hp_obj)) {
          _boss_hp = uint.Parse(_boss_hp_obj.ToString());
        }

        if (boss_dic.TryGetValue("hp_curr", out object _boss_hp_curr_obj)) {
          _boss_hp_curr = uint.Parse(_boss_hp_curr_obj.ToString());
        }
      }

      if (_dic.TryGetValue("name", out object _name)) {
        _finder_name = _name.ToString();
      }

      // Enemies are appended in reply order. The list stays null when the key is missing or the
      // list is empty.
      if (_dic.TryGetValue("enemies", out object _enemies_obj)) {
        var _enemies_list = (List <object>)_enemies_obj;
        if (0 < _enemies_list.Count) {
          if (null == _enemies) {
            _enemies = new List<st_enemy>();
          }
          foreach (var _inst in _enemies_list) {
            var _st_enemy = new st_enemy();
            _st_enemy.read((Dictionary <string, object>)_inst);
            _enemies.Add(_st_enemy);
          }
        }
      }

      Debug.Log("hidden dungeon info - _id:" + _id + "_uuid:" + _uuid + " _qst_index:" + _qst_index + " _expire_tm:" + _expire_tm + " _boss_id:" + _boss_id + " _boss_hp_curr:" + _boss_hp_curr);
    }
  }

  /// <summary>
  /// One participant in a hidden dungeon: account id, name, score, and one reward flag per reward
  /// group.
  /// </summary>
  public class st_hd_participant {
    public string                         _aid;
    public string                         _name;
    public uint                           _score;
    public uint                           _exp;
    public bool[]                         _rwd_lst;

    public st_hd_participant() {
      // The array has one slot per e_hidden_dungeon_group_reward value before count, and every
      // slot starts false.
      _rwd_lst = new bool[(int)e_hidden_dungeon_group_reward.count];
    }
    /// <summary>
    /// _exp is not set here.
    /// </summary>
    public void read(Dictionary <string, object> _dic) {
      _aid = json_dic_parse.parse_str("id", _dic);
      _name = json_dic_parse.parse_str("name", _dic);
      _score = json_dic_parse.parse_uint("score", _dic);
      // This text only feeds the log line at the end.
      string _rwd_lst_string = String.Empty;
      if (_dic.TryGetValue("rwd_lst", out object _rwd_lst_obj)) {
        var _rwd_list = (List <object>)_rwd_lst_obj;
        if (0 < _rwd_list.Count) {
          uint i = 0;
          // Flags are stored from index 0 in list order. Fewer entries leave the remaining slots
          // false, and more entries than the array length throw. Example: with three groups,
          // [true,false] gives [true,false,false].
          foreach (object _entry in _rwd_list) {
            _rwd_lst[i] = bool.Parse(_entry.ToString());
            _rwd_lst_string += _rwd_lst[i] + ", ";
            ++i;
          }
        }
      }
      Debug.Log("hd_participant info - _aid:" + _aid + ", _name:" + _name + ", _score:" + _score + ", rwd_lst:[" + _rwd_lst_string + "]");
    }
  }

  /// <summary>
  /// A dungeon's current boss hit points and its participant list.
  /// </summary>
  public class st_hidden_dungeon_detail {
    public string                         _id;
    public uint                           _boss_hp_curr;
    public List <st_hd_participant>       _participants;

    public st_hidden_dungeon_detail() {
    }

    public void read(Dictionary <string, object> _dic) {
      if (_dic.TryGetValue("_id", out object _id_obj)) {
        _id = _id_obj.ToString();
      }

      if (_dic.TryGetValue("boss", out object _boss)) {
        var boss_dic = (Dictionary <string, object>)_boss;
        if (boss_dic.TryGetValue("hp_curr", out object _hp_curr)) {
          _boss_hp_curr = uint.Parse(_hp_curr.ToString());
        }
      }
      // Participants are appended. The list stays null when none arrive.
      if (_dic.TryGetValue("participants", out object _parts)) {
        var _participants_list = (List <object>)_parts;
        if (0 < _participants_list.Count) {
          if (null == _participants) {
            _participants = new List<st_hd_participant>();
          }
          foreach (object _inst in _participants_list) {
            var _hd_participant = new st_hd_participant();
            _hd_participant.read((Dictionary <string, object>)_inst);
            _participants.Add(_hd_participant);
          }
        }
      }
      Debug.Log("hidden dungeon detail info - id:" + _id + ", _boss_hp_curr:" + _boss_hp_curr);
    }
  }

  /// <summary>
  /// A row in the hidden dungeon list, with the same boss fields as st_hidden_dungeon plus a
  /// status.
  /// </summary>
  public class st_hidden_dungeon_list_item_info {
    public string         _id;
    public string         _uuid;
    public DateTime?      _expire_tm;
    public uint           _boss_id;
    public uint           _boss_hp;
    public uint           _boss_hp_curr;
    public string         _finder_name;
    public e_hidden_dungeon_status_type _e_status_type;

    public st_hidden_dungeon_list_item_info() {
    }

    public void read(Dictionary <string, object> _dic) {
      if (_dic.TryGetValue("_id", out object _id_obj)) {
        _id = _id_obj.ToString();
      }

      _uuid = json_dic_parse.parse_str("uuid", _dic);

      _expire_tm = json_dic_parse.parse_date_nullable("expire_tm", _dic);

      if (_dic.TryGetValue("boss", out object _boss)) {
        var boss_dic = (Dictionary <string, object>)_boss;
        if (boss_dic.TryGetValue("id", out object _boss_id_obj)) {
          _boss_id = uint.Parse(_boss_id_obj.ToString());
        }

        if (boss_dic.TryGetValue("hp", out object _boss_hp_obj)) {
          _boss_hp = uint.Parse(_boss_hp_obj.ToString());
        }

        if (boss_dic.TryGetValue("hp_curr", out object _boss_hp_curr_obj)) {
          _boss_hp_curr = uint.Parse(_boss_hp_curr_obj.ToString());
        }
      }

      if (_dic.TryGetValue("name", out object _name)) {
        _finder_name = _name.ToString();
      }

      // Maps the exact strings "open", "close" and "end". Any other value, including a missing
      // key, logs an error and leaves _e_status_type unchanged, which on a fresh object is the
      // enum's zero value.
      string _status_string = json_dic_parse.parse_str("status", _dic);
      if ("open" == _status_string) {
        _e_status_type = e_hidden_dungeon_status_type.e_open;
      }
      else if ("close" == _status_string) {
        _e_status_type = e_hidden_dungeon_status_type.e_close;
      }
      else if ("end" == _status_string) {
        _e_status_type = e_hidden_dungeon_status_type.e_end;
      }
      else {
        Debug.LogError("status is invalid. status:\"" + _status_string + "\"");
      }

      Debug.Log("hidden dungeon info - id:" + _id + ", _uuid:" + _uuid + ", _finder_name:" + _finder_name + ", _expire_tm:" + _expire_tm + ", _boss_id:" + _boss_id + ", _boss_hp_curr:" + _boss_hp_curr + ", _e_status_type:" + _e_status_type);
    }
  }

  /// <summary>
  /// A finished dungeon's total score, number of joins, and the winners of each reward group.
  /// </summary>
  public class st_hidden_dungeon_result {
    public uint                               _total_score;
    /// <summary>
    /// Stays 1 unless the info list carries a third entry.
    /// </summary>
    public uint                               _join_cnt = 1;
    public List <string>[]                    _group_reward_winners;

    public st_hidden_dungeon_result() {
      // One list slot per reward group. A slot stays null until read finds winners for that group.
      _group_reward_winners = new List <string>[(uint)e_hidden_dungeon_group_reward.count];
    }

    /// <summary>
    /// Expects a list of two lists. Element 0 holds one account id list per reward group, in group
    /// order. Element 1 is an info list whose entry 1 is the total score and whose optional entry 2
    /// is the join count; entry 0 is not read. Example: [[["a1","a2"],[]],[x,"1500","4"]] gives
    /// group 0 winners a1 and a2, group 1 null, score 1500, joins 4.
    /// </summary>
    public void read(object _data) {
      #region Rwd Group
      var _top_group = (List<object>)_data;
      var _group_array = (List<object>)_top_group[0];
      var _info = (List<object>)_top_group[1];

      int i = 0;
      // The position in the outer list is the reward group index. More groups than the array
      // length throw.
      foreach (object _aid_list_in_group in _group_array) {
        var _aid_list = (List<object>)_aid_list_in_group;
        // i -> reward group type
        if (_aid_list.Count > 0) {
          _group_reward_winners[i] = new List <string>();
          foreach (object _aid in _aid_list) {
            _group_reward_winners[i].Add(_aid.ToString());
          }
        }
        ++i;
      }
      #endregion // Rwd Group
      _total_score = uint.Parse(_info[1].ToString());

      if (_info.Count >= 3) {
        _join_cnt = uint.Parse(_info[2].ToString());
        Debug.Log("_join_cnt:" + _join_cnt);
      }
    }

    /// <summary>
    /// Values at or above count are rejected with an error log and a null result.
    /// </summary>
    public List <string> get_group_reward_winners(e_hidden_dungeon_group_reward _e_hd_group_reward) {
      if ((int)_e_hd_group_reward >= (int)e_hidden_dungeon_group_reward.count) {
        Debug.LogError("invalid argument - " + _e_hd_group_reward);
        return null;
      }
      return _group_reward_winners[(uint)_e_hd_group_reward];
    }
  }

  /// <summary>
  /// A point shop product id and how many times it was bought, held in ObscuredLong.
  /// </summary>
  public class st_product {
    /// <summary>
    /// -1 marks a value that has not been received. read also passes -1 as the fallback for missing
    /// keys.
    /// </summary>
    public ObscuredLong         _pointshop_id = -1;
    public ObscuredLong         _purchase_count = -1;

    public st_product() {
    }

    public void read(Dictionary <string, object> _dic) {
      _pointshop_id = json_dic_parse.parse_int64("p_id", _dic, -1L);
      _purchase_count = json_dic_parse.parse_int64("cnt", _dic, -1L);
      Debug.Log("_pointshop_id:" + _pointshop_id + " _purchase_count:" + _purchase_count);
    }
  }

  /// <summary>
  /// Decides which lobby badges show "new". It compares each entry's insert time with the last time
  /// that panel was cleared.
  /// </summary>
  public class lobby_ui_new_info {
    public long         _hero_refresh_unxs;
    public long         _collection_refresh_unxs;
    /// <summary>
    /// Unlike the other two refresh times this one is ulong, so the comparison in is_item_new
    /// happens in unsigned arithmetic.
    /// </summary>
    public ulong        _items_refresh_unxs;
    public bool         _b_Newmail;
    public bool         _b_NewAttend;
    public bool         _b_first_ui_open;

    public lobby_ui_new_info() {
    }

    /// <summary>
    /// True as soon as any owned avatar is newer than the last hero clear. An empty avatar list
    /// gives false.
    /// </summary>
    public bool is_hero_new() {
      foreach (var _avatar in web.singleton._user_info._st_avatar_list) {
        if (is_hero_avatar_new(_avatar._id)) {
          return true;
        }
      }
      return false;
    }

    public bool is_items_new() {
      foreach (var _item in web.singleton._user_info._st_item_list) {
        if (is_item_new(_item._id)) {
          return true;
        }
      }
      return false;
    }

    public bool is_collection_new() {
      foreach (var _item in web.singleton._user_info._st_avatar_book_list) {
        if (is_collection_avatar_new(_item._index)) {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// An unknown id gives false. The insert time must be strictly later than the clear time.
    /// Example: cleared at 1000, an avatar inserted at 1000 is not new but one inserted at 1001 is.
    /// </summary>
    public bool is_hero_avatar_new(string _avatar_id) {
      var st_avatar               = web.singleton._user_info.get_st_avatar(_avatar_id);
      if (null == st_avatar) {
        return false;
      }

      if (st_avatar._insert_unxs <= _hero_refresh_unxs) {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Same rule as is_hero_avatar_new, but looks up the avatar book by index and uses the
    /// collection clear time.
    /// </summary>
    public bool is_collection_avatar_new(uint _avatar_index) {
      var st_avatar_book          = web.singleton._user_info.get_st_avatar_book(_avatar_index);
      if (null == st_avatar_book) {
        return false;
      }

      if (st_avatar_book._insert_unxs <= _collection_refresh_unxs) {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Same rule as is_hero_avatar_new, but uses the item list and the items clear time.
    /// </summary>
    public bool is_item_new(string _item_id) {
      var st_item                 = web.singleton._user_info.get_st_item(_item_id);
      if (null == st_item) {
        return false;
      }

      if (st_item._insert_unxs <= _items_refresh_unxs) {
        return false;
      }
      return true;
    }

    /// <summary>
    /// No timestamp is involved. The badge shows whenever at least one buddy entry is in the
    /// accept-wait state.
    /// </summary>
    public bool is_buddy_new() {
      var _aid_list = web.singleton._user_info._st_buddy_infos.get_aid_list(st_buddy.e_type.e_accept_wait);
      if (null != _aid_list && 0 < _aid_list.Count) {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Moves the clear time to the server's current time. Everything inserted up to now stops
    /// counting as new, while later insertions still count.
    /// </summary>
    public void clear_hero_new() {
      _hero_refresh_unxs = util.server_unix_now_sec();
    }

    public void clear_collection_new() {
      _collection_refresh_unxs = util.server_unix_now_sec();
    }

    public void clear_items_new() {
      _items_refresh_unxs = util.server_unix_now_sec();
    }
  }

  /// <summary>
  /// A count of uses together with the time of the latest use.
  /// </summary>
  public class st_event_record : IPacket {
    public uint           _cnt;
    public uint           _latest_unxs;

    public st_event_record() {
    }

    public void read(Dictionary <string, object> _dic) {
      _cnt = json_dic_parse.parse_uint("cnt", _dic);
      // The "latest" time is read as uint, so it must fit in 32 bits.
      _latest_unxs = json_dic_parse.parse_uint("latest", _dic);
    }

    /// <summary>
    /// Both the stored latest time and the server's current time are converted with
    /// util.get_days_from_begin_unxs relative to _begin_unxs. When the two results differ, the
    /// count and latest time are zeroed. When they match, the record is left as is.
    /// </summary>
    public void refresh_info(uint _begin_unxs) {
      uint _diff_unxs = util.get_days_from_begin_unxs(_begin_unxs, _latest_unxs);
      uint _now_unxs = util.get_days_from_begin_unxs(_begin_unxs, util.server_unix_now_sec());
      if (_diff_unxs != _now_unxs) {
        _cnt = 0;
        _latest_unxs = 0;
      }
    }

    /// <summary>
    /// Copies both values from another record. A null argument leaves this record unchanged.
    /// </summary>
    public void update(st_event_record _info) {
      if (null == _info) {
        return;
      }
      _cnt = _info._cnt;
      _latest_unxs = _info._latest_unxs;
    }
  }

  /// <summary>
  /// VIP experience and level, plus one usage record per limited action.
  /// </summary>
  public class st_vip {
    public uint                   _exp;
    public uint                   _level;
    public st_event_record        _exchange_st_event_record           = new st_event_record(); // 거래소 이벤트 기록.
    public st_event_record        _charge_st_event_record             = new st_event_record(); // 에너지 충전 이벤트 기록.
    public st_event_record        _sp_charge_st_event_record          = new st_event_record(); // 스태미나 충전 이벤트 기록.
    public st_event_record        _crusader_st_event_record           = new st_event_record(); // 성전 이벤트 기록.
    public st_event_record        _level_up_pay_st_event_record       = new st_event_record(); // 레벨업 보상 이벤트 기록.
    public st_event_record        _pvp_cooltime_st_event_record       = new st_event_record(); // 신규비무 초기화 이벤트 기록.
    public st_event_record        _tpvp_cooltime_st_event_record      = new st_event_record(); // 천하재패 초기화 이벤트 기록.
    public st_event_record        _pvp_reset_count_st_event_record    = new st_event_record(); // 신규비무 카운트 초기화 이벤트 기록.
    public st_event_record        _tpvp_reset_count_st_event_record   = new st_event_record(); // 천하재패 카운트 초기화 이벤트 기록.

    public st_vip() {}

    public void read(Dictionary <string, object> _dic) {
      _exp                    = json_dic_parse.parse_uint("exp", _dic);
      _level                  = json_dic_parse.parse_uint("lv", _dic);
      // The exchange and charge dictionaries go straight to read without a null check. The next
      // three are read only when present, so a missing one keeps its previous record.
      _exchange_st_event_record.read(json_dic_parse.parse_dic("exchange", _dic));
      _charge_st_event_record.read(json_dic_parse.parse_dic("charge", _dic));
      var _sp_charge_dic      = json_dic_parse.parse_dic("sp_charge", _dic);
      if (null != _sp_charge_dic) {
        _sp_charge_st_event_record.read(_sp_charge_dic);
      }
      var _crusader_dic       = json_dic_parse.parse_dic("crusader", _dic);
      if (null != _crusader_dic) {
        _crusader_st_event_record.read(_crusader_dic);
      }
      var _pay_dic            = json_dic_parse.parse_dic("pay", _dic);
      if (null != _pay_dic) {
        _level_up_pay_st_event_record.read(_pay_dic);
      }
      // These four fields are replaced by whatever parse_ipacket returns, not filled in place. Any
      // reference to the old record held elsewhere stops seeing updates.
      _pvp_cooltime_st_event_record = json_dic_parse.parse_ipacket <st_event_record>("pvp_ct", _dic);
      _tpvp_cooltime_st_event_record = json_dic_parse.parse_ipacket <st_event_record>("tpvp_ct", _dic);
      _pvp_reset_count_st_event_record = json_dic_parse.parse_ipacket <st_event_record>("pvp_cnt", _dic);
      _tpvp_reset_count_st_event_record = json_dic_parse.parse_ipacket <st_event_record>("tpvp_cnt", _dic);
    }
  }

  /// <summary>
  /// First-purchase records, one for the account and one for the day.
  /// </summary>
  public class st_first_purchase {
    public st_event_record        _account_st_event_record = new st_event_record(); // 첫 구매 이벤트 기록.
    public st_event_record        _day_st_event_record     = new st_event_record(); // 장기 첫 구매 이벤트 기록.
    public st_first_purchase() {}

    public void read(Dictionary <string, object> _dic) {
      var _account_dic        = json_dic_parse.parse_dic("acc", _dic);
      // A missing or empty dictionary leaves the existing record untouched, so its previous count
      // survives.
      if (null != _account_dic && 0 < _account_dic.Count) {
        _account_st_event_record.read(_account_dic);
      }
      var _day_dic            = json_dic_parse.parse_dic("day", _dic);
      if (null != _day_dic && 0 < _day_dic.Count) {
        _day_st_event_record.read(_day_dic);
      }
    }
  }

  /// <summary>
  /// A PvP opponent. It can be read from a short dictionary, or from a positional list that also
  /// builds a full user_info.
  /// </summary>
  public class st_opponent : IPacket {
    public string               _id = String.Empty;
    public uint                 _rank;
    public uint                 _win_count;
    public int                  _leader_idx = -1;       // special 초기화.
    public user_info            _user_info;

    public st_opponent()
    {}

    /// <summary>
    /// The dictionary form sets only id, rank and wins. _user_info stays as it was.
    /// </summary>
    public void read(Dictionary <string, object> _dic) {
      _id = json_dic_parse.parse_str("id", _dic);
      _rank = json_dic_parse.parse_uint("r", _dic, 0u);
      _win_count = json_dic_parse.parse_uint("w", _dic, 0u);
      Debug.Log("_id:" + _id + " _rank:" + _rank + " _win_count:" + _win_count);
    }

    /// <summary>
    /// The list must hold at least seven entries in this order: id, rank, wins, exp, delegate
    /// avatar index, nickname, team list. The MoveNext results are not checked. Number fields that
    /// fail TryParse become 0.
    /// </summary>
    public void read(List <object> _list) {
      var _iter = _list.GetEnumerator();

      // A fresh user_info, player and delegate avatar are built first, so the later assignments
      // have objects to fill.
      _user_info = new user_info();
      _user_info._st_player = new st_player();
      _user_info._st_player._st_delegate_avatar = new st_delegate_avatar();

      _iter.MoveNext();
      _id = _iter.Current.ToString();
      _iter.MoveNext();
      uint.TryParse(_iter.Current.ToString(), out _rank);
      _iter.MoveNext();
      uint.TryParse(_iter.Current.ToString(), out _win_count);
      _iter.MoveNext();
      uint _exp;
      uint.TryParse(_iter.Current.ToString(), out _exp);
      _iter.MoveNext();
      uint _ava_idx;
      uint.TryParse(_iter.Current.ToString(), out _ava_idx);
      _iter.MoveNext();

      string _nickname = _iter.Current.ToString();
      _iter.MoveNext();
      var _top_list = (List < object >)_iter.Current;
      uint _array = 0;
      // Each team entry is [leader slot, avatar list]. _leader_idx ends with the last team's
      // leader slot. The offset given to read_pvp_avatars grows by 200 per team: team 0 gets 0,
      // team 1 gets 200, team 2 gets 400.
      for (int i = 0; i < _top_list.Count; ++i) {
        var _avatar_list = (List < object >)_top_list[i];
        int.TryParse(_avatar_list[0].ToString(), out _leader_idx);

        _user_info.read_pvp_avatars(_leader_idx, (List < object >)_avatar_list[1], i, _array);
        _array += 200;
      }

      _user_info._aid = _id;
      _user_info._st_player._exp = (ulong)_exp;
      _user_info._st_player._name = _nickname;
      _user_info._st_player._st_delegate_avatar._ava_idx = _ava_idx;

      // The same rank and win count are copied into both the pvp2 and tpvp records.
      _user_info._st_pvp2_info = new st_pvp2_info();
      _user_info._st_pvp2_info._rank = _rank;
      _user_info._st_pvp2_info._win_cnt = _win_count;

      _user_info._st_tpvp_info = new st_tpvp_info();
      _user_info._st_tpvp_info._rank = _rank;
      _user_info._st_tpvp_info._win_cnt = _win_count;

      // Runs last, after all teams' avatars have been loaded into _user_info.
      _user_info.build_avatar_default_weapon();
    }
  }
}
