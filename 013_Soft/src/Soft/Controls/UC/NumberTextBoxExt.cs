using System.Windows.Forms;

namespace Soft.Controls.UC
{
	/// <summary>
	/// 数字输入框：IpInputTextbox 的一段，Index 为其在地址中的序号（1 到 4）
	/// </summary>
	public class NumberTextBoxExt : TextBox
	{
		public int Index { get; set; }
	}
}
