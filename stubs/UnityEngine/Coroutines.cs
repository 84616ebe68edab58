// Stand-ins for what a coroutine may yield: a frame (null), simulated seconds, another coroutine,
// or a WWW request. Engine resumes each at the right frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodname;
		internal object waiting;
		internal float until;
		internal int stepframe;
		internal bool done;
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	/// <summary>A real HTTP request: a GET, or a POST of the form's fields.</summary>
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;

		public string url { get; private set; }
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return task.IsCompleted; } }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			task = Run(form);
		}

		async Task Run(WWWForm form)
		{
			try
			{
				HttpResponseMessage res = form == null
					? await client.GetAsync(url)
					: await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				text = await res.Content.ReadAsStringAsync();
				if (!res.IsSuccessStatusCode) error = ((int)res.StatusCode) + " " + res.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
				text = "";
			}
		}

		internal void WaitRealTime(int milliseconds) { task.Wait(milliseconds); }

		public void Dispose() { }
	}
}
