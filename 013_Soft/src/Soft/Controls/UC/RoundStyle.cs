namespace Soft.Controls.UC
{
	/// <summary>
	/// 端点样式
	/// </summary>
	public enum RoundStyle
	{
		/// <summary>
		/// 正常
		/// </summary>
		 None,
		/// <summary>
		/// 两侧都是圆角
		/// </summary>
		 All,
		/// <summary>
		/// 左侧是圆角
		/// </summary>
		 Left,
		/// <summary>
		/// 右侧是圆角（水平滚动条和左右调节按钮使用）
		/// </summary>
		 Right, 
		/// <summary>
		/// 顶部是圆角（垂直滚动条和上下调节按钮使用）
		/// </summary>
		 Top, 
		/// <summary>
		/// 底部是圆角
		/// </summary>
		 Bottom, 
		/// <summary>
		/// 底部左侧是圆角
		/// </summary>
		 BottomLeft,
		/// <summary>
		/// 底部右侧是圆角
		/// </summary>
		 BottomRight
	}
}
