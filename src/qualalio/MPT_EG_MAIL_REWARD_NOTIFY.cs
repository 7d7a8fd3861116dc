/*
 * Adds no fields, so its wire form equals that of MPT_UE_MAIL_REWARD_REQ.
 */
using custom_service;


namespace qualalio
{
    public class MPT_EG_MAIL_REWARD_NOTIFY : MPT_UE_MAIL_REWARD_REQ
    {
        public MPT_EG_MAIL_REWARD_NOTIFY() { }
    }
}
