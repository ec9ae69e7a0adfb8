// Stand-in for Easy Save 2's ES2Web upload to a web server script (own code, written from the game's calls).
// The URL's path and query ("…/ES2.php?webfilename=name.txt&tag=x") go to the player's server address on
// this machine, as WWW does; the value is posted as JSON, the ES2 stand-in's entry format.
using System;
using System.Collections;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class ES2Web
{
	static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

	readonly string url;

	public bool isError;
	public string errorCode = "";
	public string error = "";

	public ES2Web(string url) { this.url = url; }

	/// A coroutine: the value is sent when it first runs, then it ends with isError/errorCode/error set.
	public IEnumerator Upload<T>(T data)
	{
		try {
			Uri server = new Uri(Engine.ServerUrl);
			if (!server.IsLoopback) throw new InvalidOperationException("web requests go to 127.0.0.1 only");
			string target = Engine.ServerUrl.TrimEnd('/') + new Uri(url).PathAndQuery;
			string body = (data == null ? JValue.CreateNull() : JToken.FromObject(data)).ToString(Newtonsoft.Json.Formatting.None);
			HttpResponseMessage reply = client.PostAsync(target, new StringContent(body, Encoding.UTF8, "application/json")).Result;
			string answer = reply.Content.ReadAsStringAsync().Result;
			if (!reply.IsSuccessStatusCode || answer != "") {   // the server script answers nothing when done
				isError = true;
				errorCode = ((int)reply.StatusCode).ToString();
				error = answer != "" ? answer : reply.ReasonPhrase;
			}
		} catch (Exception e) {
			isError = true;
			errorCode = "00";
			error = (e is AggregateException && e.InnerException != null ? e.InnerException : e).Message;
		}
		yield break;
	}
}
