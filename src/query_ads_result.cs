/*
 * Callback receiving the ShowResult of a Unity Ads show call.
 */
using UnityEngine.Advertisements;

public delegate void query_ads_result(ShowResult result);
