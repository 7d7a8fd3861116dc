/*
 * Keeps the banned-word table for one language and turns its words into two regex_checker rule
 * sets, one for nicknames and one for chat. Records use a binary layout: an Int32 count, then each
 * data_banned_word as an Int32 id, one type byte and a length-prefixed string.
 * load_data_by_language picks the file, then clear_all empties the table and resets both checkers
 * before load_data fills them again.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;
using FenteRio;

/// <summary>
/// The type is stored as a single byte and cast back without a range check, so a byte outside these
/// three still lands in _dic_info but adds no rule.
/// </summary>
public enum e_banned_word : byte
{
	_all = 0,
	_nick,
	_chat,
}

public class data_banned_word
{
	public int				info_id;
	public e_banned_word	info_type;
	public string			info_word		= string.Empty;

	public void write_file( BinaryWriter p_writer )
	{
		p_writer.Write(info_id);
		p_writer.Write((byte)info_type);
		p_writer.Write(info_word);
	}
	public void read_file( BinaryReader p_reader )
	{
		info_id			= p_reader.ReadInt32();
		info_type		= (e_banned_word)p_reader.ReadByte();
		info_word		= p_reader.ReadString();
	}
}
public class table_banned_word : MonoBehaviour
{
	public int								_max_replace		= 5;
	public List<string>						_lst_sheet			= new List<string>();
	public Dictionary<int,data_banned_word>	_dic_info			= new Dictionary<int,data_banned_word>();
	MultiDictionary<e_banned_word,data_banned_word>	_mdic_type	= new MultiDictionary<e_banned_word, data_banned_word>();
	
	public regex_checker	_chk_nick		= new regex_checker();
	public regex_checker	_chk_chat		= new regex_checker();

	private static table_banned_word m_singleton = null;
	
	public static table_banned_word singleton
	{
		get { return m_singleton;}
	}

	public void Awake()
	{
		m_singleton = this;
	}
	
	public void save_data( string filePath )
	{
		// FileMode.Create truncates an existing file, and records go out in the dictionary's
		// enumeration order with the layout that load_data reads.
		Stream s = File.Open( filePath, FileMode.Create );
		BinaryWriter writer = new BinaryWriter( s );
		
		writer.Write(_dic_info.Count);
		foreach( var xData in _dic_info.Values )
			xData.write_file(writer);
		
		writer.Close();
		s.Close();
	}

	public void load_data( string p_path )
	{
		TextAsset ta		= mgr_resource.singleton.Load("data_base",p_path) as TextAsset;
		Stream s			= new MemoryStream( ta.bytes );
		int info_count = 0;
		BinaryReader reader = new BinaryReader( s );
		
		info_count			= reader.ReadInt32();
		for( int i = 0; i < info_count; ++i )
		{
			data_banned_word xData = new data_banned_word();
			xData.read_file(reader);
			// Add throws on a repeated id, and load_data never clears, so clear_all has to run
			// first, as it does in load_data_by_language.
			_dic_info.Add( xData.info_id, xData );
						
			// An _all word goes into both checkers, and empty words are skipped so they never
			// become a rule.
			if(xData.info_type == e_banned_word._all)
			{
				if(false == string.IsNullOrEmpty(xData.info_word))
				{
					_chk_nick.add_check_rule(xData.info_word);
					_chk_chat.add_check_rule(xData.info_word);
				}
			}
			else if(xData.info_type == e_banned_word._nick)
			{
				if(false == string.IsNullOrEmpty(xData.info_word))
					_chk_nick.add_check_rule(xData.info_word);
			}
			else if(xData.info_type == e_banned_word._chat)
			{
				if(false == string.IsNullOrEmpty(xData.info_word))
					_chk_chat.add_check_rule(xData.info_word);
			}
		}
		
		reader.Close();
		s.Close();
	}

	public void clear_all()
	{
		_dic_info.Clear();
		_chk_chat.reset();
		_chk_nick.reset();
		// Runs after the reset so the nickname checker starts each reload with its 4 to 18 length
		// range and the space rule, before load_data appends the table's words.
		add_base_checker_nick();
	}

	public void load_data_by_language()
	{
		string str_load_file = "data_base/";
		if(e_language_type._e_ko == mgr_gui.singleton.m_e_lan_type)
			str_load_file += "banned_word_kr";
		else if(e_language_type._e_en == mgr_gui.singleton.m_e_lan_type)
			str_load_file += "banned_word_us";
		else if(e_language_type._e_jp == mgr_gui.singleton.m_e_lan_type)
			str_load_file += "banned_word_jp";
		else if(e_language_type._e_ch == mgr_gui.singleton.m_e_lan_type)
			str_load_file += "banned_word_ch";
		else if(e_language_type._e_idn == mgr_gui.singleton.m_e_lan_type)
			str_load_file += "banned_word_id";
		else
			return;
		
		// An unmatched language has already returned, which leaves the previously loaded table and
		// checkers untouched.
		clear_all();
		load_data(str_load_file);
	}
	
	public data_banned_word find_info( int p_index )
	{
		if( _dic_info.ContainsKey( p_index ) )
		{
			return _dic_info[p_index];
		}
		return null;
	}

	public void add_base_checker_nick()
	{
		_chk_nick.set_valid_length(4, 18);	// 사용할 문자열의 길이 길이(UTF-8)
		_chk_nick.add_check_rule(" ");		// no space allowed
	}

	public e_banned_word get_e_banned_word(string p_val)
	{
		if(p_val == "ALL") return e_banned_word._all;
		else if(p_val == "NICKNAME") return e_banned_word._nick;
		else if(p_val == "CHAT") return e_banned_word._chat;
		// Any other text, null included, falls back to _all, so an unknown label bans the word in
		// both nicknames and chat.
		return e_banned_word._all;
	}
}
