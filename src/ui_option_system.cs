/*
 * Fills the system option panel's 14 labels from the coding-string table and handles its option
 * buttons. Only on_notice_3 changes any state: it flips the alarm flag on mgr_gui and saves it in
 * PlayerPrefs, but it ignores its first call. The other handlers only write a log line or do
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ui_option_system : MonoBehaviour
{
    public List<UILabel> textList;

    /// <summary>
    /// Stays true until on_notice_3 first runs. That first call is swallowed and does not flip the
    /// alarm flag.
    /// </summary>
    private bool _b_start = true;

    // Use this for initialization
    void Awake()
    {
    }

    void Start()
    {
        set_text();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void set_text()
    {
        textList[0].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.BATTLE_AFTER_VIBRATION_ALRAM_TEXT);
        textList[1].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SCREEN_OFF_PREVENT_TEXT);

        string temp = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.PUSH_ALRAM_SETTING_TEXT);
        // Label 2 joins two coding strings with a single space between them.
        textList[2].text = string.Format("{0} {1}", temp, table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.COMPLETE_AGREEMENT_TEXT));
        textList[3].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.EVENT_GUIDE_TEXT);
        textList[4].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.ENERGY_FULL_TEXT);
        textList[5].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.FREE_ENERGY_8_TEXT);
        textList[6].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SKILL_POINT_FULL_TEXT);
        textList[7].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.FREE_ENERGY_12_TEXT);
        textList[8].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.ARENA_RANKING_CHANGE_TEXT);
        textList[9].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.FREE_ENEGRY_18_TEXT);
        textList[10].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.WHISPER_RECIVE_TEXT);
        textList[11].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SHOP_RESTOCK_9);
        textList[12].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.WORLD_RAID_OPEN_TEXT);
        textList[13].text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.SHOP_RESTOCK_21);
    }

    public void on_notice_1()
    {
        // Handlers 1, 2 and 4 to 8 only log, and the text they log does not match their method
        // names. Search the log by the text shown here.
        Debug.Log("on_picture_1!!!");
    }

    public void on_notice_2()
    {
        Debug.Log("on_picture_2!!!");
    }

    public void on_notice_3()
    {
        if (_b_start)
        {
            _b_start = false;
            return;
        }

        // Each call after the first flips the flag once. With _b_opt_alarm true, a call sets it
        // false and saves 0 under tora_alarm, and the next call sets it true and saves 1.
        if (mgr_gui.singleton._b_opt_alarm)
        {
            mgr_gui.singleton._b_opt_alarm = false;
        }
        else
        {
            mgr_gui.singleton._b_opt_alarm = true;
        }
        PlayerPrefs.SetInt("tora_alarm", mgr_gui.singleton._b_opt_alarm ? 1 : 0);
    }

    public void on_notice_4()
    {
        Debug.Log("on_pushalarm_2 !!! ");
    }

    public void on_notice_5()
    {
        Debug.Log("on_waralarm_1 !!! ");
    }

    public void on_notice_6()
    {
        Debug.Log("on_waralarm_2 !!! ");
    }

    public void on_notice_7()
    {
        Debug.Log("on_screenoff_1 !!! ");
    }

    public void on_notice_8()
    {
        Debug.Log("on_screenoff_2 !!! ");
    }

    public void on_notice_9()
    {

    }
    public void on_notice_10()
    {

    }
    public void on_notice_11()
    {

    }

    public void on_notice_12()
    {

    }
    public void on_notice_13()
    {

    }
    public void on_notice_14()
    {

    }

}
