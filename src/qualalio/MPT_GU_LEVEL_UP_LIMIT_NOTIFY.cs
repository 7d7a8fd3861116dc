/*
 * Sends a single level-up limit as one byte, so the limit ranges from 0 to 255. read and write use
 * the same one-field layout.
 */
using Lidgren.Network;

namespace qualalio
{
    //레벨업 제한 통지
    public class MPT_GU_LEVEL_UP_LIMIT_NOTIFY
    {
        //레벨업 제한
        public byte _level_up_limit;

        public MPT_GU_LEVEL_UP_LIMIT_NOTIFY() { }

        public void read(NetIncomingMessage _im)
        {
            //_level_up_limit
            _level_up_limit = _im.ReadByte();
        }

        public void write(NetOutgoingMessage _om)
        {
            //_level_up_limit
            _om.Write(_level_up_limit);
        }
    }
}
