namespace Soft.Controls.UC
{
	/// <summary>
	/// 显示标签
	/// </summary>
	/// <param name="value">值</param>
	public delegate void ShowMarkEventHandler(int value);
}
