/*
 * Duration kinds of a buff, with NONE at zero as the default.
 */
namespace ZENVOVIA {
	public enum e_buff_durable {
		NONE = 0,
		DURABLE = 1,
		AFTERSHOCK = 2,
		UNLIMITED = 3,
		KEEP = 4
	}
}
