using Xunit;

/// <summary>
/// Solves Stage22. The picture book's trick gives the word for the closet lock. The camera from the
/// closet takes the film and is handed to the mother, which ends in the photo close-up.
/// </summary>
public class Stage22Tests
{
	[Fact]
	public void FromTheWordLockToThePhotoWithMother()
	{
		using (var play = new Play("Stage22"))
		{
			Assert.Equal("ステージ開始イベント（1行目）", play.Read());
			play.Taps("左", "絵本", "テキストを閉じる", "BookClose");
			Assert.Equal("絵本のしかけ開く（1行目）", play.Read());
			play.Taps("アップを閉じる", "右", "押入れ", "テキストを閉じる");

			play.Game.Type("LockPanelInput", "はさみ");
			play.Tap("OK");
			Assert.Equal("テンキー不正解（1行目）", play.Read());
			play.Game.Type("LockPanelInput", "カッター");
			play.Tap("OK");
			Assert.Equal("テンキー正解（1行目）", play.Read());

			play.Taps("アップを閉じる", "押入れ", "テキストを閉じる", "カメラ");
			Assert.Equal("カメラアップ（1行目）", play.Read());
			play.Taps("アップを閉じる", "テキストを閉じる", "InFilm");
			Assert.Equal("フィルムアップ（1行目）", play.Read());
			play.Taps("アップを閉じる", "テキストを閉じる", "アップを閉じる", "左", "左", "アイテム欄1", "おかあちゃん");
			// A camera handed over before loading gives a refusal. Loading the film through アイテム欄2
			// and フィルム comes first.
			Assert.Equal("フィルム入れずにカメラをお母ちゃんに渡す（1行目）", play.Read());

			play.Taps("アイテム欄2", "アイテム欄2", "テキストを閉じる", "フィルム");
			Assert.Equal("フィルム入れる（1行目）", play.Read());
			play.Taps("アップを閉じる", "アイテム欄1", "おかあちゃん");
			// After the clear text come two more texts and the Picture close-up. The stage is
			// marked cleared only after the last of them is closed.
			Assert.Equal("ステージクリア（1行目）", play.Read());
			Assert.Equal("写真を撮る（1行目）", play.Read());
			Assert.Equal("Picture", UpScreenGroup.Instance.NowUpScreenName);
			Assert.Equal("写真アップ（1行目）", play.Read());

			play.AssertCleared(22);
		}
	}
}
