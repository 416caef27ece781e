/*
 * Modal window that runs a mark-merge job. The view model is started from the constructor or from
 * SetVideoMarkWindow. A failed start makes the window close itself once loaded, and closing stops
 * the model if one exists.
 */
using QuabeFen.Properties;
using Soft.Language;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace QuabeFen.Views
{
	/// <summary>
	/// VideoMarkWindow.xaml 的交互逻辑
	/// </summary>
	public partial class VideoMarkWindow : Window,VideoEditCommon.IWindow,VideoEditCommon.IVideoMark
	{
		private VideoEditCommon.VideoMarkMergerVideoModel _vmvm = null;
		private bool _isSuccess = false;
		public VideoMarkWindow(VideoEditCommon.VideoMarkMergerEventArgs args, DateTime date)
		{
			InitializeComponent();
			Loaded += VideoMarkWindow_Loaded;
			Closing += VideoMarkWindow_Closing;
			// With null arguments no model is created and _isSuccess stays false, so the Loaded
			// handler closes the window immediately.
			if(args==null)
				return;
			_vmvm = new VideoEditCommon.VideoMarkMergerVideoModel(this, date);
			_isSuccess = _vmvm.Start(args);
			DataContext = _vmvm;
		}

		public void SetVideoMarkWindow(VideoEditCommon.VideoMarkMergerEventArgs args, DateTime date)
		{
			_vmvm = new VideoEditCommon.VideoMarkMergerVideoModel(this, date);
			_isSuccess = _vmvm.Start(args);
			DataContext = _vmvm;
		}

		void VideoMarkWindow_Closing(object sender, CancelEventArgs e)
		{
			if (_vmvm != null)
			{
				_vmvm.Stop();
			}
		}

		private void VideoMarkWindow_Loaded(object sender, RoutedEventArgs e)
		{
			if (!_isSuccess)
			{
				Close();
			}
		}
	}
}
