/*
 * Extends data_item with a weapon type, hand type, float damage range and animation id, added
 * after the base binary fields. get_value draws from the damage range on each call, so repeated
 * calls can return different numbers.
 */
using System.IO;
using qualalio;
using ZENVOVIA;
using UnityEngine;

public class data_weapon : data_item
{
	public data_weapon()
	{
	}

	public override float get_value()
	{
		return this._damage.random();
	}

	public override int get_animation()
	{
		return this._anim;
	}

	/// <summary>
	/// Copies only the weapon fields, min and max separately. Base data_item fields keep their
	/// current values.
	/// </summary>
	public void copy(data_weapon p_val)
	{
		this._wp_type = p_val._wp_type;
		this._hand_type = p_val._hand_type;
		this._damage._min = p_val._damage._min;
		this._damage._max = p_val._damage._max;
		this._anim = p_val._anim;
	}

	public override void write_file(BinaryWriter p_writer)
	{
		base.write_file(p_writer);
		p_writer.Write(this._wp_type);
		p_writer.Write(this._hand_type);
		p_writer.Write(this._damage._min);
		p_writer.Write(this._damage._max);
		p_writer.Write(this._anim);
	}

	public override void read_file(BinaryReader p_reader)
	{
		base.read_file(p_reader);
		this._wp_type = p_reader.ReadInt32();
		this._hand_type = p_reader.ReadInt32();
		// Min is read before max, both as floats, matching write_file.
		this._damage._min = p_reader.ReadSingle();
		this._damage._max = p_reader.ReadSingle();
		this._anim = p_reader.ReadInt32();
	}

	public int _wp_type;

	public int _hand_type;

	public int _anim;

	public st_float_min_max _damage;
}
