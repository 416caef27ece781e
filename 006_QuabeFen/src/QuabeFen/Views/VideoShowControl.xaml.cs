/*
 * Code-behind for the video display view; it only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;
using Soft.Language;
using VideoEditCommon;

namespace QuabeFen.Views
{
	/// <summary>
	/// VideoShowControl.xaml 的交互逻辑
	/// </summary>
	public partial class VideoShowControl : UserControl
	{
		public VideoShowControl()
		{
			InitializeComponent();
		}
	}
}
