using Lidgren.Network;
using System.Net;


namespace qualalio
{

//=====================================================================================
/// <summary>
/// 길드 서버 변경 응답
/// </summary>
public class MPT_GU_GS_CHANGE_REP
{
	/// <summary>
	/// gs 정보 얻기 성공 여부
	/// </summary>
	public bool			_b_succeed;

	/// <summary>
	/// gs 코드
	/// </summary>
	public System.Int16	_gs_code;

	/// <summary>
	/// 인증키
	/// </summary>
	public System.Int32	_auth_key;

	/// <summary>
	/// gs 주소
	/// </summary>
	public IPEndPoint	_ep;

	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_GU_GS_CHANGE_REP() {}

	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		_b_succeed = _im.ReadBoolean();
		// On failure nothing else is sent. _gs_code, _auth_key and _ep keep whatever values this
		// instance already had.
		if (false == _b_succeed)
			return;
		
		_gs_code	= _im.ReadInt16();
		_auth_key	= _im.ReadInt32();
		_ep			= _im.ReadIPEndpoint();
	}

	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		_om.Write(_b_succeed);
		// The writer stops after the flag on the same condition as read. The other fields only
		// need to be set when _b_succeed is true.
		if (false == _b_succeed)
			return;
		
		_om.Write(_gs_code);
		_om.Write(_auth_key);
		_om.Write(_ep);
	}
};




//=====================================================================================
/// <summary>
/// pvp 랭킹 주변 정보 요청
/// </summary>
public class MPT_UG_PVP_TOTAL_RANK_ARROUND_REQ
{
	/// <summary>
	/// 캐릭터 번호 (나를 제외하고 가까운 순으로 요청 개수에 해당하는 캐릭터의 번호를 가져온다.)
	/// </summary>
	public System.Int32	_charid;
	
	/// <summary>
	/// 캐릭터 개수
	/// </summary>
	public System.Byte	_elem_count;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_UG_PVP_TOTAL_RANK_ARROUND_REQ() {}
		
	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		// _elem_count is one byte, so a request asks for at most 255 characters.
		_charid		= _im.ReadInt32();
		_elem_count = _im.ReadByte();
	}
	
	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		_om.Write(_charid);
		_om.Write(_elem_count);
	}
};




//=====================================================================================
/// <summary>
/// pvp 랭킹 주변 정보 요청
/// </summary>
public class MPT_GM_PVP_TOTAL_RANK_ARROUND_REQ : MPT_UG_PVP_TOTAL_RANK_ARROUND_REQ
{
	/// <summary>
	/// userid 명시해서 캐릭터 선택시 유저 선택을 위한 userid
	/// </summary>
	public System.Int32 _userid;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_GM_PVP_TOTAL_RANK_ARROUND_REQ() {}
		
	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public new void read(NetIncomingMessage _im)
	{
		// These methods hide the base ones; they do not override them. A call through an
		// MPT_UG_PVP_TOTAL_RANK_ARROUND_REQ reference runs the base version, which neither writes
		// nor reads _userid. Here _userid goes on the wire ahead of the base fields.
		_userid		= _im.ReadInt32();
		
		base.read(_im);
	}
	
	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public new void write(NetOutgoingMessage _om)
	{
		// _userid must be written before base.write so the layout matches read.
		_om.Write(_userid);
		
		base.write(_om);
	}
};




//=====================================================================================
/// <summary>
/// pvp 랭킹 주변 정보 응답
/// </summary>
public class MPT_MG_PVP_TOTAL_RANK_ARROUND_REP : MPT_GU_PVP_TOTAL_RANK_ARROUND_REP
{
	/// <summary>
	/// 유저 번호
	/// </summary>
	public System.Int32 _userid;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_MG_PVP_TOTAL_RANK_ARROUND_REP() {}
		
	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public new void read(NetIncomingMessage _im)
	{
		_userid		= _im.ReadInt32();
		// _total_rank is written here and again by base.write, so it appears twice on the wire.
		// base.read then reads the second copy over the first one. Both writes must stay, or the
		// reader falls out of step.
		_total_rank	= _im.ReadInt32();
		
		base.read(_im);
	}
	
	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public new void write(NetOutgoingMessage _om)
	{
		_om.Write(_userid);
		_om.Write(_total_rank);
		
		base.write(_om);
	}
};




//=====================================================================================
/// <summary>
/// pvp 랭킹 주변 정보 응답
/// </summary>
public class MPT_GU_PVP_TOTAL_RANK_ARROUND_REP
{
	/// <summary>
	/// 자신의 랭킹
	/// </summary>
	public System.Int32						_total_rank;
	
	/// <summary>
	/// 주변 정보
	/// </summary>
	public System.Collections.Generic.List<pvp_rank_info> _pvp_rank_info_list;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_GU_PVP_TOTAL_RANK_ARROUND_REP() {}

	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		_total_rank						= _im.ReadInt32();
		System.Byte pvp_rank_info_count	= _im.ReadByte();
		
		// With a count of 0 the list is not created. It stays null on a fresh instance, or keeps
		// earlier contents if the instance is reused.
		if ( 0 < pvp_rank_info_count )
		{
			_pvp_rank_info_list = new System.Collections.Generic.List<pvp_rank_info>();
			
			for ( int idx = 0; idx < pvp_rank_info_count; idx++ )
			{
				pvp_rank_info ri = new pvp_rank_info();
				ri.read(_im);
				_pvp_rank_info_list.Add(ri);
			}
		}
	}


	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		_om.Write(_total_rank);
		
		System.Byte pvp_rank_info_count = 0;
		if ( null != _pvp_rank_info_list )
			pvp_rank_info_count = (System.Byte)_pvp_rank_info_list.Count;
		
		_om.Write(pvp_rank_info_count);
		
		if ( 0 < pvp_rank_info_count )
		{
			foreach( pvp_rank_info ri in _pvp_rank_info_list )
				ri.write(_om);
		}
	}
};




//=====================================================================================
/// <summary>
/// pvp 랭킹 범위 안의 정보 요청
/// </summary>
public class MPT_UG_PVP_TOTAL_RANK_RANGE_REQ
{
	/// <summary>
	/// 시작 인덱스
	/// </summary>
	public System.Int32			_begin_index;

	/// <summary>
	/// 갯수
	/// </summary>
	public System.Byte			_elem_count;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_UG_PVP_TOTAL_RANK_RANGE_REQ() {}
		
	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		// _elem_count is one byte, so at most 255 entries can be asked for.
		_begin_index= _im.ReadInt32();
		_elem_count	= _im.ReadByte();
	}
	
	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		_om.Write(_begin_index);
		_om.Write(_elem_count);
	}
};




//=====================================================================================
/// <summary>
/// pvp 랭킹 범위 안의 정보 요청
/// </summary>
public class MPT_GM_PVP_TOTAL_RANK_RANGE_REQ : MPT_UG_PVP_TOTAL_RANK_RANGE_REQ
{
	/// <summary>
	/// userid 명시해서 캐릭터 선택시 유저 선택을 위한 userid
	/// </summary>
	public System.Int32 _userid;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_GM_PVP_TOTAL_RANK_RANGE_REQ() {}
		
	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public new void read(NetIncomingMessage _im)
	{
		// As with the rank-around request, this hides the base read, and _userid comes before the
		// base fields.
		_userid		= _im.ReadInt32();
		
		base.read(_im);
	}
	
	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public new void write(NetOutgoingMessage _om)
	{
		// _userid must be written before base.write so the layout matches read.
		_om.Write(_userid);

		base.write(_om);
	}
};




//=====================================================================================
/// <summary>
/// pvp 랭킹 범위 안의 정보 응답
/// </summary>
public class MPT_MG_PVP_TOTAL_RANK_RANGE_REP : MPT_MG_PVP_TOTAL_RANK_ARROUND_REP
{
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_MG_PVP_TOTAL_RANK_RANGE_REP() {}
};




//=====================================================================================
/// <summary>
/// pvp 랭킹 범위 안의 정보 응답
/// </summary>
public class MPT_GU_PVP_TOTAL_RANK_RANGE_REP : MPT_GU_PVP_TOTAL_RANK_ARROUND_REP
{
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_GU_PVP_TOTAL_RANK_RANGE_REP() {}
};




//=====================================================================================
/// <summary>
/// pvp 친구 랭킹 주변 정보 요청
/// </summary>
public class MPT_UG_PVP_BUDDY_RANK_ARROUND_REQ : MPT_UG_PVP_TOTAL_RANK_ARROUND_REQ
{
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_UG_PVP_BUDDY_RANK_ARROUND_REQ() {}
};




//=====================================================================================
/// <summary>
/// pvp 친구 랭킹 주변 정보 요청
/// </summary>
public class MPT_GM_PVP_BUDDY_RANK_ARROUND_REQ : MPT_GM_PVP_TOTAL_RANK_ARROUND_REQ
{
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_GM_PVP_BUDDY_RANK_ARROUND_REQ() {}
};




//=====================================================================================
/// <summary>
/// pvp 친구 랭킹 주변 정보 응답
/// </summary>
public class MPT_MG_PVP_BUDDY_RANK_ARROUND_REP : MPT_MG_PVP_TOTAL_RANK_ARROUND_REP
{
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_MG_PVP_BUDDY_RANK_ARROUND_REP() {}
};




//=====================================================================================
/// <summary>
/// pvp 친구 랭킹 주변 정보 응답
/// </summary>
public class MPT_GU_PVP_BUDDY_RANK_ARROUND_REP : MPT_GU_PVP_TOTAL_RANK_ARROUND_REP
{
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_GU_PVP_BUDDY_RANK_ARROUND_REP() {}
};




//=====================================================================================
/// <summary>
/// pvp 친구 랭킹 범위 안의 정보 요청
/// </summary>
public class MPT_UG_PVP_BUDDY_RANK_RANGE_REQ : MPT_UG_PVP_TOTAL_RANK_RANGE_REQ
{
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_UG_PVP_BUDDY_RANK_RANGE_REQ() {}
};




//=====================================================================================
/// <summary>
/// pvp 친구 랭킹 범위 안의 정보 요청
/// </summary>
public class MPT_GM_PVP_BUDDY_RANK_RANGE_REQ : MPT_GM_PVP_TOTAL_RANK_RANGE_REQ
{
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_GM_PVP_BUDDY_RANK_RANGE_REQ() {}
};




//=====================================================================================
/// <summary>
/// pvp 친구 랭킹 범위 안의 정보 응답
/// </summary>
public class MPT_MG_PVP_BUDDY_RANK_RANGE_REP : MPT_MG_PVP_TOTAL_RANK_RANGE_REP
{
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_MG_PVP_BUDDY_RANK_RANGE_REP() {}
};




//=====================================================================================
/// <summary>
/// pvp 친구 랭킹 범위 안의 정보 응답
/// </summary>
public class MPT_GU_PVP_BUDDY_RANK_RANGE_REP : MPT_GU_PVP_TOTAL_RANK_RANGE_REP
{
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_GU_PVP_BUDDY_RANK_RANGE_REP() {}
};




//=====================================================================================
/// <summary>
/// pvp 결과 알림 (게임 로그를 위해서)
/// </summary>
public class MPT_UG_PVP_RESULT_NOTIFY
{
	/// <summary>
	/// 캐릭터 번호
	/// </summary>
	public System.Int32	_charid;
	
	/// <summary>
	/// 자신이 이겼는지 진 건지
	/// </summary>
	public System.Boolean	_b_win;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_UG_PVP_RESULT_NOTIFY() {}
	
	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		_charid	= _im.ReadInt32();
		_b_win	= _im.ReadBoolean();
	}
	
	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		_om.Write(_charid);
		_om.Write(_b_win);
	}
};




//=====================================================================================
/// <summary>
/// pvp 결과 알림 (데이터베이스 갱신을 위해서)
/// </summary>
public class MPT_GM_PVP_RESULT_NOTIFY
{
	/// <summary>
	/// pvp 를 한 캐릭터 번호
	/// </summary>
	public System.Int32 _charid;

	/// <summary>
	/// pvp 정보
	/// </summary>
	public st_pvp_info	_st_pvp_info;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_GM_PVP_RESULT_NOTIFY() {}
	
	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		// _charid comes before the pvp info block, matching write.
		_charid = _im.ReadInt32();
		
		_st_pvp_info.read(_im);
	}
	
	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		_om.Write(_charid);
		
		_st_pvp_info.write(_om);
	}
};




//=====================================================================================
/// <summary>
/// pvp 랭킹 정보 요청
/// </summary>
public class MPT_UG_PVP_RANK_INFO_REQ
{
	/// <summary>
	/// 캐릭터 번호
	/// </summary>
	public System.Int32 _charid;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_UG_PVP_RANK_INFO_REQ() {}
	
	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		_charid = _im.ReadInt32();
	}
	
	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		_om.Write(_charid);
	}
};




//=====================================================================================
/// <summary>
/// pvp 랭킹 정보 요청
/// </summary>
public class MPT_GM_PVP_RANK_INFO_REQ
{
	/// <summary>
	///  userid 명시해서 캐릭터 선택시 유저 선택을 위한 userid
	/// </summary>
	public System.Int32 _userid;
	
	/// <summary>
	/// 캐릭터 번호
	/// </summary>
	public System.Int32 _charid;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_GM_PVP_RANK_INFO_REQ() {}
	
	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		// _userid comes before _charid, matching write.
		_userid	= _im.ReadInt32();
		_charid = _im.ReadInt32();
	}
	
	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		_om.Write(_userid);
		_om.Write(_charid);
	}
};




//=====================================================================================
/// <summary>
/// pvp 랭킹 정보 응답
/// </summary>
public class MPT_MG_PVP_RANK_INFO_REP
{
	/// <summary>
	///  userid 명시해서 캐릭터 선택시 유저 선택을 위한 userid
	/// </summary>
	public System.Int32 _userid;
	
	/// <summary>
	/// 캐릭터 번호
	/// </summary>
	public System.Int32 _charid;
	
	/// <summary>
	/// 자신의 순위
	/// </summary>
	public System.Int32 _rank;
	
	/// <summary>
	/// 승리 횟수
	/// </summary>
	public System.Int32 _win;
	
	/// <summary>
	/// 패배 횟수
	/// </summary>
	public System.Int32 _lose;
	
	/// <summary>
	/// pvp 포인트
	/// </summary>	
	public System.Int32 _pvp_point;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_MG_PVP_RANK_INFO_REP() {}
	
	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		// _userid and _charid come first, followed by the same four Int32 values that
		// MPT_GU_PVP_RANK_INFO_REP carries.
		_userid		= _im.ReadInt32();
		_charid		= _im.ReadInt32();
		_rank		= _im.ReadInt32();
		_win		= _im.ReadInt32();
		_lose		= _im.ReadInt32();
		_pvp_point	= _im.ReadInt32();
	}
	
	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		_om.Write(_userid);
		_om.Write(_charid);
		_om.Write(_rank);
		_om.Write(_win);
		_om.Write(_lose);
		_om.Write(_pvp_point);
	}
};




//=====================================================================================
/// <summary>
/// pvp 랭킹 정보 응답
/// </summary>
public class MPT_GU_PVP_RANK_INFO_REP
{
	/// <summary>
	/// 캐릭터 번호
	/// </summary>
	public System.Int32 _charid;
	
	/// <summary>
	/// 자신의 순위
	/// </summary>
	public System.Int32 _rank;
	
	/// <summary>
	/// 승리 횟수
	/// </summary>
	public System.Int32 _win;
	
	/// <summary>
	/// 패배 횟수
	/// </summary>
	public System.Int32 _lose;
	
	/// <summary>
	/// pvp 포인트
	/// </summary>	
	public System.Int32 _pvp_point;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_GU_PVP_RANK_INFO_REP() {}
	
	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		_charid		= _im.ReadInt32();
		_rank		= _im.ReadInt32();
		_win		= _im.ReadInt32();
		_lose		= _im.ReadInt32();
		_pvp_point	= _im.ReadInt32();
	}
	
	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		_om.Write(_charid);
		_om.Write(_rank);
		_om.Write(_win);
		_om.Write(_lose);
		_om.Write(_pvp_point);
	}
};




//=====================================================================================
/// <summary>
/// 매칭 권역 진입 요청
/// </summary>
public class MPT_UG_MATCHED_ZONE_JOIN_REQ
{
	/// <summary>
	/// 월드 코드
	/// </summary>
	public System.Int32	_world_code;

	/// <summary>
	/// pc 정보 - 렌더링을 위해서 필요하다.
	/// </summary>
	public st_pc _st_pc;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_UG_MATCHED_ZONE_JOIN_REQ() {}
	
	
	/// <summary>
	/// 쓰기 (순서 주의)
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		_om.Write(_world_code);
		
		// This presence flag lets a null _st_pc be sent, and read relies on it.
		_om.Write( null != _st_pc ? true : false );
		if ( null != _st_pc )
			_st_pc.write(_om);
	}
	
	
	/// <summary>
	/// 읽기 (순서 주의)
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		_world_code = _im.ReadInt32();
		
		if ( _im.ReadBoolean() )
		{
			// An existing st_pc is reused. When the flag is false, _st_pc is left as it was and is
			// not cleared.
			if ( null == _st_pc )
				_st_pc = new st_pc();
			
			_st_pc.read(_im);
		}
	}
};




//=====================================================================================
/// <summary>
/// 매칭 권역 진입 요청 응답
/// </summary>
public class MPT_GU_MATCHED_ZONE_JOIN_REP
{
	/// <summary>
	/// 매칭 여부
	/// </summary>
	public System.Boolean _b_matched;

	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_GU_MATCHED_ZONE_JOIN_REP() {}


	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		_om.Write(_b_matched);
	}
	

	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		_b_matched = _im.ReadBoolean();
	}
};




//=====================================================================================
/// <summary>
/// 매칭 pvp 권역 진입 요청
/// </summary>
public class MPT_UG_MATCHED_PVP_ZONE_JOIN_REQ
{
	/// <summary>
	/// pc 정보 - 랜더링을 위해서 필요하다.
	/// </summary>
	public st_pc _st_pc;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_UG_MATCHED_PVP_ZONE_JOIN_REQ() {}
	
	
	/// <summary>
	/// 쓰기 (순서 주의)
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		// There is no presence flag here. _st_pc must be non-null before writing, and the reader
		// always expects a full st_pc.
		_st_pc.write(_om);
	}
	
	/// <summary>
	/// 읽기 (순서 주의)
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{	
		// An existing st_pc is reused and read into in place.
		if ( null == _st_pc )
			_st_pc = new st_pc();
			
		_st_pc.read(_im);
	}
};




//=====================================================================================
/// <summary>
/// 매칭 pvp 권역 진입 요청 응답
/// </summary>
public class MPT_GU_MATCHED_PVP_ZONE_JOIN_REP
{
	/// <summary>
	/// 매칭 여부
	/// </summary>
	public System.Boolean _b_matched;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_GU_MATCHED_PVP_ZONE_JOIN_REP() {}


	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		_om.Write(_b_matched);
	}
	

	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		_b_matched = _im.ReadBoolean();
	}
};




//=====================================================================================
/// <summary>
/// 로그
/// </summary>
public class MPT_UG_LOG_REQ
{
	/// <summary>
	/// 캐릭터 번호
	/// </summary>
	public System.Int32 _charid;
	
	/// <summary>
	/// 로그 리스트
	/// </summary>
	public System.Collections.Generic.List<game_log> _game_log_list;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_UG_LOG_REQ() {}
	

	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		_om.Write(_charid);
		// Null and empty both go out as a single false flag. The reader then creates no list, so
		// an empty list never arrives as an empty list.
		if ( null == _game_log_list || _game_log_list.Count <= 0 )
		{
			_om.Write(false);
		}
		else
		{
			_om.Write(true);
			
			// The count is a UInt16, so at most 65535 entries can be sent.
			System.UInt16 count = (System.UInt16)_game_log_list.Count;
			_om.Write(count);
			foreach( game_log gl in _game_log_list )
				gl.write(_om);
		}
	}
	
	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		_charid = _im.ReadInt32();
		if (_im.ReadBoolean())
		{
			// The UInt16 count is widened to int for the loop.
			int count = _im.ReadUInt16();
			_game_log_list = new System.Collections.Generic.List<game_log>();
			
			for ( int idx = 0; idx < count; ++idx )
			{
				// The creator is given the message before gl.read. Entries for which it returns
				// null are left out, so the list may end up shorter than the count.
				game_log gl = game_log_creator.create(_im);

				if ( null != gl )
				{
					gl.read(_im);
					_game_log_list.Add(gl);
				}
			}
		}
	}
};




//=====================================================================================
/// <summary>
/// 로그 응답
/// </summary>
public class MPT_GU_LOG_REP
{
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_GU_LOG_REP() {}
};




//=====================================================================================
/// <summary>
/// 시스템 공지 방송 요청
/// </summary>
public class MPT_GM_SYSTEM_NOTICE_BROADCAST_REQ
{
	/// <summary>
	/// 게임 공지 리스트
	/// </summary>
	public System.Collections.Generic.List<game_notice> _game_notice_list;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_GM_SYSTEM_NOTICE_BROADCAST_REQ() {}
	

	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		// Null and empty both go out as a single false flag, and no list is built on the reading
		// side.
		if ( null == _game_notice_list || _game_notice_list.Count <= 0 )
		{
			_om.Write(false);
		}
		else
		{
			_om.Write(true);
			
			// The count is a UInt16, so at most 65535 notices can be sent.
			System.UInt16 count = (System.UInt16)_game_notice_list.Count;
			_om.Write(count);
			foreach( game_notice gn in _game_notice_list )
				gn.write(_om);
		}
	}
	
	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		if (_im.ReadBoolean())
		{
			int count = _im.ReadUInt16();
			_game_notice_list = new System.Collections.Generic.List<game_notice>();
			
			for ( int idx = 0; idx < count; ++idx )
			{
				// Notices for which the creator returns null are not added, so the list may be
				// shorter than the count.
				game_notice gn = game_notice_creator.create(_im);

				if ( null != gn )
				{
					gn.read(_im);
					_game_notice_list.Add(gn);
				}
			}
		}
	}
};



//=====================================================================================
/// <summary>
/// 시스템 공지 방송 알림
/// </summary>
public class MPT_MG_SYSTEM_NOTICE_BROADCAST_NOTIFY : MPT_GM_SYSTEM_NOTICE_BROADCAST_REQ
{
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_MG_SYSTEM_NOTICE_BROADCAST_NOTIFY() {}
};




//=====================================================================================
/// <summary>
/// 시스템 공지 알림
/// </summary>
public class MPT_GU_SYSTEM_NOTICE_NOTIFY : MPT_GM_SYSTEM_NOTICE_BROADCAST_REQ
{
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_GU_SYSTEM_NOTICE_NOTIFY() {}
};




//=====================================================================================
/// <summary>
/// 관리자 인증 결과
/// </summary>
public class MPT_EU_MANAGEMENT_AUTH_NOTIFY
{
	/// <summary>
	/// 인증 결과
	/// </summary>
	public enum e_auth_result : int
	{
		/// <summary>
		/// These values are implicit, 0 to 3, and travel as one byte. Reordering or inserting
		/// members changes what each byte means on the wire.
		/// </summary>
		e_auth_succeed = 0, //!> 인증 성공
		e_id_check_fail,	//!> 아이디 인증 실패
		e_pwd_check_fail,	//!> 비밀번호 인증 실패
		e_not_register_addr	//!> 등록되지 않은 주소로부터 들어온 접속
	};
	
	/// <summary>
	/// 인증 결과
	/// </summary>
	public e_auth_result _e_auth_result;
	
	/// <summary>
	/// 관리자 권한
	/// </summary>
	public System.Byte _grade;
	
	/// <summary>
	/// 사용자 번호
	/// </summary>
	public System.Int32	_cs_user_id;
	
	/// <summary>
	/// 런타임 gs와 연결된 상태 여부
	/// </summary>
	public System.Boolean _b_runtime_gs_connected;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_EU_MANAGEMENT_AUTH_NOTIFY() {}


	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		// The int-based enum is sent as a single byte.
		_om.Write( (System.Byte)_e_auth_result );
		_om.Write(_grade);
		_om.Write(_cs_user_id);
		_om.Write(_b_runtime_gs_connected);
	}
	

	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		// Any byte converts to the enum without error. A value outside the four declared results
		// arrives as an undeclared enum value.
		_e_auth_result			= (e_auth_result)_im.ReadByte();
		_grade					= _im.ReadByte();
		_cs_user_id				= _im.ReadInt32();
		_b_runtime_gs_connected = _im.ReadBoolean();
	}
};




//=====================================================================================
/// <summary>
/// 사용자 선택 요청
/// </summary>
public class MPT_UE_SELECT_USER_REQ
{
	/// <summary>
	/// 데이터 베이스 번호
	/// </summary>
	public System.Int32 _database_id;
	
	/// <summary>
	/// 닉네임
	/// </summary>
	public System.String _nick_name;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_UE_SELECT_USER_REQ() {}
	

	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		_om.Write(_database_id);
		_om.Write(_nick_name);
	}
	

	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		// The database number comes before the nickname, matching write.
		_database_id	= _im.ReadInt32();
		_nick_name		= _im.ReadString();
	}
};




//=====================================================================================
/// <summary>
/// 사용자 선택 응답
/// </summary>
public class MPT_EU_SELECT_USER_REP
{
	/// <summary>
	/// 닉네임
	/// </summary>
	public System.String _nick_name;
	
	/// <summary>
	/// 사용자 정보 객체
	/// </summary>
	public custom_service.table_user 							_table_user;
	
	/// <summary>
	/// 캐릭터 테이블 리스트
	/// </summary>
	public System.Collections.Generic.List<custom_service.table_char>	_table_char_list;
	
	/// <summary>
	/// 온라인 상태인지 오프라인 상태인지
	/// </summary>
	public System.Boolean _b_online;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_EU_SELECT_USER_REP() {}
	

	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		_om.Write(_nick_name);

		// A presence flag comes before the user table so a null _table_user can be sent.
		_om.Write( null != _table_user ? true : false );
		if( null != _table_user )
			_table_user.write(_om);

		// Null and empty lists both go out as false. The reader then leaves _table_char_list
		// unchanged.
		_om.Write( null != _table_char_list && 0 < _table_char_list.Count ? true : false );
		if ( null != _table_char_list && 0 < _table_char_list.Count )
		{
			// The character count is one byte, so the list must hold at most 255 entries.
			_om.Write( (System.Byte)_table_char_list.Count );

			foreach( custom_service.table_char tc in _table_char_list )
				tc.write(_om);
		}

		_om.Write(_b_online);
	}
	

	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		// The nickname is always sent first and has no presence flag.
		_nick_name = _im.ReadString();
		
		// When the flag is false, _table_user keeps its previous value.
		if ( _im.ReadBoolean() )
		{
			if ( null == _table_user )
				_table_user = new custom_service.table_user();
			
			if ( null != _table_user )
				_table_user.read(_im);
		}
		
		// A new list is built only when the flag is true. Otherwise the previous list, or null, is
		// kept.
		if ( _im.ReadBoolean() )
		{
			_table_char_list = new System.Collections.Generic.List<custom_service.table_char>();
			
			int	count = _im.ReadByte();

			for ( int idx = 0; idx < count; ++idx )
			{
				custom_service.table_char tc = new custom_service.table_char();
				tc.read(_im);

				_table_char_list.Add(tc);
			}
		}
		
		// The online flag always comes last, after both optional blocks.
		_b_online = _im.ReadBoolean();
	}
};




//=====================================================================================
/// <summary>
/// 유저 정보 갱신 요청
/// </summary>
public class MPT_UE_UPDATE_USER_REQ : MPT_UG_UPDATE_USER_REQ
{
	/// <summary>
	/// 데이터 베이스 번호
	/// </summary>
	public System.Int32 _database_id;
	
	/// <summary>
	/// 사용자 번호
	/// </summary>
	public System.Int32 _userid;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_UE_UPDATE_USER_REQ() {}
	

	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public new void write(NetOutgoingMessage _om)
	{
		// Unlike the GM rank requests, the added fields follow the base fields here. read must
		// also call base.read first.
		base.write(_om);
		
		_om.Write(_database_id);
		_om.Write(_userid);
	}
	

	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public new void read(NetIncomingMessage _im)
	{
		// Base fields come first, matching write.
		base.read(_im);
		
		_database_id	= _im.ReadInt32();
		_userid			= _im.ReadInt32();
	}
};




//=====================================================================================
/// <summary>
/// 유저 정보 갱신 응답
/// </summary>
public class MPT_EU_UPDATE_USER_REP : MPT_GU_UPDATE_USER_REP
{
	/// <summary>
	/// 사용자 번호
	/// </summary>
	public System.Int32 _userid;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_EU_UPDATE_USER_REP() {}


	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public new void write(NetOutgoingMessage _om)
	{
		// _userid follows the base fields. read must keep the same order.
		base.write(_om);

		_om.Write(_userid);
	}
	

	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public new void read(NetIncomingMessage _im)
	{
		base.read(_im);
		
		_userid = _im.ReadInt32();
	}
};




//=====================================================================================
/// <summary>
/// 캐릭터 정보 갱신 요청
/// </summary>
public class MPT_UE_UPDATE_CHAR_REQ : MPT_UG_UPDATE_CHAR_REQ
{
	/// <summary>
	/// 데이터 베이스 번호
	/// </summary>
	public System.Int32 _database_id;
	
	/// <summary>
	/// 사용자 번호
	/// </summary>
	public System.Int32 _userid;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_UE_UPDATE_CHAR_REQ() {}
	

	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public new void write(NetOutgoingMessage _om)
	{
		// Base fields come first, then _database_id and _userid, the same order read uses.
		base.write(_om);
		
		_om.Write(_database_id);
		_om.Write(_userid);
	}
	

	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public new void read(NetIncomingMessage _im)
	{
		// Base fields come first, matching write.
		base.read(_im);
		
		_database_id	= _im.ReadInt32();
		_userid			= _im.ReadInt32();
	}
};




//=====================================================================================
/// <summary>
/// 캐릭터 정보 갱신 응답
/// </summary>
public class MPT_EU_UPDATE_CHAR_REP : MPT_GU_UPDATE_CHAR_REP
{
	/// <summary>
	/// 사용자 번호
	/// </summary>
	public System.Int32 _userid;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_EU_UPDATE_CHAR_REP() {}


	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public new void write(NetOutgoingMessage _om)
	{
		// _userid follows the base fields. read must keep the same order.
		base.write(_om);

		_om.Write(_userid);
	}
	

	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public new void read(NetIncomingMessage _im)
	{
		base.read(_im);
		
		_userid = _im.ReadInt32();
	}
};




//=====================================================================================
/// <summary>
/// ccu 개수 요청
/// </summary>
public class MPT_UE_CCU_COUNT_REQ
{
	/// <summary>
	/// 길드 서버 코드
	/// </summary>
	public System.Int32 _gscode;

	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_UE_CCU_COUNT_REQ() {}
	

	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		_om.Write(_gscode);
	}
	

	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		_gscode = _im.ReadInt32();
	}
};




//=====================================================================================
/// <summary>
/// CCU 개수 응답
/// </summary>
public class MPT_EU_CCU_COUNT_REP
{
	/// <summary>
	/// 길드 서버 별 ccu 상태
	/// </summary>
	public System.Collections.Generic.List<custom_service.ccu_status> _ccu_status_list;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_EU_CCU_COUNT_REP() {}


	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		// Null and empty lists both go out as a single false flag.
		_om.Write( null != _ccu_status_list && 0 < _ccu_status_list.Count ? true : false );
		if ( null != _ccu_status_list && 0 < _ccu_status_list.Count )
		{
			// This count is an Int32, unlike the byte and UInt16 counts in the other messages.
			// read must use ReadInt32 to match.
			_om.Write( _ccu_status_list.Count );
			
			foreach( custom_service.ccu_status cs in _ccu_status_list )
				cs.write(_om);
		}
		
	}
	

	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		// When the flag is false, _ccu_status_list is left as it was.
		if( _im.ReadBoolean() )
		{
			_ccu_status_list = new System.Collections.Generic.List<custom_service.ccu_status>();

			// A count of zero or less leaves the new list empty.
			int count = _im.ReadInt32();
			for ( int idx = 0; idx < count; ++idx )
			{
				custom_service.ccu_status cs = new custom_service.ccu_status();
				cs.read(_im);
				
				_ccu_status_list.Add(cs);
			}
		}
	}
};




//=====================================================================================
/// <summary>
/// 게임 로그 요청
/// </summary>
public class MPT_UE_LOG_REQ
{
	/// <summary>
	/// enum e_game_log
	/// </summary>
	public e_game_log _e_game_log;

	/// <summary>
	/// 데이터베이스 번호
	/// </summary>
	public System.Int32 	_database_id	= -1;
	
	/// <summary>
	/// 사용자 번호
	/// </summary>
	public System.Int32 	_userid			= -1;

	/// <summary>
	/// 캐릭터 번호
	/// </summary>
	public System.Int32 	_charid			= -1;
	
	/// <summary>
	/// 시작 날짜
	/// </summary>
	public System.DateTime	_s_date			= System.DateTime.MinValue;
	
	/// <summary>
	/// 끝 날짜
	/// </summary>
	public System.DateTime	_e_date			= System.DateTime.MinValue;
	
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_UE_LOG_REQ() {}
	

	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public void write(NetOutgoingMessage _om)
	{
		// The enum value goes out as one byte, so only e_game_log values from 0 to 255 survive the
		// round trip.
		_om.Write((System.Byte)_e_game_log);
		// The three ids are always written, with no presence flag. The -1 defaults are sent as
		// they are.
		_om.Write(_database_id);
		_om.Write(_userid);
		_om.Write(_charid);
		
		// DateTime.MinValue means "no date": only a false flag is sent, with no Int64. A date that
		// really is MinValue cannot be told apart from an absent one. ToBinary keeps the Kind, so
		// FromBinary restores it on read.
		_om.Write( (System.DateTime.MinValue != _s_date ? true : false) );
		if ( System.DateTime.MinValue != _s_date )
			_om.Write(_s_date.ToBinary());
			
		// This follows the same MinValue rule as the start date.
		_om.Write( (System.DateTime.MinValue != _e_date ? true : false) );
		if ( System.DateTime.MinValue != _e_date )
			_om.Write(_e_date.ToBinary());
	}
	

	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public void read(NetIncomingMessage _im)
	{
		// Every byte converts to e_game_log without error, declared or not.
		_e_game_log = (e_game_log)_im.ReadByte();
		_database_id	= _im.ReadInt32();
		_userid			= _im.ReadInt32();
		_charid			= _im.ReadInt32();
		
		// When the flag is false, _s_date keeps its current value, which is MinValue on a fresh
		// instance.
		if ( _im.ReadBoolean() )
		{
			System.Int64 binary_time = _im.ReadInt64();
			_s_date = System.DateTime.FromBinary(binary_time);
		}
		
		// When the flag is false, _e_date keeps its current value, which is MinValue on a fresh
		// instance.
		if ( _im.ReadBoolean() )
		{
			System.Int64 binary_time = _im.ReadInt64();
			_e_date = System.DateTime.FromBinary(binary_time);
		}
	}
};




//=====================================================================================
/// <summary>
/// 사용자 로그 응답
/// </summary>
public class MPT_EU_LOG_REP : MPT_UE_LOG_REQ
{
	/// <summary>
	/// 게임 로그 리스트
	/// </summary>
	public System.Collections.Generic.List<game_log> _game_log_list;
	
	/// <summary>
	/// 생성자
	/// </summary>
	public MPT_EU_LOG_REP() {}



	/// <summary>
	/// 쓰기
	/// </summary>
	/// <param name="_om"> 출력 메세지 </param>
	public new void write(NetOutgoingMessage _om)
	{
		// The query fields of MPT_UE_LOG_REQ go first, then the log list. This method hides the
		// base write, so a call through an MPT_UE_LOG_REQ reference sends no list.
		base.write(_om);
		
		// Null and empty both go out as a single false flag.
		if ( null == _game_log_list || _game_log_list.Count <= 0 )
		{
			_om.Write(false);
		}
		else
		{
			_om.Write(true);
			
			// The count is a UInt16, so at most 65535 entries can be sent.
			System.UInt16 count = (System.UInt16)_game_log_list.Count;
			_om.Write(count);
			foreach( game_log gl in _game_log_list )
				gl.write(_om);
		}
	}
	
	/// <summary>
	/// 읽기
	/// </summary>
	/// <param name="_im"> 입력 메세지 </param>
	public new void read(NetIncomingMessage _im)
	{
		// The query fields are read first, in the same order base.write sent them.
		base.read(_im);
		
		if (_im.ReadBoolean())
		{
			int count = _im.ReadUInt16();
			_game_log_list = new System.Collections.Generic.List<game_log>();
			
			for ( int idx = 0; idx < count; ++idx )
			{
				// This message uses custom_service.table_game_log_creator, not game_log_creator.
				// Entries for which it returns null are skipped, so the list may be shorter than
				// the count.
				game_log gl = custom_service.table_game_log_creator.create(_im);

				if ( null != gl )
				{
					gl.read(_im);
					_game_log_list.Add(gl);
				}
			}
		}
	}
};

}
