/*
 * A boolean as an enum, with FALSE as zero and TRUE as one.
 */
namespace ZENVOVIA {
	public enum e_boolen {
		FALSE = 0,
		TRUE = 1
	}
}
