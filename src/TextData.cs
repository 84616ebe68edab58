/*
 * Reads dialogue from an XML file into a tree of data sets, tagged contents and lines, and hands
 * out the lines of one tag from a chosen data set or from the set at the current scene's ID. Load
 * must run first. GetText returns the deserialized list itself, so anything set at runtime on its
 * lines, such as the callbacks, is still there for the next caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

/// <summary>
/// 台詞のデータ（Resources/Text のXML）
/// Data（共通かステージごと）→ Content（タグ）→ Line（一行）
/// </summary>
[XmlRoot("TextData")]
public class TextData
{
	[XmlElement("Data")]
	public List<Data> datas = new List<Data>();

	public class Data
	{
		[XmlAttribute("name")]
		public string name;

		[XmlElement("Content")]
		public List<Content> contents = new List<Content>();

		public class Content
		{
			[XmlAttribute("tag")]
			public string tag;

			[XmlElement("Line")]
			public List<Line> lines = new List<Line>();

			public class Line
			{
				[XmlText]
				public string text = string.Empty;
				/// <summary>
				/// Attributes left out of a Line element keep these defaults: empty strings, no
				/// point type and the icon plate.
				/// </summary>
				[XmlAttribute]
				public string platename = string.Empty;
				[XmlAttribute]
				public string face = string.Empty;
				[XmlAttribute]
				public TextPlate.PointType pointtype = TextPlate.PointType.None;
				[XmlAttribute]
				public TextPlate.PlateType platetype = TextPlate.PlateType.Icon;

				//一行まとめて表示するかどうか
				[XmlIgnore]
				public bool IsLine { get; set; }
				//行の始まりに行う処理
				[XmlIgnore]
				public Action LinestartAction { get; set; }
				//行の終わりに行う処理
				[XmlIgnore]
				public Action LineendAction { get; set; }
				//行の終わりに待つ処理
				[XmlIgnore]
				public Func<IEnumerator> LineendCoroutine { get; set; }
				//タップした後に待つ処理
				[XmlIgnore]
				public Func<IEnumerator> ClickEvent { get; set; }
			}
		}
	}

	/// <summary>
	/// XMLファイルから読み込む
	/// </summary>
	public static TextData Load(string path)
	{
		using (FileStream stream = File.OpenRead(path))
		{
			return (TextData)new XmlSerializer(typeof(TextData)).Deserialize(stream);
		}
	}

	/// <summary>
	/// 今のステージのテキスト
	/// </summary>
	/// <param name="tag">タグ</param>
	/// <returns>行のリスト（何度取得しても同じもの）。無ければnull</returns>
	public List<Data.Content.Line> GetText(string tag)
	{
		// The current scene's ID is used directly as the data index, so scene 2 reads datas[2]; an
		// ID out of range gives null.
		return GetText(SceneManager.NowSceneID, tag);
	}

	/// <summary>
	/// 指定したデータのテキスト
	/// </summary>
	/// <param name="index">データの番号（共通は0）</param>
	/// <param name="tag">タグ</param>
	/// <returns>行のリスト（何度取得しても同じもの）。無ければnull</returns>
	public List<Data.Content.Line> GetText(int index, string tag)
	{
		if (index < 0 || index >= datas.Count) return null;
		// Only the first content whose tag matches is used; a null tag matches a content that has
		// no tag attribute.
		Data.Content content = datas[index].contents.FirstOrDefault(c => c.tag == tag);
		return content != null ? content.lines : null;
	}
}
