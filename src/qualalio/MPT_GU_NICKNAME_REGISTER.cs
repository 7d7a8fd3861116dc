/*
 * Defines a request that carries one nickname string, and a reply that sends a result code byte
 * followed by the nickname.
 */
using System.Data.SqlClient;
using Lidgren.Network;

namespace qualalio
{
    //닉네임 중복 체크
    public class MPT_UG_NICKNAME_REGISTER_REQ
    {
        public string _nickname;

        public void write(NetOutgoingMessage _om)
        {
            _om.Write(_nickname);
        }

        public void read(NetIncomingMessage _im)
        {
            _nickname = _im.ReadString();
        }

    }


    public class MPT_GU_NICKNAME_REGISTER_REP
    {
        /// <summary>
        /// Sent as one byte in declaration order: e_succeed is 0, e_duplicated_name is 1 and
        /// e_unusable_name is 2.
        /// </summary>
        public enum e_result_code
        {
            e_succeed,
            e_duplicated_name,
            e_unusable_name,
        }

        public e_result_code _e_result_code;
        public string _nickname;

        public void write(NetOutgoingMessage _om)
        {
            _om.Write((byte)_e_result_code);
            _om.Write(_nickname);
        }

        public void read(NetIncomingMessage _im)
        {
            // The byte is cast back with no range check, so a value outside the enum still reads
            // as an e_result_code.
            _e_result_code = (e_result_code)_im.ReadByte();
            _nickname = _im.ReadString();
        }
    }
}
