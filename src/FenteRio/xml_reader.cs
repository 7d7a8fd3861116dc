using System.Collections.Generic;
using System.Xml;

namespace FenteRio
{
	/// <summary>
	/// Reads the small xml documents on the web (service and notice info).
	/// </summary>
	public class xml_reader
	{
		XmlDocument _xml_doc;

		/// <summary>
		/// Loads the document from a url or a file path; false when it cannot be read.
		/// </summary>
		public bool load(string _url)
		{
			try
			{
				XmlDocument _doc = new XmlDocument();
				_doc.Load(_url);
				_xml_doc = _doc;
				return true;
			}
			catch (System.Exception _e)
			{
				UnityEngine.Debug.LogError("xml_reader.load(" + _url + ") : " + _e.Message);
				return false;
			}
		}

		/// <summary>
		/// Text of the first _field element inside an _elem element; null when there is none.
		/// </summary>
		public string read_string(string _elem, string _field)
		{
			XmlNode _node = _xml_doc.SelectSingleNode("//" + _elem + "/" + _field);
			if (null == _node)
				return null;

			return _node.InnerText;
		}

		/// <summary>
		/// Adds the text of every _elem element to the list.
		/// </summary>
		public void read_lst_string(string _elem, ref List<string> _lst)
		{
			foreach (XmlNode _node in _xml_doc.SelectNodes("//" + _elem))
				_lst.Add(_node.InnerText);
		}
	}
}
