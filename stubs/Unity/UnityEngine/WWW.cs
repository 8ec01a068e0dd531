// Stand-in for UnityEngine.WWW: a real HTTP request through one static HttpClient (which honours http_proxy), GET, or POST when
// data or a form is given; file:// URLs and plain paths (such as files under streamingAssetsPath) read the file. The request
// runs in the background and isDone turns true when it has finished; error is set as Unity sets it (a failed connection, or the
// status line of a non-2xx answer).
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
		static readonly HttpClient client = new HttpClient();

		volatile bool done;
		byte[] body;
		string failure;

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers)
		{
		}

		public WWW(string url, byte[] postData) : this(url, postData, null)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			Task.Run(async () =>
			{
				try
				{
					if (url.StartsWith("file://") || Path.IsPathRooted(url))
					{
						body = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
						return;
					}
					HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
					if (postData != null) request.Content = new ByteArrayContent(postData);
					if (headers != null)
					{
						foreach (KeyValuePair<string, string> header in headers)
						{
							if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
							{
								request.Content.Headers.Remove(header.Key);
								request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
							}
						}
					}
					using (HttpResponseMessage answer = await client.SendAsync(request))
					{
						body = await answer.Content.ReadAsByteArrayAsync();
						if (!answer.IsSuccessStatusCode) failure = (int)answer.StatusCode + " " + answer.ReasonPhrase;
					}
				}
				catch (Exception e)
				{
					failure = e.InnerException != null ? e.InnerException.Message : e.Message;
				}
				finally
				{
					done = true;
				}
			});
		}

		public string url { get; private set; }

		public bool isDone { get { return done; } }

		public float progress { get { return done ? 1f : 0f; } }

		public string error { get { return done ? failure : null; } }

		public byte[] bytes { get { return done && body != null ? body : new byte[0]; } }

		public string text
		{
			get { return done && body != null ? Encoding.UTF8.GetString(body).TrimStart('\uFEFF') : ""; }
		}

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(bytes);
				t.name = Path.GetFileName(url);
				return t;
			}
		}

		public AudioClip GetAudioClipCompressed()
		{
			AudioClip clip = new AudioClip();
			clip.name = Path.GetFileName(url);
			return clip;
		}

		public void Dispose()
		{
		}
	}
}
