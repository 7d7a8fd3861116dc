/*
 * Sends one boolean pause state; Lidgren packs a bool into a single bit, which read takes back
 * with ReadBoolean.
 */
namespace qualalio
{
    public class MPT_UG_ON_PAUSE_NOTIFY
    {
        public bool _b_on_pause;
        
        public MPT_UG_ON_PAUSE_NOTIFY() { }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_b_on_pause);
        }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _b_on_pause = _im.ReadBoolean();
        }
    }
}
