/*
 * Plain holder for a cash cost, an sp amount, and used and usable counts, all of which start at
 * zero.
 */
namespace FenteRio
{
    public class st_sp_charge_ui_info
	{
        // uint 
        public uint _cost_cash;
		public uint _charge_sp;

		public uint _used_count;
		public uint _usable_count;

        //================
        //  function
        //================
        public st_sp_charge_ui_info()
        {
        }
    }
}
