/*
 * Binds 1871 names to the int values 0 through 1870, one value per member, with no gaps and no
 * value used twice. It holds no text and no logic. A value only identifies an entry, and the
 * trailing comments give wording in Korean for the early members and in Japanese for many later
 * ones. Related members sit in runs whose order often mirrors another run, so one run can be
 * reached from another by a fixed offset, such as the weapon kinds at 16–29 and 216–229. Every
 * number is written out, so moving a line changes nothing, while editing a number changes what any
 * existing value means.
 */
namespace ZENVOVIA
{
	/// <summary>
	/// No base type is given, so the underlying type is int. default(e_coding_string), a fresh
	/// array element or any zeroed field of this type reads as SET_CHIEF, because that member holds
	/// 0. A cast such as (e_coding_string)1871 compiles and yields a value with no name: ToString
	/// returns "1871" and Enum.IsDefined returns false. Because the members fill 0 through 1870
	/// without a hole, the range test 0 &lt;= v &amp;&amp; v &lt;= 1870 gives the same answer as
	/// IsDefined for every int v.
	/// </summary>
	public enum e_coding_string
	{
		/// <summary>
		/// Holding 0, this member cannot be told apart from an enum value that was never assigned.
		/// A zero read back from storage, or a zero-initialized field, comes out as SET_CHIEF even
		/// if nothing chose it.
		/// </summary>
		SET_CHIEF =                                     0,	//대표
		/// <summary>
		/// SET_LEADER (1), LEADER (44), LEADER_SKILL (304), AVATAR_INFO_LEADER_SKILL (406) and
		/// TEXT_ prefixed team members are separate values. A comparison against one of them never
		/// matches another, however close the names are.
		/// </summary>
		SET_LEADER =                                    1,	//리더
		/// <summary>
		/// CHIEF_AVATAR and LEADER_AVATAR follow SET_CHIEF and SET_LEADER in the same order. Each
		/// *_AVATAR member is its SET_* partner plus 2, for example SET_LEADER 1 + 2 = 3 =
		/// LEADER_AVATAR.
		/// </summary>
		CHIEF_AVATAR =                                  2,	//대표아바타
		LEADER_AVATAR =                                 3,	//리더아바타
		/// <summary>
		/// MOVE_TEAM (4) and TEAM_MOVE (659) are two members with the same words swapped. They hold
		/// unrelated values, so choosing one by name similarity picks a different number.
		/// </summary>
		MOVE_TEAM =                                     4,	//부대이동
		/// <summary>
		/// COMBATANT, GUNNER, MAGE and CLERIC fill 5–8 in that order. By position alone,
		/// AVATAR_INFO_CLASS_TYPE_WARRIOR through _HEALER (380–383) are these plus 375; for example
		/// CLERIC 8 + 375 = 383. Whether any code relies on that offset is not decided by this
		/// enum.
		/// </summary>
		COMBATANT =                                     5,	//전투원
		GUNNER =                                        6,	//거너
		MAGE =                                          7,	//메이지
		CLERIC =                                        8,	//클레릭
		/// <summary>
		/// "None" comes first in this run (9) and in CLASS_TYPE_NONE (16), TYPE_ADD_NONE (30),
		/// WEAPON_NONE (216) and SET_ITEM_NONE (310), but last in the TANKER…BATTLETYPE_NONE run
		/// (289–292). An index scheme that assumes "none is slot zero" holds for the former runs
		/// only.
		/// </summary>
		CLASS_NONE =                                    9,	//직업없음
		/// <summary>
		/// Six job members fill 10–15: two combatant kinds, two gunner kinds, then one each for
		/// mage and cleric. Adding a third gunner kind here would require a new number, since 14
		/// and 15 are taken.
		/// </summary>
		CLASS_COM_ATK =                                 10,	//직업전투원 공격
		CLASS_COM_DEF =                                 11,	//직업전투원 방어
		CLASS_GUN_ATK =                                 12,	//직업거너 공격
		CLASS_GUN_EXP =                                 13,	//직업거너 폭파
		CLASS_MAGE =                                    14,	//직업메이지
		CLASS_CLERIC =                                  15,	//직업클레릭
		/// <summary>
		/// The fourteen members CLASS_TYPE_NONE…CLASS_TYPE_BOW (16–29) and WEAPON_NONE…BOW
		/// (216–229) list the same kinds in the same order, so each weapon member is its
		/// CLASS_TYPE_ partner plus 200. Example: CLASS_TYPE_HAMMER 21 + 200 = 221 = HAMMER, and
		/// CLASS_TYPE_BOW 29 + 200 = 229 = BOW. Inserting a kind into one run but not the other
		/// would break that offset for every later kind.
		/// </summary>
		CLASS_TYPE_NONE =                               16,	//직종없음
		CLASS_TYPE_SWORD_SHIELD =                       17,	//직종검방패
		CLASS_TYPE_ONE_HAND_SWORD =                     18,	//직종한손검
		CLASS_TYPE_TWO_HAND_SWORD =                     19,	//직종양손검
		CLASS_TYPE_DUAL_HAND_SWORD =                    20,	//직종쌍수검
		CLASS_TYPE_HAMMER =                             21,	//직종해머
		CLASS_TYPE_KNUCKLE =                            22,	//직종너클
		CLASS_TYPE_STAFF =                              23,	//직종스태프
		/// <summary>
		/// Thirteen kinds follow CLASS_TYPE_NONE here, and the run ends at 29 because TYPE_ADD_NONE
		/// takes 30. A fourteenth weapon kind cannot be appended in place without renumbering
		/// everything after it. It would need a fresh number beyond 1870, which also ends the +200
		/// pairing with the WEAPON_NONE run.
		/// </summary>
		CLASS_TYPE_GLOVE =                              24,	//직종글로브
		CLASS_TYPE_WAND =                               25,	//직종와드
		CLASS_TYPE_RIFLE =                              26,	//직종라이플
		CLASS_TYPE_DUAL_GUN =                           27,	//직종이중총
		CLASS_TYPE_LAUNCHER =                           28,	//직종런처
		CLASS_TYPE_BOW =                                29,	//직종보우
		/// <summary>
		/// TYPE_ADD_NONE, TYPE_ADD_EVOLUTION and TYPE_ADD_GROW fill 30–32 with "none" first. An
		/// index i in 0..2 therefore maps to 30 + i.
		/// </summary>
		TYPE_ADD_NONE =                                 30,	//추가재료 없음
		TYPE_ADD_EVOLUTION =                            31,	//추가재료 진화
		TYPE_ADD_GROW =                                 32,	//추가재료 성장
		/// <summary>
		/// CASH, COIN, HONOR, STAMINA and ENERGY fill 33–37. Later members such as COST_GOLD (924),
		/// RUBBY (928), HOLDING_COIN (931) and HOLDING_CASH (932) are distinct values. Nothing in
		/// the enum links COIN to any gold-named member except the trailing comments.
		/// </summary>
		CASH =                                          33,	//캐쉬
		COIN =                                          34,	//골드
		HONOR =                                         35,	//명성
		/// <summary>
		/// STAMINA (36) and HP (282) carry the same Korean comment yet are different values. Code
		/// must pick by the member, not by the comment.
		/// </summary>
		STAMINA =                                       36,	//체력
		ENERGY =                                        37,	//에너지
		/// <summary>
		/// AVATAR (38), ITEM (39) and GACHAPON (40) are single members. The gacha split appears
		/// again as GACHAPON_AVATAR/GACHAPON_ITEM (196–197) and SELECT_AVATAR/SELECT_ITEM
		/// (199–200). In both pairs the avatar member is one lower than the item member.
		/// </summary>
		AVATAR =                                        38,	//아바타
		ITEM =                                          39,	//아이템
		GACHAPON =                                      40,	//가챠폰
		/// <summary>
		/// BUFF and DEBUFF are 41 and 42. GLOBAL_BUFF (198), SET_BUFF (560) and TEXT_RECEIVE_BUFF
		/// (1798) are unrelated numbers despite the shared word.
		/// </summary>
		BUFF =                                          41,	//버프
		DEBUFF =                                        42,	//디버프
		/// <summary>
		/// BASE, LEADER, ACTIVE, PASSIVE, SUBELEMENT and SET fill 43–48 as one six-member run.
		/// LEADER here (44) is not SET_LEADER (1).
		/// </summary>
		BASE =                                          43,	//기본(psy 구조체)
		LEADER =                                        44,	//리더
		ACTIVE =                                        45,	//액티브
		PASSIVE =                                       46,	//패시브
		SUBELEMENT =                                    47,	//보조속성
		SET =                                           48,	//타격시(기본공격/보조기술)효과(psy 구조체)
		/// <summary>
		/// The five elements fill 49–53 in the order fire, water, wood, light, dark. Several later
		/// runs keep this order, so each is a fixed offset from this one. PARTY_ELEMENT_* is +22
		/// (49→71), ENEMY_ELEMENT_* is +38 (49→87), AVATAR_PROPERTY_* is +105 (49→154) and
		/// TEXT_ELEMENT_POINT_* is +1731 (49→1780). DARK 53 + 38 = 91 = ENEMY_ELEMENT_DARK confirms
		/// the run end.
		/// </summary>
		FIRE =                                          49,	//화염
		WATER =                                         50,	//물
		WOOD =                                          51,	//나무
		LIGHT =                                         52,	//빛
		DARK =                                          53,	//어둠
		/// <summary>
		/// PLAYER, ACTOR and the two ACTOR_NEAR_* members fill 54–57. Then come a party block
		/// (58–75) and an enemy block (76–91) whose members are named by who or what they select.
		/// </summary>
		PLAYER =                                        54,	//플레이어
		ACTOR =                                         55,	//액터
		ACTOR_NEAR_PARTY =                              56,	//액터 주변 파티원
		ACTOR_NEAR_ENEMY =                              57,	//액터 주변 적
		/// <summary>
		/// The party and enemy blocks do not share one offset. PARTY 58 + 18 = 76 = ENEMY and
		/// PARTY_TARGET 59 + 18 = 77 = ENEMY_TARGET, but PARTY_SOLO 60 + 18 = 78 lands on
		/// ENEMY_TARGET_NEAR, not ENEMY_SOLO (80). The enemy side inserts ENEMY_TARGET_NEAR and
		/// ENEMY_BOSS, which have no party partner.
		/// </summary>
		PARTY =                                         58,	//파티원
		PARTY_TARGET =                                  59,	//파티원 타겟
		PARTY_SOLO =                                    60,	//파티원 고독
		/// <summary>
		/// Each solo class member is its plain class member plus 4: PARTY_CLASS_A 61 →
		/// PARTY_CLASS_A_SOLO 65, PARTY_CLASS_D 64 → 68. ENEMY_CLASS_A…D (81–84) are the party
		/// class members plus 20. There are no ENEMY_CLASS_*_SOLO members, so the +4 step has no
		/// enemy counterpart.
		/// </summary>
		PARTY_CLASS_A =                                 61,	//파티원 직업A 
		PARTY_CLASS_B =                                 62,	//파티원 직업B 
		PARTY_CLASS_C =                                 63,	//파티원 직업C 
		PARTY_CLASS_D =                                 64,	//파티원 직업D 
		PARTY_CLASS_A_SOLO =                            65,	//파티원 직업A 고독
		PARTY_CLASS_B_SOLO =                            66,	//파티원 직업B 고독
		PARTY_CLASS_C_SOLO =                            67,	//파티원 직업C 고독
		PARTY_CLASS_D_SOLO =                            68,	//파티원 직업D 고독
		/// <summary>
		/// PARTY_ELEMENT_SAME and _OTHER (69–70) precede the five element members (71–75). The
		/// enemy side repeats all seven at 85–91, so each enemy member is its party partner plus
		/// 16: PARTY_ELEMENT_SAME 69 + 16 = 85 = ENEMY_ELEMENT_SAME, PARTY_ELEMENT_DARK 75 + 16 =
		/// 91.
		/// </summary>
		PARTY_ELEMENT_SAME =                            69,	//파티원 속성 일치
		PARTY_ELEMENT_OTHER =                           70,	//파티원 속성 불일치
		PARTY_ELEMENT_FIRE =                            71,	//파티원 속성 화염
		PARTY_ELEMENT_WATER =                           72,	//파티원 속성 물
		PARTY_ELEMENT_WOOD =                            73,	//파티원 속성 나무
		PARTY_ELEMENT_LIGHT =                           74,	//파티원 속성 빛
		PARTY_ELEMENT_DARK =                            75,	//파티원 속성 어둠
		/// <summary>
		/// ENEMY opens the enemy block at 76. Everything from here through ENEMY_ELEMENT_DARK (91)
		/// starts with ENEMY_, so a test 76 &lt;= v &amp;&amp; v &lt;= 91 selects exactly those
		/// sixteen members.
		/// </summary>
		ENEMY =                                         76,	//적
		ENEMY_TARGET =                                  77,	//적 타겟
		ENEMY_TARGET_NEAR =                             78,	//적 타겟 주변
		ENEMY_BOSS =                                    79,	//적 우두머리
		ENEMY_SOLO =                                    80,	//적 고독
		ENEMY_CLASS_A =                                 81,	//적 직업A
		ENEMY_CLASS_B =                                 82,	//적 직업B
		ENEMY_CLASS_C =                                 83,	//적 직업C
		ENEMY_CLASS_D =                                 84,	//적 직업D
		ENEMY_ELEMENT_SAME =                            85,	//적 속성 일치
		ENEMY_ELEMENT_OTHER =                           86,	//적 속성 불일치
		ENEMY_ELEMENT_FIRE =                            87,	//적 속성 화염
		ENEMY_ELEMENT_WATER =                           88,	//적 속성 물
		ENEMY_ELEMENT_WOOD =                            89,	//적 속성 나무
		ENEMY_ELEMENT_LIGHT =                           90,	//적 속성 빛
		ENEMY_ELEMENT_DARK =                            91,	//적 속성 어둠
		/// <summary>
		/// The five wipe-out members fill 92–96. Each *_SOLO member is its plain partner plus 1,
		/// and ENEMY_DEAD is PARTY_DEAD plus 2 (92 → 94). PARTY_DEAD and PARTY_DEAD_SOLO share a
		/// comment but not a value, as do ENEMY_DEAD and ENEMY_DEAD_SOLO.
		/// </summary>
		PARTY_DEAD =                                    92,	//파티원 전멸
		PARTY_DEAD_SOLO =                               93,	//파티원 전멸
		ENEMY_DEAD =                                    94,	//적 전멸
		ENEMY_DEAD_SOLO =                               95,	//적 전멸
		ALL_DEAD =                                      96,	//모든 아바타 전멸
		/// <summary>
		/// Party race members (97–106) and enemy race members (107–116) both start with SAME and
		/// OTHER and then list eight races in one order. Every enemy member is its party partner
		/// plus 10: PARTY_RACE_ORC 100 + 10 = 110 = ENEMY_RACE_ORC, PARTY_RACE_ANGEL 106 + 10 = 116
		/// = ENEMY_RACE_ANGEL.
		/// </summary>
		PARTY_RACE_SAME =                               97,	//파티원 종족 일치
		PARTY_RACE_OTHER =                              98,	//파티원 종족 불일치
		PARTY_RACE_HUMAN =                              99,	//파티원 종족 인간
		PARTY_RACE_ORC =                                100,//파티원 종족 오크
		PARTY_RACE_BEAST =                              101,//파티원 종족 비스트
		PARTY_RACE_DEVIL =                              102,//파티원 종족 데빌
		PARTY_RACE_GOBLIN =                             103,//파티원 종족 고블린
		PARTY_RACE_SOUL =                               104,//파티원 종족 소울
		PARTY_RACE_FIGURE =                             105,//파티원 종족 피겨
		PARTY_RACE_ANGEL =                              106,//파티원 종족 앤젤
		/// <summary>
		/// The ENEMY_RACE_ run closes at 116, immediately before RECEIVE (117). A race appended to
		/// the party side would therefore have to break the +10 pairing.
		/// </summary>
		ENEMY_RACE_SAME =                               107,//적 종족 일치
		ENEMY_RACE_OTHER =                              108,//적 종족 불일치
		ENEMY_RACE_HUMAN =                              109,//적 종족 인간
		ENEMY_RACE_ORC =                                110,//적 종족 오크
		ENEMY_RACE_BEAST =                              111,//적 종족 비스트
		ENEMY_RACE_DEVIL =                              112,//적 종족 데빌
		ENEMY_RACE_GOBLIN =                             113,//적 종족 고블린
		ENEMY_RACE_SOUL =                               114,//적 종족 소울
		ENEMY_RACE_FIGURE =                             115,//적 종족 피겨
		ENEMY_RACE_ANGEL =                              116,//적 종족 앤젤
		/// <summary>
		/// RECEIVE (117) and RECEIVE_ALL (118) are adjacent. COMPLETE_RECEIVE_ALL (187) and
		/// TEXT_MAILBOX_RECEIVE_ALL (1834) are separate values with similar names.
		/// </summary>
		RECEIVE =                                       117,//받기
		RECEIVE_ALL =                                   118,//모두받기
		POST_BOX =                                      119,//우편함
		POST_NUMBER =                                   120,//총 000우편
		/// <summary>
		/// POST_MESSAGE_HONOR1…9 fill 121–129, so member n is 120 + n. There is no HONOR0: n = 0
		/// gives 120 = POST_NUMBER. n = 10 gives 130 = POST_MESSAGE_RECEIVE, so an index outside
		/// 1..9 silently lands on a different member instead of failing.
		/// </summary>
		POST_MESSAGE_HONOR1 =                           121,//명성p 도착
		POST_MESSAGE_HONOR2 =                           122,//명성p 도착
		POST_MESSAGE_HONOR3 =                           123,//명성p 도착
		POST_MESSAGE_HONOR4 =                           124,//명성p 도착
		POST_MESSAGE_HONOR5 =                           125,//명성p 도착
		POST_MESSAGE_HONOR6 =                           126,//명성p 도착
		POST_MESSAGE_HONOR7 =                           127,//명성p 도착
		POST_MESSAGE_HONOR8 =                           128,//명성p 도착
		POST_MESSAGE_HONOR9 =                           129,//명성p 도착
		POST_MESSAGE_RECEIVE =                          130,//(우편물이름) 왔습니다.
		/// <summary>
		/// DAY, TIME and MINUTE fill 131–133 with no seconds member. MONTH sits far away at 619.
		/// Other unit sets are SPAN_DAYS…SPAN_MINUTES (576–578) and
		/// SOME_HOUR_BEFORE…SOME_SECOND_BEFORE (784–786).
		/// </summary>
		DAY =                                           131,//일
		TIME =                                          132,//시간
		MINUTE =                                        133,//분
		RETENTION_PERIOD =                              134,//유효기간
		/// <summary>
		/// ALBUM (135), ACHIEVEMENT (136), BUDDY (137) and SHOP (138) are adjacent. ALBUM_TITLE
		/// (230) and SHOP_TITLE (159) are distinct values, not aliases.
		/// </summary>
		ALBUM =                                         135,//도감
		ACHIEVEMENT =                                   136,//업적
		BUDDY =                                         137,//동료
		SHOP =                                          138,//상점
		/// <summary>
		/// The nine PT_ members fill 139–147. PT_BLIND shares its Korean comment with DARK (53),
		/// and the two are unrelated values.
		/// </summary>
		PT_BLIND =                                      139,//어둠
		PT_ELECTRICSHOCK =                              140,//감전
		PT_FREEZING =                                   141,//빙결
		PT_KNOCKBACK =                                  142,//넉백
		PT_KNOCKDOWN =                                  143,//넉다운
		PT_PETRIFY =                                    144,//석화
		PT_SILENCE =                                    145,//침묵
		PT_STUN =                                       146,//기절
		PT_SLEEP =                                      147,//수면
		/// <summary>
		/// Star grades run downward here: AVATAR_GRADE_6 is 148 and AVATAR_GRADE_1 is 153, so grade
		/// n maps to 154 − n. For n = 6, 154 − 6 = 148; for n = 1, 153. GRADE_01…GRADE_06 (283–288)
		/// run the other way, with grade n at 282 + n. Arithmetic copied from one run gives wrong
		/// members in the other.
		/// </summary>
		AVATAR_GRADE_6 =                                148,//6성
		AVATAR_GRADE_5 =                                149,//5성
		AVATAR_GRADE_4 =                                150,//4성
		AVATAR_GRADE_3 =                                151,//3성
		AVATAR_GRADE_2 =                                152,//2성
		AVATAR_GRADE_1 =                                153,//1성
		/// <summary>
		/// AVATAR_PROPERTY_* keeps the element order of FIRE…DARK, with TREE in the place of WOOD,
		/// so each is the base element plus 105. WATER 50 + 105 = 155 = AVATAR_PROPERTY_WATER.
		/// </summary>
		AVATAR_PROPERTY_FIRE =                          154,//화염
		AVATAR_PROPERTY_WATER =                         155,//수류
		AVATAR_PROPERTY_TREE =                          156,//나무
		AVATAR_PROPERTY_LIGHT =                         157,//빛
		AVATAR_PROPERTY_DARK =                          158,//어둠
		/// <summary>
		/// SHOP_TITLE (159), COLLABO (160) and GACHA_COUPON (161) come between the element
		/// properties and the friend members. They belong to no longer run.
		/// </summary>
		SHOP_TITLE =                                    159,//상점(타이틀)
		COLLABO =                                       160,//콜라보
		GACHA_COUPON =                                  161,//가챠쿠폰 
		MESSAGE_TITLE =                                 162,//– 메세지 –
		/// <summary>
		/// SEARCH (163) and UPDATE (164) are adjacent. REFRESH (263), RESET (913) and RESET_TEXT
		/// (1197) are separate values with related names.
		/// </summary>
		SEARCH =                                        163,//검색
		UPDATE =                                        164,//새로고침
		/// <summary>
		/// Friend members fill 165–171. DELETE (170) sits inside this run without the FRIEND_
		/// prefix. FRIEND_LIST (171) and FRIEND_LIST_COUNT (167) are different values.
		/// </summary>
		FRIEND_REQUEST =                                165,//요청정보
		FRIEND_RECOMMEND =                              166,//추천정보
		FRIEND_LIST_COUNT =                             167,//친구 목록 (n/n)
		FRIEND_ADD =                                    168,//친구추가
		FRIEND_STANDBY =                                169,//요청_대기
		DELETE =                                        170,//친구 삭제
		FRIEND_LIST =                                   171,//친구 목록

		/// <summary>
		/// The blank line above has no effect on numbering. Values continue from 171 to 172 because
		/// each number is written out, not implied by position.
		/// </summary>
		KAKAO_FRIEND =                                  172,//카카오친구
		KAKAO_FRIEND_INVITE =                           173,//친구초대
		/// <summary>
		/// The four ACHIEVEMENT_ tab members fill 174–177. ACHIEVEMENT (136), ACHIEVEMENT_COMPLETE
		/// (908) and TEXT_ACHIEVEMENT (1830) are separate values.
		/// </summary>
		ACHIEVEMENT_EVENT =                             174,//이벤트
		ACHIEVEMENT_DAILY =                             175,//데일리
		ACHIEVEMENT_WEEKLY =                            176,//위클리
		ACHIEVEMENT_SUCCESSIVE =                        177,//연속
		/// <summary>
		/// CLOSE (178), POPUP_GET_INFO_BUTTON_CLOSE (446) and EXIT_BUTTON (1562) are distinct
		/// members. A comparison with one does not match the others.
		/// </summary>
		CLOSE =                                         178,//닫기
		/// <summary>
		/// MAIL_MESSAGE (179) is followed by MAIL_MESSAGE_1…_7 (180–186), so member n is 179 + n
		/// and n = 0 gives MAIL_MESSAGE itself. n = 8 would give 187 = COMPLETE_RECEIVE_ALL. The
		/// tab before the number differs from the surrounding spaces and changes nothing.
		/// </summary>
		MAIL_MESSAGE =									179,//개발 사항
		MAIL_MESSAGE_1 =                                180,//개발사항 1
		MAIL_MESSAGE_2 =                                181,//개발사항 2
		MAIL_MESSAGE_3 =                                182,//개발사항 3
		MAIL_MESSAGE_4 =                                183,//개발사항 4
		MAIL_MESSAGE_5 =                                184,//개발사항 5
		MAIL_MESSAGE_6 =                                185,//개발사항 6
		MAIL_MESSAGE_7 =                                186,//개발사항 7

		COMPLETE_RECEIVE_ALL =                          187,//모두받기 완료
		/// <summary>
		/// Eight GIFT_ members fill 188–195. GIFT_NPC_1…3 (188–190) map as 187 + n.
		/// </summary>
		GIFT_NPC_1 =                                    188,//캐릭터1의 선물
		GIFT_NPC_2 =                                    189,//캐릭터2의 선물
		GIFT_NPC_3 =                                    190,//캐릭터3의 선물
		GIFT_QUEST_REWARD =                             191,//Quest보상 습득후 받은 선물(설명 미확정)
		GIFT_ACHIEVE_REWARD =                           192,//Achieve 습득후 받은 선물(설명 미확정)
		GIFT_FRIEND_MAIL =                              193,//우편보내는 분
		GIFT_GUILD_MAIL =                               194,//길드명 가족
		GIFT_INVASION_JOIN =                            195,//침공 참여보상
		GACHAPON_AVATAR =                               196,//가챠폰 하트
		GACHAPON_ITEM =                                 197,//가챠폰 아이템
		GLOBAL_BUFF =                                   198,//글로벌 버프
		SELECT_AVATAR =                                 199,//아바타 가챠(타이틀)
		SELECT_ITEM =                                   200,//아이템 가챠
		/// <summary>
		/// CHATTING, QUEST, SETTING, ADVENTURE_MODE and BATTLE_MODE fill 201–205. BATTLE (482),
		/// ADVENTURE (972) and SETTING-like members such as GAME_SETTING (994) are separate values.
		/// </summary>
		CHATTING =                                      201,//채팅
		QUEST =                                         202,//퀘스트
		SETTING =                                       203,//설정
		ADVENTURE_MODE =                                204,//모험
		BATTLE_MODE =                                   205,//대결
		/// <summary>
		/// LIFE_POWER…DODGE_RATE (206–211) are one stat list. ITEM_LIST_INFO_* (347–355) and
		/// AVATAR_INFO_PARAMETER_* (393–402) name overlapping stats in different orders, so no
		/// single offset links them. ITEM_LIST_INFO_HP 350 and AVATAR_INFO_PARAMETER_HP 394 differ
		/// by 44, but the two _DODGE_RATE members (354, 401) differ by 47.
		/// </summary>
		LIFE_POWER =                                    206,//생명력
		ATTACK_POWER =                                  207,//공격력
		DEFENSE_POWER =                                 208,//방어력
		CRITICAL =                                      209,//치명타
		CRITICAL_RATE =                                 210,//치명타 확률
		DODGE_RATE =                                    211,//회피율 
		/// <summary>
		/// ACQUISITION_METHOD (212) through PREVIEW (215) sit between the stat list and the
		/// weapon-name run and form no run of their own.
		/// </summary>
		ACQUISITION_METHOD =                            212,//획득방법
		SET_WEAPON =                                    213,//무기지정
		SUB_SKILL =                                     214,//보조기술
		PREVIEW =                                       215,//미리보기
		/// <summary>
		/// WEAPON_NONE…BOW (216–229) mirror CLASS_TYPE_NONE…CLASS_TYPE_BOW member for member at
		/// +200. KNUCKLE 222 − 200 = 22 = CLASS_TYPE_KNUCKLE.
		/// </summary>
		WEAPON_NONE =                                   216,//무기 없음
		SWORD_SHIELD =                                  217,//검과방패
		ONE_HAND_SWORD =                                218,//한손검
		TWO_HAND_SWORD =                                219,//양손검
		DUAL_HAND_SWORD =                               220,//쌍수검
		HAMMER =                                        221,//해머
		KNUCKLE =                                       222,//너클
		STAFF =                                         223,//스태프
		GLOVE =                                         224,//글러브
		WAND =                                          225,//완드
		RIFLE =                                         226,//라이플
		DUAL_GUN =                                      227,//이중총
		LAUNCHER =                                      228,//런쳐
		BOW =                                           229,//보우
		/// <summary>
		/// ALBUM_TITLE (230) is separate from ALBUM (135). The avatar-set members that follow
		/// (231–235) are all within this one block.
		/// </summary>
		ALBUM_TITLE =                                   230,//도감
		AVATAR_SET =                                    231,//아바타 세트
		EPISODE =                                       232,//에피소드
		AVATAR_SET_EFFECT =                             233,//아바타 세트 효과
		AVATAR_SET_REVIEW =                             234,//회상
		AVATAR_SET_AUTO_EQUIP =                         235,//자동배치
		ITEM_TITLE =                                    236,//아이템(타이틀)
		/// <summary>
		/// ITEM_CATEGORY_WEAPON and _SOCKET (237–238) pair with SLOT_WEAPON and SLOT_SOCKET
		/// (663–664) at an offset of 426 in the same order. 237 + 426 = 663.
		/// </summary>
		ITEM_CATEGORY_WEAPON =                          237,//아이템 종류 / 장비
		ITEM_CATEGORY_SOCKET =                          238,//아이템 종류 / 장신구
		FILTER_SELECT =                                 239,//필터선택
		FILTER_SORT =                                   240,//정렬방식
		/// <summary>
		/// ITEM_CONTROL_BUTTON_01…03 fill 241–243, so button n is 240 + n. n = 0 gives 240 =
		/// FILTER_SORT, n = 4 gives 244 = ITEM_INFORMATION_BUFF.
		/// </summary>
		ITEM_CONTROL_BUTTON_01 =                        241,//일괄강화
		ITEM_CONTROL_BUTTON_02 =                        242,//강화
		ITEM_CONTROL_BUTTON_03 =                        243,//판매
		ITEM_INFORMATION_BUFF =                         244,//보조기능
		COUNT_DESC =                                    245,//(n/N)
		/// <summary>
		/// CHATTING_MESSAGE_1…3 fill 246–248, so message n is 245 + n. n = 0 gives COUNT_DESC
		/// (245). CHATTING_CHANNEL_MOVE and _DESC follow at 249–250.
		/// </summary>
		CHATTING_MESSAGE_1 =                            246,//전체 채널에서 활동하던 사용자가 있을 경우 표시
		CHATTING_MESSAGE_2 =                            247,//(현재는 기능 준비중입니다.) 팝업 문구
		CHATTING_MESSAGE_3 =                            248,//(PVP 상점에 접근하였습니다.) 플레이굿 타이틀 문구
		CHATTING_CHANNEL_MOVE =                         249,//채널 재접속은 굿 메세지에 의해 강제 접속 처리됨
		CHATTING_CHANNEL_DESC =                         250,//채널에서 활동한 사용자가 있으면 (n/n) 으로 표시되고, 사용자가 어서면 (빈 채널)로 표시(빨간색)
		/// <summary>
		/// The four quest kinds fill 251–254: repeat, episode, event, hidden. Their names all end
		/// in _QUEST, so they cannot be mistaken for QUEST (202).
		/// </summary>
		REPEAT_QUEST =                                  251,//반복 퀘스트
		EPISODE_QUEST =                                 252,//에피소드 퀘스트
		EVENT_QUEST =                                   253,//이벤트 퀘스트
		HIDDEN_QUEST =                                  254,//히든 퀘스트
		/// <summary>
		/// EASY_MODE, NORMAL_MODE, HRAD_MODE and HELL_MODE fill 255–258, ascending by name, so a
		/// zero-based level i maps to 255 + i. Other difficulty sets hold unrelated numbers:
		/// VERY_HARD (681), DIFFICULT_NORMAL/HARD (914–915) and DIFFICULTY_1…10_TEXT (1336–1345).
		/// </summary>
		EASY_MODE =                                     255,//하급
		NORMAL_MODE =                                   256,//상급
		HRAD_MODE =                                     257,//최상급
		HELL_MODE =                                     258,//최악의 
		/// <summary>
		/// HIDDEN_FINDER, HIDDEN_NORMAL and HIDDEN_RARE fill 259–261. HIDDEN_RECORD (266) is
		/// outside this run.
		/// </summary>
		HIDDEN_FINDER =                                 259,//숨겨진탐색꾼
		HIDDEN_NORMAL =                                 260,//탐색
		HIDDEN_RARE =                                   261,//고급탐색
		/// <summary>
		/// LEVEL (262) is one of several level members with distinct values. Others are
		/// ALBUM_INFO_LEVEL (274), AVATAR_INFO_PARAMETER_LEVEL (390), USER_LEVEL (840), TEAM_LV
		/// (958) and TEAM_LEVEL_TEXT (1667).
		/// </summary>
		LEVEL =                                         262,//레벨
		REFRESH =                                       263,//초기화
		REWARD_INFO =                                   264,//보상정보
		ENTER_LIMITED_TIME =                            265,//입장제한시간
		HIDDEN_RECORD =                                 266,//등장기록
		ENTER_MODE =                                    267,//입장 난이도
		/// <summary>
		/// ALBUM_INFO_ members are split: ELEMENTARY/CLASS/TYPE at 268–270 and LEVEL/GRADE at
		/// 274–275, with BUTTON_INFO_* and WEAPON between. A contiguous range test over ALBUM_INFO_
		/// would also catch those other members.
		/// </summary>
		ALBUM_INFO_ELEMENTARY =                         268,//속성
		ALBUM_INFO_CLASS =                              269,//직업
		ALBUM_INFO_TYPE =                               270,//종류
		BUTTON_INFO_GET =                               271,//획득하기
		BUTTON_INFO_EVOLUTION =                         272,//진화하기
		WEAPON =                                        273,//무기
		ALBUM_INFO_LEVEL =                              274,//레벨
		ALBUM_INFO_GRADE =                              275,//등급
		BUTTON_INFO_SET =                               276,//세트구성
		BUTTON_ONLY_WEAPON =                            277,//해당무기전용
		/// <summary>
		/// ALBUM_WEAPON_TYPE, _GRADE and _CLASS (278–280) list type, grade, class. ALBUM_INFO_
		/// lists class before type (269–270), so the two sets do not share an order.
		/// </summary>
		ALBUM_WEAPON_TYPE =                             278,//종류
		ALBUM_WEAPON_GRADE =                            279,//등급
		ALBUM_WEAPON_CLASS =                            280,//직업
		BUTTON_ONLY_AVATAR =                            281,//해당아바타전용
		/// <summary>
		/// HP (282) sits directly before GRADE_01. Grade arithmetic that allows n = 0 lands here.
		/// </summary>
		HP =                                            282,//체력
		/// <summary>
		/// GRADE_01…GRADE_06 fill 283–288, so grade n is 282 + n. GRADE_06 is 288 and n = 7 gives
		/// 289 = TANKER. This runs in the opposite direction to AVATAR_GRADE_6…1 (148–153).
		/// </summary>
		GRADE_01 =                                      283,//일반
		GRADE_02 =                                      284,//희귀
		GRADE_03 =                                      285,//영웅
		GRADE_04 =                                      286,//전설
		GRADE_05 =                                      287,//유일
		GRADE_06 =                                      288,//신화
		/// <summary>
		/// TANKER, DEALER and HEALER fill 289–291, with BATTLETYPE_NONE after them at 292. "None"
		/// is last here, so a zero-based role index i maps to 289 + i, with none at i = 3.
		/// </summary>
		TANKER =                                        289,//S전투원
		DEALER =                                        290,//S거너
		HEALER =                                        291,//S클레릭
		BATTLETYPE_NONE =                               292,//전투원 
		CHATTING_HIDDEN_FIND =                          293,//채팅 -> "---님께서 은신 보상당첨!"
		/// <summary>
		/// WARNING_MESSAGE_SHORTAGE_MONEY (294) and ERROR_MSG_NOT_ENOUGH_GOLD (805) are distinct
		/// members despite similar meaning in their names.
		/// </summary>
		WARNING_MESSAGE_SHORTAGE_MONEY =                294,//골드가 부족합니다.
		GET_INFO_NONE =                                 295,//획득 방법이 없습니다.
		/// <summary>
		/// INVASION_INFO_JOIN_01…03 fill 296–298, so member n is 295 + n. n = 0 gives GET_INFO_NONE
		/// (295).
		/// </summary>
		INVASION_INFO_JOIN_01 =                         296,//총 000 왜곡 점령 성공
		INVASION_INFO_JOIN_02 =                         297,//총 000 왜곡 점령 실패
		INVASION_INFO_JOIN_03 =                         298,//총 000회 왜곡 참여
		INFO_SPECIAL_COUNT_STRING =                     299,//EVENT_06 = 차원의 왜곡 
		END_SPECIAL_DAY_COUNT =                         300,//일뒤까지 적용(예시/2일뒤까지 적용)
		ORGANIZATION_TEAM =                             301,//편성
		READY_TO_ENTER_DUNGEON =                        302,//입장준비
		STATS_TEAM =                                    303,//성향
		LEADER_SKILL =                                  304,//리더기술
		SYNERGY =                                       305,//시너지 효과
		RECOMMEND_TEAM =                                306,//추천편성
		SAVE =                                          307,//저장
		/// <summary>
		/// NONAME_TEAM_00 (308) is a single member; the 00 in its name is not a value and no _01
		/// member exists.
		/// </summary>
		NONAME_TEAM_00 =                                308,//정해지지 않은 팀네임
		INPUT_TEAMNAME =                                309,//팀네임입력
		/// <summary>
		/// SET_ITEM_NONE…LEGEND fill 310–315, with BASIC between NORMAL and RARE. The rank of RARE
		/// is therefore not simply value − 311: RARE is 313, two steps above NORMAL at 311.
		/// </summary>
		SET_ITEM_NONE =                                 310,//선물 종류 없음
		SET_ITEM_NORMAL =                               311,//선물 종류 일반
		SET_ITEM_BASIC =                                312,//선물 종류 일반 케이스 설명 생략가능
		SET_ITEM_RARE =                                 313,//선물 종류 레어
		SET_ITEM_EPIC =                                 314,//선물 종류 에픽
		SET_ITEM_LEGEND =                               315,//선물 종류 전설
		MERCENARY =                                     316,//아바타
		/// <summary>
		/// Error members carry several prefixes (ERR_, ERR_MSG_, ERROR_MSG_, MSG_) and are
		/// scattered across the whole enum, for example 317, 328, 481, 582–587 and 669–677. No
		/// numeric range selects all of them.
		/// </summary>
		ERR_CANT_ENTER_DUNGEON__NO_MEMBER =             317,//에러메세지 멤버수 부족
		ALL =                                           318,//전체
		/// <summary>
		/// AVATAR_GROWUP_TITLE through _FILTER_GRADE fill 319–322. The two filters are adjacent,
		/// LEVEL at 321 and GRADE at 322.
		/// </summary>
		AVATAR_GROWUP_TITLE =                           319,//성장
		AVATAR_GROWUP_LIST_TITLE =                      320,//성장하기
		AVATAR_GROWUP_FILTER_LEVEL =                    321,//등급
		AVATAR_GROWUP_FILTER_GRADE =                    322,//레벨
		/// <summary>
		/// PASS_DOWN_EXP (323) and EXP (324) are distinct values. OBTAIN_EXP (570), RESULT_EXP
		/// (652), TEAM_EXP (959) and OBTAIN_TOTAL_EXP (768) are further separate members.
		/// </summary>
		PASS_DOWN_EXP =                                 323,//전승 경험치
		EXP =                                           324,//경험치
		EXPECTED_RESULT_LEVEL =                         325,//예상결과 레벨
		EXPECTED_RESULT =                               326,//예상결과
		MAXIMIZATION_RATIO =                            327,//최대화율
		ERR_AVATAR_GROW_MAX_SELECTED_MATERIAL =         328,//선택한 아바타 수보다 최대 선택 가능한 아바타 수가 부족
		/// <summary>
		/// MEMORY_TITLE and its two popup members fill 329–331. MEMORY_POPUP_STORY and
		/// MEMORY_POPUP_EXPLORATION are one apart.
		/// </summary>
		MEMORY_TITLE =                                  329,//추억
		MEMORY_POPUP_STORY =                            330,//이벤트
		MEMORY_POPUP_EXPLORATION =                      331,//탐색
		WORLD_MAP_BUTTON_01 =                           332,//게임시작
		/// <summary>
		/// AREA_INFORMATION_CONDITION, _ENEMY and _REWARD fill 333–335. READY_POSITION and its two
		/// members follow at 336–338.
		/// </summary>
		AREA_INFORMATION_CONDITION =                    333,//상세
		AREA_INFORMATION_ENEMY =                        334,//ENEMY종류 텍스트
		AREA_INFORMATION_REWARD =                       335,//REWARD종류 텍스트
		READY_POSITION =                                336,//위치조정
		READY_POSITION_MERCENARIES =                    337,//용병
		READY_POSITION_START =                          338,//시작
		/// <summary>
		/// ITEM_LIST_ members fill 339–356 without a break, so a single range test 339 &lt;= v
		/// &amp;&amp; v &lt;= 356 matches exactly the ITEM_LIST_ prefix.
		/// </summary>
		ITEM_LIST_TITLE =                               339,//아이템
		ITEM_LIST_CLASS_STONE =                         340,//소지개수:"
		ITEM_LIST_CLASS_WEAPON =                        341,//착용가능:"
		/// <summary>
		/// The three sort members (342–344) use _1 suffixes, but no _2 members exist. The digit is
		/// part of the name, not an index.
		/// </summary>
		ITEM_LIST_SORT_GRADE_1 =                        342,//등급순
		ITEM_LIST_SORT_RARE_GRADE_1 =                   343,//고급순
		ITEM_LIST_SORT_ATTACK_1 =                       344,//공격력 순
		ITEM_LIST_EQUIP =                               345,//착용중
		ITEM_LIST_ATTACK =                              346,//공격력
		/// <summary>
		/// ITEM_LIST_INFO_ATK_SPEED…HIT_RATE fill 347–355 in an order that differs from
		/// AVATAR_INFO_PARAMETER_* (393–402). Here speed comes first; there it comes last at 402.
		/// Map stats between the two sets by name, not by offset.
		/// </summary>
		ITEM_LIST_INFO_ATK_SPEED =                      347,//공격속도
		ITEM_LIST_INFO_PHY_DEF =                        348,//물리방어
		ITEM_LIST_INFO_MAG_DEF =                        349,//마법방어
		ITEM_LIST_INFO_HP =                             350,//Hp
		ITEM_LIST_INFO_RECOVERY_HP =                    351,//생명력흡수
		ITEM_LIST_INFO_CRITICAL_DAMAGE =                352,//치명피해
		ITEM_LIST_INFO_CRITICAL_RATE =                  353,//치명타확률
		ITEM_LIST_INFO_DODGE_RATE =                     354,//회피율
		ITEM_LIST_INFO_HIT_RATE =                       355,//명중률
		ITEM_LIST_ADD_SELL =                            356,//선택불가
		/// <summary>
		/// ITEM_INFO_TYPE_GRADE, _RARE_GRADE and _REINFORCE fill 357–359. Each is directly followed
		/// by level runs of the matching kind.
		/// </summary>
		ITEM_INFO_TYPE_GRADE =                          357,//등급
		ITEM_INFO_TYPE_RARE_GRADE =                     358,//고급
		ITEM_INFO_TYPE_REINFORCE =                      359,//강화
		/// <summary>
		/// RARE_GRADE_LEVEL_01…03 fill 360–362, so level n is 359 + n. n = 0 gives 359 =
		/// ITEM_INFO_TYPE_REINFORCE, and n = 4 gives 363 = the first reinforce level.
		/// </summary>
		ITEM_INFO_RARE_GRADE_LEVEL_01 =                 360,//Ⅰ
		ITEM_INFO_RARE_GRADE_LEVEL_02 =                 361,//Ⅱ
		ITEM_INFO_RARE_GRADE_LEVEL_03 =                 362,//Ⅲ
		/// <summary>
		/// REINFORCE_GRADE_LEVEL_01…10 fill 363–372, so level n is 362 + n. The rare levels and
		/// these share numeral comments but not values: RARE level 1 is 360 and REINFORCE level 1
		/// is 363. n = 11 gives 373 = ITEM_INFO_SYNCHRO_CONDITION.
		/// </summary>
		ITEM_INFO_REINFORCE_GRADE_LEVEL_01 =            363,//Ⅰ
		ITEM_INFO_REINFORCE_GRADE_LEVEL_02 =            364,//Ⅱ
		ITEM_INFO_REINFORCE_GRADE_LEVEL_03 =            365,//Ⅲ
		ITEM_INFO_REINFORCE_GRADE_LEVEL_04 =            366,//Ⅳ
		ITEM_INFO_REINFORCE_GRADE_LEVEL_05 =            367,//Ⅴ
		ITEM_INFO_REINFORCE_GRADE_LEVEL_06 =            368,//Ⅵ
		ITEM_INFO_REINFORCE_GRADE_LEVEL_07 =            369,//Ⅶ
		ITEM_INFO_REINFORCE_GRADE_LEVEL_08 =            370,//Ⅷ
		ITEM_INFO_REINFORCE_GRADE_LEVEL_09 =            371,//Ⅸ
		ITEM_INFO_REINFORCE_GRADE_LEVEL_10 =            372,//Ⅹ
		/// <summary>
		/// ITEM_INFO_SYNCHRO_CONDITION, _ACCOUTRE and _EFFECT fill 373–375 as one three-member run.
		/// </summary>
		ITEM_INFO_SYNCHRO_CONDITION =                   373,//싱크로
		ITEM_INFO_SYNCHRO_ACCOUTRE =                    374,//장비
		ITEM_INFO_SYNCHRO_EFFECT =                      375,//효과
		/// <summary>
		/// ITEM_INFO_BUTTON_REINFORCE (378), ITEM_CONTROL_BUTTON_02 (242) and
		/// AVATAR_REINFORCE_TITLE (414) are three distinct reinforce-related values. The same holds
		/// for the sell members 243, 379 and SELL (730).
		/// </summary>
		ITEM_INFO_SELL_POINT =                          376,//판매보유포인트
		ITEM_INFO_BUTTON_CHANGE =                       377,//변경
		ITEM_INFO_BUTTON_REINFORCE =                    378,//강화
		ITEM_INFO_BUTTON_SELL =                         379,//판매
		/// <summary>
		/// AVATAR_INFO_CLASS_TYPE_WARRIOR…HEALER (380–383) and AVATAR_LIST_FILTER_WARRIOR…HEALER
		/// (425–428) share one order at +45. AVATAR_LIST_FILTER_ALL (424) sits just before them, so
		/// a filter index i with 0 meaning all maps to 424 + i, and 380 + 45 = 425 for WARRIOR.
		/// </summary>
		AVATAR_INFO_CLASS_TYPE_WARRIOR =                380,//갑옷
		AVATAR_INFO_CLASS_TYPE_GUNNER =                 381,//총기
		AVATAR_INFO_CLASS_TYPE_MAGICIAN =               382,//마도서
		AVATAR_INFO_CLASS_TYPE_HEALER =                 383,//성경
		AVATAR_INFO_TYPE_GRADE =                        384,//등급검수
		AVATAR_INFO_TYPE_WEAPON =                       385,//종류검수
		AVATAR_INFO_EQUIP_WEAPON =                      386,//장착중인 무기
		/// <summary>
		/// AVATAR_INFO_CATEGORY_STAT, _SKILL and _GROUP fill 387–389, the three category tabs.
		/// </summary>
		AVATAR_INFO_CATEGORY_STAT =                     387,//능력치
		AVATAR_INFO_CATEGORY_SKILL =                    388,//기술
		AVATAR_INFO_CATEGORY_GROUP =                    389,//동료
		/// <summary>
		/// AVATAR_INFO_PARAMETER_ fill 390–402, thirteen members starting with LEVEL, REINFORCE and
		/// BASE_STAT, then ten stats.
		/// </summary>
		AVATAR_INFO_PARAMETER_LEVEL =                   390,//레벨
		AVATAR_INFO_PARAMETER_REINFORCE =               391,//강화수치
		AVATAR_INFO_PARAMETER_BASE_STAT =               392,//기본 즉시 발동 능력 %수치
		AVATAR_INFO_PARAMETER_ATTACK =                  393,//공격력
		AVATAR_INFO_PARAMETER_HP =                      394,//체력
		AVATAR_INFO_PARAMETER_PHY_DEF =                 395,//방어력
		AVATAR_INFO_PARAMETER_MAG_DEF =                 396,//마법저항
		AVATAR_INFO_PARAMETER_RECOVERY_HP =             397,//체력회복
		AVATAR_INFO_PARAMETER_CRITICAL_DAMAGE =         398,//치명타 피해
		AVATAR_INFO_PARAMETER_CRITICAL_RATE =           399,//치명타 확률
		AVATAR_INFO_PARAMETER_HIT_RATE =                400,//명중률
		AVATAR_INFO_PARAMETER_DODGE_RATE =              401,//회피율
		AVATAR_INFO_PARAMETER_ATK_SPEED =               402,//공격속도
		AVATAR_INFO_FUNCTION_GROW =                     403,//성장버튼
		AVATAR_INFO_FUNCTION_REINFORCE =                404,//강화버튼
		/// <summary>
		/// AVATAR_INFO_ACTIVE_SKILL through AVATAR_INFO_TRANSCEND fill 405–411. PROMOTE (527),
		/// AVATAR_PROMOTE_TITLE (416) and TRANSCEND_RESULT (920) are separate values.
		/// </summary>
		AVATAR_INFO_ACTIVE_SKILL =                      405,//활성옵션
		AVATAR_INFO_LEADER_SKILL =                      406,//리더 스킬
		AVATAR_INFO_EVOLUTION =                         407,//진화
		AVATAR_INFO_GET =                               408,//획득
		AVATAR_INFO_CHARGE_SOUL =                       409,//소울충전
		AVATAR_INFO_PROMOTE =                           410,//각성
		AVATAR_INFO_TRANSCEND =                         411,//초월
		/// <summary>
		/// Each title and button pair here is adjacent with the button one higher: CHARGE_SOUL
		/// 412→413, REINFORCE 414→415, PROMOTE 416→417.
		/// </summary>
		AVATAR_CHARGE_SOUL_TITLE =                      412,//소울 충전
		AVATAR_CHARGE_SOUL_BUTTON =                     413,//소울 사용
		AVATAR_REINFORCE_TITLE =                        414,//강화
		AVATAR_REINFORCE_BUTTON =                       415,//재료 선택
		AVATAR_PROMOTE_TITLE =                          416,//각성
		AVATAR_PROMOTE_BUTTON =                         417,//액션 스트라이크
		AVATAR_INFO_SKILL_INFO =                        418,//스킬 정보
		AVATAR_INFO_FAMILY_MEMBER =                     419,//아바타 누구
		/// <summary>
		/// AVATAR_LIST_ members fill 420–428. The three sort members (421–423) come before the
		/// filters, with FILTER_ALL at 424.
		/// </summary>
		AVATAR_LIST_TITLE =                             420,//아바타(타이틀)
		AVATAR_LIST_GRADE =                             421,//등급순
		AVATAR_LIST_RARE_GRADE =                        422,//고급순
		AVATAR_LIST_LEVEL =                             423,//레벨순
		AVATAR_LIST_FILTER_ALL =                        424,//전체
		AVATAR_LIST_FILTER_WARRIOR =                    425,//갑옷
		AVATAR_LIST_FILTER_GUNNER =                     426,//총기
		AVATAR_LIST_FILTER_MAGICIAN =                   427,//마도서
		AVATAR_LIST_FILTER_HEALER =                     428,//성경
		/// <summary>
		/// AUTO_PLAY (429) and BUTTON_AUTO_PLAY_TEXT (1458) are distinct members.
		/// </summary>
		AUTO_PLAY =                                     429,//자동 플레이
		SUMMON_FRIEND =                                 430,//친구 소환
		SHOP_ON_SALE =                                  431,//판매 중
		SHOP_SOLD_OUT =                                 432,//매진
		/// <summary>
		/// POPUP_ITEM_INFO_CONSUME_GRADE_01…04 fill 441–444, so grade n is 440 + n. n = 0 gives 440
		/// = POPUP_ITEM_INFO_CONSUME_TYPE_01.
		/// </summary>
		POPUP_ITEM_INFO_CONSUME_TYPE =                  433,//소비 아이템 종류
		POPUP_ITEM_INFO_CONSUME_GRADE =                 434,//소비 아이템 등급
		POPUP_ITEM_INFO_CONSUME_COUNT =                 435,//n/N일 텍스트(예시 1/4일 어두운 의상 조각 텍스트)
		POPUP_ITEM_INFO_BUTTON_OK =                     436,//확인
		POPUP_ITEM_INFO_BUTTON_MIX =                    437,//조합하기
		POPUP_ITEM_INFO_BUTTON_GET =                    438,//소스보기
		POPUP_ITEM_INFO_CONSUME_WAY =                   439,// 소비 아이템 얻는 방법 유무
		POPUP_ITEM_INFO_CONSUME_TYPE_01 =               440,//아바타 영혼 조각
		POPUP_ITEM_INFO_CONSUME_GRADE_01 =              441,//일반
		POPUP_ITEM_INFO_CONSUME_GRADE_02 =              442,//고급
		POPUP_ITEM_INFO_CONSUME_GRADE_03 =              443,//최고급
		POPUP_ITEM_INFO_CONSUME_GRADE_04 =              444,//슈퍼 희귀
		/// <summary>
		/// POPUP_GET_INFO_DUNGEON_TYPE_01…03 fill 447–449, so type n is 446 + n, and n = 0 gives
		/// POPUP_GET_INFO_BUTTON_CLOSE (446).
		/// </summary>
		POPUP_GET_INFO_BUTTON_GET =                     445,//도전하기
		POPUP_GET_INFO_BUTTON_CLOSE =                   446,//닫기
		POPUP_GET_INFO_DUNGEON_TYPE_01 =                447,//스토리
		POPUP_GET_INFO_DUNGEON_TYPE_02 =                448,//에피소드
		POPUP_GET_INFO_DUNGEON_TYPE_03 =                449,//추억
		/// <summary>
		/// POPUP_MIX_INFO_BUTTON_MIX (451), POPUP_ITEM_INFO_BUTTON_MIX (437) and MIX (833) are
		/// three distinct values.
		/// </summary>
		POPUP_MIX_INFO_COST =                           450,//필요한 비용
		POPUP_MIX_INFO_BUTTON_MIX =                     451,//조합하기
		/// <summary>
		/// INVINCIBLE through PHYSIC fill 452–456, with MAGIC before PHYSIC. TEXT_PHYSIC_ATK and
		/// TEXT_MAGIC_ATK (1815–1816) list physic first, so the order is reversed between the two
		/// pairs.
		/// </summary>
		INVINCIBLE =                                    452,//무적
		REVERSE_ELEMENT =                               453,//상성 무효
		DEFLECT =                                       454,//방어
		MAGIC =                                         455,//마법
		PHYSIC =                                        456,//물리
		/// <summary>
		/// TIME_CRACK members fill 457–462. TIME_CRACK_TITLE_1 and _2 map as 460 + n, and
		/// TIME_CRACK_TEAM_TEXT sits far away at 1456.
		/// </summary>
		TIME_CRACK =                                    457,//시간의 틈
		TIME_CRACK_NOTICE =                             458,//안내사항
		TIME_CRACK_OPEN_INFO_1 =                        459,//밤 11시 이전에 월드보스 던전을 정찰하세요! 동료들이 찾으면 시간의 틈이 열려요.
		TIME_CRACK_OPEN_INFO_2 =                        460,//어둠 세력들이 틈을 벌려 침범하고 있습니다. 빨리 도와주세요!
		TIME_CRACK_TITLE_1 =                            461,//시간의 틈 열림
		TIME_CRACK_TITLE_2 =                            462,//시간의 틈
		/// <summary>
		/// Eighteen color members fill 463–480. LIME_COLOR and OLIVE_COLOR share a Korean comment
		/// but are different values.
		/// </summary>
		RED_COLOR =                                     463,//빨강
		CYAN_COLOR =                                    464,//청록
		BLUE_COLOR =                                    465,//파랑
		DARK_BLUE_COLOR =                               466,//남색
		LIGHT_BLUE_COLOR =                              467,//하늘색
		PURPLE_COLOR =                                  468,//보라
		YELLOW_COLOR =                                  469,//노랑
		LIME_COLOR =                                    470,//연두,
		MAGENTA_COLOR =                                 471,//자주
		WHITE_COLOR =                                   472,//흰색
		SILVER_COLOR =                                  473,//은색
		GRAY_COLOR =                                    474,//회색
		BLACK_COLOR =                                   475,//검정
		ORANGE_COLOR =                                  476,//주황
		BROWN_COLOR =                                   477,//갈색
		MAROON_COLOR =                                  478,//적갈색
		GREEN_COLOR =                                   479,//초록
		OLIVE_COLOR =                                   480,//연두
		ERROR_MSG_PVP_BATTLE =                          481,//전투 중에는 해당 기능을 수행할 수 없습니다.
		/// <summary>
		/// BATTLE (482) is separate from BATTLE_MODE (205), BATTLE_RESULT (761), BATTLE_RANKING
		/// (787) and BATTLE_START (618).
		/// </summary>
		BATTLE =                                        482,//대결
		ATTACK =                                        483,//공격
		DEFENSE =                                       484,//수비
		PVP =                                           485,//PVP
		/// <summary>
		/// MY_RANK (486), MY_RANKING (600) and TEXT_MY_RANK (1769) are three members with
		/// near-identical names and distinct values.
		/// </summary>
		MY_RANK =                                       486,//내 순위
		LEAGUE =                                        487,//리그
		RECORD =                                        488,//전적
		MAIN_TEAM =                                     489,//대표팀
		TEAM_POWER =                                    490,//팀 전투력
		TEAM_SETTING =                                  491,//팀 구성
		ENTRY_CHANCE =                                  492,//입장 가능
		ALL_RANKING =                                   493,//전체 순위
		HISTORY =                                       494,//기록
		REWARD =                                        495,//보상
		BATTLE_SHOP =                                   496,//대결 상점
		RANKING =                                       497,//순위
		WIN =                                           498,//승리
		GUILD =                                         499,//길드
		DYNAMIC_RANK =                                  500,//동적 랭크
		REWARD_CONFIRM =                                501,//보상받기
		/// <summary>
		/// SHOP_REFRESHTIME (503), LEFT_REFRESH_TIME (546) and LEFT_REFRESHTIME (580) differ by
		/// underscores only and are unrelated numbers. A typo between them compiles and picks the
		/// wrong member.
		/// </summary>
		SHOP_LIST =                                     502,//상품목록
		SHOP_REFRESHTIME =                              503,//상점갱신
		BUY =                                           504,//구입
		POSSESSION =                                    505,//보유
		AVATAR_DESC =                                   506,//아바타 설명
		BASE_ABILITY =                                  507,//기본 능력치
		BATTLE_ABILITY =                                508,//전투 능력치
		ATTACK_SPEED =                                  509,//공격속도
		LEFT_SKILL_POINT =                              510,//남은 스킬 포인트
		SKILL_POINT_FULL =                              511,//스킬 포인트 꽉참
		ORIGIN =                                        512,//출생
		SKILL_LIST =                                    513,//스킬 목록
		EVOLVE =                                        514,//진화
		AVATAR_INFO =                                   515,//아바타 정보 회상 종류 동료 레벨            
		AVATAR_ABILITY_DETAIL =                         516,//아바타 능력치
		/// <summary>
		/// SET_NORMAL and SET_HIGHCLASS fill 517–518. They are not part of the SET_ITEM_* run
		/// (310–315).
		/// </summary>
		SET_NORMAL =                                    517,//일반
		SET_HIGHCLASS =                                 518,//최고급
		PLAY =                                          519,//플레이(스테이터지/미니던전)
		EQUIP =                                         520,//착용
		NUMBER_CHALLENGE =                              521,//n지 선다해 도전(n은개수)
		CLEAR_DIFFICULTY =                              522,//클리어 난이도
		SEARCH_AREA =                                   523,//구역 탐색
		INN =                                           524,//여관
		GENERAL_SHOP =                                  525,//잡화상점
		/// <summary>
		/// DUNGEON through BUY_CASH (526–530) are title members. Their comments repeat "title" but
		/// the names carry no TITLE suffix.
		/// </summary>
		DUNGEON =                                       526,//미니던전(타이틀)(타이틀)(타이틀)
		PROMOTE =                                       527,//각성(타이틀)
		INVENTORY =                                     528,//보관함(타이틀)
		WEAPON_CHANGE =                                 529,//무기강화(타이틀)
		BUY_CASH =                                      530,//캐쉬구매팝업(타이틀)
		BENEFIT =                                       531,//좋은점(타이틀)
		/// <summary>
		/// CASH_GOLD_CHANGE and its two description members fill 532–534. CHANGE_RESULT (536) is
		/// separate from them, with USE (535) between.
		/// </summary>
		CASH_GOLD_CHANGE =                              532,//cash into gold(타이틀)
		CASH_GOLD_CHANGE_DESC =                         533,//cash into gold 상세부분 (구매설명) 
		CASH_GOLD_CHANGE_DESC_DETAIL =                  534,//cash into gold 상세설명부분(팝업) ex) 캐쉬(n C) 를 골드(n G)로 바꾸시겠습니까?
		USE =                                           535,//사용(팝업버튼)
		CHANGE_RESULT =                                 536,//교환결과(구매설명상 중간부분) ex) 4C -> 4000G
		VIP_BENEFIT =                                   537,//VIP 혜택 이용가능!
		/// <summary>
		/// The space after the comma before the trailing comment, which begins here, has no effect
		/// on the value.
		/// </summary>
		STAMINA_CHARGE =                                538, //체력 충전
		STAMINA_CHARGE_DESC =                           539, //체력 충전 구매 팝업 상세 내용
		CONFIRM_DESC =                                  540, //구매하시겠습니까? 문구들
		RARE_GRADE =                                    541, //희귀등급(EPIC_SCENE/012000
		/// <summary>
		/// GOODS_NORMAL, GOODS_ETC and their text members interleave: 542, 543, 544, 545, then
		/// LEFT_REFRESH_TIME at 546 and GOODS_ETC_TEXT at 547. Text members are not a fixed offset
		/// from their GOODS_ partner.
		/// </summary>
		GOODS_NORMAL =                                  542, //아이템종류: 일반
		GOODS_ETC =                                     543, //아이템종류: 기타
		GOODS_NORMAL_TEXT =                             544, //일반품:천의 목장갑/등급 : 최저급/ 
		GOODS_NORMAL_GACHA_TEXT =                       545, //일반품-가챠
		LEFT_REFRESH_TIME =                             546, //남은갱신시간
		GOODS_ETC_TEXT =                                547, //기타아이템례 “체력을 10 회복시킵니다.”
		GOODS_TYPE =                                    548, //구매상품
		PURCHASE_QUANTITY =                             549, //구매수량(만약 텍스트가 맞지 않는 경우 [구매수량]으로 직접 작성)
		/// <summary>
		/// The avatar gacha members fill 550–554. AVATAR_SHOP_GACHA (554) and SELECT_AVATAR (199)
		/// are distinct values.
		/// </summary>
		AVATAR_GACHA_BUTTON =                           550, //1회 뽑기
		AVATAR_GACHA_RANDOM =                           551, //랜덤 영혼 뽑기
		AVATAR_GACHA_COLLABOR =                         552, //콜라보 영혼 뽑기
		AVATAR_SHOP_TEXT =                              553, //이런 아바타를 얻습니다!
		AVATAR_SHOP_GACHA =                             554, //아바타 가챠
		PVP_SHOP_GOODS =                                555, //구입 상품명
		RVR_SHOP_GOODS =                                556, //구입 상품명(침공전)
		SET_COMPOSITION =                               557, //세트편성
		LEADER_CHANGE =                                 558, //로 리더 변경
		ALL_AVATAR =                                    559, //아바타 
		SET_BUFF =                                      560, //사용 팀 버프
		/// <summary>
		/// Each hour and minute pair puts minute one above hour: LAST_LOGIN 561→562, HONOR_PRESENT
		/// 567→568, RUBBY_PRESENT_REMAIN 1359→1360. GUILD_LAST_CONNECTION breaks this with MINUTE
		/// at 1577 before HOUR at 1578.
		/// </summary>
		LAST_LOGIN_HOUR_AGO =                           561, //접속 기준 시간 (타이틀)
		LAST_LOGIN_MINUTE_AGO =                         562, //접속 기준 시간 (타이틀)
		EPISODE_LINK =                                  563, //에피소드 설명 (타이틀)
		REMAIN_TIME =                                   564, //남은 시간
		NEW_SUPPLY_TEXT =                               565, //신규 공급 
		MSG_DUNGEON_READY =                             566, //정해진 스테이지에는 던전 입장 준비팝업이 뜸!
		HONOR_PRESENT_HOUR_LEFT =                       567, //명성포인트 선물 가능 기준 시간(타이틀)
		HONOR_PRESENT_MINUTE_LEFT =                     568, //명성포인트 선물 가능 기준 시간(타이틀)
		CONSUME =                                       569, //소모?
		OBTAIN_EXP =                                    570, //EXP GAIN! n(경험치)
		HONOR_PRESENT =                                 571, //명성포인트
		LEFT_TIME =                                     572, //남은 시간
		TODAY_LEFT_CHANCE =                             573, //오늘 남은 기회!n
		SYSTEM_MSG_VIP_LEVELUP_CHANCE =                 574, //VIP 레벨 업으로 행운의 기회가 찾아왔습니다!
		LUCKY_TEXT =                                    575, //LUCKY×n (타이틀)
		/// <summary>
		/// SPAN_DAYS, SPAN_HOURS and SPAN_MINUTES fill 576–578 from the largest unit down, so a
		/// unit index i (0 = days) maps to 576 + i.
		/// </summary>
		SPAN_DAYS =                                     576, //N 일전
		SPAN_HOURS =                                    577, //N 시간전
		SPAN_MINUTES =                                  578, //N 분전
		LEFT_CHANCE_TIME =                              579, //N 남았습니다.
		LEFT_REFRESHTIME =                              580, //신기루에서 다른 길드원들의 길드침공전 준비 현황을 보고 참여할 수 있습니다. (30/30)
		ETC_SHOP_TEXT =                                 581, //다른 곳에서는 볼 수 없는 물건을 구입하세요!
		/// <summary>
		/// ERROR_MSG_ members fill 582–587 without a break. From about here the trailing comments
		/// switch to Japanese, and many later members have none; the language of a comment has no
		/// bearing on the value.
		/// </summary>
		ERROR_MSG_REFRESH_OVER =                        582, //新しいリフレッシュ項目はありません
		ERROR_MSG_QUEST_INDEX =                         583, //クエストインデックスが見つかりません。
		ERROR_MSG_SCENE_INDEX =                         584, //シーンインデックスが見つかりません。
		ERROR_MSG_ENEMY_GROUP_INDEX =                   585, //敵グループのインデックスが見つかりません。
		ERROR_MSG_AVATAR_SET =                          586, //アバターセットがオンになっていません。
		ERROR_MSG_ITEM_LACK =                           587, //アイテムが不足しています。
		GAME_SYSTEM_STATE =                             588,
		/// <summary>
		/// ERROR_MSG_VERSION_SHUTDOWN (589) and MSG_VERSION_CHECK (590) are adjacent.
		/// GAME_SYSTEM_STATE (588) is the member just before them.
		/// </summary>
		ERROR_MSG_VERSION_SHUTDOWN =                    589,
		MSG_VERSION_CHECK =                             590, //根本的にアップデートが必要です。
		/// <summary>
		/// Friend-related errors fill 591–594. A second friend error run,
		/// ERROR_MSG_SNS_FRIENDS…RECEIVE_FRIENDS, sits at 904–907.
		/// </summary>
		ERROR_MSG_FRIEND_ADD_ALREADY =                  591,
		ERROR_MSG_FRIEND_SEARCH =                       592,
		ERROR_MSG_STAMINA_PRESENT =                     593, //스태미너 선물 실패 할 수 없음
		ERROR_MSG_USER_INVITE =                         594, //사용자 초대 실패 할 수 없음
		ENTER_CLOSE =                                   595, //入場締め
		TOWN_INVASION =                                 596, //タウン侵攻
		INFO_INVASION =                                 597,
		INFO_TOWN =                                     598, //町
		INFO_BATTLE =                                   599,
		MY_RANKING =                                    600, //私のランキング
		MY_RANKING_TH =                                 601, //位
		MY_SCORE =                                      602, //私のポイント
		SCORE =                                         603, //点数
		/// <summary>
		/// Counter members (604–614) alternate with NUMBER_COUNT_* unit members at 609, 612 and
		/// 614. The counters therefore do not form a run a range test could pick out.
		/// </summary>
		INVASION_VICTORY_NUMBER =                       604,
		VICTORY_NUMBER =                                605, //勝数
		INVASION_DEFEAT_NUMBER =                        606,
		DEFEAT =                                        607,
		DEFENCE_NUMBER =                                608, //防衛回数
		NUMBER_COUNT_CHANCE =                           609,
		DEFENCE_DEFEAT_NUMBER =                         610, //防衛失敗回数
		/// <summary>
		/// TOWER_EXPLOSION_NUMBER (611), EXPLOSION_MY_TOWER_COUNT (622) and
		/// EXPLOSION_ENEMY_TOWER_COUNT (624) are three separate values.
		/// </summary>
		TOWER_EXPLOSION_NUMBER =                        611, //タワー爆破回数
		NUMBER_COUNT_OBJECT =                           612, //N個
		AVATAR_KILL_NUMBER =                            613, //アバター撃破回数
		NUMBER_COUNT_PERSON =                           614, //N人
		TEAM =                                          615, //チーム
		AVATAR_CHANGE =                                 616, //アバター交換
		INVASION_START =                                617, //侵攻を始める
		BATTLE_START =                                  618, //バトルスタート
		/// <summary>
		/// MONTH (619) is the only month member. It sits far from DAY (131), so DAY/TIME/MINUTE and
		/// MONTH do not form one unit run.
		/// </summary>
		MONTH =                                         619, //月
		POINT_CHANGE =                                  620, //ポイント交換
		DAMAGE_AVATAR_COUNT =                           621, //アバターにダメージを与えた回数
		EXPLOSION_MY_TOWER_COUNT =                      622,
		AVATAR_KILL_ENEMY_COUNT =                       623, //アバター撃破回数
		EXPLOSION_ENEMY_TOWER_COUNT =                   624, //敵塔爆発回数
		ERROR_MSG_AVATAR_NOTHING =                      625, //アバターが不足しています。
		ERROR_MSG_ENTER_COAST =                         626,
		ERROR_MSG_SIEGE_FIND =                          627, //到達可能な経路は見つかりません。
		ERROR_MSG_SIEGE_START =                         628, //侵攻開始不可状態。
		AVATAR_MANAGE =                                 629, //アバター管理
		TEAM_DEPLOY =                                   630, //配置
		TEAM_ADMIN =                                    631, //部隊管理
		COMPOSE =                                       632, //構成
		COMPOSE_START =                                 633, //派遣
		SELECT_SUMMON_CARD =                            634, //召喚カード選択
		/// <summary>
		/// REINFORCEMENT (635) and its money error and selection prompts fill 635–638.
		/// </summary>
		REINFORCEMENT =                                 635, //保強
		ERROR_MSG_REINFORCEMENT_MONEY =                 636, //要求価格に比べ金額が不足しています。
		MSG_REINFORCEMENT_SELECT_RESOURCE =             637,
		MSG_RESOURCE_SELECT_ONE =                       638, //アバターランクレベルの素材を1以上選択してください。
		CHOOSE_AVATAR =                                 639, //選択
		EVOLVE_START =                                  640, //進化
		EVOLVE_LIST =                                   641, //選択進化リスト（タイトル）
		RESOURCE_SELECT =                               642, //選択
		MSG_EVOLVE_SELCET_LIST =                        643, //進化リスト
		ERROR_MSG_EVOLVE_MONEY =                        644, //進化コストが不足しています。
		MSG_EVOLVE_SUCCESS =                            645, //アバターの進化に成功しました！
		/// <summary>
		/// CANCEL (646) and SELECT_SUCCESS (647) are adjacent single members. CANCEL is not part of
		/// any _CANCEL-suffixed group.
		/// </summary>
		CANCEL =                                        646, //キャンセル
		SELECT_SUCCESS =                                647, //選択完了
		SELECT_PROGRESS =                               648, //＊上級アバター５まで
		FIGURE_MODE =                                   649,
		MSG_TRANSCEND_START =                           650, //超越の開始
		/// <summary>
		/// MAX_LEVEL (651), MAXLEVEL (657) and MAX_LEVEL_TEXT (1405) differ by an underscore or
		/// suffix and are three distinct values.
		/// </summary>
		MAX_LEVEL =                                     651, //最大レベル
		RESULT_EXP =                                    652, //結果の値
		MSG_EXP_HIGHLEVEL_EXPLANATION =                 653, //▶今回の育成でアバターのレベルが50になる場合、継承された経験値に補正値がかかってアバターが50400までレベルが上がります。
		GROWTH_START =                                  654,
		ERROR_MSG_RESOURCE_SELECT_FIVE =                655,
		ERROR_MSG_SELECT_RESOURCE_NOEFFECT =            656, //アバター育成に影響を与えない素材を選択しました。
		MAXLEVEL =                                      657, //選択完了最大レベルです。
		DELEGATE_AVATAR_SETTING =                       658, //＊代表アバターでは、コストの素材を設定できません。
		TEAM_MOVE =                                     659, //チーム移動
		TEAM_BREAKUP =                                  660, //チーム解体
		GROWTH_RANDOM =                                 661, //リストランダムボタン
		REBIRTH =                                       662, //脱皮
		/// <summary>
		/// SLOT_WEAPON and SLOT_SOCKET (663–664) are ITEM_CATEGORY_WEAPON and _SOCKET plus 426.
		/// INVEN_EQUIPMENT (1724) and INVEN_ARTIFACT (1725) are separate again.
		/// </summary>
		SLOT_WEAPON =                                   663, //武器
		SLOT_SOCKET =                                   664, //アクセサリ
		FIGURE =                                        665, //フィギュア
		PREVIEW_SKILL =                                 666, //プレビュースキル
		MSG_DELEGATE_AVATAR =                           667, //以下のアバターが代表アバターに選ばれます！（チーム解体アバターリスト）
		MSG_SETTING_TEAM_LEADER =                       668, //以下のアバターがリーダーに選ばれます！（アバターリスト）
		/// <summary>
		/// Nine ERROR_MSG_ members fill 669–677, so 669 &lt;= v &amp;&amp; v &lt;= 677 selects
		/// exactly them.
		/// </summary>
		ERROR_MSG_AVATAR_SELL_TEAM_BREAKUP =            669,
		ERROR_MSG_SETID_AVATAR_FIND =                   670, //セットIDがない状態。
		ERROR_MSG_BUFF_STR_PARAM_INFO_FIND =            671,
		ERROR_MSG_BUFF_STR_PARAM_UNIT_LESS =            672, //アバターセットの一部が離れているか、間違った部位にセットされています。
		ERROR_MSG_DUNGEON_REWARD_USING_COIN =           673,
		ERROR_MSG_ENEMY_PACKAGE_FIND =                  674,
		ERROR_MSG_ENEMY_FIND =                          675,
		ERROR_MSG_AVATAR_FIND =                         676,
		ERROR_MSG_STRING_FIND =                         677,
		ENTER_ADVENTURE =                               678, //挑戦
		OBTAIN_POSSIBLE_AVATAR =                        679,
		OBTAIN_POSSIBLE_ITEM =                          680, //ゲットアイテム
		/// <summary>
		/// VERY_HARD (681) stands alone. It does not extend EASY_MODE…HELL_MODE (255–258).
		/// </summary>
		VERY_HARD =                                     681, //とても難しい
		REWARD_GET =                                    682,
		CHOOSE_FRIEND =                                 683,
		/// <summary>
		/// SORT_LEVEL and SORT_GRADE (684–685) are separate from ITEM_LIST_SORT_* (342–344) and
		/// AVATAR_LIST_GRADE/LEVEL (421, 423).
		/// </summary>
		SORT_LEVEL =                                    684,
		SORT_GRADE =                                    685,
		MSG_FRIEND_SELECT_HONOR_POINT =                 686,
		ADVENTURE_START =                               687,
		SWEEP_TICKET_USE =                              688,
		JOIN =                                          689,
		ERROR_MSG_LESS_MEMBER =                         690,
		ERROR_MSG_LESS_TICKET =                         691,
		ERROR_MSG_FULL_INVEN =                          692,
		MSG_FULL_INVEN_CAUTION =                        693,
		MSG_VIP_4_LEVEL_OPEN =                          694,
		ENEMY_CAMP =                                    695,
		DIFFICULT =                                     696,
		SWEEP =                                         697,
		UNLIMITED =                                     698,
		RECOMMEND_ATTRIBUTE =                           699,
		ERROR_MSG_ENTER_HIDDEN_DUNGEON =                700,
		ERROR_MSG_HIDDEN_DUNGEON_UNUSUAL_CLOSE =        701,
		/// <summary>
		/// This long name pushes its value out of the aligned column; alignment has no effect on
		/// the value 702.
		/// </summary>
		ERROR_MSG_HIDDEN_DUNGEON_UNUSUAL_CLOSE_CONDI_NET_CMD = 702,
		ERROR_MSG_SENARIO_QUEST_START_FAIL =            703,
		OBTAIN_REWARD =                                 704,
		MSG_ENTER_DUNGEON =                             705, //残りのステージにクリアすると、最後のボスのいるダンジョンに移動します！
		MSG_ENTER_DUNGEON_CLEAR_FAIL =                  706,
		MSG_LAST_HIT =                                  707,
		ENTRY_LIST =                                    708,
		/// <summary>
		/// The five reward members fill 709–713: last hit, best damage, first check, base entry,
		/// max damage.
		/// </summary>
		LAST_HIT_REWARD =                               709, //殺害賞
		BEST_DAMAGE_REWARD =                            710, //最大の被害賞
		FIRST_CHECK_REWARD =                            711, //侵攻勝利報酬1回目
		BASE_ENTRY_REWARD =                             712, //参加賞
		MAX_DAMAGE_REWARD =                             713, //最大の被ダメージ賞品3番目
		INFINITE_INVASION =                             714,
		MSG_INFINITE_TICKET_USE =                       715, //▶ ウルトラ勝利リワードの参加報酬は増加しませんが、個人ランキングの累積記録が残ります。（チーム個人にランキング記録残り）
		MSG_INFINITE_TICKET_POSSESSION =                716, //他のすピードチケットも使います。よろしいですか？
		MSG_INFINITE_TICKET_BUY =                       717, //スピードチケットを使います。よろしいですか？
		MSG_TICKET_USE =                                718,
		MSG_TICKET_BUY =                                719, //※購入により、制限回数以内で再度開始可能です。
		MSG_FREE_REENTRY_TIME =                         720,
		AVATAR_EQUIPMENT =                              721, //アバター装備
		ITEM_EQUIP =                                    722, //装備
		RUNE =                                          723,
		MSG_SORTING_ORDER_SELECT =                      724,
		/// <summary>
		/// The four sort-order members fill 725–728 as two pairs, grade high/low and obtain
		/// fast/slow. In each pair the second is one above the first.
		/// </summary>
		GRADE_HIGH_SORTING =                            725, //等級の高い順
		GRADE_LOW_SORTING =                             726, //等級低い順
		OBTAIN_FAST_SORTING =                           727,
		OBTAIN_SLOW_SORTING =                           728,
		MSG_WEAPON_TYPE_SELECT =                        729,
		SELL =                                          730,
		/// <summary>
		/// Three expand pairs each place fail one above success: SLOT_EXPAND 732→733,
		/// AVATAR_SLOT_EXPAND 742→743, TEAM_SLOT_EXPAND 744→745. SLOT_EXPAND_5 (731) sits before
		/// the first pair.
		/// </summary>
		SLOT_EXPAND_5 =                                 731, //5スロット増加
		SLOT_EXPAND_SUCCESS =                           732, //スロット拡張に成功しました
		SLOT_EXPAND_FAIL =                              733,
		LACK_COAST =                                    734, //必要な資源が不足しています
		ERROR_MSG_EQUP_ITEM_AVATAR =                    735,
		RECOMMEND_TEAM_TEXT =                           736,
		ADD_TEAM =                                      737, //チーム枠を拡張する
		AVATAR_RETENTION =                              738, //アバター保有スロット
		AVATAR_INVEN =                                  739, //インベントリスロット 
		ATTRIBUTE =                                     740,
		/// <summary>
		/// NONE (741) is a plain member, separate from CLASS_NONE (9), WEAPON_NONE (216) and the
		/// other *_NONE members. None of them equals 0 except by coincidence of SET_CHIEF.
		/// </summary>
		NONE =                                          741, //ありません
		AVATAR_SLOT_EXPAND_SUCCESS =                    742, //キャラクターのポケット拡張に成功しました。
		AVATAR_SLOT_EXPAND_FAIL =                       743, //-あなたが持っている空のアバタースロットがない理由
		TEAM_SLOT_EXPAND_SUCCESS =                      744, //お客様のチームリスト拡張に成功しました。
		TEAM_SLOT_EXPAND_FAIL =                         745,
		SWEEP_TICKET_CONTINUE_USE =                     746,
		SWEEP_TICKET_USE_COUNT =                        747,
		ADD_REWARD =                                    748,
		/// <summary>
		/// OBTAIN_GOLD, OBTAIN_AVATAR, OBTAIN_ITEM and OBTAIN_FAIL fill 749–752.
		/// OBTAIN_POSSIBLE_AVATAR and _ITEM (679–680) are separate.
		/// </summary>
		OBTAIN_GOLD =                                   749,
		OBTAIN_AVATAR =                                 750, //n人のアバター
		OBTAIN_ITEM =                                   751, //n個の商品
		OBTAIN_FAIL =                                   752,
		PVP_TEXT =                                      753,
		PVP_SCORE =                                     754, //最高記録
		TAKE_POSSIBLE_SCORE =                           755, //ポイント
		PVP_START =                                     756, //決闘の名誉殿堂で二人で対決をしながら、名誉ポイントを争ってみましょう！名誉ポイントはPVP商店でいろいろなアイテムと交換できる名誉殿堂ランキングに反映される現場で一度決闘が終わると5分待機しなければなりません。
		PVP_RECORD =                                    757,
		PVP_FRIEND_RANKING =                            758,
		ERROR_MSG_PVP_START_FAIL =                      759,
		ERROR_MSG_PVP_FIND_MATCHING =                   760,
		/// <summary>
		/// BATTLE_RESULT through OBTAIN_TOTAL_EXP (761–768) are result members. TOTAL_OBTAIN_GOLD
		/// (762) and TOTAL_OBTAIN_COIN (766) are different values.
		/// </summary>
		BATTLE_RESULT =                                 761,
		TOTAL_OBTAIN_GOLD =                             762,
		GAME_PLAY_TIME =                                763,
		PVP_COUNT =                                     764,
		TOTAL_DAMAGE =                                  765,
		TOTAL_OBTAIN_COIN =                             766,
		BATTLE_PLAY_TIME =                              767,
		OBTAIN_TOTAL_EXP =                              768,
		ENTRY_LIST_VIEW =                               769,
		/// <summary>
		/// CONTINUE, RETRY, NEXT_AREA and PREVIOUS_AREA fill 770–773, with NEXT before PREVIOUS.
		/// </summary>
		CONTINUE =                                      770,
		RETRY =                                         771,
		NEXT_AREA =                                     772,
		PREVIOUS_AREA =                                 773,
		DUNGEON_LIST =                                  774,
		LOBBY =                                         775,
		/// <summary>
		/// MSG_TIP_ members fill 776–780, five in a row with no other prefix between.
		/// </summary>
		MSG_TIP_FAST_LV_UP =                            776,
		MSG_TIP_AVATAR_EXP_INITIATE =                   777,
		MSG_TIP_AVATAR_EQUIP =                          778,
		MSG_TIP_AVATAR_PRIVATE_EQUIP =                  779,
		MSG_TIP_AVATAR_PRIVATE_EQUIP_EFFECT =           780,
		WORLD =                                         781,
		COOLTIME =                                      782,
		OVERALL_RANKINGS =                              783,
		/// <summary>
		/// SOME_HOUR_BEFORE, SOME_MINUTE_BEFORE and SOME_SECOND_BEFORE fill 784–786 from the
		/// largest unit down. There is no day member in this run, unlike SPAN_DAYS…SPAN_MINUTES.
		/// </summary>
		SOME_HOUR_BEFORE =                              784,
		SOME_MINUTE_BEFORE =                            785,
		SOME_SECOND_BEFORE =                            786,
		BATTLE_RANKING =                                787,
		MSG_CANNOT_GET_REWARD_INVALID_TIME =            788, //現在、報酬の受領の制限時間が過ぎました。
		MSG_THERE_IS_NO_VALID_OPPONENT =                789, //決闘できる優越集団がいない。
		MSG_REFRESH_ARENA_SHOP_LIST =                   790,
		MSG_ARENA_POINT_LACK =                          791, //振出の名誉殿堂商店を更新するには約30個の名誉ポイントが必要です。
		MSG_CANNOT_START_ARENA =                        792, //私の順位が変わり、情報が古い場合があります。再照会するか、再決戦の前に名誉殿堂の正しさを引き出してください。
		MSG_NOT_ENOUGH_SWEEP_TICKET =                   793,
		MSG_CANNOT_START_QUEST_DUE_TO_NOT_ENOUGH_STAMINA = 794,
		GROUPING =                                      795,
		/// <summary>
		/// DESCENDING_ORDER (796) comes before ASCENDING_ORDER (797). A boolean "ascending" flag
		/// maps to 796 + 1 when true and 796 when false.
		/// </summary>
		DESCENDING_ORDER =                              796,
		ASCENDING_ORDER =                               797,
		EQUIPABLE_WEAPON =                              798,
		ENTER_COUNT =                                   799,
		FINAL_ACCESS =                                  800,
		/// <summary>
		/// The four slot-expand prompts alternate avatar and item, and each _OF_FULL member is its
		/// partner plus 2: MSG_WANT_TO_EXPAND_AVATAR_SLOT 801 → 803, ITEM 802 → 804.
		/// </summary>
		MSG_WANT_TO_EXPAND_AVATAR_SLOT =                801, //(選択)アバター スロットを 拡張しますか ?
		MSG_WANT_TO_EXPAND_ITEM_SLOT =                  802, //(選択)アイテム スロットを 拡張しますか ?
		MSG_WANT_TO_EXPAND_AVATAR_SLOT_OF_FULL =        803, //(全確認)アバター スロットを 拡張しますか ?
		MSG_WANT_TO_EXPAND_ITEM_SLOT_OF_FULL =          804, //(全確認)アイテム スロットを 拡張しますか ?
		ERROR_MSG_NOT_ENOUGH_GOLD =                     805, //ゴールドが足りません。
		ERROR_MSG_NOT_ENOUGH_MATERIAL_OR_SOUL =         806, //素材または器が足りません。
		ERROR_MSG_CANNOT_EVOLUTION_DELEGATE_AVATAR =    807, //アバターを進化できません。
		ERROR_MSG_CANNOT_EVOLUTION_AVATAR_WITH_TEAM =   808, //チームに所属しているアバターを進化できません。
		ERROR_MSG_NOT_ENOUGH_MATERIAL =                 809, //素材が足りません。
		MSG_SELECT_EXCLUSIVE_OR_EQUIPABLE_WEAPON =      810, //専用武器、装備可能武器を1つ以上選択してください。
		MSG_EXCLUSIVE_WEAPON_SELECTED =                 811, // (専用武器で)
		MSG_EQUIPABLE_WEAPON_SELECTED =                 812,
		ERROR_MSG_FAIL_TO_UPDATE =                      813, //更新に失敗しました。
		ERROR_MSG_FAIL_TO_GET_SERVICE_URL =             814, //サービスのURLの受信に失敗しました。
		ERROR_MSG_FAIL_TO_START_PROLOGUE =              815, //プロローグエピソードの進行に失敗しました。
		GREAT_LUCK =                                    816, //大幸運
		ERROR_MSG_NO_SET_HERO =                         817, //代表アバターが設定されていません。
		/// <summary>
		/// MSG_SESSION_EXPIRED (818) through ERROR_MSG_CANNOT_START_QUEST_DUE_TO_LACK_OF_STAMINA
		/// (828) mix MSG_ and ERROR_MSG_ prefixes in one stretch.
		/// </summary>
		MSG_SESSION_EXPIRED =                           818, //一時的に切断しました。
		MSG_REQUESTING =                                819, //要求中です。
		ERROR_MSG_FULL_FRIEND_LIST =                    820, //フレンドリストがいっぱいです。
		ERROR_MSG_EXCEED_FRIEND_REQUEST_LIMIT =         821, //友達リクエストの数が有限です。
		ERROR_MSG_FRIEND_REQEUST_LIST_OF_REQUESTEE_IS_FULL = 822, //受信者の友達リクエストリストが満杯です。
		ERROR_MSG_CHANNEL_ALREADY_CONNECTED =           823, //すでに連結が終了しています。
		ERROR_MSG_CANNOT_REQUEST_THERE_IS_NO_TARGET_AVATAR_INFO = 824, //対象のアバター情報が見つかりません。
		ERROR_MSG_CANNOT_REQUEST_THERE_IS_NO_BASE_INFO_OF_TARGET_AVATAR = 825, //対象のアバターベース（定数データ）情報が見つかりません。
		ERROR_MSG_CANNOT_USE_DELEGATE_AVATAR_AS_MATERIAL = 826, //代表アバター素材で使用することはできません。
		ERROR_MSG_CANNOT_USE_AVATAR_WITH_TEAM_AS_MATERIAL = 827, //チームに所属しているアバターを素材として使用することはできません。
		ERROR_MSG_CANNOT_START_QUEST_DUE_TO_LACK_OF_STAMINA = 828, //スタミナを下回っているために開始できません。
		/// <summary>
		/// Gift reward members fill 829–832. A further gift-text run sits at 1349–1358.
		/// </summary>
		PVP_GIFT_HIGHSCORE_REWARD =                     829, //最高点賞
		INSPECT_GIFT_REWARD =                           830, //視察報酬
		EVENT_GIFT_REWAD =                              831, //イベント報酬
		MERCENARY_HIRE_GIFT_REWAD =                     832, //傭兵賞
		MIX =                                           833, //ミックス
		CANNOT_EQUIP =                                  834,
		LEVEL_LIMIT =                                   835, //レベル制限
		GROWUP_RESULT =                                 836, //成果
		/// <summary>
		/// SUCCESS_TO_ENCHANT/FAIL_TO_ENCHANT (837–838) and
		/// MSG_SUCCESS_TO_ENCHANT/MSG_FAIL_TO_ENCHANT (842–843) keep the same order. Each MSG_
		/// member is its plain partner plus 5.
		/// </summary>
		SUCCESS_TO_ENCHANT =                            837, //成功
		FAIL_TO_ENCHANT =                               838, //失敗
		USER_LEVELUP =                                  839, //レベルが上がりました！
		USER_LEVEL =                                    840, //レベル
		MSG_TOUCH_SCREEN =                              841,
		MSG_SUCCESS_TO_ENCHANT =                        842,
		MSG_FAIL_TO_ENCHANT =                           843,
		/// <summary>
		/// MSG_NEED_COST_CAST, _COIN and _PVP fill 844–846. MSG_NEED_COST (1000) is a separate
		/// member without a suffix.
		/// </summary>
		MSG_NEED_COST_CAST =                            844, //キャスト消費
		MSG_NEED_COST_COIN =                            845, //コイン消費
		MSG_NEED_COST_PVP =                             846, //PVPポイント消費
		PRE_BEST_RANKING =                              847, //以前の最高ランキング
		BEST_RANKING =                                  848, //最高ランキング
		RENEW_HIGHEST_RECORD =                          849, //最高記録を更新しました。！
		ERROR_MSG_CANNOT_EQUIP_WEAPON_WRONG_GRADE =     850, //レベル制限を満たしていない武器は装着できない。
		SHOP_PURCHASE_PRICE =                           851, //購入価格
		SHOP_PRICE_NUMBER =                             852,
		SHOP_PRICE_OPEN =                               853,
		WEEKLY_ENTER_COUNT =                            854, //週間に入場することができます。
		MSG_PVP_UNDER_LEVEL =                           855,
		/// <summary>
		/// CONNECT_AUTH through OFFICIAL_SITE (856–864) are nine consecutive option members.
		/// </summary>
		CONNECT_AUTH =                                  856,
		GAME_OPTION =                                   857,
		CHANGE_CHIEF_AVATAR =                           858, //代表アバターロール変更
		CHANGE_NICKNAME =                               859, //ニックネーム変更
		CHANGE_SERVER =                                 860,
		INPUT_COUPON =                                  861, //クーポン入力
		QNA =                                           862, //お問い合わせ
		BLOCK_USER_LIST =                               863, //ブロックリスト
		OFFICIAL_SITE =                                 864, //公式サイト
		/// <summary>
		/// ERROR_MSG_SHOP_FULL_INVENTORY_ITEM/_AVATAR (866–867) and
		/// ERROR_MSG_MAX_INVEN_ITEM/_AVATAR (868–869) put item before avatar.
		/// AVATAR_INVENTORY_FULL_ERROR/ITEM_INVENTORY_FULL_ERROR (1481–1482) put avatar first.
		/// </summary>
		ERROR_MSG_SKILL_POINT_LACK =                    865, //スキルポイントが足りない。
		ERROR_MSG_SHOP_FULL_INVENTORY_ITEM =            866, //保箱の容量が足りないため購入できません！
		ERROR_MSG_SHOP_FULL_INVENTORY_AVATAR =          867,
		ERROR_MSG_MAX_INVEN_ITEM =                      868,
		ERROR_MSG_MAX_INVEN_AVATAR =                    869,
		ERROR_MSG_NO_EQUIPED_WEAPON =                   870,
		GOTO_EXCLUSIVE_WEAPON =                         871,
		EQUIP_WEAPON =                                  872, //装着
		EQUIP_WEAPON_WARNING =                          873, //武器装着
		/// <summary>
		/// Twenty-one MSG_VIP_ members fill 874–894 without a break. MSG_VIP_REWARD_EXPLAIN (966),
		/// MSG_VIP_POSSIBLE_LEVEL (1243) and MSG_VIP_SP_RECHARGE_COUNT (1244) lie outside that
		/// range.
		/// </summary>
		MSG_VIP_NEXT_EXP =                              874,
		MSG_VIP_EXCHANGE_COUNT =                        875,
		MSG_VIP_STAMINA_CHARGE_COUNT =                  876,
		MSG_VIP_REFRESH_COUNT_PVP =                     877,
		MSG_VIP_REFRESH_COUNT_RVR =                     878,
		MSG_VIP_REFRESH_COUNT_HERO =                    879,
		MSG_VIP_REFRESH_COUNT_ITEM =                    880,
		MSG_VIP_REFRESH_COUNT_ETC =                     881, //その他
		MSG_VIP_SP_CHARGE_COUNT =                       882,
		MSG_VIP_CRUSADER_REFRESH_COUNT =                883,
		MSG_VIP_CRUSADER_ADDGOLD =                      884,
		MSG_VIP_CRUSADER_ADDPOINT =                     885,
		MSG_VIP_PASS_TICKET =                           886,
		MSG_VIP_INCLUDES_BENEFIT =                      887,
		MSG_VIP_AUTOHUNTING =                           888,
		MSG_VIP_REFRESH_BLESS_SHOP =                    889,
		MSG_VIP_REFRESH_BATTLE_COUNT_PVP =              890,
		MSG_VIP_REFRESH_BATTLE_COUNT_TPVP =             891,
		MSG_VIP_COOLTIME_REMOVE_PVP =                   892,
		MSG_VIP_COOLTIME_REMOVE_TPVP =                  893,
		MSG_VIP_INVASION_SPOT =                         894,
		VIEW =                                          895,
		MSG_DEMOTION =                                  896,
		/// <summary>
		/// MSG_CRUSADER_RULE (897) is followed by RULE1…RULE6 (898–903), so rule n is 897 + n. n =
		/// 0 gives MSG_CRUSADER_RULE itself, and n = 7 gives 904 = ERROR_MSG_SNS_FRIENDS.
		/// </summary>
		MSG_CRUSADER_RULE =                             897,
		MSG_CRUSADER_RULE1 =                            898,
		MSG_CRUSADER_RULE2 =                            899,
		MSG_CRUSADER_RULE3 =                            900,
		MSG_CRUSADER_RULE4 =                            901,
		MSG_CRUSADER_RULE5 =                            902,
		MSG_CRUSADER_RULE6 =                            903,
		ERROR_MSG_SNS_FRIENDS =                         904,
		ERROR_MSG_INGAME_FRIENDS =                      905,
		ERROR_MSG_REQUEST_FRIENDS =                     906,
		ERROR_MSG_RECEIVE_FRIENDS =                     907,
		ACHIEVEMENT_COMPLETE =                          908,
		MSG_WEAPON_ENCHANT_GUIDE =                      909,
		NEXT_TEAM =                                     910,
		CHALLENGE =                                     911,
		POWER_RANK =                                    912,
		RESET =                                         913,
		/// <summary>
		/// DIFFICULT_NORMAL and DIFFICULT_HARD fill 914–915. DIFFICULT (696), DIFFICULTY (919) and
		/// CHANGE_DIFFICULT_TEXT (1169) are separate members.
		/// </summary>
		DIFFICULT_NORMAL =                              914,
		DIFFICULT_HARD =                                915,
		RESTART =                                       916,
		RESTART_COUNT =                                 917,
		TRAINING_AREA =                                 918,
		DIFFICULTY =                                    919,
		TRANSCEND_RESULT =                              920,
		DEGRADATION =                                   921,
		RULE =                                          922,
		CRUSADER_RULES =                                923,
		COST_GOLD =                                     924, //ゴールド
		SELECT_MATERIAL =                               925, //素材選択
		DEAD =                                          926, //戦死
		GET_REWARD =                                    927, //報酬を受け取る
		/// <summary>
		/// RUBBY (928) is also used as a prefix later, in RUBBY_PRESENT_REMAIN_* (1359–1360) and
		/// MSG_RUBBY_OVER_PRESENT (1361). Those are independent values.
		/// </summary>
		RUBBY =                                         928, //ルビー
		CONSUMPTION =                                   929, //消耗品
		HOLDING_AMOUNT =                                930, //保有量
		HOLDING_COIN =                                  931, //保有ゴールド
		HOLDING_CASH =                                  932, //保有ルビー
		MSG_NO_SERVER_RESPONSE_GOTO_PREV_PAGE =         933,
		MSG_UNDER_LEVEL_LIMIT_TEAM_PVP =                934, //チームPVPのレベル制限に到達できませんでした。
		MSG_CANT_ENTER_DUE_TO_COOLTIME =                935, //冷却期間があるので入場するのが難しい。
		MSG_UNDER_LEVEL_LIMIT_CRUSADER =                936, //遠征隊のレベル制限に達することができませんでした。
		MSG_CRUSADER_RESTART_COUNT_0 =                  937,
		MSG_AVATAR_HAS_FULL_SOUL =                      938, //器がいっぱいの人
		MSG_CRUSADER_DEGRADATION =                      939,
		MSG_SELECT_ALL_MATERIALS_ALREADY =              940,
		MSG_DOESNT_GET_REPLY_REQUEST_HIDDEN_QT_DUNGEON_ENTER = 941, //秘密の遠隔地クエストのダンジョン入場の要求を受け取るのに失敗しました。
		MSG_DOESNT_GET_REPLY_REQUEST_HIDDEN_QT_DUNGEON_EXIT = 942,
		MSG_DOESNT_GET_REPLY_REQUEST_CONDI_NET_CMD =    943, //条件付きの秘密空間クエストダンジョン脱出要求を受け取るのに失敗しました。
		MSG_FAILED_TO_START_SCENARIO_QUEST =            944, //シナリオクエストを開始できませんでした。
		MSG_DISCONNECTED_FROM_CHATTING_SERVER =         945,
		MSG_ENCHANTING_PREV_ITEM =                      946,
		MSG_ONLY_EXCLUSIVE_WEAPON_CANT_ENCHANT =        947,
		MSG_ALREADY_MAX_ENCHANT_STEP =                  948,
		/// <summary>
		/// MSG_NO_TARGET_AVATAR_INFO (949) and
		/// ERROR_MSG_CANNOT_REQUEST_THERE_IS_NO_TARGET_AVATAR_INFO (824) are two members with
		/// overlapping names. The same holds for the base-info pair at 950 and 825.
		/// </summary>
		MSG_NO_TARGET_AVATAR_INFO =                     949,
		MSG_NO_BASE_INFO_FOR_TARGET_AVATAR =            950,
		MSG_CONDITION_CHANGE_PROPER_WEAPON =            951,
		/// <summary>
		/// MSG_CONDITION_OPEN_LEADER, _ASSIST, _PASSIVE and _WEAPON fill 952–955 as one run.
		/// </summary>
		MSG_CONDITION_OPEN_LEADER =                     952,
		MSG_CONDITION_OPEN_ASSIST =                     953,
		MSG_CONDITION_OPEN_PASSIVE =                    954,
		MSG_CONDITION_OPEN_WEAPON =                     955,
		ERROR_MSG_POWERSTONE_LACK =                     956,
		ERROR_MSG_PASS_TICKET_LACK =                    957,
		TEAM_LV =                                       958,
		TEAM_EXP =                                      959,
		ACCOUNT_ID =                                    960,
		SERVER =                                        961,
		GUILD_ID =                                      962,
		/// <summary>
		/// Attendance members fill 963–970, with ERROR_MSG_CASH_LACK at 969 interrupting the
		/// MSG_ATTENDANCE_ names.
		/// </summary>
		ATTENDANCE_REWARD_LIST =                        963,
		ATTENDANCE_ACCRUE =                             964,
		REWARD_EXPLAIN =                                965,
		MSG_VIP_REWARD_EXPLAIN =                        966,
		MSG_ATTENDANCE_GET_REWARD =                     967,
		MSG_ATTENDANCE_GET_REWARD_VIP_EXPLAIN =         968,
		ERROR_MSG_CASH_LACK =                           969,
		MSG_ATTENDANCE_GET_REWARD_VIP_AGAIN_EXPLAIN =   970,
		MSG_WEAPON_EVOLUTION_GUIDE =                    971,
		/// <summary>
		/// ADVENTURE, CRUSADER, BAR and SQUARE fill 972–975. ADVENTURE here differs from
		/// ADVENTURE_MODE (205).
		/// </summary>
		ADVENTURE =                                     972,
		CRUSADER =                                      973,
		BAR =                                           974,
		SQUARE =                                        975,
		FIRST_PURCHASE_ACCOUNT =                        976,
		FIRST_PURCHASE_DAY =                            977,
		FIRST_PURCHASE_GUIDE =                          978,
		DO_NOT_OPEN_FOR_A_DAY =                         979,
		FIRST_PURCHASE_TITLE =                          980,
		RECEIVED =                                      981,
		MSG_EVENT_GET_REWARD =                          982,
		RETURN_TO_PREV =                                983,
		EVOLUTION_RESULT =                              984,
		REMOVE_COOLTIME =                               985,
		WEAPON_SKILL =                                  986,
		ASSIST_SKILL =                                  987,
		MSG_COMPLETE_MAX_ENCHANT =                      988,
		MSG_ATTENDANCE_GET_REWARD_EXPLAIN =             989,
		TEAM_ARENA_TEXT =                               990,
		MSG_NOT_ENOUGH_CASH =                           991,
		MOVE_TEXT =                                     992,
		PLAY_INFO =                                     993,
		GAME_SETTING =                                  994,
		/// <summary>
		/// The shop and point text members share a partial order. PVP_SHOP_TEXT 995 + 8 = 1003 =
		/// PVP_POINT_TEXT, and the same +8 holds for TEAM_PVP (996→1004) and CRUSADER (997→1005).
		/// BLESS_SHOP_TEXT 998 + 8 = 1006 lands on CRUSADER_POINT; BLESS_POINT_TEXT is 1001.
		/// </summary>
		PVP_SHOP_TEXT =                                 995,
		TEAM_PVP_SHOP_TEXT =                            996,
		CRUSADER_SHOP_TEXT =                            997,
		BLESS_SHOP_TEXT =                               998,
		CANNOT_SELECT =                                 999,
		MSG_NEED_COST =                                 1000,
		BLESS_POINT_TEXT =                              1001,
		MSG_COST_CONSUME =                              1002,
		PVP_POINT_TEXT =                                1003,
		TEAM_PVP_POINT_TEXT =                           1004,
		CRUSADER_POINT_TEXT =                           1005,
		CRUSADER_POINT =                                1006,
		/// <summary>
		/// ERR_MSG_ members fill 1007–1011, following the ERR_MSG_ prefix rather than ERROR_MSG_.
		/// Searching by one prefix misses the other.
		/// </summary>
		ERR_MSG_CRUSADER =                              1007,
		ERR_MSG_PVP_TEAM_SETTING =                      1008,
		ERR_MSG_TPVP_TEAM_SETTING =                     1009,
		ERR_MSG_TPVP_TEAM_SETTING_CONFIRM =             1010,
		ERR_MSG_TPVP_AVATAR_SMALL =                     1011,
		/// <summary>
		/// TRAINING_AREA_MONDAY…FRIDAY fill 1012–1016 with Monday first, so a zero-based weekday i
		/// maps to 1012 + i. There are no weekend members: i = 5 gives 1017 =
		/// MSG_TRIALS_UNDER_LEVEL.
		/// </summary>
		TRAINING_AREA_MONDAY =                          1012,
		TRAINING_AREA_TUESDAY =                         1013,
		TRAINING_AREA_WEDNESDAY =                       1014,
		TRAINING_AREA_THURSDAY =                        1015,
		TRAINING_AREA_FRIDAY =                          1016,
		/// <summary>
		/// The three MSG_*_LEVEL members fill 1017–1019 directly after the weekday run.
		/// </summary>
		MSG_TRIALS_UNDER_LEVEL =                        1017,
		MSG_WEEKLY_UNDER_LEVEL =                        1018,
		MSG_DUNGEON_ENTRANCE_LEVEL =                    1019,
		ERR_MSG_PVP_COOLTIME =                          1020,
		REBUY_TEXT =                                    1021,
		SHOP_RESULT_TEXT =                              1022,
		MSG_EQUIP_WEAPON_CONFIRM =                      1023,
		MSG_GUILD_MAKING_POPUP =                        1024,
		MSG_GUILD_MAKING_LACK_POPUP =                   1025,
		MSG_GUILD_NO_EXIST =                            1026,
		MSG_LACK_COST =                                 1027,
		WAR_INFORMATION_TEXT =                          1028,
		MANAGE_TEXT =                                   1029,
		APPLICATION_TEXT =                              1030,
		CONTROL_MEMBER_TEXT =                           1031,
		GUILD_NOTICE_TEXT =                             1032,
		GUILD_SETTING_TEXT =                            1033,
		GUILD_GROUP_MAIL_TEXT =                         1034,
		GUILD_BROKE_UP_TEXT =                           1035,
		/// <summary>
		/// GUILD_LEADER_TEXT, GUILD_OFFICER_TEXT and GUILD_MEMBER_TEXT fill 1036–1038 from highest
		/// rank down, so a zero-based rank maps to 1036 + i.
		/// </summary>
		GUILD_LEADER_TEXT =                             1036,
		GUILD_OFFICER_TEXT =                            1037,
		GUILD_MEMBER_TEXT =                             1038,
		MSG_GUILD_MEMBER_REQUEST =                      1039,
		MSG_GUILD_MEMBER_NO_REQUEST =                   1040,
		MSG_GUILD_MEMBER_NO_ENTER =                     1041,
		MAKING_TEXT =                                   1042,
		GENERATION_COSTS_TEXT =                         1043,
		MSG_SAME_AVATAR =                               1044,
		ERR_MSG_GUILD_MAX_MEMBER =                      1045,
		GUILD_LEVEL_OF_CONTRIBUTION_TEXT =              1046,
		GUILD_INSTANCE_RAID_TEXT =                      1047,
		GUILD_ICON_TEXT =                               1048,
		GUILD_NAME_TEXT =                               1049,
		NAME_CHANGE_TEXT =                              1050,
		MSG_NAME_CHANGE_CONFIRM =                       1051,
		GUILD_MAKING_NAME_TEXT =                        1052,
		MSG_NAME_NO_ENTER =                             1053,
		MSG_COMPLETE_CHANGE =                           1054,
		EVERYBODY_REQUEST_TEXT =                        1055,
		NO_REQUEST_TEXT =                               1056,
		GUILD_REQUEST_MIN_LEVEL_TEXT =                  1057,
		GUILD_TYPE_TEXT =                               1058,
		SEND_TEXT =                                     1059,
		GUILD_MEMBER_EVERYONE_TEXT =                    1060,
		MSG_GUILD_BROKE_UP_CONFIRM =                    1061,
		MAIL_TITLE_TEXT =                               1062,
		CONTENT_TEXT =                                  1063,
		/// <summary>
		/// ERR_MSG_NO_TITLE and ERR_MSG_NO_CONTENT (1064–1065) follow MAIL_TITLE_TEXT and
		/// CONTENT_TEXT (1062–1063) in the same order. Each error is its field member plus 2.
		/// </summary>
		ERR_MSG_NO_TITLE =                              1064,
		ERR_MSG_NO_CONTENT =                            1065,
		GUILD_POINT_EXPLAIN1_TEXT =                     1066,
		GUILD_POINT_EXPLAIN2_TEXT =                     1067,
		OUTLAND_DIFFICULTY_TEXT =                       1068,
		CHANCES_LEFT_TEXT =                             1069,
		MSG_CHANCES_NO_LEFT =                           1070,
		MSG_GUILD_SECEDE =                              1071,
		MSG_OUTLAND_CLOSED_LEVEL =                      1072,
		MSG_WEAPON_EVOLUTION_LIMIT =                    1073,
		MSG_WEAPON_EVOLUTION_LIMIT_AVATAR =             1074,
		HIERED_SEND_NUMBER_TEXT =                       1075,
		HIERED_SEND_TEXT =                              1076,
		TOTAL_IMPORT_TEXT =                             1077,
		DEFENCE_TIME_TEXT =                             1078,
		MY_HIRED_TEXT =                                 1079,
		EVERY_HIRED_TEXT =                              1080,
		GUILD_TOTAL_HIRED_TEXT =                        1081,
		GUILD_REQUEST_TEXT =                            1082,
		GUILD_MAKING_TEXT =                             1083,
		GUILD_SEARCHING_TEXT =                          1084,
		GUILD_JOIN_LEVEL_TEXT =                         1085,
		GUILD_JOIN_REQUEST_TEXT =                       1086,
		GUILD_DIRECT_JOIN_TEXT =                        1087,
		GUILD_MEMBER_NUMBER_TEXT =                      1088,
		GUILD_ID_TEXT =                                 1089,
		CHECK_TEXT =                                    1090,
		GUILD_TEXT =                                    1091,
		GUILD_MEMBERS_TEXT =                            1092,
		GUILD_TYPE_NEED_APPROVE_TEXT =                  1093,
		/// <summary>
		/// ACCEPT_TEXT (1094) and REJECT_TEXT (1095) are adjacent, with accept first.
		/// </summary>
		ACCEPT_TEXT =                                   1094,
		REJECT_TEXT =                                   1095,
		LAST_LOGIN_TEXT =                               1096,
		WEEKLY_CONTRIBUTIVENESS_TEXT =                  1097,
		RAID_INSTANCE_TEXT =                            1098,
		GUILD_LEADER_MOVE_TEXT =                        1099,
		GUILD_SECEDE_TEXT =                             1100,
		GUILD_OFFICER_CANCEL_TEXT =                     1101,
		APPLY_TEXT =                                    1102,
		GUILD_MORE_VIEW_TEXT =                          1103,
		/// <summary>
		/// WORSHIP_ members are spread over 1104, 1111–1112, 1125–1127, 1130–1131 and 1136. No
		/// single range covers them.
		/// </summary>
		WORSHIP_TEXT =                                  1104,
		WHISPER_TEXT =                                  1105,
		DESC_TEXT =                                     1106,
		HIRED_CAMP_TEXT =                               1107,
		TOP_PLAYER_TEXT =                               1108,
		GUILD_SHOP_TEXT =                               1109,
		REWARD_RECEIVE_TEXT =                           1110,
		WORSHIP_CHANCE_TEXT =                           1111,
		WORSHIP_EXP_TEXT =                              1112,
		MSG_GUILD_SECEDE_WARNING =                      1113,
		OUTLANDPORTAL_TEXT =                            1114,
		SCHEDULE_TEXT =                                 1115,
		LOCKED_TEXT =                                   1116,
		SELECT_DIFFICULTY_LEVEL_TEXT =                  1117,
		POSSIBLE_LOOT_TEXT =                            1118,
		OUTLAND_AVATAR_SET_TEXT =                       1119,
		VILLAGE_MAMAGEMENT_TEXT =                       1120,
		PLUNDER_GOLD_TEXT =                             1121,
		STRAIGHT_RETURN_TEXT =                          1122,
		SIEGE_MODE_TEXT =                               1123,
		GUILD_SECEDE_MEMBER_TEXT =                      1124,
		CHOOSE_WORSHIP_TEXT =                           1125,
		GOLD_WORSHIP_TEXT =                             1126,
		FREE_WORSHIP_TEXT =                             1127,
		GAIN_STAMINA_TEXT =                             1128,
		FREE_TEXT =                                     1129,
		ERR_MSG_NO_MORE_WORSHIP =                       1130,
		WORSHIP_REWARD_TEXT =                           1131,
		ERROR_MSG_EVOSTONE_LACK =                       1132,
		/// <summary>
		/// MSG_HIRED_RULE1…3 fill 1133–1135, so rule n is 1132 + n. n = 0 gives
		/// ERROR_MSG_EVOSTONE_LACK (1132).
		/// </summary>
		MSG_HIRED_RULE1 =                               1133,
		MSG_HIRED_RULE2 =                               1134,
		MSG_HIRED_RULE3 =                               1135,
		WORSHIP_REWARD_BONUS_TEXT =                     1136,
		GET_REWARD_TEXT =                               1137,
		GET_REWARD_CONFIRM_TEXT =                       1138,
		GUILD_REQUEST_JOIN =                            1139,
		GUILD_COMPLETE_JOIN =                           1140,
		GUILD_REQUEST_JOIN_ALREADY =                    1141,
		ERR_MSG_GUILD_LOGIN_MEMBER_OUT =                1142,
		NAME_TEXT =                                     1143,
		DAY_HOUR_MINUTE_TEXT =                          1144,
		MSG_GUILD_SECEDE_COMPLETE =                     1145,
		ATTENDANCE_BONUS_TEXT =                         1146,
		MSG_GUILD_NO_REQUEST =                          1147,
		ERR_MSG_GUILD_SYSTEM =                          1148,
		MSG_GUILD_MAX_REQUEST_LIST =                    1149,
		MSG_GUILD_NOT_AUTHORIZED =                      1150,
		MSG_OTHER_GUILD_MEMBER =                        1151,
		ERR_MSG_GUILD_BROKE_UP =                        1152,
		ERR_MSG_TARGET_NO_GUILD_MEMBER =                1153,
		MSG_ATTANDANCE_MAIL_STORAGE =                   1154,
		MSG_ATTANDANCE_BONUS_AVATAR =                   1155,
		MSG_GUILD_JOIN_LEVEL =                          1156,
		ERR_MSG_GUILD_OFFICER_SECEDE =                  1157,
		/// <summary>
		/// MSG_INVASION_RULE1…9 fill 1158–1166, so rule n is 1157 + n. n = 10 gives 1167 =
		/// MSG_ALREADY_GUILD_MEMBER.
		/// </summary>
		MSG_INVASION_RULE1 =                            1158,
		MSG_INVASION_RULE2 =                            1159,
		MSG_INVASION_RULE3 =                            1160,
		MSG_INVASION_RULE4 =                            1161,
		MSG_INVASION_RULE5 =                            1162,
		MSG_INVASION_RULE6 =                            1163,
		MSG_INVASION_RULE7 =                            1164,
		MSG_INVASION_RULE8 =                            1165,
		MSG_INVASION_RULE9 =                            1166,
		MSG_ALREADY_GUILD_MEMBER =                      1167,
		ATTENDANCE_REWARD_TEXT =                        1168,
		CHANGE_DIFFICULT_TEXT =                         1169,
		DIFFICULT_SELECT_TEXT =                         1170,
		APPEAR_TEXT =                                   1171,
		UNDERGROUND_DUNGEON_TEXT =                      1172,
		RECOMMEND_AVATAR_SET_TEXT =                     1173,
		DUNGEON_BOSS_TEXT =                             1174,
		BOSS_SKILL_TEXT =                               1175,
		PERSONAL_INVASION_TEXT =                        1176,
		GOLD_PRODUCTION_TEXT =                          1177,
		GOLD_PLUNDER_POINT_TEXT =                       1178,
		HOURS_TEXT =                                    1179,
		TOWN_ADMINSTER_TEXT =                           1180,
		GOLD_PLUNDER_VILLAGE_TEXT =                     1181,
		SIEGE_MODE_TYPE_SELECT_TEXT =                   1182,
		TOWN_ADMINSTER_TITLE_TEXT =                     1183,
		TOWN_ADMINSTER_AMOUNT_TEXT =                    1184,
		/// <summary>
		/// SIZE_SMALL_TEXT, SIZE_MEDIUM_TEXT and SIZE_LARGE_TEXT fill 1185–1187, smallest first.
		/// </summary>
		SIZE_SMALL_TEXT =                               1185,
		SIZE_MEDIUM_TEXT =                              1186,
		SIZE_LARGE_TEXT =                               1187,
		MSG_NO_MORE_POSSIBLE_PERSONAL_SIEGE_PRODUCE_POINT = 1188,
		MSG_CANT_USER_HIGHER_GRADE_WEAPON_AS_MATERIAL = 1189,
		/// <summary>
		/// GUILD_DUNGEON_ and MSG_GUILD_DUNGEON_ members fill 1190–1209 with other members such as
		/// RESET_TEXT (1197) and CLEAR_TEXT (1201) between them.
		/// </summary>
		GUILD_DUNGEON_TEXT =                            1190,
		MSG_SAME_GUILD_SECEDE_WARNING =                 1191,
		MSG_GUILD_DUNGEON_CANT_BE_OPEN =                1192,
		MSG_GUILD_DUNGEON_NOT_ENOUGH_POINT =            1193,
		MSG_GUILD_DUNGEON_NEED_CLEAR =                  1194,
		MSG_GUILD_DUNGEON_NEED_GUILD_STAMINA =          1195,
		GUILD_DUNGEON_BONUS_POINT_TEXT =                1196,
		RESET_TEXT =                                    1197,
		BONUS_EXPIRE_DAY_HOUR_MINUTE =                  1198,
		NOW_WAVE_TEXT =                                 1199,
		ROUND_MAX_DAMAGE_RANKING =                      1200,
		CLEAR_TEXT =                                    1201,
		ERR_MSG_CANT_ENTER_GUILD_DUNGEON =              1202,
		MSG_GUILD_DUNGEON_BATTLE_READY =                1203,
		GUILD_DUNGEON_RESET_EXPLAIN_TEXT =              1204,
		PROGRESS_TEXT =                                 1205,
		DAMAGE_COUNT_TEXT =                             1206,
		GAIN_GOLD_TEXT =                                1207,
		GUILD_DUNGEON_TROPHY_ITEM_CANCEL_TEXT_1 =       1208,
		GUILD_DUNGEON_TROPHY_ITEM_CANCEL_TEXT_2 =       1209,
		GRAPHIC_TEXT =                                  1210,
		SOUND_TEXT =                                    1211,
		ALRAM_TEXT =                                    1212,
		BATTLE_AFTER_VIBRATION_ALRAM_TEXT =             1213,
		SCREEN_OFF_PREVENT_TEXT =                       1214,
		PUSH_ALRAM_SETTING_TEXT =                       1215,
		COMPLETE_AGREEMENT_TEXT =                       1216,
		EVENT_GUIDE_TEXT =                              1217,
		/// <summary>
		/// The digits in FREE_ENERGY_8_TEXT, FREE_ENERGY_12_TEXT, FREE_ENEGRY_18_TEXT,
		/// SHOP_RESTOCK_9 and SHOP_RESTOCK_21 belong to the names. The values are 1219–1223 and
		/// carry no link to those digits.
		/// </summary>
		ENERGY_FULL_TEXT =                              1218,
		FREE_ENERGY_8_TEXT =                            1219,
		FREE_ENERGY_12_TEXT =                           1220,
		FREE_ENEGRY_18_TEXT =                           1221,
		SHOP_RESTOCK_9 =                                1222,
		SHOP_RESTOCK_21 =                               1223,
		SKILL_POINT_FULL_TEXT =                         1224,
		ARENA_RANKING_CHANGE_TEXT =                     1225,
		WHISPER_RECIVE_TEXT =                           1226,
		WORLD_RAID_OPEN_TEXT =                          1227,
		ACCOUNTS_LINKED_PROGRESS =                      1228,
		TEAM_EXCHANGE =                                 1229,
		FREE_SET_TEXT =                                 1230,
		/// <summary>
		/// TEAM_1…3_TEXT fill 1231–1233, so team n is 1230 + n. n = 0 gives FREE_SET_TEXT (1230),
		/// and n = 4 gives TEAM_NOW_TEXT (1234).
		/// </summary>
		TEAM_1_TEXT =                                   1231,
		TEAM_2_TEXT =                                   1232,
		TEAM_3_TEXT =                                   1233,
		TEAM_NOW_TEXT =                                 1234,
		EXCHANGE_DONE =                                 1235,
		PLAYER_GUILD_INFO_TEXT =                        1236,
		LEFT_CHANCE_TIME_PVP =                          1237,
		AFTER_RETRY_SECOND =                            1238,
		RANKING_TEXT =                                  1239,
		WIN_COUNT_TEXT =                                1240,
		CORRECTION_COMPLETION =                         1241,
		MSG_DUNGEON_CANT_BE_OPEN =                      1242,
		MSG_VIP_POSSIBLE_LEVEL =                        1243,
		MSG_VIP_SP_RECHARGE_COUNT =                     1244,
		COMPOSE_COMPLETE =                              1245,
		ERR_MSG_NO_JOIN_GUILD_MEMBER =                  1246,
		/// <summary>
		/// SWEEP_TICKET_TEXT (1247), SWEEP_TICKET_USE (688) and SWEEP_EPISODE_TICKET_TEXT (1465)
		/// are three separate members.
		/// </summary>
		SWEEP_TICKET_TEXT =                             1247,
		PROHIBITED_WORDS_USED =                         1248,
		COMPOSITION_PRODUCT =                           1249,
		ONETIME_AUTO_PACKAGE_TEXT =                     1250,
		NO_REPURCHASE_TEXT =                            1251,
		AUTO_PACKAGE_PRICE_TEXT =                       1252,
		BUY_IT_NOW_TEXT =                               1253,
		FIRST_BUYERS_SHOW_TEXT =                        1254,
		HIDDEN_DUNGEON_SPECIAL_TEXT =                   1255,
		HIDDEN_DUNGEON_EVENT_TEXT =                     1256,
		NOW_TEAM_FIGHTING_POWER_TEXT =                  1257,
		BUY_AFTER_TEAM_FIGHTING_POWER_TEXT =            1258,
		/// <summary>
		/// SHOP_SALE_MESSAGE_TEXT_1…7 fill 1259–1265, so message n is 1258 + n. n = 8 gives
		/// HIDDEN_DUNGEON_TEXT (1266).
		/// </summary>
		SHOP_SALE_MESSAGE_TEXT_1 =                      1259,
		SHOP_SALE_MESSAGE_TEXT_2 =                      1260,
		SHOP_SALE_MESSAGE_TEXT_3 =                      1261,
		SHOP_SALE_MESSAGE_TEXT_4 =                      1262,
		SHOP_SALE_MESSAGE_TEXT_5 =                      1263,
		SHOP_SALE_MESSAGE_TEXT_6 =                      1264,
		SHOP_SALE_MESSAGE_TEXT_7 =                      1265,
		HIDDEN_DUNGEON_TEXT =                           1266,
		NOT_FIND_OPEN_DUNGEON_TEXT =                    1267,
		HIDDEN_DUNGEON_OPEN_NOTICE_TEXT =               1268,
		NORMAL_DUNGEON_MOVE_BUTTON_TEXT =               1269,
		FINDING_DUNGEON_TEXT =                          1270,
		HIDDEN_DUNGEON_CLOSING_TIME_TEXT =              1271,
		SUPPRESSION_AFTER_GAIN_POINT_TEXT =             1272,
		SUPPORT_REQUEST_TEXT =                          1273,
		/// <summary>
		/// The three DRAON level-name members (1274–1276) follow the order normal, special, event.
		/// HIDDEN_DUNGEON_SPECIAL_TEXT and _EVENT_TEXT (1255–1256) keep that same
		/// special-before-event order.
		/// </summary>
		HIDDEN_DUNGEON_NORMAL_DRAON_LEVEL_NAME_TEXT =   1274,
		HIDDEN_DUNGEON_SPECIAL_DRAON_LEVEL_NAME_TEXT =  1275,
		HIDDEN_DUNGEON_EVENT_DRAON_LEVEL_NAME_TEXT =    1276,
		SUPPRESSION_POINT_TEXT =                        1277,
		NOW_SUPPRESSION_FIGHTING_TEXT =                 1278,
		DUNGEON_JOIN_HISTORY_TEXT =                     1279,
		FRIEND_RANKING_TEXT =                           1280,
		SUPPRESSION_SUCCESS_COUNT_TEXT =                1281,
		TOTAL_JOIN_COUNT_TEXT =                         1282,
		SEASON_INFO_SHOW_TEXT =                         1283,
		SEASON_CLOSING_COUNTDOWN_TEXT =                 1284,
		FRIENDLY_STRIKING_POWER_TOTAL_TEXT =            1285,
		ENEMY_STRIKING_POWER_TOTAL_TEXT =               1286,
		PLAY_CONTINUE_ASK_TEXT =                        1287,
		CLOSING_WINDOW_ALARM_TEXT =                     1288,
		GIVE_UP_DUNGEON_BUTTON_TEXT =                   1289,
		CONTINUE_COST_LACK =                            1290,
		COST_LACK_ALARM_CHAGE_ASK_TEXT =                1291,
		NOW_SUPPRESSION_FIGHTING_NO_ENTER_ALARM_TEXT =  1292,
		STATS_TEXT =                                    1293,
		HIDDEN_DUNGEON_FINISHED_NAME_TEXT =             1294,
		EVENT_END_TEXT =                                1295,
		EVENT_OPEN_TEXT =                               1296,
		EVENT_ONGOING_TEXT =                            1297,
		/// <summary>
		/// The eight *_EXPLAIN_TEXT members fill 1298–1305.
		/// CRUSADER_POINT_EXPLAIN_TEXT…BLESS_POINT_EXPLAIN_TEXT (1435–1438) are a separate run of
		/// explain members.
		/// </summary>
		TORA_EXPLAIN_TEXT =                             1298,
		PASSTICKET_EXPLAIN_TEXT =                       1299,
		COIN_EXPLAIN_TEXT =                             1300,
		CASH_EXPLAIN_TEXT =                             1301,
		PP_EXPLAIN_TEXT =                               1302,
		TP_EXPLAIN_TEXT =                               1303,
		CP_EXPLAIN_TEXT =                               1304,
		BP_EXPLAIN_TEXT =                               1305,
		HIDDEN_DUNGEON_SEASON_REWARD =                  1306,
		HIDDEN_DUNGEON_REWARD =                         1307,
		CUSTOM_SHOP_BUY_REWARD =                        1308,
		/// <summary>
		/// PASSTICKET_BUY_TEXT through PASSTICKET_MAX_TICKET_TEXT fill 1309–1312.
		/// PASSTICKET_EXPLAIN_TEXT (1299) is outside that run.
		/// </summary>
		PASSTICKET_BUY_TEXT =                           1309,
		PASSTICKET_BUY_EXCHANGE_TEXT =                  1310,
		PASSTICKET_BUY_CONFIRM_TEXT =                   1311,
		PASSTICKET_MAX_TICKET_TEXT =                    1312,
		CONSUME_CASH_TEXT =                             1313,
		ATTANDANCE_BOOK_TEXT =                          1314,
		COUPON_TEXT =                                   1315,
		SPECIAL_MISSION_TEXT =                          1316,
		SYSTEM_TEXT =                                   1317,
		TARGET_INPUT_TEXT =                             1318,
		MONTH_PACKAGE_TEXT =                            1319,
		PACKAGE_NO_TEXT =                               1320,
		GROWTH_PACKAGE_PRICE_EXPLAIN_TEXT =             1321,
		PACKAGE_EXPLAIN_TEXT =                          1322,
		PACKAGE_CAUTION_EXPLAIN_1_TEXT =                1323,
		PACKAGE_CAUTION_EXPLAIN_2_TEXT =                1324,
		GROWTH_PACKAGE_TEXT =                           1325,
		GROWTH_PACKAGE_EXPLAIN_TEXT =                   1326,
		GROWTH_PACKAGE_CAUTION_EXPLAIN_TEXT =           1327,
		IMMEDIATELY_PURCHASE_TEXT =                     1328,
		DAILY_GIVE_TEXT =                               1329,
		NOW_SALE_PRICE_TEXT =                           1330,
		LV_UP_TEXT =                                    1331,
		MSG_GUILD_LEADER_CANT_GUILD_SECEDE =            1332,
		MSG_INVALID_WORD_USED =                         1333,
		MSG_MINUTE_REMIND =                             1334,
		MSG_DUNGEON_CANT_BE_ENTER =                     1335,
		/// <summary>
		/// DIFFICULTY_1…10_TEXT fill 1336–1345, so level n is 1335 + n. n = 0 gives
		/// MSG_DUNGEON_CANT_BE_ENTER (1335), and n = 11 gives MSG_DIFFICULTY_LIMITED_LEVEL (1346).
		/// Neither is a difficulty.
		/// </summary>
		DIFFICULTY_1_TEXT =                             1336,
		DIFFICULTY_2_TEXT =                             1337,
		DIFFICULTY_3_TEXT =                             1338,
		DIFFICULTY_4_TEXT =                             1339,
		DIFFICULTY_5_TEXT =                             1340,
		DIFFICULTY_6_TEXT =                             1341,
		DIFFICULTY_7_TEXT =                             1342,
		DIFFICULTY_8_TEXT =                             1343,
		DIFFICULTY_9_TEXT =                             1344,
		DIFFICULTY_10_TEXT =                            1345,
		MSG_DIFFICULTY_LIMITED_LEVEL =                  1346,
		MSG_NORMAL_PURCHASE_COMPLETE =                  1347,
		MSG_PURCHASE_FAIL =                             1348,
		/// <summary>
		/// The gift and reward text members fill 1349–1358 as ten consecutive values.
		/// </summary>
		TPVP_HIGH_SCORED_REWARD_GIFT_TEXT =             1349,
		VIP_PAY_GIFT_TEXT =                             1350,
		USER_GIFT_REWARD_GIFT_TEXT =                    1351,
		HIRED_PAY_REWARD_GIFT_TEXT =                    1352,
		PVP_REWARD_GIFT_TEXT =                          1353,
		SERVER_MAINTAINACE_REWARD_GIFT_TEXT =           1354,
		FIRST_BUY_PURCHASE_REWARD_TEXT =                1355,
		ATTANDANCE_REWARD_TEXT =                        1356,
		RECOMMEND_PACKAGE_REWARD_TEXT =                 1357,
		HIDDEN_DUNGEON_CLEAR_REWARD_TEXT =              1358,
		RUBBY_PRESENT_REMAIN_HOUR =                     1359,
		RUBBY_PRESENT_REMAIN_MINUTE =                   1360,
		MSG_RUBBY_OVER_PRESENT =                        1361,
		FRIEND_RUBBY_PRESENT =                          1362,
		SKILL_LEARN_CONDITION =                         1363,
		/// <summary>
		/// Names containing X_ (1364, 1368, 1379, 1390, 1393, 1404, 1413) are plain members. The X
		/// is part of the name and nothing in the enum supplies a number for it.
		/// </summary>
		X_GRADE_EVOLVE =                                1364,
		EQUIP_AVATAR_POSSESSION =                       1365,
		EQUIP_POSSIBLE_LEVEL_X =                        1366,
		NO_ITEM_TEXT =                                  1367,
		AVATAR_X_UPGRADE =                              1368,
		AVATAR_EVOLVE_RESOURCE =                        1369,
		SAME_AVATAR_TEXT =                              1370,
		TOTAL_AVATAR_TEXT =                             1371,
		ETC_TEXT =                                      1372,
		GAIN_ROOT_TEXT =                                1373,
		DETAIL_INFO_TEXT =                              1374,
		/// <summary>
		/// Selling members fill 1375–1381. TEXT_WEAPON_SELL_CONFIRM (1411) and
		/// SELECT_ALL_ITEM_SELL_TEXT (1412) are further apart.
		/// </summary>
		SELL_AMOUNT_SELECT_TEXT =                       1375,
		MAX_TEXT =                                      1376,
		SELL_CONFIRM =                                  1377,
		CHOISE_SELL_TEXT =                              1378,
		X_SELECT_TEXT =                                 1379,
		TOTAL_MONEY_TEXT =                              1380,
		SELL_UNIT_PRICE_TEXT =                          1381,
		NO_EQUIP_TEXT =                                 1382,
		AVATAR_LOW_GRADE_TEXT =                         1383,
		EQUIP_ITEM_HIGH_GRADE_TEXT =                    1384,
		WEAPON_HIGH_GRADE =                             1385,
		SAME_WEAPON_TEXT =                              1386,
		NORMAL_WEAPON_TEXT =                            1387,
		ANOTHER_AVATAR_WEAPON_TEXT =                    1388,
		WEAPON_INFO_TEXT =                              1389,
		X_GRADE_POSSIBLE_TEXT =                         1390,
		ADVENTURE_DUNGEON_MOVE_TEXT =                   1391,
		HELP_CALL_TEXT =                                1392,
		X_SELECTING =                                   1393,
		CALL_TEXT =                                     1394,
		GUILD_MEMBER_LIST =                             1395,
		HELP_REQUEST_COMPLETE_TEXT =                    1396,
		GRADE_TEXT =                                    1397,
		PERCENT_TEXT =                                  1398,
		DEFENCE_TEAM_SELECT_TEXT =                      1399,
		DEFENCE_TEAM_TEXT =                             1400,
		MSG_ALREADY_TEAM_WIN =                          1401,
		MSG_RUBY_RECHARGE_SKILL_CHARGE =                1402,
		MSG_RUBY_RECHARGE =                             1403,
		MSG_X_PLAYER_LEVEL_NEED =                       1404,
		MAX_LEVEL_TEXT =                                1405,
		MSG_EVOLVE_AVATAR_COLLECT =                     1406,
		EXPLAIN_AVATAR_UPGRADE_TEXT =                   1407,
		CAUTION_AVATAR_UPGRADE =                        1408,
		TEXT_SOUL_ENERGY_MAX =                          1409,
		TEXT_EVOLVE_CONFIRM =                           1410,
		TEXT_WEAPON_SELL_CONFIRM =                      1411,
		SELECT_ALL_ITEM_SELL_TEXT =                     1412,
		TEXT_X_SELECT =                                 1413,
		MSG_NOTHING_ITEM =                              1414,
		ADVENTURE_DUNGEON_TEXT =                        1415,
		IF_PLAYING_TEXT =                               1416,
		FIXED_RATE_TEXT =                               1417,
		HIDDEN_DUNGEON_OPEN_TEXT =                      1418,
		OPEN_SCHEDULE_TEXT =                            1419,
		DELEGATE_AVATAR_NO_EVOLVE =                     1420,
		NEED_MEMORY_CHIP_TEXT =                         1421,
		MSG_LATER_CLOSE_DUNGEON =                       1422,
		MSG_ALREADY_ALL_SELECT =                        1423,
		MSG_HIDDEN_DUNGEON_HELP_CALL =                  1424,
		ERR_MSG_HELP_CALL =                             1425,
		MSG_FULL_REQUEST =                              1426,
		MSG_GO_PREV_EXPIRE_HIDDEN_DUNGEON =             1427,
		MSG_HIDDEN_DUNGEON_UNDER_ATTACK =               1428,
		/// <summary>
		/// UNDEFINED_ERROR is 1429, not 0. An unassigned or zeroed value reads as SET_CHIEF, never
		/// as UNDEFINED_ERROR, so defaulting does not select it.
		/// </summary>
		UNDEFINED_ERROR =                               1429,
		MSG_HOLD_THIS_ITEM =                            1430,
		ATTACK_TEAM_FIGHTING_POWER_TEXT =               1431,
		BTN_TEXT_PVP_COOLTIME_RESET =                   1432,
		BTN_TEXT_PVP_ENTRY_CHANCE_RESET =               1433,
		RECOMMEND_TEXT =                                1434,
		/// <summary>
		/// CRUSADER_POINT_EXPLAIN_TEXT, PVP_POINT_EXPLAIN_TEXT, TPVP_POINT_EXPLAIN_TEXT and
		/// BLESS_POINT_EXPLAIN_TEXT fill 1435–1438. Their order differs from the shop texts at
		/// 995–998, where crusader comes third.
		/// </summary>
		CRUSADER_POINT_EXPLAIN_TEXT =                   1435,
		PVP_POINT_EXPLAIN_TEXT =                        1436,
		TPVP_POINT_EXPLAIN_TEXT =                       1437,
		BLESS_POINT_EXPLAIN_TEXT =                      1438,
		GOLD_TORA_PACKAGE_NAME =                        1439,
		GOLD_TORA_PACKAGE_EXPLAIN =                     1440,
		GOLD_TORA_ONE_DAY_EXPLAIN =                     1441,
		PROMOTION_PACKAGE_MAIL_TEXT =                   1442,
		PROMOTION_PACKAGE_EXPLAIN =                     1443,
		ADD_PROVIDE =                                   1444,
		PROMOTION_PACKAGE =                             1445,
		TXT_GUILD_CHATTING =                            1446,
		MSG_HIDDEN_DUNGEON_CLEAR_CALL =                 1447,
		EXPLAIN_CONSUME_MIX_TEXT =                      1448,
		BUTTON_EVOLUTION_AVATAR_MATERIAL_TEXT =         1449,
		BUTTON_EVOLUTION_WEAPON_MATERIAL_TEXT =         1450,
		BEFORE_DAY =                                    1451,
		ATTACK_TEAM_TEXT =                              1452,
		CRUSADER_TEAM_TEXT =                            1453,
		OUTLAND_TEAM_TEXT =                             1454,
		TRAINING_TEAM_TEXT =                            1455,
		TIME_CRACK_TEAM_TEXT =                          1456,
		/// <summary>
		/// BUTTON_AUTO_REPEAT_TEXT, _PLAY and _END fill 1457–1459. POPUP_AUTO_REPEAT_TEXT_1…4
		/// (1461–1464) map as 1460 + n, so n = 0 gives POPUP_AUTO_REPEAT_END_TEXT.
		/// </summary>
		BUTTON_AUTO_REPEAT_TEXT =                       1457,
		BUTTON_AUTO_PLAY_TEXT =                         1458,
		BUTTON_AUTO_END_TEXT =                          1459,
		POPUP_AUTO_REPEAT_END_TEXT =                    1460,
		POPUP_AUTO_REPEAT_TEXT_1 =                      1461,
		POPUP_AUTO_REPEAT_TEXT_2 =                      1462,
		POPUP_AUTO_REPEAT_TEXT_3 =                      1463,
		POPUP_AUTO_REPEAT_TEXT_4 =                      1464,
		SWEEP_EPISODE_TICKET_TEXT =                     1465,
		TXT_JOIN_GUILD_CHATTING =                       1466,
		PRIVATE_SIEGE_MINING_TIME =                     1467,
		/// <summary>
		/// The TRANSCENDENCE_ members fill 1468–1473 with PRODUCTION_RATE_TEXT (1470) and
		/// HERO_TRANSCENDENCE_TEXT (1471) between them.
		/// </summary>
		TRANSCENDENCE_TEXT =                            1468,
		TRANSCENDENCE_COUNT_TEXT =                      1469,
		PRODUCTION_RATE_TEXT =                          1470,
		HERO_TRANSCENDENCE_TEXT =                       1471,
		TRANSCENDENCE_CONFIRM_TEXT =                    1472,
		TRANSCENDENCE_GOLD_COST_TEXT =                  1473,
		CAUTION_EQUIP_TEXT =                            1474,
		CRUSADER_JOIN_LEVEL_TEXT =                      1475,
		LEVEL_LIMIT_TEXT =                              1476,
		HELP_REQUEST_SELECT_TEXT =                      1477,
		PLUNDER_POINT_LIMIT_TIME_END_TEXT =             1478,
		PLUNDER_ENERGY_NOT_ENOUGH_TEXT =                1479,
		AVATAR_CHARGE_SOUL_NOTISE_TEXT =                1480,
		AVATAR_INVENTORY_FULL_ERROR =                   1481,
		ITEM_INVENTORY_FULL_ERROR =                     1482,
		REWARD_SELELT_TEXT =                            1483,
		REWARD_SELELT_CONFIRM_TEXT =                    1484,
		SELECT_CONSUME =                                1485,
		/// <summary>
		/// The eight POPUP_ members 1486–1493 line up by position with
		/// SETTING_POPUP_ALARM_JOIN_NEW_HERO…_POPUP_NEW_MAIL (1550–1557) at +64. For example 1486 +
		/// 64 = 1550 and 1493 + 64 = 1557. The names at the third position differ
		/// (EXIST_EVOLUTION_AVATAR and CONSUME_AVATAR), so the offset is positional only.
		/// </summary>
		POPUP_JOIN_NEW_AVATAR =                         1486,
		POPUP_EXIST_EXCLUSIVE_WEAPON =                  1487,
		POPUP_EXIST_EVOLUTION_AVATAR =                  1488,
		POPUP_GET_NEW_EXCLUSIVE_WEAPON =                1489,
		POPUP_ENABLE_EVOLUTION_AVATAR =                 1490,
		POPUP_ENABLE_EVOLUTION_WEAPON =                 1491,
		POPUP_ENABLE_MAKING_NEW_ITEM =                  1492,
		POPUP_NEW_EMAIL =                               1493,
		BUTTON_BEGINNER_QUEST =                         1494,
		SETTING_GMT_BUTTON =                            1495,
		SETTING_ALARM_TEXT_PUSH =                       1496,
		SETTING_ALARM_PUSH_NEW_EVENT =                  1497,
		/// <summary>
		/// Eleven push members from SETTING_ALARM_PUSH_MORNING (1498) to _WORLDBOSS (1508) each
		/// have a _MESSAGE partner 11 higher: 1498 → 1509, 1508 → 1519.
		/// SETTING_ALARM_PUSH_NEW_EVENT (1497) has no _MESSAGE partner, so the +11 step does not
		/// apply to it.
		/// </summary>
		SETTING_ALARM_PUSH_MORNING =                    1498,
		SETTING_ALARM_PUSH_AFTERNOON =                  1499,
		SETTING_ALARM_PUSH_EVENING =                    1500,
		SETTING_ALARM_PUSH_NIGHT =                      1501,
		SETTING_ALARM_PUSH_SHOP_REFRESH =               1502,
		SETTING_ALARM_PUSH_FREE_GACHA =                 1503,
		SETTING_ALARM_PUSH_ENERGY_CHARGE_COMPLETE =     1504,
		SETTING_ALARM_PUSH_SKILLPOINT_CHARGE_COMPLETE = 1505,
		SETTING_ALARM_PUSH_ARENA =                      1506,
		SETTING_ALARM_PUSH_EVENT_HIDDEN =               1507,
		SETTING_ALARM_PUSH_WORLDBOSS =                  1508,
		SETTING_ALARM_PUSH_MORNING_MESSAGE =            1509,
		SETTING_ALARM_PUSH_AFTERNOON_MESSAGE =          1510,
		SETTING_ALARM_PUSH_EVENING_MESSAGE =            1511,
		SETTING_ALARM_PUSH_NIGHT_MESSAGE =              1512,
		SETTING_ALARM_PUSH_SHOP_REFRESH_MESSAGE =       1513,
		SETTING_ALARM_PUSH_FREE_GACHA_MESSAGE =         1514,
		SETTING_ALARM_PUSH_ENERGY_CHARGE_COMPLETE_MESSAGE = 1515,
		SETTING_ALARM_PUSH_SKILLPOINT_CHARGE_COMPLETE_MESSAGE = 1516,
		SETTING_ALARM_PUSH_ARENA_MESSAGE =              1517,
		SETTING_ALARM_PUSH_EVENT_HIDDEN_MESSAGE =       1518,
		SETTING_ALARM_PUSH_WORLDBOSS_MESSAGE =          1519,
		/// <summary>
		/// The twelve LOCKING_ members fill 1520–1531, and the seven LOCKING_DISABLE_ members are
		/// its tail at 1525–1531.
		/// </summary>
		LOCKING_AVATAR_TEAM_JOIN =                      1520,
		LOCKING_AVATAR_LOCKED =                         1521,
		LOCKING_CONFIRM_UNLOCK_AVATAR =                 1522,
		LOCKING_UNLOCK_AVATAR_ALL_TEAM =                1523,
		LOCKING_UNLOCK_COMPLETED =                      1524,
		LOCKING_DISABLE_CHIEF_AVATAR =                  1525,
		LOCKING_DISABLE_TRANSCENDENCE_AVATAR =          1526,
		LOCKING_DISABLE_SAME_AVATAR =                   1527,
		LOCKING_DISABLE_GUILD_AVATAR =                  1528,
		LOCKING_DISABLE_ARENA_AVATAR =                  1529,
		LOCKING_DISABLE_TEAMARENA_AVATAR =              1530,
		LOCKING_DISABLE_INVASION_AVATAR =               1531,
		/// <summary>
		/// The AVATAR_PREVIEW_BUTTON_ members fill 1532–1538. ENEMY_ATTACK_ON (1534) and _OFF
		/// (1535) are adjacent, with on first.
		/// </summary>
		AVATAR_PREVIEW_BUTTON_LOBBY_PAUSE =             1532,
		AVATAR_PREVIEW_BUTTON_WINNER_PAUSE =            1533,
		AVATAR_PREVIEW_BUTTON_ENEMY_ATTACK_ON =         1534,
		AVATAR_PREVIEW_BUTTON_ENEMY_ATTACK_OFF =        1535,
		AVATAR_PREVIEW_BUTTON_CHANGE_AVATAR =           1536,
		AVATAR_PREVIEW_BUTTON_TARGET_ENEMY =            1537,
		AVATAR_PREVIEW_BUTTON_TARGET_ALLIE =            1538,
		/// <summary>
		/// POPUP_BUTTON_YES (1539) and POPUP_BUTTON_NO (1540) put yes first, so a boolean maps to
		/// 1540 − 1 for true.
		/// </summary>
		POPUP_BUTTON_YES =                              1539,
		POPUP_BUTTON_NO =                               1540,
		POPUP_BUTTON_CHANGE_EQUIPMENT =                 1541,
		BUTTON_AUTO_ADVENTURE =                         1542,
		SETTING_GMT_POPUP_CHANGE_TEXT_SERVER_GMT =      1543,
		SETTING_GMT_POPUP_CHANGE_TEXT_MOBILE_GMT =      1544,
		SETTING_GMT_POPUP_CHANGE_TEXT_SERVER_GMT_CHANGE = 1545,
		SETTING_GMT_POPUP_CHANGE_TEXT_NOTICE =          1546,
		SETTING_GMT_POPUP_CHANGE_TEXT_NEXT_CHANGE =     1547,
		SETTING_POPUP_ALARM_BUTTON =                    1548,
		SETTING_POPUP_ALARM_ALL_POPUP_ALARM =           1549,
		SETTING_POPUP_ALARM_JOIN_NEW_HERO =             1550,
		SETTING_POPUP_ALARM_EXCLUSIVE_WEAPON =          1551,
		SETTING_POPUP_ALARM_CONSUME_AVATAR =            1552,
		SETTING_POPUP_ALARM_NEW_EXCLUSIVE_WEAPON =      1553,
		SETTING_POPUP_ALARM_EVOLUTION_AVATAR =          1554,
		SETTING_POPUP_ALARM_EVOLUTION_WEAPON =          1555,
		SETTING_POPUP_ALARM_MAKING_NEW_ITEM =           1556,
		SETTING_POPUP_ALARM_POPUP_NEW_MAIL =            1557,
		/// <summary>
		/// SETTING_POPUP_ALARM_BUTTON_ON (1558) is one below _OFF (1559). This order matches
		/// ENEMY_ATTACK_ON/OFF.
		/// </summary>
		SETTING_POPUP_ALARM_BUTTON_ON =                 1558,
		SETTING_POPUP_ALARM_BUTTON_OFF =                1559,
		POPUP_ALARM_NOTICE_TEXT =                       1560,
		SETTING_GMT_POPUP_SUBJECT_TEXT =                1561,
		EXIT_BUTTON =                                   1562,
		REWARD_MOVE_TO_HERO_BUTTON =                    1563,
		REWARD_QUICK_EQUIP_BUTTON =                     1564,
		GUILD_GUILD_JOIN_LEVEL_TEXT =                   1565,
		GUILD_POINT_TEXT =                              1566,
		GUILD_YESTERDAY_ATTENDANCE_TEXT =               1567,
		GUILD_TODAY_ATTENDANCE_TEXT =                   1568,
		GUILD_MANAGEMENT_BUTTON =                       1569,
		GUILD_SKILL_TEXT =                              1570,
		GUILD_LOG_TEXT =                                1571,
		GUILD_PERSONNEL_TEXT =                          1572,
		GUILD_CONTRIBUTION_POINT_BUTTON =               1573,
		GUILD_KNIGHT_TEXT =                             1574,
		GUILD_NEW_MEMBER_TEXT =                         1575,
		/// <summary>
		/// GUILD_CONNECTING (1576) precedes the three last-connection members, which list MINUTE
		/// (1577), HOUR (1578), then DAY_HOUR_MINUTE (1579) from the smallest span up.
		/// </summary>
		GUILD_CONNECTING =                              1576,
		GUILD_LAST_CONNECTION_MINUTE =                  1577,
		GUILD_LAST_CONNECTION_HOUR =                    1578,
		GUILD_LAST_CONNECTION_DAY_HOUR_MINUTE =         1579,
		GULID_CONTRIBUTION_POINT_TEXT =                 1580,
		GUILD_WORSHIP_BUTTON =                          1581,
		/// <summary>
		/// GUILD_PVP__BUTTON carries a double underscore as written. Referencing it with a single
		/// underscore does not compile.
		/// </summary>
		GUILD_PVP__BUTTON =                             1582,
		GUILD_WORSHIP_REWARD_BUTTON =                   1583,
		GUILD_SKILL_GUILD_POINT_TEXT =                  1584,
		GUILD_SKILL_GUILD_LEVEL_TEXT =                  1585,
		GUILD_SKILL_GUILD_LEVEL_UP_BUTTON =             1586,
		GUILD_SKILL_GUILD_LEVEL_UP_MESSAGE_TEXT =       1587,
		GUILD_SKILL_LEARNING_MESSAGE_TEXT =             1588,
		GUILD_SKILL_LEVEL_LACK_TEXT =                   1589,
		GUILD_POINT_LACK_TEXT =                         1590,
		GUILD_PLAYER_CONTRIBUTION_POINT_TEXT =          1591,
		GUILD_PVP_MERCENARY_SUPPORT_BUTTON =            1592,
		ATTACK_TEAM1_TEXT =                             1593,
		ATTACK_TEAM2_TEXT =                             1594,
		GUILD_PVP_READY_BUTTON =                        1595,
		GUILD_PVP_READY_NOTICE_TEXT =                   1596,
		GUILD_PVP_READY_FAIL_MESSAGE =                  1597,
		GUILD_PVP_REMAINING_TIME_TEXT =                 1598,
		GULID_PVP_READY_TIME_NOTICE_TEXT =              1599,
		GUILD_PVP_READY_SITUATION_BUTTON =              1600,
		GUILD_PVP_READY_CANCEL_BUTTON =                 1601,
		GUILD_PVP_MERCENARY_SUPPORT_MESSAGE =           1602,
		GUILD_PVP_SUPPORT_HERO_TEXT =                   1603,
		GUILD_PVP_SUPPORT_HERO_ALL_TEXT =               1604,
		GUILD_PVP_REFRESH_BUTTON =                      1605,
		GUILD_PVP_GUILD_SUPPORT_BUTTON =                1606,
		GUILD_PVP_SUPPORT_FAIL_MESSAGE =                1607,
		GUILD_PVP_SUPPORT_NOTICE_MESSAGE =              1608,
		GUILD_PVP_SUPPORT_SUCCES_NOTICE_MESSAGE =       1609,
		GUILD_PVP_SUPPORT_FAIL_NOTICE_MESSAGE =         1610,
		GUILD_PVP_PREPARING_TEXT =                      1611,
		GUILD_PVP_COMBAT_STATS_BUTTON =                 1612,
		GUILD_PVP_TEAM_POSITION_TEXT =                  1613,
		GUILD_PVP_TODAY_JOIN_CHANCE_TEXT =              1614,
		GUILD_PVP_MATCHING_REGIST_STRAT_BUTTON =        1615,
		GUILD_PVP_FREE_SEASON_TEXT =                    1616,
		GUILD_PVP_REGULAR_SEASON_TEXT =                 1617,
		GUILD_PVP_SEASON_REMAINING_TIME =               1618,
		RANKING_RECORD_TEXT =                           1619,
		GUILD_PVP_CURRENT_RECORDING_TEXT =              1620,
		CURRENT_RECORDING_TEXT =                        1621,
		GUILD_PVP_TODAY_SCORE_TEXT =                    1622,
		GUILD_PVP_SCORE_RECORDING_TEXT =                1623,
		GUILD_PVP_CUMULATIVE_SCROE_TEXT =               1624,
		GUILD_PVP_REFRESH_NOTICE_TEXT =                 1625,
		GUILD_PVP_REWARD_LIST_TEXT =                    1626,
		GUILD_PVP_END_NOTICE_TODAY_TEXT =               1627,
		GUILD_PVP_DAILY_REWARD_TEXT =                   1628,
		GUILD_PVP_GRADE_TEXT =                          1629,
		GUILD_PVP_MATCHING_NOTICE_TEXT =                1630,
		GUILD_PVP_MATCHING_REGIST_CANCEL_BUTTON =       1631,
		GUILD_PVP_IMPOSSIBLE_JOIN_NOTICE =              1632,
		GUILD_PVP_NOT_READY_NOTICE =                    1633,
		GUILD_PVP_END_NOTICE_TEXT =                     1634,
		GUILD_PVP_START_NOTICE_TEXT =                   1635,
		GUILD_PVP_COMBAT_JOIN_BUTTON =                  1636,
		GUILD_PVP_ATK_CHANCE_TEXT =                     1637,
		GUILD_PVP_DEF_TEAM_COUNT_TEXT =                 1638,
		GUILD_PVP_GAIN_SCORE_TEXT =                     1639,
		/// <summary>
		/// The five area buttons fill 1640–1644: square, then north, south, east and west gates.
		/// </summary>
		GUILD_PVP_AREA_SQUARE_BUTTON =                  1640,
		GUILD_PVP_AREA_NORTH_GATE_BUTTON =              1641,
		GUILD_PVP_AREA_SOUTH_GATE_BUTTON =              1642,
		GUILD_PVP_AREA_EAST_GATE_BUTTON =               1643,
		GUILD_PVP_AREA_WEST_GATE_BUTTON =               1644,
		/// <summary>
		/// GUILD_PVP_FRIST_ATK_TEAM_BUTTON and _SECOND_ATK_TEAM_BUTTON (1645–1646) precede the
		/// defense button (1647). ATTACK_TEAM1_TEXT and ATTACK_TEAM2_TEXT (1593–1594) are separate
		/// members.
		/// </summary>
		GUILD_PVP_FRIST_ATK_TEAM_BUTTON =               1645,
		GUILD_PVP_SECOND_ATK_TEAM_BUTTON =              1646,
		GUILD_PVP_DEF_TEAM_BUTTON =                     1647,
		GUILD_PVP_TEAM_DEFEAT_TEXT =                    1648,
		GUILD_PVP_TEAM_ATTACKING_TEXT =                 1649,
		/// <summary>
		/// GUILD_PVP_RULE_1…8_MESSAGE fill 1650–1657, so rule n is 1649 + n. n = 9 gives
		/// GUILD_PVP_OWN_DEF_TEAM_LIST_TEXT (1658).
		/// </summary>
		GUILD_PVP_RULE_1_MESSAGE =                      1650,
		GUILD_PVP_RULE_2_MESSAGE =                      1651,
		GUILD_PVP_RULE_3_MESSAGE =                      1652,
		GUILD_PVP_RULE_4_MESSAGE =                      1653,
		GUILD_PVP_RULE_5_MESSAGE =                      1654,
		GUILD_PVP_RULE_6_MESSAGE =                      1655,
		GUILD_PVP_RULE_7_MESSAGE =                      1656,
		GUILD_PVP_RULE_8_MESSAGE =                      1657,
		GUILD_PVP_OWN_DEF_TEAM_LIST_TEXT =              1658,
		GUILD_PVP_ENEMY_DEF_TEAM_LIST_TEXT =            1659,
		GUIDE_BOOK =                                    1660,
		/// <summary>
		/// TEAM_SETTING_AUTO, _MANUAL and _RESET buttons fill 1661–1663. The two BATTLE_SETTING
		/// buttons follow at 1664–1665.
		/// </summary>
		TEAM_SETTING_AUTO_BUTTON =                      1661,
		TEAM_SETTING_MANUAL_BUTTON =                    1662,
		TEAM_SETTING_RESET_BUTTON =                     1663,
		BATTLE_SETTING_AUTO_RETRY_BUTTON =              1664,
		BATTLE_SETTING_AUTO_NEXT_BUTTON =               1665,
		BATTLE_START_BUTTON =                           1666,
		TEAM_LEVEL_TEXT =                               1667,
		VIP_TEXT =                                      1668,
		VIP_LEVEL_TEXT =                                1669,
		VIP_LEVEL_NUMBER_TEXT =                         1670,
		SHOP_FREE_TEXT =                                1671,
		ALREADY_SELECTED_TEXT =                         1672,
		POINT_SHOP_TEXT =                               1673,
		POINT_SHOP_MY_POINT_TEXT =                      1674,
		POINT_SHOP_POINT_RESET_TEXT =                   1675,
		/// <summary>
		/// COMPOUND_INTEREST_TEXT and its four variants fill 1676–1680 directly.
		/// </summary>
		COMPOUND_INTEREST_TEXT =                        1676,
		COMPOUND_INTEREST_LOGIN_REWARD_TEXT =           1677,
		COMPOUND_INTEREST_GRADE_PACKAGE_TEXT =          1678,
		COMPOUND_INTEREST_VIP_PREVIEW_TEXT =            1679,
		COMPOUND_INTEREST_CRYSTAL_CONSUME_REWARD_TEXT = 1680,
		LOGIN_REWARD_REMAIN_TIME_TEXT =                 1681,
		LOGIN_REWARD_DAY_COUNT_TEXT =                   1682,
		GRADE_PACKAGE_LEVEL_REWARD_TEXT =               1683,
		WEEKLY_ATTEDNACE_REWARD_TEXT =                  1684,
		GRADE_PACKAGE_REWARD_TEXT =                     1685,
		/// <summary>
		/// CRYSTAL_CONSUME_ members fill 1686–1690. CRYSTAL_CHARGING_REWARD_COUNT_TEXT (1704) is
		/// unrelated.
		/// </summary>
		CRYSTAL_CONSUME_REWARD_INFO_TEXT =              1686,
		CRYSTAL_CONSUME_REWARD_COUNT_TEXT =             1687,
		CRYSTAL_CONSUME_TODAY_REWARD_TEXT =             1688,
		CRYSTAL_CONSUME_NEXT_DAY_REWARD_TEXT =          1689,
		CRYSTAL_CONSUME_REWARD_TEXT =                   1690,
		PROMOTION_EVO_ITEM_TEXT =                       1691,
		PROMOTION_REWARD_TEXT =                         1692,
		MAIL_REWARD_ALARM_TEXT =                        1693,
		SERVER_OPEN_GROWTH_EVENT_TEXT =                 1694,
		SERVER_OPEN_GROWTH_EVENT_EXPLAIN_TEXT =         1695,
		CASH_CHARGING_REWARD_EVENT_TEXT =               1696,
		ARCHER_GROWTH_EVENT_TEXT =                      1697,
		CASH_COMPOUND_CHARGING_EVENT_TEXT =             1698,
		ENHANCE_HERO_EVENT_TEXT =                       1699,
		SECURE_HERO_EVENT_TEXT =                        1700,
		KNIGHT_GLORY_EVENT_TEXT =                       1701,
		ANGEL_GIFT_EVENT_TEXT =                         1702,
		CASH_CHARGING_REWARD_EVENT_INFO_TEXT =          1703,
		CRYSTAL_CHARGING_REWARD_COUNT_TEXT =            1704,
		CASH_COMPOUND_CHARGING_EVENT_REWARD_TEXT =      1705,
		REWARD_PAYMENT_COMPLETE_TEXT =                  1706,
		ENHANCE_HERO_GRADE_COUNT_TEXT =                 1707,
		STAMINA_LIMIT_ALARM_TEXT =                      1708,
		/// <summary>
		/// WIN_IN_ARENA_TEXT (1709) sits one below LOSE_IN_ARENA_TEXT (1710).
		/// </summary>
		WIN_IN_ARENA_TEXT =                             1709,
		LOSE_IN_ARENA_TEXT =                            1710,
		MAIL_TAKE_ALL_FAIL_TEXT =                       1711,
		SHOP_REFRESH_COUNT_TEXT =                       1712,
		HOLDING_INVENTORY_TEXT =                        1713,
		SET_HERO_COMPLETE =                             1714,
		STAT_MAGIC_RESIST =                             1715,
		WATCH_ADVERT_POPUP_TITLE =                      1716,
		CHEST_AD_RUBY_MESSAGE_POPUP_TEXT =              1717,
		CHEST_NONE_AD_RUBY_MESSAGE_POPUP_TEXT =         1718,
		UNBECOMING_ITEM =                               1719,
		NOT_PUT_ON =                                    1720,
		FORGE =                                         1721,
		TOTAL_SHOP =                                    1722,
		CASH_SHOP =                                     1723,
		/// <summary>
		/// The INVEN_ members fill 1724–1729, with ITEM_ELEMENT_POINT (1727) between them.
		/// </summary>
		INVEN_EQUIPMENT =                               1724,
		INVEN_ARTIFACT =                                1725,
		INVEN_EQUIPMENT_EXPANPION =                     1726,
		ITEM_ELEMENT_POINT =                            1727,
		INVEN_OWN_ARTIFACT =                            1728,
		INVEN_OWN_ARTIFACT_EFFECT =                     1729,
		/// <summary>
		/// EXPLORATION_ members fill 1730–1738. The later TEXT_EXPLOARATION_ members (1770,
		/// 1844–1846, 1850) spell the prefix differently and are separate values.
		/// </summary>
		EXPLORATION_TEAM =                              1730,
		EXPLORATION_TEAM_SEQUENCE =                     1731,
		EXPLORE_ARTIFACT =                              1732,
		EXPECT_ARTIFACT =                               1733,
		EXPLORATION_TEAM_GRADE =                        1734,
		EXPLORATION_REQ_TEAMLV =                        1735,
		EXPLORATION_START =                             1736,
		EXPLORATION_CANCEL =                            1737,
		EXPLORATION_SET_TEAM =                          1738,
		ARTIFACT_DELITION =                             1739,

	/// <summary>
	/// From here to the end, members are indented one tab less and aligned with tabs. Indentation
	/// and the spacing before the equals sign have no effect on values, which continue at 1740.
	/// </summary>
	MSG_PVP_SEASON_CALCULATE_TIME						= 1740,		//시즌 집계 중 입니다(재획득 10분 후)
	MSG_NO_PARTY_HERO									= 1741,		//파티에 아바타가 없습니다.
	/// <summary>
	/// The 5 in ERROR_MSG_LESS_THAN_5_HERO is part of the name. The enum holds no limit of five.
	/// </summary>
	ERROR_MSG_LESS_THAN_5_HERO							= 1742,		//파티에 5명 이하 설정 하지 마시오.
	MSG_PVP_FIGHT_ADDITION								= 1743,		//배틀 시 스코어 보상

	/// <summary>
	/// The identifier in this member's trailing comment is not a member of this enum. Only the
	/// number 1744 binds MSG_DAILY_DUNGEON_ENTER_FAIL.
	/// </summary>
	MSG_DAILY_DUNGEON_ENTER_FAIL						= 1744,		// INDICATE_TEXT_GUILD_DAILY_DUNGEON_30

	//guild mini dungeon
	DAILY_DUNGEON_TITLE_1								= 1745,
	/// <summary>
	/// DAILY_DUNGEON_TITLE_1…5 fill 1745–1749, so title n is 1744 + n. n = 0 gives
	/// MSG_DAILY_DUNGEON_ENTER_FAIL and n = 6 gives DAILY_DUNGEON_MONDAY.
	/// </summary>
	DAILY_DUNGEON_TITLE_2								= 1746,
	DAILY_DUNGEON_TITLE_3								= 1747,
	DAILY_DUNGEON_TITLE_4								= 1748,
	DAILY_DUNGEON_TITLE_5								= 1749,
	/// <summary>
	/// The seven weekday members fill 1750–1756 with Monday first and Sunday last, and they are the
	/// TRAINING_AREA_ weekdays plus 738 (1012 → 1750). A Sunday-zero index such as System.DayOfWeek
	/// lines up only for Monday through Saturday as 1749 + day: Monday (1) gives 1750. Sunday (0)
	/// would give 1749 = DAILY_DUNGEON_TITLE_5, so Sunday must be mapped to 1756 separately.
	/// </summary>
	DAILY_DUNGEON_MONDAY								= 1750,
	DAILY_DUNGEON_TUSEDAY								= 1751,
	DAILY_DUNGEON_WEDNESDAY								= 1752,
	DAILY_DUNGEON_THURSDAY								= 1753,
	DAILY_DUNGEON_FRIDAY								= 1754,
	DAILY_DUNGEON_SATURDAY								= 1755,
	DAILY_DUNGEON_SUNDAY								= 1756,
	/// <summary>
	/// DUNGEON_ALLOWED_COUNT_LACK (1757) and DAILY_DUNGEON_EXPLAIN (1758) close the daily dungeon
	/// block.
	/// </summary>
	DUNGEON_ALLOWED_COUNT_LACK							= 1757,      //입장 가능 횟수가 없습니다.
	DAILY_DUNGEON_EXPLAIN								= 1758,
	//pvp아레나 던전
	MSG_PVP_REWARD_POPUP_TEXT							= 1759, // MANUAL_TEXT_NOT_INCLUDE_11
	MSG_NOT_ENOUGH_ARTIFACT_POINT						= 1760,	// MANUAL_TEXT_NOT_INCLUDE_8:8

	TEXT_EQUIP_SKILL									= 1761, //부가기능
	TEXT_PVP_NEED_TEAM_SETTING_MSG						= 1762,
	/// <summary>
	/// TEXT_PVP_RECORD (1763), PVP_RECORD (757) and RECORD (488) are three distinct values. Most
	/// members from 1761 on start with TEXT_, but PVP_EXIT_WARNING_MSG (1764) does not.
	/// </summary>
	TEXT_PVP_RECORD										= 1763,//기록
	PVP_EXIT_WARNING_MSG								= 1764,
	TEXT_PVP_HALL_OF_HONOR								= 1765,
	TEXT_HIGH_FLOOR										= 1766,
	TEXT_ACCRUE_HONOR_POINT								= 1767,
	TEXT_RANK_TOP20										= 1768,
	TEXT_MY_RANK										= 1769,


	//Artifact
	TEXT_EXPLOARATION_NEED_TEAM_SETTING_MSG				= 1770,
	/// <summary>
	/// The artifact block starts at 1770 with TEXT_EXPLOARATION_NEED_TEAM_SETTING_MSG, and
	/// TEXT_ARTIFACT_POINT follows at 1771.
	/// </summary>
	TEXT_ARTIFACT_POINT									= 1771,
	TEXT_EQUIP_ABLE										= 1772,
	TEXT_EQUIP_CHANGE									= 1773,
	TEXT_PRUCHAGE_ABLE									= 1774,
	TEXT_NO_EQUIPMENT									= 1775,
	TEXT_EQUIPED										= 1776,
	TEXT_CANNOT_ENCHANT									= 1777,
	TEXT_RAID											= 1778,
	TEXT_ASSIST_OPTION									= 1779,
	/// <summary>
	/// TEXT_ELEMENT_POINT_FIRE…DARK fill 1780–1784 in the element order, so each is the base
	/// element plus 1731. LIGHT 52 + 1731 = 1783 = TEXT_ELEMENT_POINT_LIGHT.
	/// </summary>
	TEXT_ELEMENT_POINT_FIRE								= 1780,
	TEXT_ELEMENT_POINT_WATER							= 1781,
	TEXT_ELEMENT_POINT_TREE								= 1782,
	TEXT_ELEMENT_POINT_LIGHT							= 1783,
	TEXT_ELEMENT_POINT_DARK								= 1784,
	TEXT_RAID_TICKET									= 1785,
	TEXT_BADGE											= 1786,


	/// <summary>
	/// TEXT_RAID_WAIT and the portal members fill 1787–1792. TEXT_RAID (1778) and TEXT_RAID_TICKET
	/// (1785) are outside that run.
	/// </summary>
	TEXT_RAID_WAIT_LEFT_TIME							= 1787,
	TEXT_RAID_WAIT_LEFT_TIME_INFO1						= 1788,
	TEXT_RAID_AR_FIND_SPAWN_POINT_INFO					= 1789,
	TEXT_RAID_SELECT__SPAWN_POINT_INFO					= 1790,
	TEXT_RAID_PORTAL_OPEN_INFO							= 1791,
	TEXT_RAID_ENTER_PORTAL_INFO							= 1792,

	TEXT_POSSIBLE_JOIN_HERO_MSG							= 1793,
	TEXT_NONE_HERO										= 1794,
	TEXT_NEED_EQUIPMENT									= 1795,
	TEXT_ENTER_BOSS_BATTLE_BUTTON						= 1796,
	TEXT_COLLECTING										= 1797,
	TEXT_RECEIVE_BUFF									= 1798,
	/// <summary>
	/// The hero and equipment pairs keep one order: TEXT_HERO_NOT_COLLECTED 1799 and
	/// TEXT_EQUIPMENT_NOT_COLLECTED 1800, then the SHOP variants two higher at 1801 and 1802.
	/// </summary>
	TEXT_HERO_NOT_COLLECTED								= 1799,
	TEXT_EQUIPMENT_NOT_COLLECTED						= 1800,
	TEXT_HERO_NOT_SHOP_COLLECTED						= 1801,
	TEXT_EQUIPMENT_NOT_SHOP_COLLECTED					= 1802,
	/// <summary>
	/// TEXT_VIEWER_INFO_ members are split around the snapshot run. 1803–1806 come before
	/// TEXT_SNAPSHOT_INFO_* (1807–1811), and 1812–1814 come after, so a single range misses or adds
	/// members.
	/// </summary>
	TEXT_VIEWER_INFO_SCANNING							= 1803,
	TEXT_VIEWER_INFO_FIND_FLOOR							= 1804,
	TEXT_VIEWER_INFO_HERO_PLACEMENT						= 1805,
	TEXT_VIEWER_INFO_TAP_FLOOR							= 1806,
	TEXT_SNAPSHOT_INFO_GREAT							= 1807,
	TEXT_SNAPSHOT_INFO_SHARE_PHOTO						= 1808,
	TEXT_SNAPSHOT_INFO_PREVIEWING						= 1809,
	TEXT_SNAPSHOT_INFO_SHARING							= 1810,
	TEXT_SNAPSHOT_INFO_RESHOOTING						= 1811,
	TEXT_VIEWER_INFO_POSITION_CONTROL					= 1812,
	TEXT_VIEWER_INFO_SIZE_CONTROL						= 1813,
	TEXT_VIEWER_INFO_DIRECTION_CONTROL					= 1814,
	
	//Team 설정용
	TEXT_PHYSIC_ATK										= 1815,	//물리공격력
	/// <summary>
	/// TEXT_PHYSIC_ATK (1815) and TEXT_MAGIC_ATK (1816) put physic first, the reverse of MAGIC
	/// (455) and PHYSIC (456).
	/// </summary>
	TEXT_MAGIC_ATK										= 1816,	//마법공격력
	TEXT_TEAM_SET                                       = 1817,
	TEXT_LEVEL_UP                                       = 1818,
	TEXT_MINE                                           = 1819,
	TEXT_INVEN                                          = 1820,
	TEXT_ENCHANT                                        = 1821,
	TEXT_MAILBOX                                        = 1822,
	TEXT_LEFT_MAIL                                      = 1823,

	/// <summary>
	/// TEXT_DAILY_DUNGEON_DESC, TEXT_PVP_ARENA_DUNGEON_DESC and TEXT_RAID_DUNGEON_DESC fill
	/// 1824–1826 as one run.
	/// </summary>
	TEXT_DAILY_DUNGEON_DESC 							= 1824, // 팀 각성던전 리스트 부분 설명
	TEXT_PVP_ARENA_DUNGEON_DESC 						= 1825, // 팀 아레나 던전 리스트 부분 설명
	TEXT_RAID_DUNGEON_DESC 								= 1826, //침공전 리스트 부분 설명


	/// <summary>
	/// TEXT_CHANGE_LANGUAGE (1827) and TEXT_SELECT_LANGUAGE (1828) are adjacent. TEXT_PER_SECOND
	/// (1829) is unrelated to the SOME_*_BEFORE unit run.
	/// </summary>
	TEXT_CHANGE_LANGUAGE								= 1827,			//게임언어 변경
	TEXT_SELECT_LANGUAGE								= 1828,			//게임 언어 선택
	TEXT_PER_SECOND										= 1829,			//매 N초마다

	/// <summary>
	/// TEXT_ACHIEVEMENT (1830) is distinct from ACHIEVEMENT (136) and ACHIEVEMENT_COMPLETE (908).
	/// </summary>
	TEXT_ACHIEVEMENT									= 1830,			//업적
	TEXT_MAIL_RECEIVE									= 1831,			//수령완료

	TEXT_NOTICE_WINDOW									= 1832, 		//선물 수령완료 안내창
	TEXT_ACHIEVEMENT_REWARD_NOTICE						= 1833,			//업적 보상품 획득가능!
	/// <summary>
	/// The TEXT_MAILBOX_ members fill 1834–1837. TEXT_NEW_MAILBOX_NONE follows at 1838, after a
	/// blank line that does not affect numbering.
	/// </summary>
	TEXT_MAILBOX_RECEIVE_ALL							= 1834,		//우편 모두받기
	TEXT_MAILBOX_CONFIRM								= 1835,		//우편 수령확인
	TEXT_MAILBOX_RECEIVE_NOTICE							= 1836, 		//우편수령안내
	TEXT_MAILBOX_NOTICE_CONFIRM							= 1837,			//우편 안내확인

	TEXT_NEW_MAILBOX_NONE								= 1838,		// 새로운 우편이 없습니다.

	TEXT_TIP_REBIRTH_POINT_ENCHANT_HERO					= 1839,
	TEXT_MINE_LEVEL_UP									= 1840,

	TEXT_DO_NOT_ENCHANT									= 1841,

	/// <summary>
	/// TEXT_ARTIFACT_TOTAL_SUM (1842), TEXT_ARTIFACT_TOTAL_POINT (1843) and
	/// TEXT_ARTIFACT_TOTAL_SUM_POINT (1870) are three distinct values. The third is not the first
	/// two combined.
	/// </summary>
	TEXT_ARTIFACT_TOTAL_SUM								= 1842,

	TEXT_ARTIFACT_TOTAL_POINT							= 1843,

	TEXT_EXPLOARATION_TEAM_SETTING_MSG					= 1844,
	TEXT_EXPLOARATION_TEAM_SETTING_CANCEL				= 1845,
	TEXT_EXPLOARATION_TEAM_SETTING_CONFIRM				= 1846,
	TEXT_TEAM_JOIN										= 1847,

	TEXT_RECOMMEND_HERO_COLLECTION						= 1848,
	TEXT_RECOMMEND_SHOP_COLLECTION						= 1849,

	TEXT_EXPLOARATION_TEAM_VIEW							= 1850,

	TEXT_POSSESSION_ARTIFACT							= 1851, // 보유 아티팩트

	/// <summary>
	/// TEXT_MAGIC_RESISTANCE (1852), STAT_MAGIC_RESIST (1715) and AVATAR_INFO_PARAMETER_MAG_DEF
	/// (396) are separate members.
	/// </summary>
	TEXT_MAGIC_RESISTANCE 								= 1852, // 	"TEXT_MAGIC_RESISTANCE"

	/// <summary>
	/// TEXT_HERO_RARITY_NORMAL, _RARE and _LEGEND fill 1853–1855, three steps with no epic step. A
	/// zero-based rarity i maps to 1853 + i, unlike SET_ITEM_* where RARE is two above NORMAL.
	/// </summary>
	TEXT_HERO_RARITY_NORMAL								= 1853, // 등급 노말
	TEXT_HERO_RARITY_RARE								= 1854, // 등급 레어
	TEXT_HERO_RARITY_LEGEND								= 1855, // 등급 레전드

	TEXT_HERO_ENCHANT									= 1856,	// 영웅 강화

	TEXT_DAILY_DUNGEON_SUB_DESC							= 1857,  // 각성던전 카레프 하단 설명 텍스트
	TEXT_DAILY_DUNGEON_ENTERANCE_LIMIT_COUNT			= 1858,


	/// <summary>
	/// TEXT_ADVERTISING_SEE through TEXT_PURCHASE_RESULT_WINDOW_CONFIRM fill 1859–1862. The deeper
	/// indentation of two of them has no effect.
	/// </summary>
	TEXT_ADVERTISING_SEE								= 1859, // 광고보기
	TEXT_PURCHASE_SUCCESS								= 1860, // 구매가 완료되었습니다.
	TEXT_PURCHASE_SUCCESS_WINDOW_CONFIRM					= 1861, // 안내창 확인 이미지 표시
	TEXT_PURCHASE_RESULT_WINDOW_CONFIRM						= 1862, // 구매결과 창 line 확인

	TEXT_ARTIFACT_SELL_CONFIRM_MSG						= 1863,
	TEXT_ARTIFACT_SELL_WINDOW_CONFIRM_MSG				= 1864,

	// 진화 가이드
	TEXT_EVOLVE_GUIDE_MSG 								= 1865,
	/// <summary>
	/// The evolve guide run fills 1865–1869. Its first member, TEXT_EVOLVE_GUIDE_MSG, is at 1865.
	/// </summary>
	TEXT_EVOLVE_SKILL_LABEL 							= 1866,	
	TEXT_EVOLVE_POINT									= 1867,
	TEXT_EVOLVE_NEXT_POINT 								= 1868,
	TEXT_EVOLVE_NOTICE_WINDOW_CONFIRM					= 1869,	
																  
	/// <summary>
	/// This is the highest value and the last member, written without a trailing comma, so
	/// appending a member needs a comma after 1870. The next unused number is 1871. Reusing a taken
	/// number compiles, but makes two names share one value. For shared values ToString may return
	/// either name, and any IsDefined-equivalent range test stops matching the count of members.
	/// </summary>
	TEXT_ARTIFACT_TOTAL_SUM_POINT		= 1870	//	"#2 합산포인트:#11MAX_ARTIFACT_LEVEL#11"
	}
}
