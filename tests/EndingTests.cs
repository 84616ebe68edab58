/*
 * Plays the Ending scene through Play and checks four things: its pages, the two-step feedback
 * popup, the buttons shown once 感想 is stored, and the page timing. Each test builds its own Play.
 * The 感想 value seeded there decides whether the popup appears at all. The first test seeds a
 * string pref and expects the review answer to open that stored URL.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EndingTests
{
	[Fact]
	public void PagesPlayInTurnThenTheFirstPopupLeadsToTheReview()
	{
		// The reviewurl pref is seeded here so the assertion can show that the URL opened by the
		// second yes comes from prefs.
		var review = new Dictionary<string, string> { { "reviewurl", "https://store.example/review" } };
		using (var play = new Play("Ending", strings: review))
		{
			// When the constructor returns, the pages have already run. The earlier two are
			// hidden, the third is left at full alpha under the popup, and the popup takes taps.
			Assert.True(Play.Shown("ポップアップ"));
			Assert.False(Play.Shown("エンディング1"));
			Assert.False(Play.Shown("エンディング2"));
			Assert.Equal(1f, Play.Find("エンディング3").GetComponent<UI2DSprite>().alpha);

			play.Tap("Yes");
			Assert.True(Play.Shown("レビューのお願い"));
			play.Tap("Yes");
			// A yes stores 1 under 感想. The last test seeds this value so that the popup is
			// skipped.
			Assert.Equal(1, Play.Pref("感想"));
			Assert.Contains("OpenURL: https://store.example/review", Engine.Printed);
			Assert.Equal(new[] { "タイトルへ", "LINEスタンプ" }, play.Tappable);
			play.Tap("タイトルへ");
			Assert.Equal("Title", play.Scene);
		}
	}

	[Fact]
	public void PagesShowOneAtATime()
	{
		using (var play = new Play("Ending"))
		{
			// The constructor already ran the scene to its end, so the engine and the host's
			// scenes are reset and the scene is reloaded to step its clock by hand. After 2
			// seconds only the first page shows. After 5.5 more the second page has replaced it.
			Engine.Reset();
			GameHost.Scenes.Reset();
			Engine.LoadScene("Ending");
			Engine.Run(2f);
			Assert.True(Play.Shown("エンディング1"));
			Assert.False(Play.Shown("エンディング2"));
			Engine.Run(5.5f);
			Assert.False(Play.Shown("エンディング1"));
			Assert.True(Play.Shown("エンディング2"));
		}
	}

	[Fact]
	public void ReportYesMailsTheFeedbackAndNoJustShowsTheButtons()
	{
		using (var play = new Play("Ending"))
		{
			// No and then yes opens a mail draft whose subject is the escaped text, and also
			// stores 感想 = 1. No twice stores 0, opens nothing and shows ボタン instead.
			play.Taps("No", "Yes");
			Assert.Contains("OpenURL: mailto:feedback@mail.example?subject=" + System.Uri.EscapeDataString("ゲームの改善点など"), Engine.Printed);
			Assert.Equal(1, Play.Pref("感想"));
		}
		using (var play = new Play("Ending"))
		{
			play.Taps("No", "No");
			Assert.Equal(0, Play.Pref("感想"));
			Assert.True(Play.Shown("ボタン"));
			Assert.DoesNotContain(Engine.Printed, line => line.StartsWith("OpenURL"));
		}
	}

	[Fact]
	public void OnceFeedbackIsGivenTheButtonsShowWithoutThePopup()
	{
		using (var play = new Play("Ending", new Dictionary<string, int> { { "感想", 1 } }))
		{
			Assert.False(Play.Shown("ポップアップ"));
			Assert.Equal(new[] { "タイトルへ", "LINEスタンプ" }, play.Tappable);
		}
	}
}
