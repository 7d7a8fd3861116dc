/*
 * Extends data_item with an armor type and a float armor amount. write_file and read_file add
 * these two fields after the base fields, so they must stay in the same order in both.
 */
using System.IO;
using qualalio;
using ZENVOVIA;
using UnityEngine;

public class data_armor : data_item
{
	public data_armor()
	{
	}

	public override float get_value()
	{
		return this._armor;
	}

	/// <summary>
	/// Copies only the armor fields. Base fields such as _index and _icon keep their current
	/// values.
	/// </summary>
	public void copy(data_armor p_val)
	{
		this._ar_type = p_val._ar_type;
		this._armor = p_val._armor;
	}

	public override void write_file(BinaryWriter p_writer)
	{
		base.write_file(p_writer);
		p_writer.Write(this._ar_type);
		p_writer.Write(this._armor);
	}

	public override void read_file(BinaryReader p_reader)
	{
		base.read_file(p_reader);
		this._ar_type = p_reader.ReadInt32();
		this._armor = p_reader.ReadSingle();
	}

	public int _ar_type;

	public float _armor;
}
