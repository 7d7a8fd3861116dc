/*
 * Passes a product reward record to the reward manager; obj_container.request_process_info sends
 * one each reporting cycle.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Lidgren.Network;
using FenteRio;
using UnityEngine;

//----------------------------------------------------------------------------------------------------
public class util_container
{
    public static void update_product_reward(st_product_reward p_product_reward)
    {
        mgr_product_reward.singleton.set_product_info(p_product_reward);
    }
}
