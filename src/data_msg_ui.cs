/*
 * Holds one UI message row: an id, name, type, text, three choice strings and a description. It is
 * read and written as binary in one fixed field order.
 */
using System.IO;

public class data_msg_ui
{
	public data_msg_ui()
	{
	}

	public void write_file(BinaryWriter p_writer)
	{
		p_writer.Write(this._id);
		p_writer.Write(this._name);
		p_writer.Write(this._ui_type);
		p_writer.Write(this._context);
		p_writer.Write(this._select01);
		p_writer.Write(this._select02);
		p_writer.Write(this._select03);
		p_writer.Write(this._description);
	}

	/// <summary>
	/// Mirrors write_file field for field. Strings use BinaryWriter's length-prefixed form, and the
	/// empty-string defaults keep write_file from meeting a null string, which BinaryWriter
	/// rejects.
	/// </summary>
	public void read_file(BinaryReader p_reader)
	{
		this._id = p_reader.ReadInt32();
		this._name = p_reader.ReadString();
		this._ui_type = p_reader.ReadInt32();
		this._context = p_reader.ReadString();
		this._select01 = p_reader.ReadString();
		this._select02 = p_reader.ReadString();
		this._select03 = p_reader.ReadString();
		this._description = p_reader.ReadString();
	}

	public int _id;

	public string _name = string.Empty;

	public int _ui_type;

	public string _context = string.Empty;

	public string _select01 = string.Empty;

	public string _select02 = string.Empty;

	public string _select03 = string.Empty;

	public string _description = string.Empty;
}
