using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace FenteRio
{
	/// <summary>
	/// Compressed server data: base64 text of a zlib stream (RFC 1950) holding UTF-8 text.
	/// </summary>
	public static class zlib
	{
		/// <summary>
		/// Returns string.Empty when the text is not base64 or not a zlib stream, which the
		/// callers take as a failed unzip.
		/// </summary>
		public static string parse_and_unzip(string _text)
		{
			try
			{
				byte[] _zipped = Convert.FromBase64String(_text);
				using (var _in = new ZLibStream(new MemoryStream(_zipped), CompressionMode.Decompress))
				using (var _out = new MemoryStream())
				{
					_in.CopyTo(_out);
					return Encoding.UTF8.GetString(_out.ToArray());
				}
			}
			catch (Exception _e)
			{
				UnityEngine.Debug.LogError("zlib.parse_and_unzip fail : " + _e.Message);
				return string.Empty;
			}
		}
	}
}
