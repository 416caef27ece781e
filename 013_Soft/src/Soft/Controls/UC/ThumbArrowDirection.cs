namespace Soft.Controls.UC
{
	/// <summary>
	/// 箭头方向
	/// </summary>
	public enum ThumbArrowDirection
	{
		/// <summary>
		/// 没有箭头
		/// </summary>
		None,
		/// <summary>
		/// 左
		/// </summary>
		Left,
		/// <summary>
		/// 右
		/// </summary>
		Right,
		/// <summary>
		/// 上
		/// </summary>
		Up,
		/// <summary>
		/// 下
		/// </summary>
		Down,
		/// <summary>
		/// 左右
		/// </summary>
		LeftRight,
		/// <summary>
		/// 上下
		/// </summary>
		UpDown
	}
}
