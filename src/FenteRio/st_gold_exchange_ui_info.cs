/*
 * Plain holder for a cash cost, a gold amount, and used and usable counts, all of which start at
 * zero.
 */
namespace FenteRio
{
    public class st_gold_exchange_ui_info
	{
        // uint 
        public uint _cost_cash;
		public uint _exchange_gold;

		public uint _used_count;
		public uint _usable_count;

        //================
        //  function
        //================
        public st_gold_exchange_ui_info()
        {
        }
    }
}
