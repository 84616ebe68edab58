// 広告のウェブビューの代わり（stand-in for the ad service's web view）
using UnityEngine;

/// <summary>
/// 広告のウェブビュー（脱出アイコンから開く）
/// 広告サービスの代わり：出ているかどうかを持ち、見えるものは一行表示する。
/// </summary>
public static class CommonWebView
{
	//画像を出すかどうか
	public static bool onimage = true;

	public static bool IsShow { get; private set; }

	//リンクを開く前の確認（リンクをタップした時に出す）
	static ActAdConfirmation confirmation;

	public static void Show()
	{
		if (IsShow) return;
		IsShow = true;
		Engine.Print("[広告] ウェブビューを表示");
	}

	public static void Hide()
	{
		if (!IsShow) return;
		IsShow = false;
		Engine.Print("[広告] ウェブビューを非表示");
	}

	/// <summary>
	/// 広告のリンクをタップした：開く前に確認を出す
	/// </summary>
	public static void OnLink(ActAdConfirmation dialog)
	{
		confirmation = dialog;
		confirmation.IsActive = true;
		confirmation.Init();
	}

	/// <summary>
	/// 広告のリンク先を開く（開いたら確認を閉じる）
	/// </summary>
	public static void OnOpenURL()
	{
		Engine.Print("[広告] ウェブビューのリンク先を開く");
		confirmation.IsActive = false;
	}
}
