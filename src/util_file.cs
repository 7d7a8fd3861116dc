/*
 * Collects or deletes asset files under folders of Application.dataPath, triggered by inspector
 * flags that OnDrawGizmos checks and clears. output_file_name gathers file names from the folders
 * in _lst_str_name into _lst_del_file. delete_select_file then deletes files under those same
 * folders whose names appear in that list. delete_all_file removes every file under the folders in
 * _lst_del_folder. Files whose names contain .meta are kept, and directories are never removed.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class util_file : MonoBehaviour
{
	//__impl__________________________
	public bool _b_output = false;
	public bool _b_del_all = false;
	public bool _b_sel_all = false;
	
	public List<string> _lst_str_name = new List<string>();
	
	public List<string> _lst_del_folder = new List<string>();
	
	public List<string> _lst_del_file = new List<string>();
	
	public util_file() : base()
	{}
	
	// Use this for initialization
	void Start ()
	{}
	
	// Update is called once per frame
	void Update ()
	{}
	
	public void output_file_name()
	{
		string _str_path = Application.dataPath + @"/del_list_file.cs";
		_lst_del_file.Clear();
		foreach(string _str_name in _lst_str_name)
		{
			string _folder = Application.dataPath + @"/" + _str_name + @"/";
			// File.Exists is false for a directory path, so this test passes for an existing
			// folder; a folder that is missing makes Directory.GetFiles throw.
			if(false == File.Exists(_folder))
			{
				bulid_del_file_into_list(_folder, null);
			}
		}
	}
	
	public void bulid_del_file_into_list(string p_strpath, StreamWriter p_write)
	{
	    foreach (string file in Directory.GetFiles(p_strpath))
	    {
	        FileInfo _finfo = new FileInfo(file);
	        // This is a substring test, not an extension check, so a name like x.meta.txt is
	        // skipped too.
	        if (_finfo.Name.Contains(".meta"))
			{
				continue;
			}
			
			_lst_del_file.Add(_finfo.Name);
	    }
	
	    foreach (string dir in Directory.GetDirectories(p_strpath))
		{
			bulid_del_file_into_list(dir, p_write);
		}
	}
	
	public void delete_all_file()
	{
		for(int _i = 0; _i < _lst_del_folder.Count; _i++)
		{
			string _name = _lst_del_folder[_i];
			string _folder = Application.dataPath + @"/" + _name + @"/";
			if(false == File.Exists(_folder))
			{
				remove_all_file(_folder);
			}
		}
	}
	
	private void remove_all_file(string strpath)
	{
	    foreach (string file in Directory.GetFiles(strpath))
	    {
	        FileInfo _finfo = new FileInfo(file);
	        if (_finfo.Name.Contains(".meta"))
			{
				continue;
			}
			
			_finfo.Delete();
	    }
	
	    foreach (string dir in Directory.GetDirectories(strpath))
		{
			remove_all_file(dir);
		}
	}
	
	public void delete_select_file()
	{
		foreach(string _str_name in _lst_str_name)
		{
			string _folder = Application.dataPath + @"/" + _str_name + @"/";
			if(false == File.Exists(_folder))
			{
				remove_select_file(_folder);
			}
		}
	}
	
	private void remove_select_file(string strpath)
	{
	    foreach (string file in Directory.GetFiles(strpath))
	    {
	        FileInfo _finfo = new FileInfo(file);
	        if (_finfo.Name.Contains(".meta"))
			{
				continue;
			}
			
			// Matching is by exact, case-sensitive file name, not path, so one listed name deletes
			// every same-named file in the scanned trees.
			if(is_exist_name(_finfo.Name))
			{
				_finfo.Delete();
			}
	    }
	
	    foreach (string dir in Directory.GetDirectories(strpath))
		{
			remove_select_file(dir);
		}
	}
	
	public bool is_exist_name(string p_str)
	{
		for(int _i = 0; _i < _lst_del_file.Count; _i++)
		{
			string _item = _lst_del_file[_i];
			if(_item == p_str)
			{
				return true;
			}
		}
		return false;
	}

	public static string get_name(string p_fullname)
	{
		string _name = p_fullname;
		int _last = _name.LastIndexOf('\\');
		// Backslash is checked before slash, and a separator at index 0 is ignored: a\b/c.png
		// gives b/c.png, while /c.png stays unchanged.
		if(0 < _last)
		{
			_name = _name.Substring(_last + 1);
		}
		else
		{
			_last = _name.LastIndexOf('/');
			if(0 < _last)
			{
				_name = _name.Substring(_last + 1);
			}
		}
		
		return _name;
	}
	
	public static void get_all_file_in_folder(string p_path, ref List<FileInfo> p_lst)
	{
	    // Only the top level of p_path is read, and results are appended to p_lst without clearing
	    // it.
	    foreach (string file in Directory.GetFiles(p_path))
	    {
	        FileInfo _finfo = new FileInfo(file);
	        if (_finfo.Name.Contains(".meta"))
			{
				continue;
			}
			
			p_lst.Add(_finfo);
	    }
	}
	
	void OnDrawGizmos()
	{
		// OnDrawGizmos runs on editor Scene view repaints, so each flag is cleared before its work
		// starts, limiting it to one run per tick.
		if(_b_output)
		{
			_b_output = false;
			output_file_name();
		}
		
		if(_b_del_all)
		{
			_b_del_all = false;
			delete_all_file();
		}
		
		if(_b_sel_all)
		{
			_b_sel_all = false;
			delete_select_file();
		}
	}
}
