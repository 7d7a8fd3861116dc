/// <summary>
/// The comments between members do not affect values. _normal_qt is 0 and _personal_siege is 4.
/// </summary>
public enum e_save_packet
{	
	// 주어진 시나리오 진행 상황 초기화.

	// QT 영역.
	_normal_qt,

	// PVP 영역. :: 아레나
	_pvp,

	// TPVP 영역. :: 팀적정벌
	_tpvp,

	// 십자군
	_crusader,

	// 개인전립화
	_personal_siege,
}
