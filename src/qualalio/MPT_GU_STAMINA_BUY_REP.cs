/*
 * Single 32-bit field with the same layout as MPT_UG_STAMINA_BUY_REQ, so both sides share one
 * encoding.
 */
namespace qualalio
{
    public class MPT_GU_STAMINA_BUY_REP
    {
        public int _buy_stamina;	// 구매된 스테미나 수량

        public MPT_GU_STAMINA_BUY_REP() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_buy_stamina);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _buy_stamina = _im.ReadInt32();
        }
    }
}
