/*
 * Holds one avatar row of a game data table and moves it to and from a binary stream. write_file
 * emits the fields in a fixed order, and read_file reads them back in that same order. read_file
 * then calls build_pre_load, which looks each skill id up in table_skill.singleton. Display
 * helpers resolve the name, prefix and description ids through table_string.singleton and pick a
 * class icon sprite name from info_class and info_battle_type. Skill helpers gather the five main
 * skill slots into lists, and has_valid_evolution_info asks table_avatar.singleton whether
 * evolution rows exist for this avatar's id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;

//------------------------------------------------------------------------------
//  avatar 에 대한 정보를 보관하는 클래스입니다.

/// <summary>
/// Table Data 
/// ver.0.1.3
/// </summary>
public class info_avatar
{
    // 기본 속성
	public int info_id;				// avatarID
	public int info_grade;			// 배치 등급
	public int info_series_id;		// 시리즈 ID
	public int info_index;			// 시리즈 내부 표시 순서
	public int info_name_id; 			// avatar 명칭 ID //에디터에선 구현하지 않음.
	public int info_prefix_01_id;		// avatar 접두사 ID
	public int info_prefix_02_id;		// avatar 접두사 ID
	public int info_prefix_03_id;		// avatar 접두사 ID
	
	// 강화
	public int info_max_enchant; //최대 강화 단계
	public int info_enchant_id; //강화 ID

	// 성장
	public int info_max_level; //최대 레벨
	public int info_transcend_level; //초월레벨
	public int info_exp_type; //경험치 표
	public int info_exp_transmit; //전직 비용.

	// 속성
	public ZENVOVIA.e_class info_class; // 병과
	public ZENVOVIA.e_battle_type info_battle_type; // 기갑 타입
	public ZENVOVIA.e_avatar_special_type info_special_type; // MOB 등 의 특수 형태
	public ZENVOVIA.e_atk info_attack_type; // 공격 타입.
	public ZENVOVIA.e_elem info_element; // 속성

    //set
	public int info_set_id;
	public int info_set_group_id;

	//skill
	public int info_base_skill;
	public int info_base_sub_skill;
	public int info_leader_skill;
    public int info_active_skill;
    public int info_assistant_skill;
    public int info_passive_skill;
    public int info_weapon_skill;
	public int info_subelement_skill;

	// 스텟
	public float info_atk_speed;
	public int info_ATK;
	public int info_PHY_DEF;
	public int info_MAG_DEF;
	public int info_HP;
	public int info_RECOVERY_HP; // bonus 20130716
	public float info_critical_damage; // bonus 20130716
	public int info_critical_rate; // bonus 20130716
	public int info_dodge_rate; // bonus 20130716
	public int info_hit_rate; // bonus 20130716

	// 리소스
	public int info_weight_lv_id;
	public int info_weight_en_id;
	public int info_attack01_cnt;
	public int info_attack02_cnt;
	public int info_soul_max; //소울게이지.

	public ZENVOVIA.e_weapon info_weapon_type; // 사용 무기 타입.
	public int info_weapon;
	public int info_socket_min;
	public int info_socket_max;
	public int info_weapon_set; // 세트 웨폰

    // 치장품
    public ZENVOVIA.e_figure_view_type info_figure_view; // 치장품을 보여주는 방식에 대한 정의
    public int info_figure_scene_id;    // 치장품 scene
    public ZENVOVIA.e_collection_type info_release; // 배치 모드
	public int info_release_group;       // 친밀도 계열의 오픈 방식이 될 시 필요로한 그룹.

    // 스토리
    public int info_story_id;           // 스토리 ID
    public int info_ai_index;           // ai 인덱스

	// 리소스
	public int info_res_avatar;		    //캐릭터의 리소스 id
	public int info_res_wings;			//avatar에게 장착될 부속품(ex.날개) 리소스 id
	public int info_res_container;		//	avatar에게 장착될 리소스 id
	public int info_atlas;				//캐릭터의 아틀라스 리소스 id
	/// <summary>
	/// Starts as string.Empty rather than null because write_file passes it to
	/// BinaryWriter.Write(string), which throws on null. The string goes out length-prefixed.
	/// </summary>
	public string info_icon = string.Empty;				//캐릭터의 아틀라스 리소스 id
	public ZENVOVIA.e_portrait_type info_dialog_camera;//대화시에 보여줌 캐릭터 모습을 찍는 카메라 리소스 id
	public ZENVOVIA.e_portrait_type info_preview_camera;	//캐릭터 환경설정과 동료 화면에 보여줄 캐릭터 모습을 찍는 카메라 리소스 id
	public ZENVOVIA.e_object_type info_object;				//캐릭터 종류 (MOB, OFFICER)
	public float info_avatar_size;			//캐릭터 크기. 보틀 사이즈와 연동해서 사용된다.
	public int info_desc_id;              // 보틀 설명 ID

    // Pre Load 리스트
    public List<int> _pre_load = new List<int>();

	//skill
	public List<int> _lst_skill = new List<int>();

	// 진화
	public int info_transcend_type;
	/// <summary>
	/// Defaults to -1. Like info_avatar_evolution and _pre_load, it is not part of the binary
	/// record, so neither write_file nor read_file touches it.
	/// </summary>
	public int _evolution_group_id = -1;

	public info_avatar_evolution info_avatar_evolution;

	public int info_default_weapon;
	public int info_show_weapon;
	public int info_cost;

	//--------------------------------------------------------------------------
	/// <summary>
	/// 이하 데이터형 파일 함수
	/// Ver.0.1.3
	/// </summary>
	/// <param name="p_writer"></param>
	//--------------------------------------------------------------------------
    public void write_file( BinaryWriter p_writer )
    {
        // Fields go out in a fixed order that read_file must mirror exactly, since the file
        // carries no field names or tags.
        p_writer.Write(info_id);
        p_writer.Write(info_grade);
        p_writer.Write(info_series_id);
        p_writer.Write(info_index);
        p_writer.Write(info_name_id);
        p_writer.Write(info_prefix_01_id);
        p_writer.Write(info_prefix_02_id);
        p_writer.Write(info_prefix_03_id);
        p_writer.Write(info_max_enchant);
        p_writer.Write(info_enchant_id);
        p_writer.Write(info_max_level);
        p_writer.Write(info_transcend_level);
        p_writer.Write(info_exp_type);
        p_writer.Write(info_exp_transmit);
        // Each enum is narrowed to a byte, so a value above 255 would lose its high bits and read
        // back as a different number.
        p_writer.Write((byte)info_class);
        p_writer.Write((byte)info_battle_type);
        p_writer.Write((byte)info_special_type);
        p_writer.Write((byte)info_attack_type);
        p_writer.Write((byte)info_element);
        p_writer.Write(info_set_id);
		p_writer.Write(info_set_group_id);
        p_writer.Write(info_base_skill);
        p_writer.Write(info_base_sub_skill);
        p_writer.Write(info_leader_skill);
        p_writer.Write(info_active_skill);
        p_writer.Write(info_assistant_skill);
        p_writer.Write(info_passive_skill);
        p_writer.Write(info_weapon_skill);
        p_writer.Write(info_subelement_skill);
        // info_atk_speed and info_critical_damage are floats written as 4-byte singles, so
        // read_file must use ReadSingle at the same positions.
        p_writer.Write(info_atk_speed);
        p_writer.Write(info_ATK);
        p_writer.Write(info_PHY_DEF);
        p_writer.Write(info_MAG_DEF);
        p_writer.Write(info_HP);
        p_writer.Write(info_RECOVERY_HP);
        p_writer.Write(info_critical_damage);
        p_writer.Write(info_critical_rate);
        p_writer.Write(info_dodge_rate);
        p_writer.Write(info_hit_rate);
        p_writer.Write(info_weight_lv_id);
        p_writer.Write(info_weight_en_id);
        p_writer.Write(info_attack01_cnt);
        p_writer.Write(info_attack02_cnt);
        p_writer.Write(info_soul_max);
        p_writer.Write((byte)info_weapon_type);
        p_writer.Write(info_weapon);
        p_writer.Write(info_socket_min);
        p_writer.Write(info_socket_max);
		p_writer.Write(info_weapon_set);
		p_writer.Write((byte)info_figure_view);
        p_writer.Write(info_figure_scene_id);
        p_writer.Write((byte)info_release);
        p_writer.Write(info_release_group);
        p_writer.Write(info_story_id);
        p_writer.Write(info_ai_index);
        p_writer.Write(info_res_avatar);
        p_writer.Write(info_res_wings);
        p_writer.Write(info_res_container);
        p_writer.Write(info_atlas);
        p_writer.Write(info_icon);
        p_writer.Write((byte)info_dialog_camera);
        p_writer.Write((byte)info_preview_camera);
        p_writer.Write((byte)info_object);
        p_writer.Write(info_avatar_size);
        p_writer.Write(info_desc_id);

        // skill list
        p_writer.Write(_lst_skill.Count);
        // The skill list is length-prefixed: a 32-bit count, then one 32-bit id per entry. An
        // empty list writes just 0. Example: ids 101 and 205 write 2, 101, 205.
        for (int i = 0; i < _lst_skill.Count; ++i)
        {
            p_writer.Write(_lst_skill[i]);
        }

		// These four fields follow the variable-length list, so a reader reaches them only after
		// consuming exactly count skill ids.
		p_writer.Write( info_transcend_type );
		p_writer.Write ( info_default_weapon );
		p_writer.Write ( info_show_weapon );
		p_writer.Write ( info_cost );
    }

    /// <summary>
    /// Reads one record in exactly write_file's order, so any mismatch in order or type shifts
    /// every later field. It ends by calling build_pre_load, which means table_skill.singleton is
    /// consulted while the avatar row loads.
    /// </summary>
    public void read_file( BinaryReader p_reader )
    {
        info_id = p_reader.ReadInt32();
        info_grade = p_reader.ReadInt32();
        info_series_id = p_reader.ReadInt32();
        info_index = p_reader.ReadInt32();
        info_name_id = p_reader.ReadInt32();
        info_prefix_01_id = p_reader.ReadInt32();
        info_prefix_02_id = p_reader.ReadInt32();
        info_prefix_03_id = p_reader.ReadInt32();
        info_max_enchant = p_reader.ReadInt32();
        info_enchant_id = p_reader.ReadInt32();
        info_max_level = p_reader.ReadInt32();
        info_transcend_level = p_reader.ReadInt32();
        info_exp_type = p_reader.ReadInt32();
        info_exp_transmit = p_reader.ReadInt32();
        // Each byte is cast back to its enum type. A byte that matches no member still becomes
        // that numeric enum value.
        info_class = (ZENVOVIA.e_class)p_reader.ReadByte();
        info_battle_type = (ZENVOVIA.e_battle_type)p_reader.ReadByte();
        info_special_type = (ZENVOVIA.e_avatar_special_type)p_reader.ReadByte();
        info_attack_type = (ZENVOVIA.e_atk)p_reader.ReadByte();
        info_element = (ZENVOVIA.e_elem)p_reader.ReadByte();
        info_set_id = p_reader.ReadInt32();
		info_set_group_id = p_reader.ReadInt32();
        info_base_skill = p_reader.ReadInt32();
        info_base_sub_skill = p_reader.ReadInt32();
        info_leader_skill = p_reader.ReadInt32();
        info_active_skill = p_reader.ReadInt32();
        info_assistant_skill = p_reader.ReadInt32();
        info_passive_skill = p_reader.ReadInt32();
        info_weapon_skill = p_reader.ReadInt32();
        info_subelement_skill = p_reader.ReadInt32();
        info_atk_speed = p_reader.ReadSingle();
        info_ATK = p_reader.ReadInt32();
        info_PHY_DEF = p_reader.ReadInt32();
        info_MAG_DEF = p_reader.ReadInt32();
        info_HP = p_reader.ReadInt32();
        info_RECOVERY_HP = p_reader.ReadInt32();
        info_critical_damage = p_reader.ReadSingle();
        info_critical_rate = p_reader.ReadInt32();
        info_dodge_rate = p_reader.ReadInt32();
        info_hit_rate = p_reader.ReadInt32();
        info_weight_lv_id = p_reader.ReadInt32();
        info_weight_en_id = p_reader.ReadInt32();
        info_attack01_cnt = p_reader.ReadInt32();
        info_attack02_cnt = p_reader.ReadInt32();
        info_soul_max = p_reader.ReadInt32();
        info_weapon_type = (ZENVOVIA.e_weapon)p_reader.ReadByte();
        info_weapon = p_reader.ReadInt32();
        info_socket_min = p_reader.ReadInt32();
        info_socket_max = p_reader.ReadInt32();
		info_weapon_set = p_reader.ReadInt32();
        info_figure_view = (ZENVOVIA.e_figure_view_type)p_reader.ReadByte();
        info_figure_scene_id = p_reader.ReadInt32();
        info_release = (ZENVOVIA.e_collection_type)p_reader.ReadByte();
        info_release_group = p_reader.ReadInt32();
        info_story_id = p_reader.ReadInt32();
        info_ai_index = p_reader.ReadInt32();
        info_res_avatar = p_reader.ReadInt32();
        info_res_wings = p_reader.ReadInt32();
        info_res_container = p_reader.ReadInt32();
        info_atlas = p_reader.ReadInt32();
        // ReadString expects the length-prefixed form that BinaryWriter.Write(string) produced in
        // write_file.
        info_icon = p_reader.ReadString();
        info_dialog_camera = (ZENVOVIA.e_portrait_type)p_reader.ReadByte();
        info_preview_camera = (ZENVOVIA.e_portrait_type)p_reader.ReadByte();
        info_object = (ZENVOVIA.e_object_type)p_reader.ReadByte();
        info_avatar_size = p_reader.ReadSingle();
        info_desc_id = p_reader.ReadInt32();

        // skill list
        int count = p_reader.ReadInt32();
        // A count of 0 reads no ids, and the reader goes straight on to the trailing four fields.
        for (int i = 0; i < count; ++i)
        {
            int value = p_reader.ReadInt32();
            _lst_skill.Add(value);
        }

		info_transcend_type = p_reader.ReadInt32 ();
		info_default_weapon = p_reader.ReadInt32 ();
		info_show_weapon = p_reader.ReadInt32 ();

		info_cost = p_reader.ReadInt32 ();
		info_weapon_set = info_show_weapon;
        // Runs last so that every skill field, including the list, is already filled when
        // build_pre_load looks the ids up.
        build_pre_load();
    }

    /// <summary>
    /// prefix 01 name 을 구한다.
    /// </summary>
    public string get_prefix_01_name()
    {
        string v_out_string = string.Empty;
        // An id of 0 or below means no prefix and yields an empty string without touching the
        // string table. The other prefix getters and get_name follow the same rule.
        if (0 < info_prefix_01_id)
        {
            v_out_string = table_string.singleton.get_string_by_key(info_prefix_01_id);
        }

        return v_out_string;
    }

    /// <summary>
    /// prefix 02 name 을 구한다.
    /// </summary>
    public string get_prefix_02_name()
    {
        string v_out_string = string.Empty;
        if (0 < info_prefix_02_id)
        {
            v_out_string = table_string.singleton.get_string_by_key(info_prefix_02_id);
        }

        return v_out_string;
    }

    /// <summary>
    /// prefix 03 name 을 구한다.
    /// </summary>
    public string get_prefix_03_name()
    {
        string v_out_string = string.Empty;
        if (0 < info_prefix_03_id)
        {
            v_out_string = table_string.singleton.get_string_by_key(info_prefix_03_id);
        }

        return v_out_string;
    }

    /// <summary>
    /// name string 을 구한다.
    /// </summary>
    public string get_name()
    {
        string v_out_string = string.Empty;
        if (0 < info_name_id)
        {
            v_out_string = table_string.singleton.get_string_by_key(info_name_id);
        }

        return v_out_string;
    }

    /// <summary>
    /// prefix 나열 string 을 구한다.
    /// </summary>
    public string get_prefix_name()
    {
        // Joins the three prefixes in order, each followed by one space and skipped when empty.
        // Example: prefix 01 is "A", prefix 02 has id 0 and prefix 03 is "B", which gives "A B ".
        string v_prefix_01_name = get_prefix_01_name();
        string v_prefix_02_name = get_prefix_02_name();
        string v_prefix_03_name = get_prefix_03_name();

        string v_out_string = string.Empty;
        if (!string.IsNullOrEmpty(v_prefix_01_name)) { v_out_string += v_prefix_01_name; v_out_string += " "; }
        if (!string.IsNullOrEmpty(v_prefix_02_name)) { v_out_string += v_prefix_02_name; v_out_string += " "; }
        if (!string.IsNullOrEmpty(v_prefix_03_name)) { v_out_string += v_prefix_03_name; v_out_string += " "; }

        return v_out_string;
    }

    /// <summary>
    /// prefix + name string 을 구한다.
    /// </summary>
    public string get_full_name()
    {
        string v_prefix_string = get_prefix_name();
        string v_name_string = get_name();

        string v_out_string = string.Empty;
        // The prefix string already ends in a space, so the name is appended directly. With no
        // prefix, a single space goes in front instead. Example: prefixes "A B " and name "N" give
        // "A B N", while no prefixes give " N".
        if (!string.IsNullOrEmpty(v_prefix_string)) { v_out_string = v_prefix_string; }
        else { v_out_string += " "; }
        v_out_string += v_name_string;
        return v_out_string;
    }

	/// <summary>
	/// description 문자열을 구한다.
	/// </summary>
	/// <returns></returns>
	public string get_desc_string() {
		// Unlike the name getters, this passes info_desc_id to the lookup with no check for 0 or
		// negative ids.
		return table_string.singleton.get_string_by_key(info_desc_id);
	}

	/// <summary>
	/// 클래스 별 아이콘 스프라이트의 이름을 반환한다.
	/// </summary>
	/// <returns></returns>
	public string get_class_icon() {
		// Returns an empty string for any class other than the four handled below.
		string className = string.Empty;
		if (info_class == ZENVOVIA.e_class.COMBATANT) 
		{
			// Combatants split on battle type: DEALER gets the berserker sprite, and every other
			// battle type gets the warrior sprite.
			if (info_battle_type == ZENVOVIA.e_battle_type.DEALER) 
			{
				className = "ui_classBerserker_icon";
			}
			else
			{
				className = "ui_classWarriors_icon";
			}
		}
		else if (info_class == ZENVOVIA.e_class.GUNNER) 
		{
			className = "ui_classGun_icon";
		}
		else if (info_class == ZENVOVIA.e_class.MAGE)
		{
			className = "ui_classMagic_icon";
		}
		else if (info_class == ZENVOVIA.e_class.CLERIC)
		{
			className = "ui_classHealers_icon";
		}
		return className;
	}

	/// <summary>
	/// Pre Load 리스트 생성
	/// </summary>
    public void build_pre_load()
    {
		// Checks each skill id above 0 against table_skill.singleton.find_data, reusing this one
		// local for every lookup. A missing base skill is logged and ends the method at once, so
		// no later slot or list entry is checked. Missing sub, leader, active and list skills are
		// logged and skipped. Missing assistant, passive, weapon and subelement skills are skipped
		// without a log.
		info_skill effectSkill = null;

		if (0 < info_base_skill) {
			effectSkill = table_skill.singleton.find_data (info_base_skill);

			if(effectSkill == null){
				Debug.Log(string.Format("Avt {0} : Skill : {1}", info_id, info_base_skill));
				return;
			}

			if (0 < effectSkill.info_id)
			{

			}
		}

		if (0 < info_base_sub_skill) {
			effectSkill = table_skill.singleton.find_data (info_base_sub_skill);
			
			if(effectSkill == null){
				Debug.Log(string.Format("Avt {0} : Skill : {1}", info_id, info_base_sub_skill));
			}
			else if (0 < effectSkill.info_id)
			{

			}
		}

		if (0 < info_leader_skill) {
			effectSkill = table_skill.singleton.find_data (info_leader_skill);
			
			if(effectSkill == null){
				Debug.Log(string.Format("Avt {0} : Skill : {1}", info_id, info_leader_skill));
			}
			else if (0 < effectSkill.info_id)
			{
				
			}
		}

        if (0 < info_active_skill)
        {
			effectSkill = table_skill.singleton.find_data (info_active_skill);

			if(effectSkill == null){
				Debug.Log(string.Format("Avt {0} : Skill : {1}", info_id, info_active_skill));
			}
			else if (0 < effectSkill.info_id)
            {
				
            }
        }

        if (0 < info_assistant_skill)
        {
			effectSkill = table_skill.singleton.find_data (info_assistant_skill);

            if (effectSkill != null && 0 < effectSkill.info_id)
            {
				
			}
        }

        if (0 < info_passive_skill)
        {
			effectSkill = table_skill.singleton.find_data (info_passive_skill);

			if(effectSkill != null && effectSkill.info_id > 0) 
			{
				
            }
        }

        if (0 < info_weapon_skill)
        {
			effectSkill = table_skill.singleton.find_data (info_weapon_skill);

			if(effectSkill != null && effectSkill.info_id > 0)
			{
				
			}
        }
        
		if (0 < info_subelement_skill)
		{
			effectSkill = table_skill.singleton.find_data (info_subelement_skill);
			
			if(effectSkill != null && effectSkill.info_id > 0)
			{
				
			}
		}
        
		// Entries of 0 or below in _lst_skill are ignored. An id that is not found is logged, and
		// the loop moves on to the next entry.
		for(int i = 0; i < _lst_skill.Count; ++i) 
		{
			int id = _lst_skill [i];
			
			if (0 < id) 
			{
				effectSkill = table_skill.singleton.find_data (id);
				
				if(effectSkill == null){
					Debug.Log(string.Format("Avt {0} : Skill : {1}", info_id, id));
					continue;
				}
				
				if (0 < effectSkill.info_id)
				{
					
				}
			}
		}
    }

	public bool has_valid_evolution_info() {
		// Two separate lookups keyed by this avatar's info_id through table_avatar.singleton.
		List<info_avatar_evolution> lst_previous_avatar_evolution = table_avatar.singleton.find_avatar_evolution_info_list (info_id);
		List<info_avatar_evolution> lst_target_avatar_evolution = table_avatar.singleton.find_avatar_pre_evolution_info_list (info_id);

		// Returns false only when both lookups return null. A non-null list counts as valid even
		// when it is empty.
		if (lst_previous_avatar_evolution == null && lst_target_avatar_evolution == null) {
			return false;
		}
		return true;
	}

    // 아바타의 스킬 정보를 리스트 형태로 반환합니다.
    public List<skill_data> get_skill_data_list()
    {
        // Builds one skill_data for each main slot whose id is above 0, in the order active,
        // assistant, leader, passive, weapon. Base, sub, subelement and _lst_skill ids are left
        // out. Example: active 10, assistant 0 and passive 30 give two entries, active 10 then
        // passive 30.
        List<skill_data> lst_skill_data = new List<skill_data>();

        if (0 < info_active_skill)
        {
            skill_data skillData = new skill_data();

            skillData._id = info_active_skill;
            skillData._type = e_skill_type.active;

            lst_skill_data.Add(skillData);
        }

        if (0 < info_assistant_skill)
        {
            skill_data skillData = new skill_data();

            skillData._id = info_assistant_skill;
            skillData._type = e_skill_type.assistant;

            lst_skill_data.Add(skillData);
        }

        if (0 < info_leader_skill)
        {
            skill_data skillData = new skill_data();

            skillData._id = info_leader_skill;
            skillData._type = e_skill_type.leader;

            lst_skill_data.Add(skillData);
        }

        if (0 < info_passive_skill)
        {
            skill_data skillData = new skill_data();

            skillData._id = info_passive_skill;
            skillData._type = e_skill_type.passive;

            lst_skill_data.Add(skillData);
        }

        if (0 < info_weapon_skill)
        {
            skill_data skillData = new skill_data();

            skillData._id = info_weapon_skill;
            skillData._type = e_skill_type.weapon;

            lst_skill_data.Add(skillData);
        }

        return lst_skill_data;
    }

    /// <summary> 아바타의 스킬 인덱스 정보를 리스트 형태로 반환한다. </summary>
    public List<int> get_skill_index_list()
    {
        // Uses the same slots, order and above-0 filter as get_skill_data_list but returns bare
        // ids, so the two lists line up index by index.
        List<int> skillIndexList = new List<int>();

        if (0 < info_active_skill)
        {
            skillIndexList.Add(info_active_skill);
        }

        if (0 < info_assistant_skill)
        {
            skillIndexList.Add(info_assistant_skill);
        }

        if (0 < info_leader_skill)
        {
            skillIndexList.Add(info_leader_skill);
        }

        if (0 < info_passive_skill)
        {
            skillIndexList.Add(info_passive_skill);
        }

        if (0 < info_weapon_skill)
        {
            skillIndexList.Add(info_weapon_skill);
        }

        return skillIndexList;
    }

    public int get_skill_index(e_skill_type p_skill_type)
    {
        // Returns the slot's stored id as it is, including 0 or negative values. Any skill type
        // not in the switch yields 0.
        switch (p_skill_type)
        {
            case e_skill_type.active:
                return info_active_skill;
            case e_skill_type.assistant:
                return info_assistant_skill;
            case e_skill_type.leader:
                return info_leader_skill;
            case e_skill_type.passive:
                return info_passive_skill;
            case e_skill_type.weapon:
                return info_weapon_skill;
        }
        return 0;
    }
}
