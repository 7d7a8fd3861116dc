/*
 * Same layout as MPT_GU_NEXT_RANK_CALC_TIME_NOTIFY: a rank type byte, then the DateTime in its
 * 64-bit ToBinary form, decoded with FromBinary so its Kind is kept.
 */
namespace qualalio
{
    // 다음 랭킹 계산 시간	MG
    public class MPT_MG_NEXT_RANK_CALC_TIME_NOTIFY
    {
        public byte _rank_type;

        public System.DateTime _next_rank_calc_time;

        public MPT_MG_NEXT_RANK_CALC_TIME_NOTIFY() { }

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
