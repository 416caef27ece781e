namespace Soft.Controls.UC.Data
{
	/// <summary>
	/// 区域截图工具 页面上绘制的类型
	/// </summary>
	public enum DrawTypes
	{
		/// <summary>
		/// Null and Line are both 0, so they cannot be told apart by value, and ToString may return
		/// either name.
		/// </summary>
		Null = 0,
		/// <summary>
		/// 直线
		/// </summary>
		Line		= 0,
		/// <summary>
		/// 箭头线
		/// </summary>
		ArrowLine	= 1,
		/// <summary>
		/// 实线
		/// </summary>
		SolidLine	= 2,
		/// <summary>
		/// 虚线
		/// </summary>
		ThinDash	= 3,
		CloseDash	= 4,
		Pen			= 5,
		/// <summary>
		/// Line widths, edit commands and font sizes share this enum with the tools, so a switch
		/// must handle them separately.
		/// </summary>
		LineWidth1	= 6,
		LineWidth3	= 7,
		LineWidth6	= 8,
		LineWidth9	= 9,

		Eraser		= 10,
		Text		= 11,
		People		= 12,

		CaseSite	= 13,

		UnDoAll		= 14,
		Undo		= 15,
		Redo		= 16,

		Rectangle	= 17,
		Ellipse		= 18,
		Mosaic		= 19,
		Compass		= 20,

		FontSize20	= 21,
		FontSize12	= 22,
		FontSize8	= 23
	}
}
