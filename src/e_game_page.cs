/// <summary>
/// The first value is 1, so 0, the default of this type, matches no named member.
/// </summary>
public enum e_game_page
{	
	NOT_ACCESS = 1, // 사용불가
	CHAR_CREATE_PAGE, // 캐릭터생성 페이지
	GAME_LOBBY, // 게임로비 페이지
	ZONE_LOBBY, // 존로비 페이지
	IN_GAME, // 인게임 페이지
}
