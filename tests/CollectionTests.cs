/*
 * Starts the Collection scene with コレクション_まぐろ saved as 1, then checks that a tap on ヨクルト lands on
 * a lock and shows no page, while まぐろ's page opens, leaves only 戻る to tap and closes again.
 */
using System.Collections.Generic;
using Xunit;

public class CollectionTests
{
	[Fact]
	public void AWonPrizeOpensItsPageAndBackClosesItWhileALockedOneStaysShut()
	{
		using (var play = new Play("Collection", new Dictionary<string, int> { { "コレクション_まぐろ", 1 } }))
		{
			Assert.Equal("the tap landed on ロック", play.Game.Tap("ヨクルト"));
			Assert.False(Play.Shown("ヨクルトの思い出"));

			play.Tap("まぐろ");
			Assert.True(Play.Shown("まぐろの思い出"));
			Assert.Equal(new[] { "戻る" }, play.Tappable);
			play.Tap("戻る");
			Assert.False(Play.Shown("まぐろの思い出"));
			Assert.Equal(new[] { "まぐろ", "タイトルへ", "ステージセレクトへ" }, play.Tappable);
		}
	}
}
