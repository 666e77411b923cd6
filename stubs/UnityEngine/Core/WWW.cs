// Stand-in for the Unity engine: WWW, a real web request (HTTP through HttpClient, or a file:// read) done in the background, and WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		readonly Task task;
		byte[] data = new byte[0];

		public WWW(string url) : this(url, (byte[])null) { }
		/// <summary>
		/// The form's headers are not sent by this stub, unlike Unity, which uses them as the
		/// request headers.
		/// </summary>
		public WWW(string url, WWWForm form) : this(url, form?.data) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			task = Task.Run(() => Fetch(url, postData, headers));
		}

		async Task Fetch(string address, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				Uri uri = new Uri(address, UriKind.RelativeOrAbsolute);
				if (!uri.IsAbsoluteUri || uri.IsFile) { data = File.ReadAllBytes(uri.IsAbsoluteUri ? uri.LocalPath : address); return; }
				using (HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri))
				{
					if (postData != null) request.Content = new ByteArrayContent(postData);
					if (headers != null) foreach (KeyValuePair<string, string> h in headers) request.Headers.TryAddWithoutValidation(h.Key, h.Value);
					using (HttpResponseMessage response = await client.SendAsync(request))
					{
						data = await response.Content.ReadAsByteArrayAsync();
						foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
						if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
		}

		public string url { get; }
		public bool isDone { get { return task.IsCompleted; } }
		/// <summary>
		/// Progress jumps from 0 straight to 1 here, while Unity reports fractions as data arrives.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get; private set; }
		public byte[] bytes { get { task.Wait(); return data; } }
		public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }
		public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();
		public void Dispose() { }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString((s ?? "").Replace("+", " ")); }
	}

	public class WWWForm
	{
		readonly List<string> fields = new List<string>();
		public void AddField(string fieldName, string value) { fields.Add(WWW.EscapeURL(fieldName) + "=" + WWW.EscapeURL(value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
	}
}
