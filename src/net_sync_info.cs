/// <summary>
/// What mgr_wrap_net keeps per network object id to sync it. Nothing fills it yet.
/// </summary>
public class net_sync_info
{
}
