/*
 * Solves Stage11. The cutter lets PackingTape come off the box, the medicine chest lock is set by
 * panel taps, and a tap on the lock then clears the stage.
 */
using Xunit;

public class Stage11Tests
{
	[Fact]
	public void FromTheCutterToTheUnlockedMedicineChest()
	{
		using (var play = new Play("Stage11"))
		{
			play.Read();
			play.Taps("段ボール箱", "テキストを閉じる", "PackingTape");
			// Without the cutter, PackingTape still takes the tap but gives no text.
			Assert.Null(play.Text);
			Assert.Contains("PackingTape", play.Tappable);
			play.Taps("アップを閉じる", "左", "カッター", "テキストを閉じる", "アップを閉じる", "右", "アイテム欄1");
			play.Taps("段ボール箱", "テキストを閉じる", "PackingTape");
			Assert.Equal("ガムテープを剥がす（1行目）", play.Read());
			play.Taps("BaggageBoxClose", "テキストを閉じる", "InMedicineChest", "テキストを閉じる", "薬箱の錠", "テキストを閉じる");
			// One MeterPanel1 tap, three MeterPanel2 taps and two MeterPanel4 taps bring the
			// correct text with no 決定 tap.
			play.Taps("MeterPanel1", "MeterPanel2", "MeterPanel2", "MeterPanel2", "MeterPanel4", "MeterPanel4");
			Assert.Equal("テンキー正解（1行目）", play.Read());
			play.Taps("アップを閉じる", "薬箱の錠");
			Assert.Equal("ステージクリア（1行目）", play.Read());

			play.AssertCleared(11);
		}
	}
}
