/*
 * Offers general helpers: concatenating any values into a string, picking a random index by
 * weight, and escaping text for URLs.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// どこからでも使う処理
/// </summary>
public static class PublicMethod
{
	/// <summary>
	/// 文字列の連結
	/// </summary>
	public static string StringBuild(params object[] args)
	{
		StringBuilder sb = new StringBuilder();
		foreach (object arg in args)
		{
			// Append(object) uses each value's ToString, and a null argument adds nothing.
			sb.Append(arg);
		}
		return sb.ToString();
	}

	/// <summary>
	/// 確率の重みから番号を選ぶ
	/// </summary>
	/// <param name="probs">番号ごとの重み</param>
	/// <returns>選ばれた番号</returns>
	public static int Choose(float[] probs)
	{
		float total = 0;
		foreach (float prob in probs)
		{
			total += prob;
		}

		// The float overload of Random.Range can return total itself.
		float point = UnityEngine.Random.Range(0f, total);
		for (int i = 0; i < probs.Length; i++)
		{
			// Each weight takes its share of the range in turn. For weights {1,3} the total is 4,
			// and a point of 2.5 fails 2.5 < 1, becomes 1.5, then passes 1.5 < 3, so index 1 is
			// chosen.
			if (point < probs[i])
			{
				return i;
			}
			point -= probs[i];
		}
		// Reached when point equals total, or when every weight is zero, so the last index is the
		// fallback.
		return probs.Length - 1;
	}

	/// <summary>
	/// URLに使えるようにエスケープする（空白は%20）
	/// </summary>
	public static string MyEscapeURL(this string s)
	{
		// Uri.EscapeDataString encodes a space as %20 rather than +.
		return Uri.EscapeDataString(s);
	}
}
