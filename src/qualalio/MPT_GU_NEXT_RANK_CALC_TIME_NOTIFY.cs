/*
 * Sends a rank type byte and a DateTime packed by ToBinary into 64 bits; FromBinary restores it
 * along with its Kind, so local and UTC times survive the trip.
 */
namespace qualalio
{
    // 다음 랭킹 계산 시간	GU
    public class MPT_GU_NEXT_RANK_CALC_TIME_NOTIFY
    {
        public byte _rank_type;

        public System.DateTime _next_rank_calc_time;

        public MPT_GU_NEXT_RANK_CALC_TIME_NOTIFY() { }

        public void read(Lidgren.Network.NetIncomingMessage _im)
        {
            _rank_type = _im.ReadByte();

            _next_rank_calc_time = System.DateTime.FromBinary(_im.ReadInt64());
        }

        public void write(Lidgren.Network.NetOutgoingMessage _om)
        {
            _om.Write(_rank_type);

            _om.Write(_next_rank_calc_time.ToBinary());
        }
    }
}
