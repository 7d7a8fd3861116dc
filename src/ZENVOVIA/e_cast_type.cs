/*
 * Cast kinds, with two no-loop variants beside NONE at zero.
 */
namespace ZENVOVIA {
	public enum e_cast_type {
		NONE = 0,
		NOLOOP_CAST = 1,
		NOLOOP_MOVE_DISTANCE = 2
	}
}
