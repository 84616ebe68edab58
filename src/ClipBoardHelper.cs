/*
 * Holds clipboard text in a static field. Each set stores the value and prints it, and a read
 * returns the last value, or null before any set.
 */
using UnityEngine;

/// <summary>
/// クリップボード（この端末にはOSのクリップボードが無いので中身を持ち、コピーしたら一行表示する）
/// </summary>
public static class ClipBoardHelper
{
	static string clipboard;

	public static string ClipBoard
	{
		get { return clipboard; }
		set
		{
			clipboard = value;
			Engine.Print("[クリップボード] " + value);
		}
	}
}
