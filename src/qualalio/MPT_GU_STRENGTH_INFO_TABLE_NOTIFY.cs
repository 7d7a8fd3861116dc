/*
 * Sends one optional strength_info_table. write puts a presence flag and then the table's own data
 * only when it is set. read rebuilds a fresh table only after a true flag, so the field stays null
 * otherwise.
 */
using Lidgren.Network;

namespace qualalio
{
    //강화 정보 테이블 통지
    public class MPT_GU_STRENGTH_INFO_TABLE_NOTIFY
    {
        //강화 정보 테이블
        public strength_info_table _strength_info_table;

        public MPT_GU_STRENGTH_INFO_TABLE_NOTIFY() { }

        public void write(NetOutgoingMessage _om)
        {
            //_strength_info_table
            _om.Write(_strength_info_table != null ? true : false);

            if (_strength_info_table != null)
            {
                _strength_info_table.write(_om);
            }
        }

        public void read(NetIncomingMessage _im)
        {
            //_strength_info_table
            if (_im.ReadBoolean())
            {
                _strength_info_table = new strength_info_table();

                _strength_info_table.read(_im);
            }
        }
    }
}
