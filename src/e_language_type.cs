/// <summary>
/// _e_ko is 0 and the default value. _e_max is 16, which also counts _e_def and _e_auto.
/// </summary>
public enum e_language_type
{
	_e_ko, /// 한국어
	_e_en, /// 영어
	_e_french, /// 프랑스어
	_e_dut,
	_e_spain, /// 스페인
	_e_ch, /// 중국어
	_e_portu, /// 포르투칼
	_e_italy, /// 이탈리아
	_e_russia, /// 러시아
	_e_turky, /// 터키
	_e_th, /// 태국
	_e_jp, /// 일본
	_e_ch_tr, /// 중국어 번체
	_e_idn, /// 인도네시아
	_e_def,
	_e_auto,
	_e_max, 
}
