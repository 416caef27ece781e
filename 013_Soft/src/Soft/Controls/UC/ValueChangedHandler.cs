using System.Windows.Forms;

namespace Soft.Controls.UC
{
	/// <summary>
	/// 值改变事件
	/// </summary>
	/// <param name="sender">事件发送者</param>
	/// <param name="value">设置的值</param>
	public delegate void ValueChangedHandler(object sender, decimal  value);
}
