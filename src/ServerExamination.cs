/// <summary>
/// ゲームのサーバー
/// </summary>
public static class ServerExamination
{
	/// <summary>
	/// サーバーのURL（Resources/Setting.xml の BaseURL、末尾は/）
	/// </summary>
	public static string BaseURL
	{
		get
		{
			if (GameDataExtension.Data == null) GameDataExtension.LoadSetting();
			return GameDataExtension.Data.BaseURL;
		}
	}
}
