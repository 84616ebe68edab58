// 広告サービスの代わり（stand-in for the ad service）
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 広告の管理（シーンをまたいで残る）
/// 広告サービスの代わり：どのバナー・アイコン・レクタングルが出ているかを持ち、
/// 出した時と消した時に一行表示する。
/// </summary>
public class AdManager : Singleton<AdManager>
{
	//広告を出すかどうか（広告を外す購入をしていない間は出す）
	public static bool IsAd { get; private set; } = true;

	//外のアプリへ出る時に立てる（戻った時に広告を出さない）
	public static bool IsExclusion { get; set; }

	/// <summary>
	/// テストからだけ変える
	/// </summary>
	internal static void SetAd(bool isad)
	{
		IsAd = isad;
	}

	HashSet<string> banners = new HashSet<string>();
	HashSet<string> rectangles = new HashSet<string>();
	string icon;
	string lastrectangle = "メニュー内レクタングル";

	void Awake()
	{
		// Keeps this instance, and with it the record of which ads are shown, through scene loads.
		DontDestroyOnLoad(gameObject);
	}

	void Show(string kind, string key = "")
	{
		Engine.Print(PublicMethod.StringBuild("[広告] ", kind, key == "" ? "" : " " + key, " を表示"));
	}

	void Hide(string kind, string key)
	{
		Engine.Print(PublicMethod.StringBuild("[広告] ", kind, " ", key, " を非表示"));
	}

	public void BannerShow(string key)
	{
		// HashSet.Add returns false for a key that is already shown, so repeat calls print
		// nothing.
		if (banners.Add(key)) Show("バナー", key);
	}

	public void BannerHide()
	{
		foreach (string key in banners) Hide("バナー", key);
		banners.Clear();
	}

	public void IconShow(string key = "アイテムアイコン")
	{
		if (icon == key) return;
		// Only one icon is shown at a time. Showing a different key first prints the old icon as
		// hidden.
		if (icon != null) Hide("アイコン", icon);
		icon = key;
		Show("アイコン", key);
	}

	public void IconHide()
	{
		if (icon == null) return;
		Hide("アイコン", icon);
		icon = null;
	}

	/// <summary>
	/// レクタングルを出す（名前が無ければ前に出したもの）
	/// </summary>
	public void RectangleShow(string key = null)
	{
		// Passing null reuses the last key and keeps it. Before any call, that key is the in-menu
		// rectangle.
		key = key ?? lastrectangle;
		lastrectangle = key;
		if (rectangles.Add(key)) Show("レクタングル", key);
	}

	/// <summary>
	/// レクタングルを消す（名前が無ければ全て）
	/// </summary>
	public void RectangleHide(string key = null)
	{
		// Iterates over a copy, because removing from the set while enumerating it would throw. A
		// key that is not shown hides nothing.
		foreach (string shown in new List<string>(rectangles))
		{
			if (key != null && shown != key) continue;
			rectangles.Remove(shown);
			Hide("レクタングル", shown);
		}
	}

	public void InterstitialShow()
	{
		Show("インタースティシャル");
	}

	public void MoreAppShow()
	{
		Show("おすすめアプリ");
	}

	/// <summary>
	/// アプリに戻った時の広告（外のアプリから戻った時は出さない）
	/// </summary>
	public void GoodAdShow()
	{
		// The flag is used up here: one return from an outside app skips a single ad, and the next
		// return shows the ad again.
		if (IsExclusion)
		{
			IsExclusion = false;
			return;
		}
		Show("復帰時広告");
	}
}
