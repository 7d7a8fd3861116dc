/*
 * Special avatar marks, with NONE at zero as the default.
 */
namespace ZENVOVIA {
	public enum e_avatar_special_type {
		NONE = 0,
		EVOLUTION = 1, //!< 진화마크
		GROW = 2, //!< 승급마크
	}
}
