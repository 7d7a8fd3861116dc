using System;
using System.Globalization;
using System.IO;

using FenteRio;

/// <summary>
/// One achievement row. Dates are stored as DateTime.ToString text and read back with
/// DateTime.Parse, both in the invariant culture.
/// </summary>
public class info_achieve
{
	public int						info_id;								// id (PK)
	public int						info_before;							// 선행 컨텐츠 id
	public int						info_group;								// 업적 그룹 id
	public int						info_rank;								// 단계
	public int						info_str_id;							// 타이틀 스트링 index
	public int						info_str_sub_id;						// 타이틀 서브 스트링 index
	public int						info_goal;								// 퀘스트 목표
	public int						info_condition1;						// 플레이 조건 1
	public int						info_condition2;						// 플레이 조건 2
	public int						info_reward_id;							// 보상 id
	public int						info_reward_str;						// 보상 설명 스트링 index
	public DateTime					info_start_date;						// 업적 시작일
	public DateTime					info_end_date;							// 업적 마감일
	public DateTime					info_reward_start_date;					// 보상 지급 시작일
	public DateTime					info_reward_end_date;					// 보상 지급 마감일
	public DateTime					info_show_start_date;					// 활성화 및 표시일
	public DateTime					info_show_end_date;						// 만료일
	public e_reward_type			info_reward_type;						// 보상 종류(0:루비, 1:장비, 2:계약)
	public e_achieve_type			info_type;								// 업적 초기화 타입(1:영구, 2:마감일, 3:유저_초기화, 4:서버_초기화, 5:월간)
	public e_achieve_action_type	info_action_type;						// 업적 달성 행위 종류(0:pc_level, 1:max pc_level, 2:normal_mode, 3:hard_mode, 4:expert_mode, 5:reward, 6:charge, 7:charge%, 8:offline, 9:buff amount, 10:boss, 11:contract, 12:grade, 13:has_skill, 14:cast_skill, 15:daily_attend, 16:attend, 17:season_reward, 18:holiday_boss, 19: critical, 20:boss_critical, 21:holiday_quest, 22:cast_holiday_skill, 23:team_pc_level, 24:team_max_pc_level, 25:team_charge, 26: holiday attend, 27:result_status_A, 28:result_status_B, 29:result_status_C)
	public e_move_menu_type			info_move_menu;							// 바로가기(0:보상, 1:PC, 2:장비, 3:계약, 4:스킬, 5:스테이지, 6:뽑기, 7:연금술, 8:길드, 9:길드 초대)
	public string					info_terms_level;						// 개방레벨
	public int						info_level;
	public int						info_send_google;
	public int						info_quick_btn;							// 업적화면에서 탭에서 바로 연결 될 속성 정보 int에 0이 있으면 안됨.

	public info_achieve() { }

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(info_id);
		p_writer.Write(info_before);
		p_writer.Write(info_group);
		p_writer.Write(info_rank);
		p_writer.Write(info_str_id);
		p_writer.Write(info_str_sub_id);
		p_writer.Write(info_goal);
		p_writer.Write(info_condition1);
		p_writer.Write(info_condition2);
		p_writer.Write(info_reward_id);
		p_writer.Write(info_reward_str);
		p_writer.Write(info_start_date.ToString(CultureInfo.InvariantCulture));
		p_writer.Write(info_end_date.ToString(CultureInfo.InvariantCulture));
		p_writer.Write(info_reward_start_date.ToString(CultureInfo.InvariantCulture));
		p_writer.Write(info_reward_end_date.ToString(CultureInfo.InvariantCulture));
		p_writer.Write(info_show_start_date.ToString(CultureInfo.InvariantCulture));
		p_writer.Write(info_show_end_date.ToString(CultureInfo.InvariantCulture));

		// info_type is written before info_reward_type, which differs from the order the fields
		// are declared in. read_file follows the written order, so the two must change together.
		p_writer.Write((byte)info_type);
		p_writer.Write((byte)info_reward_type);
		p_writer.Write((byte)info_action_type);
		p_writer.Write((byte)info_move_menu);

		// info_level is not stored. read_file derives it from info_terms_level.
		p_writer.Write(info_terms_level);
		p_writer.Write(info_send_google);
		p_writer.Write(info_quick_btn);
	}

	public void read_file(BinaryReader p_reader)
	{
		info_id = p_reader.ReadInt32();
		info_before = p_reader.ReadInt32();
		info_group = p_reader.ReadInt32();
		info_rank = p_reader.ReadInt32();
		info_str_id = p_reader.ReadInt32();
		info_str_sub_id = p_reader.ReadInt32();
		info_goal = p_reader.ReadInt32();
		info_condition1 = p_reader.ReadInt32();
		info_condition2 = p_reader.ReadInt32();
		info_reward_id = p_reader.ReadInt32();
		info_reward_str = p_reader.ReadInt32();
		info_start_date = DateTime.Parse(p_reader.ReadString(), CultureInfo.InvariantCulture);
		info_end_date = DateTime.Parse(p_reader.ReadString(), CultureInfo.InvariantCulture);
		info_reward_start_date = DateTime.Parse(p_reader.ReadString(), CultureInfo.InvariantCulture);
		info_reward_end_date = DateTime.Parse(p_reader.ReadString(), CultureInfo.InvariantCulture);
		info_show_start_date = DateTime.Parse(p_reader.ReadString(), CultureInfo.InvariantCulture);
		info_show_end_date = DateTime.Parse(p_reader.ReadString(), CultureInfo.InvariantCulture);

		info_type = (e_achieve_type)p_reader.ReadByte();
		info_reward_type = (e_reward_type)p_reader.ReadByte();
		info_action_type = (e_achieve_action_type)p_reader.ReadByte();
		info_move_menu = (e_move_menu_type)p_reader.ReadByte();

		info_terms_level	= p_reader.ReadString();
		info_send_google	= p_reader.ReadInt32();
		info_quick_btn		= p_reader.ReadInt32();

		// info_terms_level is either a plain number or the name of a ZENVOVIA.e_constant. In the
		// second case the level is that constant's value from table_common, which must already be
		// loaded. A name that is not in the enum makes Enum.Parse throw.
		int level = 0;
		bool success = Int32.TryParse(info_terms_level, out level);

		if (true == success)
		{
			info_level = level;
		}
		else
		{
			ZENVOVIA.e_constant e_id = (ZENVOVIA.e_constant)Enum.Parse(typeof(ZENVOVIA.e_constant), info_terms_level);
			info_level = (int)table_common.singleton.get_constant(e_id);
		}
	}
}
