/*
 * Helper methods on the partial mgr_gui that turn game enums and server result codes into sprite
 * names and localized text, and decide time-based eligibility for attendance rewards and guild
 * worship. Those checks read the player record under FenteRio.web.singleton._user_info and compare
 * it against FenteRio.util.server_now_localtime() and a reset-hour constant from table_common.
 * check_attendance_month can zero the attendance counters that check_attendance_recv and
 * check_get_vip_attendance then read. get_dps computes a team-power score, which set_sort_dps
 * caches in sort_value1 for sort_hero_by_dps to order by. The remaining members build shop
 * requests and sale texts, report inventory counts, forward SNS and login steps, and pick the UI
 * language.
 */
using UnityEngine;
using System.Collections.Generic;
using FenteRio;
using System;
using System.Security.Cryptography;

public partial class mgr_gui : MonoBehaviour
{	
	/////////////////////////////////////////////////////////////////////
	public string get_elem_icon( ZENVOVIA.e_elem p_elem )
	{
		// Stays empty for any element not listed below, such as ALL, so callers get an empty
		// sprite name.
		string str_ret = string.Empty;

		switch( p_elem )
		{
		case ZENVOVIA.e_elem.FIRE	:	
		{
			// string.Format with no arguments just returns the literal sprite name.
			str_ret = string.Format( "sp_Elem_01" );
		}
			break;
		case ZENVOVIA.e_elem.DARK	:
		{
			str_ret = string.Format( "sp_Elem_05" );
		}
			break;
		case ZENVOVIA.e_elem.LIGHT	:	
		{
			str_ret = string.Format( "sp_Elem_04" );
		}
			break;
		case ZENVOVIA.e_elem.WATER	:
		{
			str_ret = string.Format( "sp_Elem_02" );
		}
			break;
		case ZENVOVIA.e_elem.WOOD	:
		{
			str_ret = string.Format( "sp_Elem_03" );
		}
			break;
		}
		return str_ret;
	}

	/// <summary>
	/// Determines whether this instance is not enough inven then showmsg.
	/// </summary>
	/// <returns><c>true</c> if this instance is not enough inven then showmsg; otherwise, <c>false</c>.</returns>
	public bool is_not_enough_inven_then_showmsg()
	{
		// The avatar inventory is tested first, so if both inventories are full only the avatar
		// message is shown.
		if( FenteRio.web.singleton._user_info.is_not_enough_avatar_inven() == true )
		{
			string msgStr = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.ERROR_MSG_SHOP_FULL_INVENTORY_AVATAR );
			singleton.show_msg( e_ui_msg_type._e_normal, msgStr, e_ui_msg._e_ok, null, null, null );						
			// True means a message was shown and the caller should stop the purchase or
			// acquisition it was about to do.
			return true;
		}
		else if ( FenteRio.web.singleton._user_info.is_not_enough_item_inven() == true )
		{
			string msgStr = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.ERROR_MSG_SHOP_FULL_INVENTORY_ITEM );
			singleton.show_msg( e_ui_msg_type._e_normal, msgStr, e_ui_msg._e_ok, null, null, null );						
			return true;
		}

		return false;
	}
	
	//월마다 최초1회 출석을 했는지
	/// <summary>
	/// Check_attendances the month.
	/// </summary>
	/// <returns><c>true</c> if this instance is check_attendance_month; otherwise, <c>false</c>.</returns>
	public bool check_attendance_month()
	{
		// Returns true only when the month rollover resets the attendance counters in the branch
		// below. The reset in the same-month branch also clears the counters but leaves this
		// false.
		bool bInitFlag = false;
		
		if (_cur_attendance_time.Month != FenteRio.util.server_now_localtime().Month) // user_info 시간과 월이 다를때
		{			
			// Adding one month to the stored attendance time and matching the current month means
			// the stored month is exactly the previous one.
			System.DateTime dt = _cur_attendance_time;
			dt = dt.AddMonths(1);
			if (dt.Month == FenteRio.util.server_now_localtime().Month) // 바로전달과 같은 월이라면
			{
				// On the first day of the new month the reset waits for _attendance_reset_time,
				// used as an hour. For example, with the stored time in March, now April 1 and a
				// reset hour of 5, hour 3 gives false and hour 6 gives true.
				if( FenteRio.util.server_now_localtime().Day == 1 )// 서버시간이 1일
				{	
					if (_attendance_reset_time <= FenteRio.util.server_now_localtime().Hour) // 서버 출석부 리셋 시간이 지났다면
					{
						//서버 출석부 리셋시간이 지났으면 1일 체크, 초기화 플레그 true
						bInitFlag = true;
					}
					else //아니면 false
						bInitFlag = false;
				}
				else if(FenteRio.util.server_now_localtime().Day > 1) // 서버시간이 1일 이상이면
				{
                    bInitFlag = true;
				}
				else
					bInitFlag = false;
			}
			else
			{
				// A gap of more than one month always resets.
				bInitFlag = true;
			}
		}
		else
		{
			//출석부 초기화 시간 리셋 시간이 넘었거나 같으면 그대로 달을 가지고 있음
			System.DateTime tempDateTime = FenteRio.util.server_now_localtime();
			
			// Before the reset hour on day 1, the stored month is moved back one, so the days
			// before the reset still count as the previous month.
			if(tempDateTime.Day == 1 && _attendance_reset_time > tempDateTime.Hour)
			{
				//1일이면서 리셋 시간이 안지났으면 현재 출석부 월을 -1달을 저장 , 접속이 자주 발생하지 않아서 한달 이상의 시간차이로 초기화를 해주여야 한다.
				_cur_attendance_time = _cur_attendance_time.AddMonths(-1); 
			}
			
			int nAttendanceInfoMonth = FenteRio.web.singleton._user_info._st_player._st_attend_info._last_reward_time.Month;
			
			// If the last reward month differs from the attendance month, the counters and VIP
			// flag are cleared and the month is resynchronised to now. bInitFlag is not set here.
			if(nAttendanceInfoMonth != _cur_attendance_time.Month)
			{
				FenteRio.web.singleton._user_info._st_player._st_attend_info._reward_count = 0;
				FenteRio.web.singleton._user_info._st_player._st_attend_info._last_reward_vip = false;
				
				_cur_attendance_time = FenteRio.util.server_now_localtime();
			}
		}
		
		if( bInitFlag )
		{
			// Clears the reward progress and VIP flag and restamps the attendance time, so the
			// next month's rewards start from day 1.
			FenteRio.web.singleton._user_info._st_player._st_attend_info._reward_count = 0;
			FenteRio.web.singleton._user_info._st_player._st_attend_info._last_reward_vip = false;
			_cur_attendance_time = FenteRio.util.server_now_localtime();
		}
		
		return bInitFlag;
	}		
	/// <summary>
	/// Checks the attendance recv.
	/// </summary>
	/// <returns><c>true</c> if this instance is not reward yet, it can recv = 1, reward already = 2,  can't recv = -1 return; otherwise, <c>false</c>.</returns>
	/// <param name="p_reward">P_reward.</param>
	public int check_attendance_recv(FenteRio.info_attend_reward p_reward)
	{
		// Returns 1 when this day can be claimed now, and 2 when this day is already claimed but
		// its VIP bonus can still be taken. Returns 0 when the day is not due yet, and -1 when it
		// can no longer be claimed.
		int ai = (int)p_reward.info_day;
		FenteRio.st_attend_info userAttendInfo =  FenteRio.web.singleton._user_info._st_player._st_attend_info;
		System.DateTime dtTemp = FenteRio.util.server_now_localtime();
		
		//신규 //출석 리워드를 받은 바가 없으면 출석 리워드를 받을 수 있음.
		if(userAttendInfo._last_reward_time.Year == 1970 && ai == 1)
			return 1;
		
		// Despite its name, this value is compared with hours throughout and marks when a new
		// attendance day begins.
		int add_attendance_index = (int)table_common.singleton.get_constant( ZENVOVIA.e_constant.CONSTANT_ATTENDANCE_EVENT_RESET_HOUR ); // 특정 시간부터 출석부 적용
		
		// Days before the player's current reward count are already past.
		if(userAttendInfo._reward_count > ai) //유저의 출석부 리워드가 받을 수 있는 출석 리워드가 앞서 있으면 신규 출석부 이벤트 진행 불가
			return -1;

		// This day is the one most recently claimed, so only the VIP bonus can be offered for it.
		if(userAttendInfo._reward_count == ai)
		{
			// Only the day of the month is compared. For example, a claim on Jan 31 plus one day
			// gives Feb 1, which matches when today is the 1st.
			System.DateTime dtRecved = userAttendInfo._last_reward_time.AddDays(1);
			if(dtRecved.Day == dtTemp.Day) //현재 날짜가 마지막 리워드 받은 날짜랑 다음날이면(날짜가 바뀌었다.
			{
				// On the next calendar day, a claim made at or after the reset hour still covers
				// today until the reset hour. For example, with a reset at 5, a claim on the 10th
				// at 20h followed by a check on the 11th at 3h is the same attendance day.
				if(userAttendInfo._last_reward_time.Hour >= add_attendance_index && dtTemp.Hour < add_attendance_index) // 마지막 리워드를 받은 날이 적용시간 이후이고 받을려는 날이 적용시간 이전이면
				{
					// The VIP bonus needs the bonus untaken, a reward VIP level above zero, and a
					// player VIP level at least that high.
					if( userAttendInfo._last_reward_vip == false &&  (int)p_reward.info_vip_level >0 &&  FenteRio.web.singleton._user_info._st_player._st_vip._level >= (uint)p_reward.info_vip_level ) //vip이벤트를 받지 않았고  오늘이 vip출석부날이면 받을 수 잇음.
						return 2; // 받을 수 있다. => 2
					else
						return -1; // 못받는다.
				}
				else 
					return -1; // 못받는다.
			}
			else if(userAttendInfo._last_reward_time.Day == dtTemp.Day) //날짜는 같지만 출석부 리셋 지점을 넘기지 않았다.
			{
				// A claim before the reset hour followed by the reset passing today means a new
				// attendance day has started, so the old day is closed.
				if(userAttendInfo._last_reward_time.Hour < add_attendance_index && dtTemp.Hour >= add_attendance_index) // 오늘 이미 리셋지점을 넘어 버림 받을 수 없다.
					return -1;
				
				if( userAttendInfo._last_reward_vip == false &&  (int)p_reward.info_vip_level >0 &&  FenteRio.web.singleton._user_info._st_player._st_vip._level >= (uint)p_reward.info_vip_level )
					return 2; // 받을 수 있다. => 2
				else
					return -1; // 못받는다.
			}
			else // 둘다 아님 받을 수 없다.
				return -1;
		}
		else if(userAttendInfo._reward_count+1 == ai)
		{
			// This is the next unclaimed day. It opens once the attendance day has turned over
			// since the last claim.
			System.DateTime dtRecved = userAttendInfo._last_reward_time.AddDays(1);
			if(dtRecved.Day == dtTemp.Day) // 마지막 리워드 받은 날짜랑 비교했을때 날짜가 바뀌였다.
			{
				
				// On the next calendar day it opens only from the reset hour on, and returns 0
				// before that.
				if(dtTemp.Hour >= add_attendance_index) // 신규 출석 이벤트 가능
					return 1;
				
				return 0;
			}
			else if(userAttendInfo._last_reward_time.Day == dtTemp.Day)
			{
				// On the same calendar day it opens only if the last claim was before the reset
				// hour and the hour has now passed it.
				if(userAttendInfo._last_reward_time.Hour < add_attendance_index && dtTemp.Hour >= add_attendance_index)
					return 1;
				return 0;
			}
			else
				return 1; // 받을 수 있다.
		}
		else if(userAttendInfo._reward_count+1 < ai)
		{
			// Days are claimed strictly in order, so anything beyond the next day waits.
			return 0;	// 무조건 그다음에 있는 아이템만 바로 받을 수 있다. 건너띄기 없음.
			
		}
		return 0;		// 예외 상황에서도 리턴값 보장
	}
	public bool check_get_vip_attendance(FenteRio.info_attend_reward p_reward)
	{
		// Follows the same rules as the already-claimed branch of check_attendance_recv, returning
		// true where that returns 2. It has no 1970 check, and any other reward count gives false.
		int ai = (int)p_reward.info_day;
		FenteRio.st_attend_info userAttendInfo =  FenteRio.web.singleton._user_info._st_player._st_attend_info;
		System.DateTime dtTemp = FenteRio.util.server_now_localtime();
		
		int add_attendance_index = (int)table_common.singleton.get_constant( ZENVOVIA.e_constant.CONSTANT_ATTENDANCE_EVENT_RESET_HOUR ); // 특정 시간부터 출석부 적용
		
		if(userAttendInfo._reward_count == ai)
		{
			System.DateTime dtRecved = userAttendInfo._last_reward_time.AddDays(1);
			if(dtRecved.Day == dtTemp.Day) //현재 날짜가 마지막 리워드 받은 날짜랑 다음날이면(날짜가 바뀌었다.
			{
				if(userAttendInfo._last_reward_time.Hour >= add_attendance_index && dtTemp.Hour < add_attendance_index) // 마지막 리워드를 받은 날이 적용시간 이후이고 받을려는 날이 적용시간 이전이면
				{
					if( userAttendInfo._last_reward_vip == false &&  (int)p_reward.info_vip_level >0 &&  FenteRio.web.singleton._user_info._st_player._st_vip._level >= (uint)p_reward.info_vip_level ) //vip이벤트를 받지 않았고  오늘이 vip출석부날이면 받을 수 잇음.
						return true; // 받을 수 있다.
					else
						return false; // 못받는다.
				}
				else 
					return false; // 못받는다.
			}
			else if(userAttendInfo._last_reward_time.Day == dtTemp.Day) //날짜는 같지만 출석부 리셋 지점을 넘기지 않았다.
			{
				if(userAttendInfo._last_reward_time.Hour < add_attendance_index && dtTemp.Hour >= add_attendance_index) // 오늘 이미 리셋지점을 넘어 버림 받을 수 없다.
					return false;
				
				if( userAttendInfo._last_reward_vip == false &&  (int)p_reward.info_vip_level >0 &&  FenteRio.web.singleton._user_info._st_player._st_vip._level >= (uint)p_reward.info_vip_level )
					return true; // 받을 수 있다.
				else
					return false; // 못받는다.
			}
			else // 둘다 아님 받을 수 없다.
				return false;
		}
		return false;
	}
	
	
	public Color get_element_color(ZENVOVIA.e_elem p_val)
	{
		// Starting from white means any channel the string does not supply stays at 1. For
		// example, "1|0|0" gives opaque red.
		Color ret = Color.white;
		string str_temp = string.Empty;
		// Each element's color is read from a localized table entry and parsed as numbers, not
		// shown as text.
		if(p_val == ZENVOVIA.e_elem.ALL) // 없음
		{
			str_temp = string.Empty;
		}
		else if(p_val == ZENVOVIA.e_elem.FIRE) // 불
		{
			
			str_temp = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_PROPERTY_FIRE );
		}
		else if(p_val == ZENVOVIA.e_elem.WATER) // 물
		{
			str_temp = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_PROPERTY_WATER );
		}
		else if(p_val == ZENVOVIA.e_elem.WOOD) // 나무
		{
			str_temp = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_PROPERTY_TREE );
		}
		else if(p_val == ZENVOVIA.e_elem.LIGHT) // 빛
		{
			str_temp = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_PROPERTY_LIGHT );
		}
		else if(p_val == ZENVOVIA.e_elem.DARK) // 어둠
		{
			str_temp = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR_PROPERTY_DARK );
		}
		
		// The localized string holds color channels split by '|', filled in order as r, g, b, a.
		// For example "1|0.5|0|1" gives orange. ALL gives an empty string, and float.Parse then
		// throws on it. More than four parts go out of range.
		string[] strTemps = str_temp.Split('|');
		
		for(int i = 0 ; i < strTemps.Length; i++)
		{
			string str = strTemps[i];
			// The Color indexer maps 0 to 3 onto r, g, b and a. The invariant culture keeps '.' as
			// the decimal separator on every device locale.
			ret[i] = float.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
		}
		
		return ret;
	}

	public string get_string_dungeon_difficult( util_dungeon.dungeon_slot_info p_dungeon )
	{
		string strRet = string.Empty;

		// The slot only chooses between the two label sets. The difficulty itself is always read
		// from mgr_dungeon_map. A slot with episode info uses the five-step episode difficulty;
		// otherwise the easy/normal/hard dungeon difficulty is used.
		if( p_dungeon != null && p_dungeon.get_info_episode() != null )
		{
			if( mgr_dungeon_map.singleton._current_episode_difficulty_enum == e_episode_difficulty.DIFFICULTY1 )
			{
				strRet = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.DIFFICULTY_1_TEXT );
			}
			else if( mgr_dungeon_map.singleton._current_episode_difficulty_enum == e_episode_difficulty.DIFFICULTY2 )
			{
				strRet = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.DIFFICULTY_2_TEXT );
			}
			else if( mgr_dungeon_map.singleton._current_episode_difficulty_enum == e_episode_difficulty.DIFFICULTY3 )
			{
				strRet = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.DIFFICULTY_3_TEXT );
			}
			else if( mgr_dungeon_map.singleton._current_episode_difficulty_enum == e_episode_difficulty.DIFFICULTY4 )
			{
				strRet = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.DIFFICULTY_4_TEXT );
			}
			else if( mgr_dungeon_map.singleton._current_episode_difficulty_enum == e_episode_difficulty.DIFFICULTY5 )
			{
				strRet = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.DIFFICULTY_5_TEXT );
			}
			

			// An episode difficulty outside DIFFICULTY1 to DIFFICULTY5 returns an empty string
			// without falling back to the dungeon difficulty.
			return strRet;
		}
		

		if( mgr_dungeon_map.singleton._current_dungeon_difficulty_enum == e_dungeon_difficulty.EASY )
		{
			strRet = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.EASY_MODE );
		}
		else if( mgr_dungeon_map.singleton._current_dungeon_difficulty_enum == e_dungeon_difficulty.NORMAL )
		{
			strRet = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.NORMAL_MODE );
		}
		else if( mgr_dungeon_map.singleton._current_dungeon_difficulty_enum == e_dungeon_difficulty.HARD )
		{
			strRet = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.HRAD_MODE );
		}

		return strRet;
	}
	
	public string get_string_dungeon_difficult()
	{
		// Same dungeon-difficulty lookup as the fallback of the overload above, without looking at
		// a slot. Unmatched values give an empty string.
		string strRet = string.Empty;

		if( mgr_dungeon_map.singleton._current_dungeon_difficulty_enum == e_dungeon_difficulty.EASY )
		{
			strRet = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.EASY_MODE );
		}
		else if( mgr_dungeon_map.singleton._current_dungeon_difficulty_enum == e_dungeon_difficulty.NORMAL )
		{
			strRet = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.NORMAL_MODE );
		}
		else if( mgr_dungeon_map.singleton._current_dungeon_difficulty_enum == e_dungeon_difficulty.HARD )
		{
			strRet = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.HRAD_MODE );
		}

		return strRet;
	}	
	public string get_string_episode_difficult()
	{
		string strRet = string.Empty;
		
		// Every episode level uses the hard-mode text as its prefix. Formatting an enum inserts
		// its member name, so DIFFICULTY3 yields the hard-mode text followed directly by
		// "DIFFICULTY3".
		string difficultyName=table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.HRAD_MODE);;
		if( mgr_dungeon_map.singleton._current_episode_difficulty_enum == e_episode_difficulty.DIFFICULTY1 )
		{
			strRet = string.Format("{0}{1}",difficultyName,e_episode_difficulty.DIFFICULTY1);
		}
		else if( mgr_dungeon_map.singleton._current_episode_difficulty_enum == e_episode_difficulty.DIFFICULTY2 )
		{
			strRet = string.Format("{0}{1}",difficultyName,e_episode_difficulty.DIFFICULTY2);
		}
		else if( mgr_dungeon_map.singleton._current_episode_difficulty_enum == e_episode_difficulty.DIFFICULTY3 )
		{
			strRet = string.Format("{0}{1}",difficultyName,e_episode_difficulty.DIFFICULTY3);
		}
		else if( mgr_dungeon_map.singleton._current_episode_difficulty_enum == e_episode_difficulty.DIFFICULTY4 )
		{
			strRet = string.Format("{0}{1}",difficultyName,e_episode_difficulty.DIFFICULTY4);
		}
		else if( mgr_dungeon_map.singleton._current_episode_difficulty_enum == e_episode_difficulty.DIFFICULTY5 )
		{
			strRet = string.Format("{0}{1}",difficultyName,e_episode_difficulty.DIFFICULTY5);
		}
		
		return strRet;
	}

	/// <summary>
	/// Gets the type of the member.
	/// </summary>
	/// <returns>The member type.</returns>
	/// <param name="p_grade">P_grade.</param>
	public string get_member_type(e_GUILD_MEMBER_GRADE p_grade)
	{
		// Grades not listed below return an empty string.
		string p_type = string.Empty;
		switch(p_grade)
		{
		case e_GUILD_MEMBER_GRADE.JUNIOR : p_type = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.GUILD_MEMBER_TEXT );
			break;
		case e_GUILD_MEMBER_GRADE.SENIOR : p_type = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.GUILD_OFFICER_TEXT );
			break;
		case e_GUILD_MEMBER_GRADE.MASTER : p_type = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.GUILD_LEADER_TEXT );
			break;
		}
		return p_type;
	}
	/// <summary>
	/// Gets the sprite name of the guild icon.
	/// </summary>
	/// <returns>The guild icon sprite name.</returns>
	/// <param name="p_icon_id">P_icon_id.</param>
	public string get_guild_icon(string p_icon_id)
	{
		string prife = "skill_";
		string path = string.Empty;
		// int.Parse throws on a null or non-numeric id. Ids outside 1 to 37 fall back to 1, and D3
		// pads to three digits, so "7" gives "skill_007" and "40" gives "skill_001".
		int tempindex = int.Parse(p_icon_id);
		if(tempindex < 1 || 37 < tempindex)
			tempindex = 1;
		
		path = string.Format("{0}{1}", prife, tempindex.ToString("D3"));
		return path;
	}
	

	/// <summary>
	/// Checks the worship chance_ daily.
	/// </summary>
	/// <returns><c>true</c> if this instance is check worship chance_ daily; otherwise, <c>false</c>.</returns>
	public bool check_WorshipChance_Daily()
	{
		bool ret = false;
		DateTime lastTime = FenteRio.web.singleton._user_info._st_player._st_guild_worship._last_worship_time;
		DateTime lastTime_add1Day = FenteRio.web.singleton._user_info._st_player._st_guild_worship._last_worship_time.AddDays(1);
		DateTime currentTime = FenteRio.util.server_now_localtime();
		
		// Uses the same reset hour as attendance, so a worship chance and an attendance day turn
		// over together.
		int nResetTime = (int)table_common.singleton.get_constant( ZENVOVIA.e_constant.CONSTANT_ATTENDANCE_EVENT_RESET_HOUR ); // 특정 시간부터 적용
		
		// Last worship yesterday by day of month: available once today's hour reaches the reset
		// hour. For example, with a reset at 5, hour 4 gives false and hour 5 gives true.
		if(lastTime_add1Day.Day == currentTime.Day)//마지막으로 받은 날짜가 끝난 날짜와 현재 날짜가 같으면 아직 받을 수 있다.
		{
			if(currentTime.Hour >= nResetTime ) //or 리셋시간이 지났다면
			{
				ret = true;
			}
			else 
				ret = false;
		}
		else if(lastTime.Day == currentTime.Day)//마지막으로 받은 날짜가 현재 날짜와 같다면 받을 수 없다.
		{
			// Worship earlier today is only cleared if it happened before the reset hour and the
			// reset has since passed.
			if(lastTime.Hour < nResetTime && currentTime.Hour >= nResetTime) //or 서버 리셋시간이 지났다면
			{
				ret = true;
			}
			else 
				ret = false;
		}
		else //날짜가 다르면 횟수 초기화
		{
			// Any other day of month means at least two days have passed, so the chance is open.
			ret = true;
		}
		return ret;
	}
	
	public string get_str_guild_msg(string p_str)
	{
		string p_msg = string.Empty;
		        
        // Keys are the result strings sent by the guild server.
        switch(p_str)
		{
		case "GuildNotFound" : 
			p_msg = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.MSG_GUILD_NO_EXIST );
			break;
		case "ApplicationBlocked" : 
			p_msg = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.NO_REQUEST_TEXT );
			break;
		case "MaxMember" : 
			p_msg = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.ERR_MSG_GUILD_MAX_MEMBER );
			break;
		case "MaxApplication" : 
			p_msg = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.MSG_GUILD_MAX_REQUEST_LIST );
			break;
		case "DuplicatedApplication" : 
			p_msg = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.GUILD_REQUEST_JOIN_ALREADY );
			break;
		case "Fail" : 
			p_msg = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.ERR_MSG_GUILD_SYSTEM );
			break;
		case "NotAuthorized" : 
			p_msg = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.MSG_GUILD_NOT_AUTHORIZED );
			break;
		case "OtherGuildMember" : 
			p_msg = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.MSG_OTHER_GUILD_MEMBER );
			break;
		case "NotEmptyGuildMember":
			p_msg = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.ERR_MSG_GUILD_BROKE_UP );
			break;
		case "TargetNoGuildMember" :
			p_msg = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.ERR_MSG_TARGET_NO_GUILD_MEMBER );
			break;
		case "GuildMember" :
			p_msg = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.MSG_ALREADY_GUILD_MEMBER );
			break;
		default :
			// Unknown codes are returned unchanged, so the raw code is shown rather than nothing.
			p_msg = p_str;
			break;
		}		
		return p_msg;
	}

	public void destroy_lobby_title()
	{
		// The list keeps its entries after destruction. Unity reports destroyed objects as null,
		// which is_open_content treats as open content.
		foreach( GameObject obj in _list_title_obj ) {
			if( obj != null )
				DestroyObject( obj );
		}		
	}

	// 팀 DPS를 구한다
	public int get_dps( obj_container __con )
	{
		double ret = 0;
		
		double dpsNormal = 0;
		double dpsCritical = 0;
		double dpsHp = 0;
		double dpsSkill = 0;
		
		
		// Each of attack, critical rate, critical damage and hit rate is scaled by its table
		// factor. Attack speed gets its own factor and becomes the divisor below.
		float atkSpeed = (float)table_common.singleton.get_constant( ZENVOVIA.e_constant.CONSTANT_ATK_FACTOR ) * __con._stat.get_atk();
		float criRate = (float)table_common.singleton.get_constant( ZENVOVIA.e_constant.CONSTANT_CRI_RATE_FACTOR ) * __con._stat.get_critical_rate();
		float criDmg = (float)table_common.singleton.get_constant( ZENVOVIA.e_constant.CONSTANT_CRI_DAMAGE_FACTOR ) * __con._stat.get_critical_damage();
		float hitRate = (float)table_common.singleton.get_constant( ZENVOVIA.e_constant.CONSTANT_HIT_RATE_FACTOR ) * __con._stat.get_hit_rate();
		float wAtkSpeed = (float)table_common.singleton.get_constant( ZENVOVIA.e_constant.CONSTANT_ATK_SPEED_FACTOR ) * __con._stat.get_atk_speed();
		
		// For example, with all factors 1, the four stats 100, 10, 50 and 40, and a weighted
		// attack speed of 2: (100+10+50+40)/2*4 = 400.
		float dmg = (atkSpeed + criRate + criDmg + hitRate) / wAtkSpeed * 4;
		dpsNormal = dmg;
		
		double bossLevelWeight = table_common.singleton.get_constant( ZENVOVIA.e_constant.CONSTANT_CALC_HIT_RATE_LEVEL_WEIGHT );
		double bossLevelCorrection = table_common.singleton.get_constant( ZENVOVIA.e_constant.CONSTANT_CALC_HIT_RATE_LEVEL_CORRECTION );
		// Each defense ratio is def/(def + level weight + correction), which lies between 0 and 1
		// for non-negative stats.
		double phyDefRateRecritical = __con._stat.get_phy_def() / (__con._stat.get_phy_def() + bossLevelWeight + bossLevelCorrection);
		double magDefRateRecritical = __con._stat.get_mag_def() / (__con._stat.get_mag_def() + bossLevelWeight + bossLevelCorrection);
		// Dividing by 2.2 keeps defRate above zero even when both ratios approach 1. Ratios of 0.5
		// and 0.6 give 1 - 1.1/2.2 = 0.5.
		double defRate = 1.0d - (phyDefRateRecritical + magDefRateRecritical) / 2.2f;
		// Dodge removes at most half, so this factor stays between 0.5 and 1.
		double dodgeRateRecritical = 1.0d - __con._stat.get_dodge_rate() / (__con._stat.get_dodge_rate() + bossLevelWeight + bossLevelCorrection) * 0.5d;
		// HP divided by both factors gives an effective HP. For example, 1000 HP with factors 0.5
		// and 0.8 gives 2500, and the step below turns that into 125.
		double witHp = __con.get_hp() / (defRate * dodgeRateRecritical);
		
		dpsHp = witHp / 20;
		
		//팀 파워
		//필살기
		double wtActive = table_common.singleton.get_constant( ZENVOVIA.e_constant.CONSTANT_TEAM_POWER_ACTIVE_WEIGHT );
		// Each skill slot adds its weight times the skill's level, and an empty slot adds 0.
		if(__con._skill._active != null)
		{
			wtActive *= __con._skill._active._info.get_skill_level();
		}
		else
			wtActive = 0;
		
		//보조스킬
		double witAssistant = table_common.singleton.get_constant( ZENVOVIA.e_constant.CONSTANT_TEAM_POWER_ASSISTANTSKILL_WEIGHT );
		if(__con._skill._assistant != null)
		{
			witAssistant *= __con._skill._assistant._info.get_skill_level();
		}
		else
			witAssistant = 0;
		
		//패시브
		double witPassive = table_common.singleton.get_constant( ZENVOVIA.e_constant.CONSTANT_TEAM_POWER_PASSIVESKILL_WEIGHT );
		if(__con._skill._passive != null)
		{
			witPassive *= __con._skill._passive._info.get_skill_level();
		}
		else
			witPassive = 0;
		
		//무기스킬
		double witWeapon = table_common.singleton.get_constant( ZENVOVIA.e_constant.CONSTANT_TEAM_POWER_WEAPONSKILL_WEIGHT );
		if(__con._skill._weapon != null)
		{
			witWeapon *= __con._skill._weapon._info.get_skill_level();
		}
		else
			witWeapon = 0;
		
		double wLeader = table_common.singleton.get_constant( ZENVOVIA.e_constant.CONSTANT_TEAM_POWER_LEADERSKILL_WEIGHT );
		if(__con._skill._leader != null)
		{
			// The leader weight is a percentage bonus on the whole sum, so 20 gives 1.2. Without a
			// leader skill the factor is 1.
			wLeader = (100 + wLeader ) / 100;
		}
		else
			wLeader = 1;
		
		dpsSkill = wtActive + witAssistant + witPassive + witWeapon;
		// dpsCritical stays 0 and adds nothing. The cast truncates toward zero, and the result is
		// also kept in _current_team_dps.
		_current_team_dps = (int)((dpsNormal + dpsCritical + dpsHp + dpsSkill) * wLeader);
		
		return _current_team_dps;
	}
	

    void set_sort_dps(obj_container p_con)
    {
        p_con.sort_value1 = 0;
        // Caching the score here means the comparator does not recompute get_dps on every
        // comparison.
        p_con.sort_value1 = (ulong)singleton.get_dps(p_con);
    }
	// 정렬방식 dps 정렬
	public static int compare__avatar_dps_ascending(obj_container p_avt_1, obj_container p_avt_2)
	{
        ulong dps1 = p_avt_1.sort_value1;
        ulong dps2 = p_avt_2.sort_value1;

        // Negating the comparison orders the highest score first.
        return -dps1.CompareTo( dps2 );

	}
	void sort_hero_by_dps(List<obj_container>	p_avatar_list)
	{
        // Reads only sort_value1, so set_sort_dps must have run on each entry before sorting.
        p_avatar_list.Sort(compare__avatar_dps_ascending);
    }
	
	public void send_reccomand_shop_req()
	{
		
		List<FenteRio.st_recommend_item> ls_rcm = new List<FenteRio.st_recommend_item>();
		// 특별 상품  -> 추천 상품
		// 골드 캐쉬 등등 추가해줌
		if(_list_total_select_item == null)
			return;
		// A null selection list sends nothing.
		ls_rcm.Clear();
		
		foreach(cs_seleted_item item in _list_total_select_item)
		{
			FenteRio.st_recommend_item st = new FenteRio.st_recommend_item();
			st._id = item._code;
			st._cnt = (uint)item._count;
			st._type = item._type;
			
			// A single item with an id of zero or less abandons the whole request, and nothing is
			// sent.
			if(st._id <= 0)
				return;
			
			ls_rcm.Add(st);
		}
		
		
		// The request is sent only after every selected item has been converted.
		FenteRio.web.singleton.send_recommend_package_evaluation_req(ls_rcm);		
	}

    #region connect_sns
    public void request_msg_connect_sns()
    {
        string msg = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.ACCOUNTS_LINKED_PROGRESS);
        // Shows an OK/cancel dialog and passes this object and the method name connect_sns to
        // show_msg.
        show_msg( e_ui_msg_type._e_normal, msg, e_ui_msg._e_ok_cancel, this.gameObject, "connect_sns", null ); 
    }
    public void connect_sns()
    {
    }
    #endregion

    #region RECOMMAND_SHOP
    public void load_npc_message()
    {
        // Loads only once. Later calls return early while the list has entries.
        if(_list_npc_message.Count > 0)
            return;

        _list_npc_message.Clear();
        // Seven lines are loaded, which get_npc_message requires, as it needs more than six.
        _list_npc_message.Add( table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SHOP_SALE_MESSAGE_TEXT_1) );
        _list_npc_message.Add( table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SHOP_SALE_MESSAGE_TEXT_2) );
        _list_npc_message.Add( table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SHOP_SALE_MESSAGE_TEXT_3) );
        _list_npc_message.Add( table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SHOP_SALE_MESSAGE_TEXT_4) );
        _list_npc_message.Add( table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SHOP_SALE_MESSAGE_TEXT_5) );
        _list_npc_message.Add( table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SHOP_SALE_MESSAGE_TEXT_6) );
        _list_npc_message.Add( table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SHOP_SALE_MESSAGE_TEXT_7) );
    }
	public string get_npc_message() // NPC 메시지를 랜덤으로 돌려준다.
	{
		// With fewer than seven lines loaded, the method returns an empty string, so
		// load_npc_message must run first.
		if(_list_npc_message.Count > 6)
		{
			bool bBreak = true;
			while(bBreak)
			{
				// Range with ints excludes the upper bound. Draws repeat until the index differs
				// from the previous one, which always ends because at least seven lines exist.
				int i = UnityEngine.Random.Range(0, _list_npc_message.Count); // 리스트중 하나를 랜덤으로 선택
				if (_prev_npc_inx != i){ // 이전에 나온 메시지와 다름
					// The voice clip uses the same index, so sound and text stay paired.
					mgr_sound.singleton.play_recommand_shop_npc_sound(i);
					_prev_npc_inx = i;
					return _list_npc_message[i];
				}
			}
		}
		return string.Empty;
	}
	public string get_bar_event_message() // 보물창 이벤트 세일... 보물 창이던 뭐든 Event_Act 값이 7로 들어가 있으면 이벤트중이라고 판단한다.
	{
		xml_event_elem	 event_elem= null;
		foreach (xml_event_elem data in _xml_event_list )
		{
			if (data._str_event_act == "7")
			{
				// Uses the device clock, not server time as the attendance checks do.
				System.DateTime tempDate = System.DateTime.Now; // 현재 시간
				System.DateTime startDate = data._tm_start; // 이벤트 시작 시간
				System.DateTime endDate = data._tm_end; // 이벤트 종료 시간
				TimeSpan rstTime = endDate.Subtract(tempDate);// 나머지 시간
				
				// The event is active when start <= now < end, and the first active event with act
				// "7" wins.
				if (System.DateTime.Compare(endDate,tempDate) > 0 && System.DateTime.Compare(startDate,tempDate) <= 0)
				{
					event_elem = data;
					break;
				}
			}
		}
		
		if (event_elem== null)
			return string.Empty; // 비여있음
		
		// The first reward value is integer-divided by 100, so "1500" gives 15. A non-numeric
		// value makes int.Parse throw.
		int nSaleValue = int.Parse(event_elem._list_actRewardValues[0]) / 100;
		string str2 = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.NOW_SALE_PRICE_TEXT );
		
		// The number is placed into the localized text's {0} slot.
		return string.Format(str2, nSaleValue);
	}
	
	public string get_shop_event_message() // 상점 이벤트 세일... 상점 이던 뭐든 Event_Act 값이 8로 들어가 있으면 이벤트중이라고 판단한다.
	{
		xml_event_elem	 event_elem= null;
		foreach (xml_event_elem data in _xml_event_list )
		{
			// Same search as get_bar_event_message, but for act "8".
			if (data._str_event_act == "8")
			{
				System.DateTime tempDate = System.DateTime.Now; // 현재 시간
				System.DateTime startDate = data._tm_start; // 이벤트 시작 시간
				System.DateTime endDate = data._tm_end; // 이벤트 종료 시간
				TimeSpan rstTime = endDate.Subtract(tempDate);// 나머지 시간
				
				if (System.DateTime.Compare(endDate,tempDate) > 0 && System.DateTime.Compare(startDate,tempDate) <= 0)
				{
					event_elem = data;
					break;
				}
			}
		}
		
		if (event_elem== null)
			return string.Empty; // 비여있음
		
		// Same conversion as the bar sale: "2000" gives 20.
		int nSaleValue = int.Parse(event_elem._list_actRewardValues[0]) / 100;
		string str2 = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.NOW_SALE_PRICE_TEXT );
		
		return string.Format(str2, nSaleValue);
	}
    #endregion

    /// <summary>
    /// 컨텐츠 오픈 여부
    /// </summary>
    /// <param name="p_inx"></param>
    /// <returns></returns>
    public bool is_open_content( int p_inx )
    {
        // An index outside _list_title_obj throws. A null entry, including a destroyed one, counts
        // as open.
        GameObject lobby_title_obj = singleton._list_title_obj[p_inx];
        if(null == lobby_title_obj)
            return true;

        ui_lobby_info lobby_info = lobby_title_obj.GetComponent<ui_lobby_info>();
        // Otherwise the slot's ui_lobby_info component decides.
        return lobby_info.is_open();
    }
    public void set_destruct_effect_depth(util_fx_auto_destruct _prefab_effect, UISprite _sprite, int _i_depth)
    {
        // A missing sprite or effect leaves the effect's sorting unchanged.
        if (null == _sprite)
            return;
        if (null == _prefab_effect)
            return;

        foreach (UISortBehavior uiSorter in _prefab_effect.gameObject.GetComponentsInChildren<UISortBehavior>())
        {
            // Every sorter under the effect is placed in front of the sprite at the given queue,
            // so all its parts draw at one depth.
            uiSorter.widgetInFrontOfMe = _sprite;
            uiSorter._queue = _i_depth;
        }
    }

    public string get_weapon_holding_amount()
    {
        // 1 / 2 형식으로   보유중 무기 / 최대보유 무기 스트링으로 반환:::::  
        int nCurrInvenAmount = util_user_data.get_current_holding_amount_of_items(); // 현재 보유중 무기 수
        int nMaxInvenAmount = util_user_data.get_current_max_item_count(); // 최대 보유 가능 무기 수
        // Produces text like "<item label> (12/50)" from the current held count and the maximum.
        string retStr = string.Format( "({0}/{1})", nCurrInvenAmount, nMaxInvenAmount);
        
        retStr = string.Format("{0} {1}", table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.ITEM), retStr);
        
        return retStr;
    }
    public string get_avatar_holding_amount()
    {
        // 1 / 2 형식으로   보유중 아바타 / 최대보유 아바타 스트링으로 반환:::::
        int nCurrInvenAmount = 0;
        
        List<obj_container> ls_avat;
		
		// The count is the avatar list from the player's own control, compared with
		// _max_avatar_slot_count from the user info.
		obj_control con = mgr_obj.singleton.get_self_control();
		ls_avat = con.get_avatar_container_list_from_inven();		
		
		nCurrInvenAmount = ls_avat.Count;
		
		uint nMaxInvenAmount = web.singleton._user_info._max_avatar_slot_count;
		
		string retStr = string.Format( "({0}/{1})", nCurrInvenAmount, nMaxInvenAmount );
		retStr = string.Format("{0} {1}", table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.AVATAR), retStr);
		
		return retStr;
	}	

	public void finish_get_service_status_from_server()
	{	
		// This flag is only ever set to true here.
		_b_service_status_from_server = true;
	}
	public void connect_facebook()
	{
        // Reloads the saved login before editing it, so the fields below change the stored record.
        mgr_wrap_native.singleton.load_login_info();
        // Only proceeds when the saved method is already LM_ID_OR_FB. The reassignment below keeps
        // that value and sets the type to facebook.
        if (mgr_wrap_native.singleton._login._method == (int)e_login_method.LM_ID_OR_FB)
        {
            mgr_wrap_native.singleton._login._method = (int)e_login_method.LM_ID_OR_FB;
            mgr_wrap_native.singleton._login._type = "facebook";
            
            if (string.IsNullOrEmpty(mgr_wrap_native.singleton._login._id))
            {
                // Without a saved id, the method falls back to LM_ID_OR_P.
                mgr_wrap_native.singleton._login._method = (int)e_login_method.LM_ID_OR_P;
            }
            
            // Saves the edited login record.
            mgr_wrap_native.singleton.save_loing_info();        
		}            
	}
	
	public void request_connect_gameCenter()
	{
		// Creates the game-service panel from its resource path at the center anchor, and starts
		// it only if both the object and its component exist.
		GameObject panelObj = singleton.create_ui_by_path("res_ui_base/panel/panel_game_service", e_ui_anchor._e_center);
		if (null != panelObj)
        {
           ui_panel_game_service _panel = panelObj.GetComponent<ui_panel_game_service>();
            if (null != _panel)
            {
                _panel.start_panel();
			}
		}
	}

    public void request_sns_select_required()
    {
        // Does nothing if the SNS panel is not open.
        if (null == _pl_connect_sns)
            return;

        _pl_connect_sns.request_select_required();
    }
    
    public void on_finish_idp_change_curr()
    {
        // The processing message is hidden before the panel check, so it closes even when no SNS
        // panel exists.
        hide_type_msg( e_ui_msg_type._e_processing );
        
        if (null == _pl_connect_sns)
            return;
        
        _pl_connect_sns.on_finish_idp_change_curr();
    }
    
    public void on_finish_idp_change_past()
    {
        // Same order as on_finish_idp_change_curr: the processing message closes first, then the
        // panel is notified if it exists.
        hide_type_msg( e_ui_msg_type._e_processing );
        
        if (null == _pl_connect_sns)
            return;
        
        _pl_connect_sns.on_finish_idp_change_past();
    }


	public void request_change_language(e_language_type p_type)
	{
        // Auto picks from the device language, and the choice is not stored in PlayerPrefs.
        if(p_type == e_language_type._e_auto)
        {
            
            if(Application.systemLanguage == SystemLanguage.Korean)
			{
                m_e_lan_type = e_language_type._e_ko;				
			}
            else if(Application.systemLanguage == SystemLanguage.Indonesian)
            {
                m_e_lan_type = e_language_type._e_idn;
            }
            else if(Application.systemLanguage == SystemLanguage.Thai)
            {
                m_e_lan_type = e_language_type._e_th;
            }
            else if(Application.systemLanguage == SystemLanguage.English)
            {
                m_e_lan_type = e_language_type._e_en;
            }
            else if(Application.systemLanguage == SystemLanguage.Japanese)
            {
                // Japanese maps to English, as does any language not listed.
                m_e_lan_type = e_language_type._e_en;
            }
            else if(Application.systemLanguage == SystemLanguage.Chinese)
            {
                m_e_lan_type = e_language_type._e_ch;
            }
            else if(Application.systemLanguage == SystemLanguage.French)
            {
                m_e_lan_type = e_language_type._e_french;
            }
            else if(Application.systemLanguage == SystemLanguage.Italian)
            {
                m_e_lan_type = e_language_type._e_italy;
            }
            else if(Application.systemLanguage == SystemLanguage.Dutch)
            {
                m_e_lan_type = e_language_type._e_dut;
            }
            else if(Application.systemLanguage == SystemLanguage.Spanish)
            {
                m_e_lan_type = e_language_type._e_spain;
            }
            else if(Application.systemLanguage == SystemLanguage.Portuguese)
            {
                m_e_lan_type = e_language_type._e_portu;
            }
            else if(Application.systemLanguage == SystemLanguage.Russian)
            {
                m_e_lan_type = e_language_type._e_russia;
            }
            else if(Application.systemLanguage == SystemLanguage.Turkish)
            {
                m_e_lan_type = e_language_type._e_turky;
            }
            else
            {
                m_e_lan_type = e_language_type._e_en;
            }
            
            // The banned-word table is reloaded only on the auto path.
            table_banned_word.singleton.load_data_by_language();
        }
        else
        {
            m_e_lan_type = p_type;            

            // An explicit choice is saved under "_language" as its enum's integer value.
            PlayerPrefs.SetInt( "_language", (int)p_type);
        }
	}
}
