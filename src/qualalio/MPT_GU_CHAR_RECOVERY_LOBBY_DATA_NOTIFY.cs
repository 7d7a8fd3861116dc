/*
 * Reuses the lobby data notify type and adds no fields, so its wire layout is the base class's.
 */
using System.Data.SqlClient;

namespace qualalio
{
    public class MPT_GU_CHAR_RECOVERY_LOBBY_DATA_NOTIFY : MPT_GU_CHAR_LOBBY_DATA_NOTIFY
    {
        public MPT_GU_CHAR_RECOVERY_LOBBY_DATA_NOTIFY()
        {

        }
    }
}
