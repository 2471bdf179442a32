// Stand-in of the Unity engine: WWW, reading file:// and http(s):// addresses in the background.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly string m_url;
		readonly Task<byte[]> task;
		Texture2D m_texture;

		public WWW(string url)
		{
			m_url = url;
			task = Task.Run(() => Fetch(url));
		}

		static async Task<byte[]> Fetch(string url)
		{
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				return File.ReadAllBytes(new Uri(url).LocalPath);
			using (HttpResponseMessage response = await client.GetAsync(url))
			{
				if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
				return await response.Content.ReadAsByteArrayAsync();
			}
		}

		public string url { get { return m_url; } }
		public bool isDone { get { return task.IsCompleted; } }
		/// <summary>
		/// Only 0 or 1, unlike Unity's fractional progress.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error
		{
			get
			{
				if (!task.IsFaulted) return null;
				Exception e = task.Exception.GetBaseException();
				return e.Message;
			}
		}
		public byte[] bytes { get { return task.IsCompletedSuccessfully ? task.Result : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture
		{
			get
			{
				if (m_texture == null)
				{
					// Returns a blank 2x2 texture without decoding the downloaded bytes, unlike
					// Unity, which loads the image.
					m_texture = new Texture2D(2, 2);
					m_texture.name = m_url;
				}
				return m_texture;
			}
		}

		public void Dispose() { }
	}
}
