/// <summary>
/// クリップボード（この端末にはOSのクリップボードが無いので中身を持つだけ）
/// </summary>
public static class ClipBoardHelper
{
	public static string ClipBoard { get; set; }
}
