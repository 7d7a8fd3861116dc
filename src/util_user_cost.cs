/*
 * Reads the player's currencies and checks them against prices. Cost types are the strings CASH,
 * COIN, PP, TP, CP and STAMINA. The shop categories PVP, TPVP and CRUSADER map to PP, TP and CP.
 * The has_enough_ checks compare a price with a holding read from the shared user info.
 * check_shop_cost_and_show_popup turns a failed check into either a message box or the cash shop.
 */
using System.Text;
using FenteRio;

public class util_user_cost
{
    public static bool has_enough_stamina(int p_required_stamina)
    {
        int _z_has_stamina = get_stamina();
        // get_stamina returns a fixed 10000, so this is true for any requirement up to 10000.
        return p_required_stamina <= _z_has_stamina;
    }

    public static bool has_enough_cost(string p_cost_type, int p_cost)
    {
        // An unknown type yields -1, so any cost of 0 or more fails.
        int _z_holding_cost = get_holding_money(p_cost_type);
        return p_cost <= _z_holding_cost;
    }

    public static bool has_enough_memorypiece(int p_consume_item_id, int p_cost)
    {
        int _z_count = get_number_of_memory_piece(p_consume_item_id);
        return p_cost <= _z_count;
    }

    public static int get_number_of_memory_piece(int p_consume_item_id)
    {
        int _z_count = 0;

        st_consume_item _z_st = FenteRio.web.singleton._user_info.get_st_consume_item((uint)p_consume_item_id);
        // An item the player does not hold counts as 0.
        if (null != _z_st)
        {
            _z_count = (int)_z_st._count;   
        }

        return _z_count;
    }

    public static int get_stamina()
    {
        return 10000;
    }

    public static int get_pvp_point()
    {
        // The point getters cast the stored coin counts to int.
        return (int)FenteRio.web.singleton._user_info._st_player._st_mode_coin._PP;
    }

    public static int get_tpvp_point()
    {
        return (int)FenteRio.web.singleton._user_info._st_player._st_mode_coin._TP;
    }

    public static int get_crusader_point()
    {
        return (int)FenteRio.web.singleton._user_info._st_player._st_mode_coin._CP;
    }

    public static int get_shop_point(string p_shop_category)
    {
        int _z_point = 0;

        // An unknown category logs an error and yields 0 points.
        if (p_shop_category == "PVP")
        {
            _z_point = get_pvp_point();
        }
        else if (p_shop_category == "TPVP")
        {
            _z_point = get_tpvp_point();
        }
        else if (p_shop_category == "CRUSADER")
        {
            _z_point = get_crusader_point();
        }
        else
        {
            log_reporter.ReportError("get_shop_point failed. undefined category. category : " + p_shop_category);
        }

        return _z_point;
    }

    public static string get_cost_string_from_shop_category(string p_shop_category)
    {
        switch (p_shop_category)
        {
            case "PVP":
                return "PP";
            case "TPVP":
                return "TP";
            case "CRUSADER":
                return "CP";
            default:
                log_reporter.ReportError("Invalid cost type. cost type : " + p_shop_category);
                break;
        }

        // Reached only for unknown categories, after the error is logged.
        return string.Empty;
    }

    public static int get_holding_money(string p_cost_type)
    {
        switch (p_cost_type)
        {
            case "CASH":
                return (int)FenteRio.web.singleton._user_info._cash;
            case "COIN":
                return (int)FenteRio.web.singleton._user_info._coin;
            case "PP":
                return get_pvp_point();
            case "TP":
                return get_tpvp_point();
            case "CP":
                return get_crusader_point();
            case "STAMINA":
                return get_stamina();
            default:
                log_reporter.ReportError("Invalid cost type. cost type : " + p_cost_type);
                break;
        }

        // -1 marks an unknown type and is below any real holding.
        return -1;
    }

    public static string get_cost_type_text(string p_cost_type)
    {
        return mgr_gui.singleton.get_str_costtype(p_cost_type);
    }

    public static string get_need_cost_string(string p_cost_type, int p_cost)
    {
        System.Text.StringBuilder _z_builder = mgr_gui.singleton.get_string_builder();
        // The table string is the format; the localized cost type text and the amount are its
        // first and second arguments.
        _z_builder.AppendFormat(table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.MSG_NEED_COST), get_cost_type_text(p_cost_type), p_cost);
        return _z_builder.ToString();
    }

    public static void get_cost_icon_info__from_shop_type(string p_shop_type, UISprite p_sprite)
    {
        string _z_cost_type = get_cost_string_from_shop_category(p_shop_type);

        // An unknown category yields an empty string, so the sprite is left as it is.
        if (_z_cost_type == null || string.IsNullOrEmpty(_z_cost_type))
        {
            return;
        }
        get_cost_icon_info__from_cost_type(_z_cost_type, p_sprite);
    }

    public static void get_cost_icon_info__from_cost_type(string p_cost_type, UISprite p_sprite)
    {
        switch (p_cost_type)
        {
            case "CASH":
                // The CASH and COIN helpers take the sprite by ref, while the point helpers take
                // it by value.
                mgr_gui.singleton.get_icon_info__cash(ref p_sprite);
                break;
            case "COIN":
                mgr_gui.singleton.get_icon_info__coin(ref p_sprite);
                break;
            case "PP":
                mgr_gui.singleton.get_icon_info__point_pvp(p_sprite);
                break;
            case "TP":
                mgr_gui.singleton.get_icon_info__point_tpvp(p_sprite);
                break;
            case "CP":
                mgr_gui.singleton.get_icon_info__point_crusader(p_sprite);
                break;
            default:
                log_reporter.ReportError("Not implemented or Invalid cost type. cost type : " + p_cost_type);
                break;
        }
    }

    public static bool check_shop_cost_and_show_popup(string p_cost_type, int p_cost, query_empty p_buy_callback)
    {
        // For types other than COIN and CASH, the message appears only when both ValidPay and the
        // holding check fail. Either check passing lets the purchase through.
        if (p_cost_type != "COIN"
            && p_cost_type != "CASH"
            && !mgr_gui.singleton.ValidPay(p_cost_type, (uint)p_cost)
            && !util_user_cost.has_enough_cost(p_cost_type, p_cost))
        {
            mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.LACK_COAST), e_ui_msg._e_ok);
            return false;
        }

        // 허수금이 있는 캐쉬 상품들은 샵에서  걸러지지 않는다. 여기서는 캐쉬 상품만 실제 비용을 체크한다.
        if (p_cost_type == "CASH" && !util_user_cost.has_enough_cost(p_cost_type, p_cost))
        {
            int _z_depth = mgr_gui.singleton.get_popup_depth_front(30);
            mgr_gui.singleton.request_lobby_shop_cash_with_depth(_z_depth + 3);
            return false;
        }

        return true;
    }
}
