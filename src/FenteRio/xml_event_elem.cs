using System;
using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// One event of the event xml (service_info): its period, texts, act number and rewards.
	/// </summary>
	public class xml_event_elem
	{
		public uint _use;
		public string _str_subject;
		public string _str_content;
		public DateTime _tm_start;
		public DateTime _tm_end;
		public string _str_event_act;
		public List<string> _list_actRewardValues = new List<string>();
		public List<string> _list_actRewardCounts = new List<string>();
	}
}
