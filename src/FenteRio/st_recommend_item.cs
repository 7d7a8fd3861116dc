using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// One item of a recommended package sent for evaluation (packet_recommend_package_evaluation
	/// "lst").
	/// </summary>
	public class st_recommend_item
	{
		public uint _id;
		public uint _cnt;
		public string _type;

		public object write()
		{
			return new Dictionary<string, object>() { { "id", _id }, { "cnt", _cnt }, { "type", _type } };
		}
	}
}
