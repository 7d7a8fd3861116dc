/*
 * Holds one tip row with an index, a type and Korean, English, Japanese and Chinese text, and
 * returns the text for the current GUI language. It also writes the row to a binary stream and
 * reads it back. write_file and read_file must keep the same field order: an int index, one byte
 * for the type, then the four strings in ko, en, jp, ch order.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Tip text in four languages.
/// </summary>
public class string_tip
{
    public int _index = 0;
    /// <summary>
    /// Stored as a single byte, so only enum values from 0 to 255 survive a save and load.
    /// </summary>
    public e_tip_type _e_type = e_tip_type._e_invalid;
    public string _ko_text = null;
    public string _en_text = null;
    public string _jp_text = null;
    public string _ch_text = null;

    public string_tip() { }

    /// <summary>
    /// Other languages return an empty string.
    /// </summary>
    public string get_string()
    {
        // The language is read from mgr_gui.singleton on every call, so a language switch shows up
        // on the next call. When the language matches but its field was never set, the result is
        // null rather than empty.
        string return_text = string.Empty;
        if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_ko)
        {
            return_text = _ko_text;
        }
        else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_en)
        {
            return_text = _en_text;
        }
        else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_jp)
        {
            return_text = _jp_text;
        }
        else if (mgr_gui.singleton.m_e_lan_type == e_language_type._e_ch)
        {
            return_text = _ch_text;
        }

        return return_text;
    }

    public void write_file(BinaryWriter p_writer)
    {
        p_writer.Write(_index);
        p_writer.Write((byte)_e_type);
        // BinaryWriter.Write(string) throws on null, and the text fields start as null.
        p_writer.Write(_ko_text);
        p_writer.Write(_en_text);
        p_writer.Write(_jp_text);
        p_writer.Write(_ch_text);
    }

    public void read_file(BinaryReader p_reader)
    {
        _index = p_reader.ReadInt32();
        // The byte is cast back with no range check, so a value with no named e_tip_type member is
        // kept as is.
        _e_type = (e_tip_type)p_reader.ReadByte();
        // ReadString expects the length-prefixed form that BinaryWriter.Write(string) produces.
        _ko_text = p_reader.ReadString();
        _en_text = p_reader.ReadString();
        _jp_text = p_reader.ReadString();
        _ch_text = p_reader.ReadString();
    }


}
