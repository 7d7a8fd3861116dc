/*
 * Plain holder for a used count and a usable count; the empty constructor leaves both at zero.
 */
namespace FenteRio
{
    public class st_crusader_ui_info
	{
		public uint _used_count;
		public uint _usable_count;
        //================
        //  function
        //================
        public st_crusader_ui_info()
        {
        }
    }
}
