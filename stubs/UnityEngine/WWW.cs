// Stand-in for UnityEngine.WWW: real HTTP through System.Net.Http (GET, or POST of the given
// bytes as a form body), done in the background; a coroutine yields it until isDone. Images are
// not decoded (texture has the PNG's size, else 8x8) and asset bundles do not load (null).
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_http = new HttpClient();
		readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
		readonly Task m_task;
		byte[] m_bytes = new byte[0];
		string m_error;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, byte[] postData)
		{
			this.url = url;
			m_task = Task.Run(async () =>
			{
				try
				{
					HttpRequestMessage request = new HttpRequestMessage(null == postData ? HttpMethod.Get : HttpMethod.Post, url);
					if (null != postData)
					{
						request.Content = new ByteArrayContent(postData);
						request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
					}
					using (HttpResponseMessage response = await s_http.SendAsync(request, m_cancel.Token))
					{
						m_bytes = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode) m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch (Exception e)
				{
					m_error = (e.InnerException ?? e).Message;
				}
			});
		}

		/// <summary>
		/// The version is ignored and nothing is cached, unlike Unity, which keeps the asset bundle
		/// in its cache under that version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public string url { get; private set; }
		public bool isDone { get { return m_task.IsCompleted; } }
		/// <summary>
		/// Only 0 or 1, unlike Unity, which reports the fraction downloaded so far.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public override bool keepWaiting { get { return !isDone; } }
		public string error { get { return isDone ? m_error : null; } }
		public byte[] bytes { get { return isDone ? m_bytes : new byte[0]; } }
		public string text { get { return new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true).ReadToEnd(); } }
		public AssetBundle assetBundle { get { return null; } }
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes;
				bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
				return png ? new Texture2D(be32(b, 16), be32(b, 20)) : new Texture2D(8, 8);
			}
		}
		static int be32(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }

		public void Dispose() { m_cancel.Cancel(); }
	}
}
