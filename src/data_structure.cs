/*
 * Holds one structure row: names, type, grade, three prices and a set of product fields. The 16
 * fields are read in exactly the order they are written. Three are strings (_name, _name_eng and
 * _product_name) and the rest are Int32, so a stream written with any other layout puts every
 * later value in the wrong field.
 */
using System.IO;
using qualalio;
using ZENVOVIA;

public class data_structure
{
	public data_structure()
	{
	}

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(this._id);
		p_writer.Write(this._name);
		p_writer.Write(this._name_eng);
		p_writer.Write(this._type);
		p_writer.Write(this._grade);
		p_writer.Write(this._con_price);
		p_writer.Write(this._poss_change_price);
		p_writer.Write(this._upgrade_price);
		p_writer.Write(this._product_name);
		p_writer.Write(this._product_type);
		p_writer.Write(this._product_group);
		p_writer.Write(this._product_level_min);
		p_writer.Write(this._product_level_max);
		p_writer.Write(this._product_price_poss);
		p_writer.Write(this._product_price_non);
		p_writer.Write(this._res_idx);
	}

	public void read_file(BinaryReader p_reader)
	{
		this._id = p_reader.ReadInt32();
		this._name = p_reader.ReadString();
		this._name_eng = p_reader.ReadString();
		this._type = p_reader.ReadInt32();
		this._grade = p_reader.ReadInt32();
		this._con_price = p_reader.ReadInt32();
		this._poss_change_price = p_reader.ReadInt32();
		this._upgrade_price = p_reader.ReadInt32();
		// _product_name is the third string in the stream. It sits between the upgrade price and
		// the product ints.
		this._product_name = p_reader.ReadString();
		this._product_type = p_reader.ReadInt32();
		this._product_group = p_reader.ReadInt32();
		this._product_level_min = p_reader.ReadInt32();
		this._product_level_max = p_reader.ReadInt32();
		this._product_price_poss = p_reader.ReadInt32();
		this._product_price_non = p_reader.ReadInt32();
		this._res_idx = p_reader.ReadInt32();
	}

	public int _id;

	public string _name = string.Empty;

	public string _name_eng = string.Empty;

	public int _type;

	public int _grade;

	public int _con_price;

	public int _poss_change_price;

	public int _upgrade_price;

	public string _product_name = string.Empty;

	public int _product_type;

	public int _product_group;

	public int _product_level_min;

	public int _product_level_max;

	public int _product_price_poss;

	public int _product_price_non;

	public int _res_idx;
}
