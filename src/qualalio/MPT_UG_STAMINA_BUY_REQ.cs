/*
 * Single 32-bit stamina amount; MPT_GU_STAMINA_BUY_REP replies with the same one-field layout.
 */
namespace qualalio
{
    public class MPT_UG_STAMINA_BUY_REQ
    {
        public int _buy_stamina;	// 구매할 스테미나 수량

        public MPT_UG_STAMINA_BUY_REQ() { }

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
