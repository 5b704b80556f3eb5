// Stand-in for UnityEngine.WWW: a real HTTP GET (HttpClient), through the proxy that http_proxy
// names when it is set. A coroutine that yields it waits until it is done.
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		readonly Task task;
		byte[] body;
		string failure;

		public WWW(string url)
		{
			task = Task.Run(() => Get(url));
		}

		public bool isDone { get { return task.IsCompleted; } }
		/// <summary>Null on success.</summary>
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone ? body : null; } }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		public string data { get { return text; } }
		public Texture2D texture { get { return new Texture2D { bytes = bytes }; } }

		async Task Get(string address)
		{
			try
			{
				string proxy = Environment.GetEnvironmentVariable("http_proxy");
				var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
				if (handler.UseProxy) handler.Proxy = new WebProxy(proxy);
				using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
				using (HttpResponseMessage response = await client.GetAsync(address))
				{
					body = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}
	}
}
