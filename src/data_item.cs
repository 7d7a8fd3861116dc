/*
 * Base record for item table rows. Subclasses override the virtual value and animation hooks and
 * extend the binary layout by calling the base read or write first.
 */
using System.IO;
using qualalio;
using ZENVOVIA;
using UnityEngine;

public class data_item
{
	public data_item()
	{
	}

	/// <summary>
	/// Returns 0 unless overridden. data_armor returns its armor amount, and data_weapon returns a
	/// random damage value.
	/// </summary>
	public virtual float get_value()
	{
		return 0f;
	}

	/// <summary>
	/// Returns -1 unless a subclass overrides it. data_weapon returns _anim.
	/// </summary>
	public virtual int get_animation()
	{
		return -1;
	}

	/// <summary>
	/// Reads eight fields in exactly the order write_file writes them. _grade and _explain are not
	/// part of the stream, so reading leaves them at their previous values.
	/// </summary>
	public virtual void read_file(BinaryReader p_reader)
	{
		this._index = p_reader.ReadInt32();
		this._type = p_reader.ReadInt32();
		this._data = p_reader.ReadInt32();
		this._name = p_reader.ReadInt32();
		this._res = p_reader.ReadInt32();
		this._icon = p_reader.ReadString();
		this._icon_atl = p_reader.ReadInt32();
		this._wearing = p_reader.ReadInt32();
	}

	public virtual void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(this._index);
		p_writer.Write(this._type);
		p_writer.Write(this._data);
		p_writer.Write(this._name);
		p_writer.Write(this._res);
		p_writer.Write(this._icon);
		p_writer.Write(this._icon_atl);
		p_writer.Write(this._wearing);
	}

	public int _index;

	public int _type;

	public int _data;

	public int _name;

	public int _grade;

	public int _explain;

	public int _res;

	public string _icon = string.Empty;

	public int _icon_atl;

	public int _wearing;
}
