/*
 * Gives access to the stage's toolbar and menu and resets both, toolbar first, through Init.
 */
using UnityEngine;

/// <summary>
/// ステージのUI（ツールバーとメニュー）の管理
/// </summary>
public class UIManager : Singleton<UIManager>
{
	[SerializeField]
	ToolBar toolbar;
	[SerializeField]
	Menu menu;

	public ToolBar GetToolBar { get { return toolbar; } }
	public Menu GetMenu { get { return menu; } }

	/// <summary>
	/// シーンとUIのセット（アイテムはそのまま）
	/// </summary>
	public void Init()
	{
		toolbar.Init();
		menu.Init();
	}
}
