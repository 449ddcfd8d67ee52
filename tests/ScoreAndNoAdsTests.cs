/*
 * Tests the no-ads purchase, which is recorded only when SoomlaStore.Market reports payment, and
 * NetScore's top-score exchange with ScoreServer started in-process on a free local port.
 * MenuNetScore points the menu's NetScore at a base URL once the first frame has loaded MainMenu.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Issue 5: the no-ads purchase is recorded; issue 6: NetScore's top scores through ScoreServer.
public class ScoreAndNoAdsTests
{
	static NetScore MenuNetScore(string url)
	{
		World.RunFrames(1); // StoreStartUp loads MainMenu at the end of the first frame
		var ns = GameObject.Find("NetScore").GetComponent<NetScore>();
		ns.addScoreURL = url + "addscore.php?";
		ns.highscoreURL = url + "display.php";
		return ns;
	}

	/// <summary>
	/// Port 0 makes the system pick a free loopback port; the listener is stopped so the port can
	/// be reused, and in WithNoServerTheErrorIsPrinted nothing listens there.
	/// </summary>
	static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	[Fact]
	public void NoAdsIsRecordedOnlyWhenTheMarketPaid()
	{
		Scenes.Start();
		Commands.Do("wait 1");
		Commands.Do("click NoAdsButton");
		Commands.Do("wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("noads"));

		// Until Market is replaced by a delegate returning true, the click leaves noads at 0.
		SoomlaStore.Market = id => true;
		Commands.Do("click NoAdsButton");
		Commands.Do("wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("noads"));
	}

	[Fact]
	public void TheTopScoreSentWhenTheMenuLoadsComesBackInTheLabels()
	{
		int port = FreePort();
		// Main is found by reflection whether public or not, and runs on a pool task because it
		// keeps serving.
		var main = Assembly.Load("ScoreServer").GetType("Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
		Task.Run(() => main.Invoke(null, new object[] { new[] { "--port", port.ToString() } }));
		string url = "http://localhost:" + port + "/unity_test/";
		// Each of the nine scores (p1 to p9 with scores 1 to 9) is retried up to 50 times, 100 ms
		// apart, while the server starts.
		using (var http = new HttpClient())
			for (int i = 1; i <= 9; i++)
				for (int tries = 0; ; tries++)
					try { http.GetStringAsync(url + "addscore.php?index=0&name=p" + i + "&score=" + i).Wait(); break; }
					catch (System.AggregateException) when (tries < 50) { Task.Delay(100).Wait(); }

		Scenes.Start();
		// The saved top score of 500 is sent when the menu loads and then reset to 0.
		PlayerPrefs.SetInt("tops", 500);
		PlayerPrefs.SetString("namee", "ann");
		MenuNetScore(url);
		Commands.Do("wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("tops"));

		Commands.Do("press NetScore NetScore.gettop 0");
		Commands.Do("wait 1");
		// Labels end in a space; the ten rows read ann 500, then p9 down to p1, so score10 shows
		// 1.
		Assert.Equal("ann ", GameObject.Find("name1").GetComponent<Text>().text);
		Assert.Equal("500 ", GameObject.Find("score1").GetComponent<Text>().text);
		Assert.Equal("p9 ", GameObject.Find("name2").GetComponent<Text>().text);
		Assert.Equal("1 ", GameObject.Find("score10").GetComponent<Text>().text);

		// A score of 900 for bo puts it above ann on the next fetch.
		using (var http = new HttpClient()) http.GetStringAsync(url + "addscore.php?index=0&name=bo&score=900").Wait();
		Commands.Do("press NetScore NetScore.gettop 0"); // a second fetch shows the new list
		Commands.Do("wait 1");
		Assert.Equal("bo ", GameObject.Find("name1").GetComponent<Text>().text);
		Assert.Equal("ann ", GameObject.Find("name2").GetComponent<Text>().text);
	}

	[Fact]
	public void WithNoServerTheErrorIsPrinted()
	{
		Scenes.Start();
		PlayerPrefs.SetInt("tops", 500);
		MenuNetScore("http://localhost:" + FreePort() + "/unity_test/");
		Commands.Do("press NetScore NetScore.gettop 0");
		Commands.Do("wait 1");
		Assert.Equal(500, PlayerPrefs.GetInt("tops")); // kept until it is sent
		Assert.Contains(World.Log, l => l.StartsWith("There was an error getting the high score"));
		// The failed request is logged as an error message, with no exception.
		Assert.DoesNotContain(World.Log, l => l.Contains("Exception"));
	}
}
