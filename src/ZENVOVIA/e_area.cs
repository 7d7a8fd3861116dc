/*
 * Area shapes: none, an arc or a circle, with NONE at zero.
 */
namespace ZENVOVIA {
	public enum e_area {
		NONE = 0,
		ARC = 1,
		CIRCLE = 2
	}
}
