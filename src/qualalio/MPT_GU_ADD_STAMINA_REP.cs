/*
 * Returns a single 32-bit stamina amount; read and write each touch only that field.
 */
namespace qualalio
{
    public class MPT_GU_ADD_STAMINA_REP
    {
        public int _add_stamina;	// 구매된 스테미나 수량

        public MPT_GU_ADD_STAMINA_REP() { }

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
