// Stand-in for UnityEngine.WWW (Unity 4): a real HTTP GET through .NET's HttpClient (which honours the
// standard http_proxy variable). The request is made at once (the frame waits for it, at most 10 s), so runs
// repeat; isDone is then true. A failed request or an HTTP error status sets error.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		string m_Url;
		bool m_Done;
		byte[] m_Bytes = new byte[0];
		string m_Error;

		public WWW(string p_url)
		{
			m_Url = p_url;
			P_Get().GetAwaiter().GetResult();
		}

		public bool isDone
		{
			get { return m_Done; }
		}

		public byte[] bytes
		{
			get { return m_Done ? m_Bytes : new byte[0]; }
		}

		public string text
		{
			get { return m_Done ? System.Text.Encoding.UTF8.GetString(m_Bytes) : ""; }
		}

		public string error
		{
			get { return m_Done ? m_Error : null; }
		}

		async Task P_Get()
		{
			try
			{
				using (HttpResponseMessage rsp = await s_Client.GetAsync(m_Url))
				{
					m_Bytes = await rsp.Content.ReadAsByteArrayAsync();
					if (!rsp.IsSuccessStatusCode)
					{
						m_Error = (int)rsp.StatusCode + " " + rsp.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				m_Error = e.Message;
			}
			m_Done = true;
		}
	}
}
