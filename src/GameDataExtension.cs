/*
 * Reads Setting.xml into a GameData with XmlSerializer, then attaches the common text and one
 * stage text entry for each scene in SceneList. Data stays null until LoadSetting runs, and
 * FadeManager and the server URL getter load it on first use when it is null. The text properties
 * are XmlIgnore, so they come only from the Text folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// ゲームの設定データ（Resources/Setting.xml と Resources/Text）
/// </summary>
public static class GameDataExtension
{
	[XmlRoot("Setting")]
	public class GameData
	{
		//シーンの一覧（ステージ順）
		[XmlArray("SceneList"), XmlArrayItem("Scene")]
		public List<string> SceneList = new List<string>();

		//サーバーのURL
		public string BaseURL = string.Empty;

		//レビューのURL（PlayerPrefsのreviewurlが無い時に使う）
		public string ReviewURL = string.Empty;

		//共通のテキスト
		[XmlIgnore]
		public TextData CommonText { get; set; }

		//ステージのテキスト（シーン一覧と同じ並び）
		[XmlIgnore]
		public TextData StageText { get; set; }
	}

	public static GameData Data { get; private set; }

	static string ResourcePath(string name)
	{
		// Paths resolve from the application's base directory, not from the working directory.
		return Path.Combine(AppContext.BaseDirectory, "Resources", name);
	}

	/// <summary>
	/// 設定とテキストを読み込む
	/// </summary>
	public static void LoadSetting()
	{
		GameData data;
		using (FileStream stream = File.OpenRead(ResourcePath("Setting.xml")))
		{
			// A missing or malformed Setting.xml throws here, before anything is assigned to Data.
			data = (GameData)new XmlSerializer(typeof(GameData)).Deserialize(stream);
		}

		data.CommonText = TextData.Load(ResourcePath(Path.Combine("Text", "Common.xml")));

		//ステージごとのテキストをシーン一覧の順に並べる（無いステージは空）
		data.StageText = new TextData();
		// Keeps StageText.datas in the same order as SceneList. For example, SceneList {Stage01,
		// Stage02} with no Stage02.xml gives datas[0] from Stage01.xml and datas[1] as a Data
		// whose name is Stage02 and nothing else.
		foreach (string scene in data.SceneList)
		{
			string path = ResourcePath(Path.Combine("Text", scene + ".xml"));
			TextData stage = File.Exists(path) ? TextData.Load(path) : null;
			// Only the first entry of a stage file is used, and a file with no entries counts as
			// missing.
			data.StageText.datas.Add(stage != null && stage.datas.Count > 0 ? stage.datas[0] : new TextData.Data { name = scene });
		}

		// Published only after everything has loaded, so an exception leaves the previous Data in
		// place.
		Data = data;
	}
}
