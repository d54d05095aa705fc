/*
 * Drives Plugin_Miririo and Server_Miririo, built together on one object, against stubs.
 * MainActivity records each host call as a string in calls and answers purchases, Umeng.Analytics
 * records analytics calls, and GameServer serves config and exchange URLs over HTTP. At startup
 * the plugin makes its host calls and fetches or skips the server config until ServerProgress
 * reaches 100. After the splash it shows insert ads on a timer, starts the carrier and channel
 * SDKs, and handles purchases, gift codes, sign-in and key input. Plugin writes every plugin
 * static it relies on before each build.
 */
using System.Collections.Generic;
using System.IO;
using com.dalbetra.unitygame;
using GameServerStub;
using TypoStory;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PluginTests : EngineTest
{
	Server_Miririo server;
	static List<string> Calls { get { return MainActivity.calls; } }
	static int Count(string call) { return Calls.FindAll(c => c == call).Count; }

	Plugin_Miririo Plugin(string config, bool offline = false)
	{
		// These values are static, so each build writes them explicitly rather than inheriting a
		// previous test's values; ServerProgress 0 makes FramesUntil wait for a fresh fetch.
		Plugin_Miririo.am = 1;
		Plugin_Miririo.isFirstSetting = Plugin_Miririo.isadneed = true;
		Plugin_Miririo.MD5March = Plugin_Miririo.OnceFailed = Plugin_Miririo.OneExchange = false;
		Plugin_Miririo.SimKey = "";
		Server_Miririo.ServerProgress = 0;
		Server_Miririo.IsServerGoing = SplashScreenManager.isspalshfinished = false;
		Server_Miririo.reward_type = "-1";
		// Built inactive so that config and OffLineMode are set before the components start;
		// DebugCanvas sits on the same object, and purchase results are read back through it.
		GameObject o = Inactive("Plugin_Miririo");
		server = o.AddComponent<Server_Miririo>();
		server.config = config;
		server.OffLineMode = offline;
		o.AddComponent<Text>();
		o.AddComponent<DebugCanvas>();
		Plugin_Miririo plugin = o.AddComponent<Plugin_Miririo>();
		o.SetActive(true);
		return plugin;
	}

	static string DeadServer()
	{
		// Returns a URL whose server is already disposed, so any request to it fails.
		GameServer dead = new GameServer();
		dead.Dispose();
		return dead.ConfigUrl;
	}

	[Fact]
	public void StartUpAsksTheHostAndTakesItsChannel()
	{
		MainActivity.channel = "wx";
		Plugin("", true);
		// Activation alone makes exactly these three host calls, in this order, and marks the
		// server as running before any frame.
		Assert.Equal(new[] { "FunctionS(SetSignedKey)", "FunctionK(SetKey)", "FunctionC(GetAppKind)" }, Calls);
		Assert.True(Server_Miririo.IsServerGoing);
		Frames();
		// The host's channel is only taken after a frame, and the analytics start uses it.
		Assert.Equal("wx", server.CurrentChannel);
		Assert.Contains("Start(YOUR_UMENG_APP_KEY, wx)", Umeng.Analytics.calls);
	}

	[Fact]
	public void ConfigComesFromTheServer()
	{
		using(GameServer game = new GameServer())
		{
			Plugin(game.ConfigUrl);
			FramesUntil(() => Server_Miririo.ServerProgress == 100);
			// Online, the config fills the paycode preference, the SDK key and the log switch;
			// with no signature switches saved, MD5March stays false.
			Assert.Equal(("PAY001", "sdk-key", "1"), (PlayerPrefs.GetString("PID1paycode"), Server_Miririo.SDKKey, Server_Miririo.isLogControl));
			Frames();
			Assert.False(Plugin_Miririo.MD5March);
		}
	}

	[Fact]
	public void OfflineOrUnreachableTheSavedValuesStand()
	{
		// Runs once offline and once online against a dead server; both runs must keep the saved
		// SDK key, and Engine.Reset clears the engine between them.
		foreach(bool offline in new[] { true, false })
		{
			PlayerPrefs.SetString("SDKKey", "saved");
			Plugin(DeadServer(), offline);
			FramesUntil(() => Server_Miririo.ServerProgress == 100);
			Assert.Equal("saved", Server_Miririo.SDKKey);
			Engine.Reset();
		}
	}

	[Fact]
	public void SignatureMatchesOnlyWithBothSwitchesOn()
	{
		// With both switches at "1", two frames set MD5March.
		PlayerPrefs.SetString("Md5SwtichBuff", "1");
		PlayerPrefs.SetString("0Md5Swtich", "1");
		Plugin("", true);
		Frames(2);
		Assert.True(Plugin_Miririo.MD5March);
	}

	void AfterSplash(bool offline = true)
	{
		PlayerPrefs.SetString("SDKKey", "k");
		PlayerPrefs.SetString("SDKValue", "v");
		PlayerPrefs.SetString("0ADPlatform", "ads");
		// A 0.5 s splash and 30 frames of 1/30 s make one second, so the splash is over when the
		// assertions run.
		Plugin("", offline).gameObject.AddComponent<SplashScreenManager>().duration = 0.5f;
		Frames(30);
	}

	[Fact]
	public void AfterTheSplashAdsCarriersAndChannel()
	{
		AfterSplash();
		Assert.Equal(1, Count("show_insert()"));
		Assert.Contains("InitCarriers(k, v)", Calls);
		Assert.Contains("InitChannel(k, v)", Calls);
		// Fifteen more seconds of frames bring the second insert ad, while InitAd runs only once.
		Frames(15 * 30);
		Assert.Equal((2, 1), (Count("show_insert()"), Count("InitAd(ads)")));
	}

	[Theory]
	[InlineData("wxgame", true, "1")]
	[InlineData("0", false, "0")]
	public void ChannelNeedsItsLockAndNotWxgame(string channel, bool offline, string channelLock)
	{
		MainActivity.channel = channel;
		PlayerPrefs.SetString("isSDKNeed", channelLock);
		AfterSplash(offline);
		Assert.Contains("InitCarriers(k, v)", Calls);
		Assert.DoesNotContain("InitChannel(k, v)", Calls);
	}

	[Fact]
	public void TapRestartsTheAdTimer()
	{
		AfterSplash();
		// 19 frames of 0.5 s are 9.5 s after the splash. The tap then restarts the timer, so 6
		// more seconds (15.5 s in all) show no second ad, and 10 more (16 s after the tap) do.
		Frames(19, 0.5f);
		Input.mouseDown = true;
		Frames(12, 0.5f);
		Assert.Equal(1, Count("show_insert()"));
		Frames(20, 0.5f);
		Assert.Equal(2, Count("show_insert()"));
	}

	[Fact]
	public void EscapeExitsAndF1ClearsWithTheLogShown()
	{
		Plugin("", true);
		PlayerPrefs.SetString("key", "value");
		Input.keysDown.Add(KeyCode.F1);
		Input.keysDown.Add(KeyCode.Escape);
		// Escape calls the host's exit, and F1 without the log shown leaves the preferences alone.
		Frames();
		Assert.Contains("ExitGame()", Calls);
		Assert.Equal("value", PlayerPrefs.GetString("key"));
		server.LogShow = true;
		Input.keysDown.Add(KeyCode.F1);
		Frames();
		// With LogShow on, F1 clears the preferences, so the key reads back as an empty string.
		Assert.Equal("", PlayerPrefs.GetString("key"));
	}

	[Fact]
	public void PurchaseStaysUnpaidUnlessTheHostSaysPaid()
	{
		using(GameServer game = new GameServer())
		{
			Plugin_Miririo plugin = Plugin(game.ConfigUrl);
			FramesUntil(() => Server_Miririo.ServerProgress == 100);
			plugin.Buy("BUTTON_Buy", false);
			// The paycode from the server config goes into the host call, and the stub host
			// answers unpaid by default.
			Assert.Equal("purchaseProduct(011,PAY001,0,1, Unlock the remaining stories, 6, False)", Calls[Calls.Count - 1]);
			Frames();
			// The failure result is shown, the user is not marked as paid and no stories unlock.
			Assert.Equal(("失败购买剩余故事", 0, 0), (DebugCanvas.resultstring, PlayerPrefs.GetInt("PaiedUser"), GameSave.MaxStoryIndex));

			MainActivity.answerPaid = true;
			// A SimKey of 3 switches to a product code starting with TOOL12; the paid answer marks
			// the user as paid and raises the maximum to story 7, as for a completed game.
			Plugin_Miririo.SimKey = "3";
			plugin.Buy("BUTTON_Buy", false);
			Assert.StartsWith("purchaseProduct(TOOL12,", Calls[Calls.Count - 1]);
			Frames();
			Assert.Equal(("成功购买剩余故事", 1, 7), (DebugCanvas.resultstring, PlayerPrefs.GetInt("PaiedUser"), GameSave.MaxStoryIndex));
		}
	}

	[Fact]
	public void OfflinePurchaseUsesItsOwnPayCode()
	{
		PlayerPrefs.SetString("PID1paycode", "SAVED");
		PlayerPrefs.SetString("isSDKNeed", "1");
		// Offline with isSDKNeed at 1, the saved paycode is used with a different price and name,
		// and the last flag is True.
		Plugin("", true).Buy("BUTTON_Buy", false);
		Assert.Equal("purchaseProduct(011,SAVED,0,1, 解锁剩余故事, 12, True)", Calls[Calls.Count - 1]);
	}

	[Fact]
	public void GiftCodeIsExchangedOnTheServer()
	{
		using(GameServer game = new GameServer())
		{
			Plugin_Miririo plugin = Plugin("", true);
			// a failed exchange after a valid one never counts the last reward again
			foreach((string code, bool coins) in new[] { ("COINS500", true), ("UNKNOWN", false), ("TOOLS3", false), ("COINS500", true), (null, false) })
			{
				// Both flags are cleared on each row so FramesUntil waits for this exchange's own
				// answer.
				Plugin_Miririo.OnceFailed = Plugin_Miririo.OneExchange = false;
				// The null row sends COINS500 to a dead server, which must count as a failure.
				server.exchange = code == null ? DeadServer() : game.ExchangeUrl;
				plugin.ExchangeString(code ?? "COINS500");
				FramesUntil(() => Plugin_Miririo.OneExchange || Plugin_Miririo.OnceFailed);
				Assert.Equal((coins, !coins), (Plugin_Miririo.OneExchange, Plugin_Miririo.OnceFailed));
				if(coins) Assert.Equal("500", Server_Miririo.reward_num);
			}
			// The static Exchange forwards to the host.
			Plugin_Miririo.Exchange();
			Assert.Contains("Exchange()", Calls);
		}
	}

	[Fact]
	public void AdCallbacks()
	{
		Plugin_Miririo plugin = Plugin("", true);
		GameObject panel = Inactive("panel");
		Add<Announcement>().panel = panel;
		plugin.Reshow_insert("http://ad");
		Assert.Equal("http://ad", Announcement.Instance.url);
		Assert.True(panel.activeSelf);
		Assert.Contains("Event(AD, _Reshow_insert)", Umeng.Analytics.calls);

		// Together, the two ShowFailed calls and InstallAPPFinished yield exactly these two host
		// messages, and OneExchange ends up set.
		plugin.ShowFailed();
		Plugin_Miririo.curentevent = 3;
		plugin.ShowFailed();
		plugin.InstallAPPFinished();
		Assert.Equal(new[] { "Message(今天没有广告了，请明天再试)", "Message(安装成功，奖励0金币)" }, Calls.FindAll(c => c.StartsWith("Message")));
		Assert.True(Plugin_Miririo.OneExchange);

		// GetRange(5, 6) skips the three startup calls and the two messages.
		plugin.show_insert(); plugin.show_banner(); plugin.show_push(); plugin.show_out(); plugin.show_video(); plugin.UploadClick();
		Assert.Equal(new[] { "show_insert()", "show_banner()", "show_push()", "show_out()", "show_video()", "uploadclick()" }, Calls.GetRange(5, 6));
	}

	[Fact]
	public void SignInSetsTheFlagsAndTheUser()
	{
		Plugin_Miririo plugin = Plugin("", true);
		// After a frame, the iswechatlogin flag is set and the user id is user2.
		plugin.TencentLogin(2);
		Frames();
		Assert.Equal((true, false, "user2"), (Plugin_Miririo.iswechatlogin, Plugin_Miririo.isQQlogin, Plugin_Miririo.userid));
		// Result codes: 1 switches to the QQ flag, 0 sends a message to the host, 6 marks a
		// different QQ login and loads SplashScreen, and 7 clears both different-login flags.
		plugin.TencentResult("1");
		Assert.Equal((false, true), (Plugin_Miririo.iswechatlogin, Plugin_Miririo.isQQlogin));
		plugin.TencentResult("0");
		Assert.Contains("Message(授权失败)", Calls);
		plugin.TencentResult("6");
		Assert.Equal((false, true), (Plugin_Miririo.isdiffwechatlogin, Plugin_Miririo.isdiffQQlogin));
		Assert.Equal("SplashScreen", SceneManager.GetActiveScene().name);
		plugin.TencentResult("7");
		Assert.Equal((false, false), (Plugin_Miririo.isdiffwechatlogin, Plugin_Miririo.isdiffQQlogin));

		plugin = Plugin("", true);
		Server_Miririo.ServerProgress = 100;
		// With progress at 100, code 5 marks a different WeChat login, resets progress to 0, calls
		// showDiffLogin on the host and loads SplashScreen.
		plugin.TencentResult("5");
		Assert.Equal((true, false, 0), (Plugin_Miririo.isdiffwechatlogin, Plugin_Miririo.isdiffQQlogin, Server_Miririo.ServerProgress));
		Assert.Contains("showDiffLogin()", Calls);
		Assert.Equal("SplashScreen", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LogoutAndPayNeedLoginResetTheProgress()
	{
		Plugin_Miririo plugin = Plugin("", true);
		Frames(2);
		Plugin_Miririo.isQQlogin = true;
		// Logging out resets ServerProgress and the QQ flag, sets tencentbuttonlock and tells the
		// host; PayNeedLogin then clears the WeChat flag and returns to SplashScreen.
		plugin.TencentLoginOut();
		Assert.Equal((0, false, true), (Server_Miririo.ServerProgress, Plugin_Miririo.isQQlogin, DebugCanvas.tencentbuttonlock));
		Assert.Contains("TencentLoginOut()", Calls);
		Plugin_Miririo.iswechatlogin = true;
		plugin.PayNeedLogin();
		Assert.False(Plugin_Miririo.iswechatlogin);
		Assert.Equal("SplashScreen", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void AnalyticsReachUmeng()
	{
		Plugin_Miririo.Event("a");
		Plugin_Miririo.Event("b", "label");
		// The three-argument form passes its label and value as a one-entry map.
		Plugin_Miririo.Event("c", "label", "6");
		Plugin_Miririo.StartLevel("1");
		Plugin_Miririo.FinishLevel("1");
		Plugin_Miririo.FailLevel("2");
		Assert.Equal(new[] { "Event(a)", "Event(b, label)", "Event(c, {label=6})", "StartLevel(1)", "FinishLevel(1)", "FailLevel(2)" }, Umeng.Analytics.calls);
	}

	[Fact]
	public void MessagesAndSharingReachTheHost()
	{
		Plugin("", true).SharePNG("/shot.png", true);
		Plugin_Miririo.Message("hello");
		// GetRange(3, 2) skips the three startup calls.
		Assert.Equal(new[] { "SharePicture(/shot.png, True)", "Message(hello)" }, Calls.GetRange(3, 2));
	}

	[Fact]
	public void LogGateAndCarrierNeed()
	{
		Plugin_Miririo plugin = Plugin("", true);
		TextWriter console = System.Console.Out;
		StringWriter output = new StringWriter();
		System.Console.SetOut(output);
		Server_Miririo.isLogControl = "0";
		// PrintLocal writes to the console only when isLogControl is "1" or LogShow is on; the
		// console is swapped for a StringWriter here and restored afterwards.
		plugin.PrintLocal("hidden");
		Server_Miririo.isLogControl = "1";
		plugin.PrintLocal("by control");
		Server_Miririo.isLogControl = "0";
		server.LogShow = true;
		plugin.PrintLocal("by log show");
		System.Console.SetOut(console);
		Assert.Equal("by control\nby log show\n", output.ToString());
		// Carrier need is decided by the code passed in: xm is not needed, while mi is.
		Assert.False(plugin.isCarrierNeed("xm"));
		Assert.True(plugin.isCarrierNeed("mi"));
	}
}
