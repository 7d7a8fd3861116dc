/*
 * Has no fields and no read or write, so it carries no payload.
 */
namespace qualalio
{
    public class MPT_GU_RAID_ENTER_REP
    {
        public MPT_GU_RAID_ENTER_REP() { }
    }
}
