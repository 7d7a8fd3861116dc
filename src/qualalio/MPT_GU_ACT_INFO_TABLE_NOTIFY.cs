/*
 * Sends one optional act_info_table, written as a presence flag and then the table's own data only
 * when it exists. read rebuilds the table only when the flag is true.
 */
using Lidgren.Network;

namespace qualalio
{
    //해피 타임 테이블 통지
    public class MPT_GU_ACT_INFO_TABLE_NOTIFY
    {
        //해피 타임 테이블
        public act_info_table _act_info_table;

        public MPT_GU_ACT_INFO_TABLE_NOTIFY() { }

        public void write(NetOutgoingMessage _om)
        {
            //_act_info_table
            _om.Write(_act_info_table != null ? true : false);

            if (_act_info_table != null)
            {
                _act_info_table.write(_om);
            }
        }

        /// <summary>
        /// Leaves _act_info_table untouched when the flag is false, so it stays null on a new
        /// instance.
        /// </summary>
        public void read(NetIncomingMessage _im)
        {
            //_act_info_table
            if (_im.ReadBoolean())
            {
                _act_info_table = new act_info_table();

                _act_info_table.read(_im);
            }
        }
    }
}
