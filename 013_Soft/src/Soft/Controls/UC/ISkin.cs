using System.Windows.Forms;

namespace Soft.Controls.UC
{
	/// <summary>
	/// 皮肤接口
	/// </summary>
	public interface ISkin
	{
		/// <summary>
		/// 应用到控件上
		/// </summary>
		/// <param name="control">控件</param>
		void Apply(Control control);
	}
}
