/*
 * Posts one key and its integer value as a form to the server's log.php, with os always set to
 * android. LogToServer is a coroutine, so nothing is sent until a MonoBehaviour starts it.
 * Failures only go to the debug log and never stop the game.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 行動ログをサーバーに送る
/// </summary>
public static class ActTransmission
{
	/// <summary>
	/// 送るデータ（項目と値）
	/// </summary>
	public class PostData
	{
		public string Key { get; private set; }
		public int Value { get; private set; }

		public PostData(string key, int value)
		{
			Key = key;
			Value = value;
		}
	}

	public static class DataTransmission
	{
		/// <summary>
		/// ログを送信する
		/// </summary>
		/// <param name="islog">サーバーの返答をログに出すかどうか</param>
		/// <param name="data">送るデータ</param>
		public static IEnumerator LogToServer(bool islog, PostData data)
		{
			WWWForm form = new WWWForm();
			form.AddField("os", "android");
			form.AddField(data.Key, data.Value);

			// BaseURL loads Setting.xml on first use. log.php is appended directly, so the URL
			// needs its trailing slash.
			using (WWW www = new WWW(PublicMethod.StringBuild(ServerExamination.BaseURL, "log.php"), form))
			{
				// Yields until the request has completed, whether it succeeded or failed.
				yield return www;

				//送れなくてもゲームは続ける
				if (!string.IsNullOrEmpty(www.error))
				{
					Debug.Log(PublicMethod.StringBuild("LogToServer: ", www.error));
				}
				else if (islog)
				{
					Debug.Log(www.text);
				}
			}
		}
	}
}
