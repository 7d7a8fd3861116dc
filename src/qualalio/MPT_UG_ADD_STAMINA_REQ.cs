/*
 * Single 32-bit stamina amount, the same one-field layout that MPT_GU_ADD_STAMINA_REP uses.
 */
namespace qualalio
{
    public class MPT_UG_ADD_STAMINA_REQ
    {
        public int _add_stamina;	// 구매할 스테미나 수량

        public MPT_UG_ADD_STAMINA_REQ() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_add_stamina);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _add_stamina = _im.ReadInt32();
        }
    }
}
