/*
 * Fetches server status from an XML document at a URL through xml_reader and copies three strings
 * read under service_info into a new server_info. load() returns null when the reader reports
 * failure and when any exception is thrown, so callers must check for null.
 */
using System;
using UnityEngine;

namespace FenteRio {
public class server_info
{
	// version 정보.
	public string			_version;
	// 서버 상태.
	public string			_status;
	// 서버 동작에 필요한 가장 낮은 버전 번호.
	public string			_available_min_bundle_version;

	public server_info() { }

	public static server_info load(string _xml_url)
	{
		Debug.Log("Load patch_info.xml from web : " + _xml_url);
        try
        {
		    var xml_reader_0 = new xml_reader();
		    if (xml_reader_0.load(_xml_url) == false)
		    {
                Debug.LogError("service_info.load(" + _xml_url + ") fail !!");
			    return null;
		    }
		    return new server_info()
		    {
			    _version						= xml_reader_0.read_string("service_info","version"),
				_status							= xml_reader_0.read_string("service_info","status"),
				_available_min_bundle_version	= xml_reader_0.read_string("service_info","available_min_bundle_version")
		    };
        }
        catch(Exception _e)
        {
            Debug.LogError("service_info.load(" + _xml_url + ") fail !! " + _e.ToString());
            return null;
        }
    }
}
}
