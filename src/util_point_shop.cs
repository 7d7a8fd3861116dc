/// <summary>
/// Reports a product as sold out once its purchase count is above zero.
/// </summary>
public class util_point_shop {
    
    public static bool is_shop_item_sold_out(FenteRio.st_product p_st_product)
    {
        return 0 < p_st_product._purchase_count;
    }
}
