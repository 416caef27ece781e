namespace Soft.Controls.UC
{
	/// <summary>
	/// 按钮状态
	/// </summary>
	public enum ControlState
	{
		/// <summary>
		/// 正常
		/// </summary>
		Normal,
		/// <summary>
		/// 高亮显示
		/// </summary>
		Hover,
		/// <summary>
		/// 按下
		/// </summary>
		Pressed,
		/// <summary>
		/// 有焦点
		/// </summary>
		Focused
	}
}
