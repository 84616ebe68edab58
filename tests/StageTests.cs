/*
 * Checks the parts every stage shares, played in Stage01. These are the text window, stacked
 * close-ups, item selection, the lottery and flyers, the bird, the menu, the resume ad, the clear
 * screen's links and server logs, sharing, screenshots and the escape icon. Started seeds int
 * prefs and the random seed and clears the tutorial. Go calls one BaseGameManager action directly
 * when no tap path leads there, then settles. Every Play is disposed by its using block, and
 * Dispose fails the test if anything logged an error.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>The parts every stage shares, played in Stage01 after its start text.</summary>
public class StageTests
{
	/// <summary>
	/// Works like Stage01Tests.Started, but passes seeded int prefs and a random seed. The flyer
	/// test uses seed 3 to fix which flyer kinds appear.
	/// </summary>
	static Play Started(Dictionary<string, int> ints = null, int seed = 1)
	{
		var play = new Play("Stage01", ints, null, seed);
		play.Taps("チュートリアル開始", "説明の次へ", "説明の次へ", "説明の次へ", "テキストを閉じる");
		return play;
	}

	/// <summary>
	/// Calls a manager method with no tap path to it. The game is then settled so the following
	/// assertions see the result.
	/// </summary>
	static void Go(Play play, System.Action<BaseGameManager> move)
	{
		move(BaseGameManager.Instance);
		play.Game.Settle();
	}

	[Fact]
	public void TextTypesOutATapShowsTheWholeLineAndClosingGivesTheStageBack()
	{
		using (var play = Started())
		{
			// Engine.Tap and Engine.Run skip Play.Tap's settling. After 0.2 seconds the line is
			// only partly typed, and neither the close button nor 下段 shows.
			Engine.Tap(Play.Find("テレビ"));
			Engine.Run(0.2f);
			Assert.True(play.Text.Length > 0 && play.Text.Length < "居間のテレビタップ（1行目）".Length);
			Assert.False(Play.Shown("テキストを閉じる"));
			Assert.False(Play.Shown("下段"));
			// A tap on the frame while the line types completes it within one frame.
			Engine.Tap(Play.Find("テキスト枠"));
			Engine.Frame();
			Assert.Equal("居間のテレビタップ（1行目）", play.Text);
			play.Game.Settle();
			// While the text shows, テキスト背景 catches taps meant for stage objects.
			Assert.Equal("the tap landed on テキスト背景", play.Game.Tap("テーブル"));
			play.Tap("テキストを閉じる");
			Assert.Null(play.Text);
			Assert.True(Play.Shown("下段"));
			// Closing the text clears IsObjColl, so the stage takes taps again.
			Assert.False(StageGroup.Instance.IsObjColl);
		}
	}

	[Fact]
	public void ACloseUpCoversItsRoomAndTheOneBeneathSpeaksAgainWhenTheTopCloses()
	{
		using (var play = Started())
		{
			// The closet opens the Armoire close-up, which then catches taps on the room behind
			// it.
			play.Taps("押入れ", "テキストを閉じる");
			Assert.Equal("Armoire", UpScreenGroup.Instance.NowUpScreenName);
			Assert.Equal("the tap landed on Armoire", play.Game.Tap("テレビ"));

			// UpPost stacks Post over Armoire. Closing Post returns to Armoire and replays its
			// text.
			Go(play, m => m.UpPost());
			play.Tap("テキストを閉じる");
			Assert.Equal("Post", UpScreenGroup.Instance.NowUpScreenName);
			play.Tap("アップを閉じる");
			Assert.Equal("Armoire", UpScreenGroup.Instance.NowUpScreenName);
			Assert.Equal("居間の押入れアップ（1行目）", play.Text);

			play.Taps("テキストを閉じる", "アップを閉じる");
			// After the last close-up closes, no close-up remains and the room's objects take taps
			// again.
			Assert.False(UpScreenGroup.Instance.IsUpScreen);
			Assert.Equal("", UpScreenGroup.Instance.NowUpScreenName);
			Assert.Null(play.Text);
			Assert.Contains("テレビ", play.Tappable);
		}
	}

	[Fact]
	public void ItemsAreSelectedOneAtATimeZoomedWhenSelectedAndGoneWhenUsed()
	{
		using (var play = Started())
		{
			ItemManager items = ItemManager.Instance;
			// Items fill slots in the order they are got, so the jug is in slot 1 and the chair in
			// slot 2.
			items.OnItemGetTwoString("アイテム(水差し)", "Armoire");
			items.OnItemGetTwoString("アイテム(椅子)", "Post", false);
			play.Game.Settle();
			Assert.Contains("アイテム欄2", play.Tappable);

			// Selection is exclusive. Selecting slot 2 clears the Session flag of slot 1's item.
			play.Tap("アイテム欄1");
			Assert.True(Session.GetBoolean("アイテム(水差し)"));
			play.Tap("アイテム欄2");
			Assert.False(Session.GetBoolean("アイテム(水差し)"));
			Assert.True(Session.GetBoolean("アイテム(椅子)"));

			// A second tap on the selected item opens its close-up, the one named when it was got,
			// and keeps it selected.
			play.Tap("アイテム欄2");
			Assert.Equal("Post", UpScreenGroup.Instance.NowUpScreenName);
			Assert.True(Session.GetBoolean("アイテム(椅子)"));

			// ItemUsed removes the chair, so slot 2 stops taking taps, and the next item got fills
			// that freed slot.
			items.ItemUsed("アイテム(椅子)", "アイテム(ハサミ)");
			Assert.False(Session.GetBoolean("アイテム(椅子)"));
			Assert.DoesNotContain("アイテム欄2", play.Tappable);
			items.OnItemGetTwoString("アイテム(雑巾)", "Armoire");
			Assert.Equal("アイテム(雑巾)", Play.Find("アイテム欄2").GetComponent<ItemBox>().ItemName);
		}
	}

	[Fact]
	public void ItemsTakeNoTapsWhileATextThatBlocksThemShows()
	{
		using (var play = new Play("Stage01"))
		{
			ItemManager.Instance.OnItemGetTwoString("アイテム(水差し)", "Armoire");
			play.Taps("チュートリアル開始", "説明の次へ", "説明の次へ");
			// The last 説明の次へ is tapped without settling. The text after it is still up, and テキスト背景
			// takes the tap aimed at アイテム欄1.
			Engine.Tap(Play.Find("説明の次へ"));
			Engine.Frame();
			Assert.Equal("the tap landed on テキスト背景", play.Game.Tap("アイテム欄1"));
		}
	}

	[Fact]
	public void TheLotteryTurnsATicketIntoAPrizeForTheCollection()
	{
		using (var play = Started(new Dictionary<string, int> { { "抽選券", 1 } }))
		{
			// OnLotteryShop moves to the lottery shop, where 下段 is hidden.
			Go(play, m => m.OnLotteryShop());
			Assert.False(Play.Shown("下段"));
			play.Taps("ガラガラ", "テキストを閉じる", "LotteryStart");
			Assert.Equal("ティッシュが出る（1行目）", play.Text);
			Assert.Equal("PrizeTissue", UpScreenGroup.Instance.NowUpScreenName);
			play.Tap("テキストを閉じる");

			// One draw spends the single ticket and adds the tissue to the collection. It also
			// sets the new-item marks on the menu and shows the count as 0.
			Assert.Equal(0, Play.Pref("抽選券"));
			Assert.Equal(1, Play.Pref("コレクション_ティッシュ"));
			Assert.Equal(1, Play.Pref("コレクション追加"));
			Assert.True(Play.Shown("メニューNEW"));
			Assert.True(Play.Shown("コレクション追加マーク"));
			Assert.False(Play.Shown("LotteryBall"));
			Assert.Equal("0", Play.Find("抽選券の枚数").GetComponent<UILabel>().text);

			// With no ticket left, the wheel gives another text and LotteryStart no longer takes
			// taps.
			play.Taps("アップを閉じる", "ガラガラ");
			Assert.Equal("ガラガラのアップ抽選券ナシ（1行目）", play.Text);
			play.Tap("テキストを閉じる");
			Assert.DoesNotContain("LotteryStart", play.Tappable);
		}
	}

	[Fact]
	public void TheFirstFlyerIsATicketAndATappedOneKeepsItsKindWhenTheNextIsAnAdWhoseOfferOpensAnAd()
	{
		using (var play = Started())
		{
			Go(play, m => m.OnLotteryShop());
			// On a run with no prefs, the first flyer tapped is a ticket. It opens the
			// LotteryTicket close-up and sets both 抽選券 and 初抽選券 to 1.
			play.Tap(play.Tappable.First(n => n.StartsWith("チラシ")));
			Assert.Equal("落ちてるチラシ福引（1行目）", play.Text);
			Assert.Equal("LotteryTicket", UpScreenGroup.Instance.NowUpScreenName);
			Assert.Equal(1, Play.Pref("抽選券"));
			Assert.Equal(1, Play.Pref("初抽選券"));
		}
		//始めに出たのは福引券、拾うと（10枚あるので）広告が出る
		using (var play = Started(new Dictionary<string, int> { { "抽選券", 10 }, { "初抽選券", 1 }, { "ticket_appp", 100 } }, 3))
		{
			// With ten tickets, 初抽選券 set, ticket_appp at 100 and seed 3, チラシ2 is a ticket and
			// raises the count to 11. チラシ1 is then an ad, which leaves the count at 11.
			Go(play, m => m.OnLotteryShop());
			play.Tap("チラシ2");
			Assert.Equal("落ちてるチラシ福引（1行目）", play.Text);
			Assert.Equal(11, Play.Pref("抽選券"));
			play.Taps("テキストを閉じる", "アップを閉じる", "チラシ1");
			Assert.Equal("落ちてるチラシ広告（1行目）", play.Text);
			Assert.Equal(11, Play.Pref("抽選券"));
			// Accepting the ad offer prints the rectangle ad line, hides 上段 and leaves no close-up
			// open. 広告を閉じる hides the ad and shows 上段 again.
			play.Taps("テキストを閉じる", "広告チラシ", "はい");
			Assert.Contains("[広告] レクタングル 福引レクタングル を表示", Engine.Printed);
			Assert.False(UpScreenGroup.Instance.IsUpScreen);
			Assert.False(Play.Shown("上段"));
			play.Tap("広告を閉じる");
			Assert.Contains("[広告] レクタングル 福引レクタングル を非表示", Engine.Printed);
			Assert.True(Play.Shown("上段"));
		}
	}

	[Fact]
	public void TheBlueBirdShowsOnTheRoomAfterItsDelayAndGoesAfterItsRun()
	{
		using (var play = Started())
		{
			// Game.View lists what is shown and Command drives the host. wait 7.5 puts the bird on
			// 居間の背景, and 3 seconds more remove it.
			Assert.DoesNotContain("bird:", play.Game.View());
			play.Game.Command("wait 7.5");
			Assert.Contains("bird: 居間の背景", play.Game.View());
			play.Game.Command("wait 3");
			Assert.DoesNotContain("bird:", play.Game.View());
		}
	}

	[Fact]
	public void TheMenuBlocksTheStageAndGivesItBackOnlyIfNothingElseHeldIt()
	{
		using (var play = Started())
		{
			play.Tap("メニュー");
			// With the menu open, メニュー背景 catches taps on the stage.
			Assert.Equal("the tap landed on メニュー背景", play.Game.Tap("テレビ"));
			play.Tap("メニューを閉じる");
			Assert.False(Play.Shown("メニュー画面"));
			Assert.Contains("テレビ", play.Tappable);

			// Closing the menu while a text is open keeps IsObjColl set, so the text still holds
			// the stage.
			play.Taps("テレビ", "メニュー", "メニューを閉じる");
			Assert.True(StageGroup.Instance.IsObjColl);
			Assert.Contains("テキストを閉じる", play.Tappable);
		}
	}

	[Fact]
	public void ComingBackToTheAppShowsAnAdUnlessThePlayerLeftForTheStoreOrMail()
	{
		using (var play = Started())
		{
			// IsExclusion is cleared so that pause followed by resume prints the resume ad.
			AdManager.IsExclusion = false;
			play.Game.Command("pause");
			play.Game.Command("resume");
			Assert.Contains("[広告] 復帰時広告 を表示", Engine.Printed);
			Engine.Printed.Clear();

			// After leaving for the bug report mail, the next resume shows no ad.
			play.Taps("メニュー", "不具合報告");
			Assert.Contains(Engine.Printed, line => line.StartsWith("OpenURL: mailto:bugreport@mail.example"));
			play.Game.Command("pause");
			play.Game.Command("resume");
			Assert.DoesNotContain("[広告] 復帰時広告 を表示", Engine.Printed);
		}
	}

	[Fact]
	public void TheClearButtonWaitsForItsFadeAndRetryPlaysTheStageAgain()
	{
		using (var play = Started())
		{
			play.Taps("右", "右", "テキストを閉じる", "右", "テキストを閉じる", "窓");
			// The clear text is closed without settling, so the fade is still running. After 0.5
			// seconds クリアコリジョン still catches the tap on クリアボタン.
			Engine.Tap(Play.Find("テキストを閉じる"));
			Engine.Run(0.5f);
			Assert.Equal("the tap landed on クリアコリジョン", play.Game.Tap("クリアボタン"));
			// もう一度 reloads Stage01 from its tutorial.
			play.Taps("クリアボタン", "もう一度");
			Assert.Equal("Stage01", play.Scene);
			Assert.Contains("チュートリアル開始", play.Tappable);
		}
	}

	[Fact]
	public void TheClearScreenOpensReviewReportStampAndAppsLogsToTheServerAndHomeGoesToTitle()
	{
		//サーバーの代わりに、この端末の空いているポートで送られたものを受け取る
		var socket = new TcpListener(IPAddress.Loopback, 0);
		// Starting a listener on port 0 gets a free loopback port. It is released at once, and its
		// number becomes the prefix of the local HttpListener.
		socket.Start();
		string url = "http://localhost:" + ((IPEndPoint)socket.LocalEndpoint).Port + "/";
		socket.Stop();
		var server = new HttpListener();
		server.Prefixes.Add(url);
		server.Start();
		var posts = new List<string>();
		// A background loop records each request's path and body. It uses the lock because the
		// test reads the list from its own thread, and it runs until the listener stops.
		System.Threading.Tasks.Task.Run(() =>
		{
			while (server.IsListening)
			{
				HttpListenerContext c = server.GetContext();
				lock (posts) posts.Add(c.Request.Url.AbsolutePath + "?" + new StreamReader(c.Request.InputStream).ReadToEnd());
				c.Response.Close();
			}
		});
		using (var play = Started())
		{
			// BaseURL is pointed at the local server, so the game's log posts and the stamp page
			// URL are built from it. LoadSetting in the finally block restores the settings even
			// if an assertion fails.
			GameDataExtension.Data.BaseURL = url;
			try
			{
				play.Taps("右", "右", "テキストを閉じる", "右", "テキストを閉じる", "窓", "テキストを閉じる", "クリアボタン");
				play.Taps("レビューする", "不具合を報告", "LINEスタンプを見る", "ほかのアプリ");
				Assert.Contains("OpenURL: http://localhost:8080/review", Engine.Printed);
				Assert.Contains(Engine.Printed, line => line.StartsWith("OpenURL: mailto:bugreport@mail.example"));
				Assert.Contains(Engine.Printed, line => line.StartsWith("OpenURL: " + url + "webview/linestamp/linestamp.php?aid="));
				Assert.Contains("[広告] おすすめアプリ を表示", Engine.Printed);
				// Of these taps only the clear and the stamp page post logs, in this order, each
				// recorded as path plus form body.
				lock (posts) Assert.Equal(new[] { "/log.php?os=android&clearstage=1", "/log.php?os=android&linestore=1" }, posts);

				play.Tap("ホーム");
				Assert.Equal("Title", play.Scene);
				// Going home must leave exactly one AudioController in the title scene.
				Assert.Single(Engine.Find("AudioController"));
			}
			finally
			{
				server.Stop();
				GameDataExtension.LoadSetting();
			}
		}
	}

	[Fact]
	public void TheClearScreenSharesThroughTheSnsPanelAndClosingItGivesTheButtonsBack()
	{
		using (var play = Started())
		{
			play.Taps("右", "右", "テキストを閉じる", "右", "テキストを閉じる", "窓", "テキストを閉じる", "クリアボタン");
			// The buttons are kept so that closing the share panel can be checked to restore
			// exactly them.
			List<string> buttons = play.Tappable;
			play.Tap("シェアする");
			Assert.Equal(new[] { "シェアを閉じる", "クリップボードにコピー" }, play.Tappable);
			play.Tap("クリップボードにコピー");
			// Copying to the clipboard prints the copied text after [クリップボード].
			Assert.Contains("[クリップボード] テスト1", Engine.Printed);
			play.Tap("シェアを閉じる");
			Assert.Equal(buttons, play.Tappable);
		}
	}

	[Fact]
	public void TheMenuTakesAScreenshotWithAFlashAndTheSnsPanelCopiesToTheClipboard()
	{
		using (var play = Started())
		{
			play.Taps("メニュー", "スクリーンショット");
			Assert.Contains("スクショを閉じる", play.Tappable);
			Sprite shot = Play.Find("撮った画像").GetComponent<UI2DSprite>().sprite2D;
			// The captured sprite's rect covers its whole texture.
			Assert.Equal(new[] { shot.texture.width, shot.texture.height }, new[] { (int)shot.rect.width, (int)shot.rect.height });
			// The top banner is hidden while the screenshot shows and shown again once it closes.
			Assert.Contains("[広告] バナー 上段バナー を非表示", Engine.Printed);
			play.Tap("スクショを閉じる");
			Assert.Equal("[広告] バナー 上段バナー を表示", Engine.Printed.Last(line => line.Contains("上段バナー")));
			// On this opening of the menu the SNS button is absent.
			Assert.DoesNotContain("SNSで共有", play.Tappable);

			//メニューを開くたびに自社PRとSNSのボタンが入れ替わる
			play.Taps("メニューを閉じる", "メニュー", "SNSで共有", "クリップボードにコピー");
			// ClipBoardHelper.ClipBoard holds the copied text, and while the share panel is up the
			// menu's close button takes no taps.
			Assert.Equal("テスト1", ClipBoardHelper.ClipBoard);
			Assert.DoesNotContain("メニューを閉じる", play.Tappable);
			play.Tap("シェアを閉じる");
			Assert.Contains("メニューを閉じる", play.Tappable);
		}
	}

	[Fact]
	public void TheAdLinkAsksFirstNoClosesTheIconAndYesOpensItAndTheAskingGoes()
	{
		using (var play = new Play("Stage06"))
		{
			play.Read();
			// In Stage06, past the door, 脱出アイコン gives the web view with its link. 開かない hides the
			// view and closes the close-up, so the link stops taking taps.
			play.Taps("右", "右", "玄関のドア", "脱出アイコン", "テキストを閉じる", "広告のリンク", "開かない");
			Assert.Contains("[広告] ウェブビューを非表示", Engine.Printed);
			Assert.False(UpScreenGroup.Instance.IsUpScreen);
			Assert.DoesNotContain("広告のリンク", play.Tappable);

			play.Taps("脱出アイコン", "テキストを閉じる", "広告のリンク", "リンクを開く");
			Assert.Contains("[広告] ウェブビューのリンク先を開く", Engine.Printed);
			// Once a link has been opened, 広告の確認 is hidden. 開かない still closes the close-up.
			Assert.False(Play.Shown("広告の確認"));
			play.Taps("広告のリンク", "開かない");
			Assert.False(UpScreenGroup.Instance.IsUpScreen);
		}
	}

	[Fact]
	public void WithoutAdsTheEscapeIconDoesNothing()
	{
		using (var play = Started())
		{
			// With ads off, the icon opens nothing. The finally block turns ads back on even when
			// the assertion fails.
			AdManager.SetAd(false);
			try
			{
				Go(play, m => m.OnUpEscapeIcon());
				Assert.False(UpScreenGroup.Instance.IsUpScreen);
			}
			finally { AdManager.SetAd(true); }
			// With ads on, the icon opens the EscapeIcon close-up and shows the web view.
			Go(play, m => m.OnUpEscapeIcon());
			Assert.Equal("EscapeIcon", UpScreenGroup.Instance.NowUpScreenName);
			Assert.Contains("[広告] ウェブビューを表示", Engine.Printed);
		}
	}
}
