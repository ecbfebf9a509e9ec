// Stand-in for the Unity engine: WWW, a real HTTP POST request (HttpClient).
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task request;
		volatile bool done;

		public WWW(string url, byte[] postData)
		{
			this.url = url;
			text = "";
			request = Fetch(postData);
		}

		public string url { get; private set; }
		public string text { get; private set; }
		public string error { get; private set; }

		async Task Fetch(byte[] body)
		{
			try
			{
				var content = new ByteArrayContent(body);
				content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
				HttpResponseMessage answer = await client.PostAsync(url, content).ConfigureAwait(false);
				text = await answer.Content.ReadAsStringAsync().ConfigureAwait(false);
				if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			done = true;
		}

		// Blocks (real time, up to 10 s) until the answer is in; the loop does this so runs stay deterministic.
		internal bool Wait()
		{
			request.Wait(TimeSpan.FromSeconds(10));
			return done;
		}
	}
}
