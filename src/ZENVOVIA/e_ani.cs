/*
 * Animation phases in order, with MAX counting the four phases before it.
 */
namespace ZENVOVIA {
	public enum e_ani {
		READY = 0,
		ACTION = 1,
		LOOP = 2,
		END = 3,
		MAX = 4
	}
}
