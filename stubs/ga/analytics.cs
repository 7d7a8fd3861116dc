// Stand-in for the analytics service the web client reports to (called as ga.analytics): nothing is recorded
// or sent.
namespace ga
{
	public static class analytics
	{
		public static void SetCustomerId(string customerId)
		{
		}

		public static void TrackSession(bool start)
		{
		}

		public static void TrackEvent(string category, string action, string label, int value)
		{
		}
	}
}
