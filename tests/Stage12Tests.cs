/*
 * Solves Stage12 by putting three medicines into three bags. The first set of taps gives 違った時, and
 * the second set clears the stage.
 */
using Xunit;

public class Stage12Tests
{
	[Fact]
	public void ThreeMedicinesIntoThreeBags()
	{
		using (var play = new Play("Stage12"))
		{
			play.Read();
			play.Taps("薬の袋", "テキストを閉じる");
			play.Taps("アイテム欄1", "MedicineBag1", "MedicineBag1", "アイテム欄2", "MedicineBag2", "MedicineBag2");
			play.Taps("アイテム欄3", "MedicineBag3", "MedicineBag3");
			Assert.Equal("違った時（1行目）", play.Read());

			play.Taps("アイテム欄1", "MedicineBag1", "MedicineBag2", "アイテム欄2", "MedicineBag1", "MedicineBag3");
			play.Taps("アイテム欄3", "MedicineBag2", "MedicineBag3");
			Assert.Equal("ステージクリア（1行目）", play.Read());

			play.AssertCleared(12);
		}
	}
}
