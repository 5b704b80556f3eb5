// Stand-in for Facebook's SDK, a sign-in service: not rebuilt. FB.Login logs in at once; FB.API gets
// http://graph.facebook.com/ and the query over HTTP as WWW does, so http_proxy can point it at a
// server on this machine.
using System.Collections;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }
}

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }
	/// <summary>Null on success.</summary>
	public string Error { get; private set; }
}

public static class FB
{
	public static bool IsLoggedIn { get; private set; }

	public static void Login(string scope, FacebookDelegate callback)
	{
		IsLoggedIn = true;
		callback(new FBResult("{}", null));
	}

	/// <summary>Calls back, in a later frame, with the text or the error.</summary>
	public static void API(string query, Facebook.HttpMethod method, FacebookDelegate callback)
	{
		var call = new GameObject("FB.API").AddComponent<GraphCall>();
		call.StartCoroutine(call.Get("http://graph.facebook.com/" + query.TrimStart('/'), callback));
	}

	class GraphCall : MonoBehaviour
	{
		public IEnumerator Get(string url, FacebookDelegate callback)
		{
			var www = new WWW(url);
			yield return www;
			callback(new FBResult(www.text, www.error));
			Destroy(gameObject);
		}
	}
}
