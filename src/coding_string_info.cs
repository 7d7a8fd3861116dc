/*
 * Holds one localized string keyed by ZENVOVIA.e_coding_string, with one text per language, and
 * writes or reads it as a fixed run of BinaryWriter strings. The key goes first as its enum name,
 * then fifteen texts follow in a single order that read_file must match exactly.
 */
using UnityEngine;
using System.IO;

public class coding_string_info
{
	public ZENVOVIA.e_coding_string	_key;
	public string					_ko_text						= string.Empty;
	public string					_en_text						= string.Empty;
	public string					_jp_text						= string.Empty;
	public string					_ch_text						= string.Empty;
	public string					_idn_text						= string.Empty;		// INDONESIANISH

	public string					_th_text						= string.Empty;
	public string					_french_text					= string.Empty;
	public string					_ita_text						= string.Empty;
	public string					_dut_text						= string.Empty;
	public string					_spa_text						= string.Empty;
	public string					_por_text						= string.Empty;
	public string					_rus_text						= string.Empty;
	public string					_tuk_text						= string.Empty;
	public string					_vnm_text						= string.Empty;

	public string					_ch_tr_text						= string.Empty;		

	public void write_file( BinaryWriter p_writer )
	{
		// Storing the name instead of the number keeps records readable if enum members are
		// reordered or renumbered, as long as the name still exists.
		string str_key = _key.ToString();
		p_writer.Write(str_key);
		
		p_writer.Write(_ko_text);
		
		p_writer.Write(_en_text);

		p_writer.Write(_jp_text);

		p_writer.Write(_ch_text);

		p_writer.Write(_idn_text);

		p_writer.Write(_th_text);

		p_writer.Write(_french_text);

		p_writer.Write(_ita_text);

		p_writer.Write(_dut_text);

		p_writer.Write(_spa_text);

		p_writer.Write(_por_text);

		p_writer.Write(_rus_text);

		p_writer.Write(_tuk_text);

		p_writer.Write(_vnm_text);


		// Each read depends on the position of the one before it, so adding or moving a text in
		// one method but not the other shifts every later field.
		p_writer.Write(_ch_tr_text);
	}	
	public void read_file( BinaryReader p_reader )
	{
		string str_key		= p_reader.ReadString();
		// Enum.Parse throws ArgumentException when a stored name no longer exists in
		// ZENVOVIA.e_coding_string.
		_key				= ( ZENVOVIA.e_coding_string ) System.Enum.Parse( typeof( ZENVOVIA.e_coding_string ), str_key );
		_ko_text			= p_reader.ReadString();
		_en_text			= p_reader.ReadString();
		_jp_text			= p_reader.ReadString();
		_ch_text			= p_reader.ReadString();
		_idn_text			= p_reader.ReadString();

		_th_text			= p_reader.ReadString();
		_french_text		= p_reader.ReadString();
		_ita_text			= p_reader.ReadString();
		_dut_text			= p_reader.ReadString();
		_spa_text			= p_reader.ReadString();
		_por_text			= p_reader.ReadString();
		_rus_text			= p_reader.ReadString();
		_tuk_text			= p_reader.ReadString();
		_vnm_text			= p_reader.ReadString();


		// A record written with fewer strings makes these reads run into the next record, or end
		// the stream with EndOfStreamException.
		_ch_tr_text			= p_reader.ReadString();
	}
}
