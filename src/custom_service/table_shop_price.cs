using Lidgren.Network;

namespace custom_service
{
	/// <summary>
	/// One row of the shop price table: the fields of MPT_UE_SHOP_PRICE_CONTROL_REQ after its control
	/// byte.
	/// </summary>
	public class table_shop_price
	{
		public int _index;
		public e_shop_table _e_shop_table;
		public int _shop_index;
		public e_shop_act _e_shop_act;
		public int _price;

		public void read(NetIncomingMessage _im)
		{
			_index = _im.ReadInt32();
			_e_shop_table = (e_shop_table)_im.ReadByte();
			_shop_index = _im.ReadInt32();
			_e_shop_act = (e_shop_act)_im.ReadByte();
			_price = _im.ReadInt32();
		}

		public void write(NetOutgoingMessage _om)
		{
			_om.Write(_index);
			_om.Write((byte)_e_shop_table);
			_om.Write(_shop_index);
			_om.Write((byte)_e_shop_act);
			_om.Write(_price);
		}
	}
}
