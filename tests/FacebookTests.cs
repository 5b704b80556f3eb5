using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class FacebookTests : GameTest, IDisposable
{
	HttpListener server;

	public FacebookTests()
	{
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + FreePort());
	}

	public void Dispose()
	{
		if (server != null) server.Close();
		Environment.SetEnvironmentVariable("http_proxy", null);
	}

	static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	// The game's hosts, reached through http_proxy; pages are keyed by host and path.
	void Serve(Dictionary<string, string> pages)
	{
		int port = FreePort();
		HttpListener s = server = new HttpListener();
		s.Prefixes.Add("http://*:" + port + "/");
		s.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		Task.Run(() => {
			while (true)
			{
				HttpListenerContext c;
				try { c = s.GetContext(); } catch { return; }
				string page;
				c.Response.StatusCode = pages.TryGetValue(c.Request.Url.Host + c.Request.Url.AbsolutePath, out page) ? 200 : 404;
				byte[] b = Encoding.UTF8.GetBytes(page ?? "");
				c.Response.OutputStream.Write(b, 0, b.Length);
				c.Response.Close();
			}
		});
	}

	static string Output(Action act)
	{
		TextWriter old = Console.Out;
		var text = new StringWriter();
		Console.SetOut(text);
		try { act(); } finally { Console.SetOut(old); }
		return text.ToString();
	}

	static void Cam()
	{
		GameObject cam = Make("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -10);
	}

	static GameObject Shown(string name, Transform parent = null)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	static GameObject Button(string name, Transform parent = null)
	{
		GameObject go = Shown(name, parent);
		go.AddComponent<Collider2D>();
		go.AddComponent<AudioSource>();
		return go;
	}

	static TextMesh Text(string name, Transform parent)
	{
		return Make(name, parent).AddComponent<TextMesh>();
	}

	static ConnectToFacebook Connect()
	{
		ConnectToFacebook c = null;
		Application.AddLevel("connect", () => {
			Cam();
			c = Button("connect").AddComponent<ConnectToFacebook>();
			c.fbObject = Make("fb").AddComponent<FacebookMethodsScript>();
			c.btnConnectToFacebookPressed = Shown("pressed");
			c.btnConnectToFacebookDisabled = Shown("disabled");
		});
		Application.LoadLevel("connect");
		return c;
	}

	static void PressAndReleaseAside(GameObject button)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(button.transform.position);
		Input.SetMouseButton(0, true);
		Player.Frame();
		Input.mousePosition = Vector3.zero;
		Input.SetMouseButton(0, false);
		Player.Frame();
	}

	[Fact]
	public void ConnectLogsInOnReleaseOverItAndThenStaysHidden()
	{
		ConnectToFacebook c = Connect();
		PressAndReleaseAside(c.gameObject);
		Assert.False(c.fbObject.isLoggedIn());

		Player.Click(c.gameObject);
		Assert.True(c.fbObject.isLoggedIn());
		Assert.False(c.gameObject.activeSelf);
		Assert.True(c.btnConnectToFacebookDisabled.renderer.enabled);
		c.gameObject.SetActive(true);
		Assert.False(c.gameObject.activeSelf);
	}

	[Fact]
	public void YesLogsInAndListsUpToFiveFriendsScores()
	{
		string rows = string.Join(",", Enumerable.Range(1, 6).Select(i => "{\"user\":{\"name\":\"F" + i + "\"},\"score\":\"" + (70 - i) + "\"}"));
		ButtonYesLoginToFacebook yes = Yes(rows);
		Assert.True(yes.fbObject.isLoggedIn());
		Assert.False(yes.questionContainer.activeSelf);
		Users[] shown = UnityEngine.Object.FindObjectsOfType<Users>().OrderBy(r => r.position).ToArray();
		Assert.Equal(5, shown.Length);
		for (int i = 0; i < 5; i++)
		{
			Users r = shown[i];
			Assert.Equal((i + 1) + " F" + (i + 1) + " " + (69 - i), r.txtPosition.text + " " + r.txtUsername.text + " " + r.txtScore.text);
			Assert.Equal(3 - 0.8f * i, r.transform.position.y, 3);
		}
	}

	[Fact]
	public void YesWithNoScoresYetShowsTheList()
	{
		ButtonYesLoginToFacebook yes = Yes("");
		Assert.True(yes.facebookList.activeSelf);
		Assert.False(yes.questionContainer.activeSelf);
	}

	// Logs in through the Yes button, with these score rows served, and waits for the list.
	ButtonYesLoginToFacebook Yes(string rows)
	{
		Serve(new Dictionary<string, string> { { "graph.facebook.com/YOUR_FACEBOOK_APP_ID/scores", "{\"data\":[" + rows + "]}" } });
		ButtonYesLoginToFacebook yes = null;
		Application.AddLevel("yes", () => {
			Cam();
			yes = Button("yes").AddComponent<ButtonYesLoginToFacebook>();
			yes.fbObject = Make("fb").AddComponent<FacebookMethodsScript>();
			yes.btnPressed = Shown("pressed");
			yes.questionContainer = Make("question");
			yes.facebookList = Make("list");
			yes.facebookList.SetActive(false);
			yes.tmpGameObject = Make("row", yes.facebookList.transform);
			yes.tmpGameObject.transform.position = new Vector3(0, 3, 0);
			Users u = yes.tmpGameObject.AddComponent<Users>();
			u.txtPosition = Text("position", u.transform);
			u.txtUsername = Text("name", u.transform);
			u.txtScore = Text("score", u.transform);
		});
		Application.LoadLevel("yes");

		Player.Click(yes.gameObject);
		FramesUntil(() => yes.facebookList.activeSelf);
		return yes;
	}

	static FacebookScript Like()
	{
		Application.AddLevel("like", () => {
			Cam();
			FacebookScript like = Button("like").AddComponent<FacebookScript>();
			like.btnFacebookLikePressed = Shown("pressed");
			like.btnFacebookLikeDisabled = Shown("disabled");
		});
		Application.LoadLevel("like");
		return (FacebookScript)Resources.FindObjectsOfTypeAll(typeof(FacebookScript))[0];
	}

	[Fact]
	public void LikeOpensThePageAndPaysOnce()
	{
		Constants.coins = 10;
		FacebookScript like = Like();
		Assert.Contains("OpenURL: https://www.facebook.com/examplestudio", Output(() => PressAndReleaseAside(like.gameObject)));
		Player.Click(like.gameObject);
		Assert.Equal(10 + Constants.facebookLikeAward, SecurePlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("isFacebookLiked"));
		Assert.False(like.gameObject.activeSelf);
		Assert.True(like.btnFacebookLikeDisabled.renderer.enabled);

		like = Like();
		Assert.False(like.gameObject.activeSelf);
		Assert.True(like.btnFacebookLikeDisabled.renderer.enabled);
		Player.Click(like.gameObject);
		Assert.Equal(10 + Constants.facebookLikeAward, Constants.coins);
	}

	static DownloadAdds MoreGames()
	{
		DownloadAdds down = null;
		Application.AddLevel("more", () => {
			Cam();
			down = Make("adds").AddComponent<DownloadAdds>();
			down.loadingContainer = Make("loading");
			Text("text", down.loadingContainer.transform);
			GameObject screen = down.moreGamesContainer = Make("screen");
			screen.transform.position = new Vector3(0, 2.33f, -6.2f);
			GameObject strip = Make("strip", screen.transform);
			strip.transform.localPosition = new Vector3(-4, 0, -1);
			GameObject entry = down.tmpObject = Make("entry", strip.transform);
			// Off the 4 grid by 0.2, so that a slide of 4.2 from where the strip wraps ends on it.
			entry.transform.localPosition = new Vector3(0.2f, 0, 0);
			entry.AddComponent<Collider2D>();
			Shown("image", entry.transform);
			Commercial c = entry.AddComponent<Commercial>();
			c.orangeBackground = Make("orange", entry.transform);
			c.orangeBackground.SetActive(false);
			c.txtGameTitle = Text("title", screen.transform);
			c.txtGameDescription = Text("about", screen.transform);
			entry.SetActive(false);
			CommercialMove next = Button("next", screen.transform).AddComponent<CommercialMove>();
			next.transform.position = new Vector3(5, -3, -7);
			next.btnDefault = Shown("default", next.transform);
			next.btnPressed = Shown("pressed", next.transform);
			next.commercialContenier = strip;
			Make("more games").AddComponent<Collider2D>().gameObject.AddComponent<More_games>();
		});
		Application.LoadLevel("more");
		Player.Frame();
		return down;
	}

	// Three ads, each with its image.
	Commercial[] Ads()
	{
		var pages = new Dictionary<string, string>();
		string ad = "{{\"Add\":{{\"id\":\"{0}\",\"title\":\"Game {0}\",\"description\":\"It\\u2019s {0}\",\"thumb\":\"\\/img\\/{0}.png\",\"android_url\":\"market:\\/\\/details?id=g{0}\"}}}}";
		pages["games.example/adds/get_adds/android/9"] = "{\"adds\":[" + string.Join(",", new[] { 1, 2, 3 }.Select(i => string.Format(ad, i))) + "]}";
		for (int i = 1; i <= 3; i++) pages["games.example/img/" + i + ".png"] = "png " + i;
		Serve(pages);
		DownloadAdds down = MoreGames();
		FramesUntil(() => down.moreGamesContainer.activeSelf);
		return down.moreGamesContainer.GetComponentsInChildren<Commercial>().OrderBy(c => c.transform.position.x).ToArray();
	}

	static string Selected(Commercial[] ads)
	{
		return string.Join(" ", ads.Select(c => c.orangeBackground.activeSelf ? "x" : "-")) + " " + ads[0].txtGameTitle.text + ", " + Constants.gameURL;
	}

	[Fact]
	public void MoreGamesListsTheAdsTwiceAndSelectsTheSecond()
	{
		Commercial[] ads = Ads();
		Assert.Equal(6, ads.Length);
		for (int i = 0; i < 6; i++)
		{
			Commercial c = ads[i];
			int n = i % 3 + 1;
			Assert.Equal(new[] { "Game " + n, "It's " + n, "http://games.example/img/" + n + ".png", "market://details?id=g" + n }, new[] { c.name, c.description, c.imageURL, c.gameURL });
			Assert.Equal(-15.8f + 4 * i, c.transform.position.x, 3);
			Texture2D image = null;
			FramesUntil(() => (image = (Texture2D)c.transform.GetChild(0).renderer.material.mainTexture) != null);
			Assert.Equal("png " + n, Encoding.UTF8.GetString(image.bytes));
		}
		Assert.Equal("- - - - x - Game 2, market://details?id=g2", Selected(ads));
		Assert.Equal("It's 2", ads[0].txtGameDescription.text);
	}

	[Fact]
	public void AnAdIsSelectedByAClickOrByTheArrowThatSlidesItToTheMiddle()
	{
		Commercial[] ads = Ads();
		Player.Click(ads[5].gameObject);
		Assert.Equal("- - - - - x Game 3, market://details?id=g3", Selected(ads));

		CommercialMove next = UnityEngine.Object.FindObjectsOfType<CommercialMove>()[0];
		Player.Click(next.gameObject);
		Player.Click(next.gameObject);
		Player.Frame(30);
		Assert.Equal(-0.2f, next.commercialContenier.transform.localPosition.x, 3);
		Assert.Equal("- - - x - - Game 1, market://details?id=g1", Selected(ads));
	}

	[Fact]
	public void MoreGamesSaysWhenTheDownloadFails()
	{
		DownloadAdds down = MoreGames();
		TextMesh text = down.loadingContainer.GetComponentInChildren<TextMesh>();
		FramesUntil(() => text.text != "");
		Assert.Equal("Loading data failed. \n Please check your network connection.", text.text);
		Assert.False(down.moreGamesContainer.activeSelf);
	}

	[Fact]
	public void MoreGamesOpensItsAddressOnOneTouch()
	{
		MoreGames();
		Vector2 at = Camera.main.WorldToScreenPoint(UnityEngine.Object.FindObjectsOfType<More_games>()[0].transform.position);
		Input.SetTouches(at, at);
		Assert.DoesNotContain("OpenURL", Output(() => Player.Frame()));
		Input.SetTouches(at);
		Assert.Contains("OpenURL: http://www.moregames.example", Output(() => Player.Frame()));
	}
}
