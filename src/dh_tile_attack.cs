/// <summary>
/// Holds one pair of integer coordinates, _x and _y, with no behaviour of its own.
/// </summary>
public class dh_tile_attack
{
    public int _x;
    public int _y;

    public dh_tile_attack()
    {
    }
}
