/*
 * Keeps key-value pairs in a static dictionary that lasts as long as the process, so values
 * survive scene loads and are lost on exit or on AllDelete. Booleans and ints share one key space.
 * A getter returns its default when the key is missing or holds the other type, and setting either
 * type overwrites whatever the key held.
 */
using System.Collections.Generic;

/// <summary>
/// シーンをまたいで残るプレイ中だけの記録（アプリを終了すると消える）
/// </summary>
public static class Session
{
	private static Dictionary<string, object> data = new Dictionary<string, object>();

	public static bool GetBoolean(string key, bool defaultValue = false)
	{
		object value;
		return data.TryGetValue(key, out value) && value is bool ? (bool)value : defaultValue;
	}

	public static void SetBoolean(string key, bool value)
	{
		data[key] = value;
	}

	public static int GetInt(string key, int defaultValue)
	{
		object value;
		return data.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
	}

	public static void SetInt(string key, int value)
	{
		data[key] = value;
	}

	//全て削除
	public static void AllDelete()
	{
		data.Clear();
	}
}
