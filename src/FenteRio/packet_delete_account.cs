/*
 * Sends an account-deletion request built only from the base request dictionary, logs the JSON
 * sent, and ignores whatever the server replies.
 */
using UnityEngine;
using FenteRio;

namespace FenteRio
{
    public class packet_delete_account : packet
    {
        public packet_delete_account() : base("/on_delete_account") {}
        
        public override byte[] write()
        {
            var requst_dic = packet.create_request_dic();
            string s_send = MiniJSON.Json.Serialize(requst_dic);

            UnityEngine.Debug.Log(s_send);

            return System.Text.Encoding.UTF8.GetBytes(s_send);
        }

        public override void read(string _text)
        {
        }
    }
}
