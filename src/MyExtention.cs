/*
 * Provides small extension helpers for sprite alpha, list comparison, and searching or replacing
 * several strings at once.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 拡張メソッド
/// </summary>
public static class MyExtention
{
	/// <summary>
	/// スプライトの透明度だけ変える
	/// </summary>
	public static void SetColor(this SpriteRenderer sprite, float alpha)
	{
		// Color is a struct, so it is copied, changed and written back. Assigning to
		// sprite.color.a directly would not compile.
		Color color = sprite.color;
		color.a = alpha;
		sprite.color = color;
	}

	/// <summary>
	/// 数字の並びが同じかどうか
	/// </summary>
	public static bool ListIntEqual(this List<int> a, List<int> b)
	{
		// Order matters: {1,2} and {2,1} are not equal.
		return a.SequenceEqual(b);
	}

	/// <summary>
	/// どれか一つでも含まれているかどうか
	/// </summary>
	public static bool MultipleContains(this string s, params string[] values)
	{
		// An empty values array gives false.
		return values.Any(value => s.Contains(value));
	}

	/// <summary>
	/// 全ての対象を置き換える
	/// </summary>
	public static string MultipleReplace(this string s, string replacement, string[] targets)
	{
		// Targets are replaced in array order on the result so far. For example, "abc" with
		// targets {"ab","bc"} and replacement "x" becomes "xc", because "bc" no longer exists
		// after the first pass.
		foreach (string target in targets)
		{
			s = s.Replace(target, replacement);
		}
		return s;
	}
}
