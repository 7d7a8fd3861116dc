/*
 * Account prefs: access address, _id, _pwd and an auto-access flag.
 */
using UnityEngine;

public struct st_prefs_account
{
    public string   _access_address;
    public string   _id;
    public string   _pwd;
    public bool     _b_auto_access;
}
