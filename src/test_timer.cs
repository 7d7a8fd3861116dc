/*
 * A timer that logs the time to the next stamina charge on each tick while that time is not
 * negative.
 */
using UnityEngine;
using qualalio;

public class test_timer : timer
{
    public test_timer()
    {
    }

    override public bool on_timer(int _timerid, System.Object _arg_object)
    {
        if (System.TimeSpan.Zero <= mgr_network.singleton.get_next_stamina_charge_timespan())
        {
            mgr_wrap_native.log(mgr_network.singleton.get_next_stamina_charge_timespan().ToString());
        }
        return true;
    }
}
