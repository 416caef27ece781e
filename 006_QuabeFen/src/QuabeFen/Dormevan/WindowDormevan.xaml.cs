/*
 * Hosts the video editor window. The constructor builds the main view model around the container's
 * display control, registers its hotkeys and wires callbacks so the model can read or clear the
 * marker slider's fragments and rectangles. On load it opens the path passed in.
 * AcceptVideoMessage opens a path handed over through a text file in the temp folder.
 */
using QuabeFen.Ape;
using Soft.Controls.Wpf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using Soft.Language;
using VideoEditCommon;
using System.IO;
using QuabeFen.Properties;
using QuabeFen.Views;


namespace QuabeFen.Dormevan
{
	/// <summary>
	/// WindowDormevan.xaml 的交互逻辑
	/// </summary>
	public partial class WindowDormevan : Window, VideoEditCommon.IWindow
	{
		private readonly MainWindowViewModel _mainViewModel;
		private readonly string _videoPath;
		public WindowDormevan(string videoPath)
		{
			// Set before InitializeComponent and the view model; LoadDotColor switches on this
			// value, where 1 picks its second color set.
			VideoEditCommon.Common.UseId = 1;
			_videoPath = videoPath;
			InitializeComponent();
			// This must follow InitializeComponent, because the Container field is only assigned
			// when the XAML loads.
			_mainViewModel = new MainWindowViewModel(Container.VideoshowControl.DisplayControl, this, new ConfigWindow());
			this.CommandBindings.AddRange(_mainViewModel.VideoControl.HotKeyCtrl.Bindings);
			this.DataContext = _mainViewModel;
			_mainViewModel.VideoControlModel.FragmentsCallbackEvent = FragmentCallBack;
			Container.markerSlider1.DataContext = _mainViewModel.VideoControlModel;
			_mainViewModel.VideControlModel.OpenFileEvent = OpenFileCallBack;
			_mainViewModel.VideControlModel.ClearSelectedRectangle = ClearSelectedRectangle;
		}

		private void ClearSelectedRectangle(Rectangle rec)
		{
			this.Container.markerSlider1.Clear(rec);
		}

		private List<Fragment> FragmentCallBack()
		{
			// Off the UI thread, the slider is read through a synchronous Dispatcher.Invoke, which
			// fills fs before returning.
			if(!CheckAccess())
			{
				List<Fragment> fs = null;
				Dispatcher.Invoke(new Action(() => fs = Container.markerSlider1.Fragments));
				return fs;
			}
			else
				return Container.markerSlider1.Fragments;
		}


		public void AcceptVideoMessage()
		{
			// The message file is deleted right after reading, so a message is handled at most
			// once. The path inside is opened only if it names an existing file, and opening runs
			// on the UI thread.
			var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), BaseUtil.VideoEditTxt);
			if(File.Exists(path))
			{
				var filepath = File.ReadAllText(path);
				File.Delete(path);
				if(!string.IsNullOrEmpty(filepath) && File.Exists(filepath))
				{
					Dispatcher.Invoke(new Action(() => _mainViewModel.OperationModel.OpenPlay(filepath)));
				}
			}
		}

		private void OpenFileCallBack(string url)
		{
			// Opening any new file clears every marker from the slider.
			Container.markerSlider1.Clear();
		}

		private void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
		{
			if(_videoPath != string.Empty)
			{
				_mainViewModel.OperationModel.OpenPlay(_videoPath);
			}
		}

		private void LoadStyleResource()
		{
			var dics = new List<string>()
			{
				BaseUtil.GeneralName,
				BaseUtil.StyleProgressWindowName,
				BaseUtil.StyleButtonName,
				BaseUtil.StyleTrackName,
				BaseUtil.StyleFontFamilyName,
				BaseUtil.StyleCheckBoxName,
				BaseUtil.StyleScrollBarName,
				BaseUtil.StyleComboBoxName,
				BaseUtil.StyleWindowName,
				BaseUtil.StyleWindowName,
				BaseUtil.StyleCustomControlName,
				BaseUtil.StyleSliderName,
				BaseUtil.StyleTextBoxName,
				BaseUtil.StyleToggleButtonName,
				BaseUtil.StyleProgressName,
				BaseUtil.StyleDateTimeName
			};
			// The query is lazy, so each dictionary loads as the loop reaches it and is merged in
			// list order. Later dictionaries take precedence for duplicate keys.
			var resources = from dic in dics select (ResourceDictionary)Application.LoadComponent(new Uri(dic, UriKind.Relative));
			foreach(var item in resources)
			{
				Application.Current.Resources.MergedDictionaries.Add(item);
			}
			dics.Clear();
		}

		private void LoadDotColor()
		{
			switch(VideoEditCommon.Common.UseId)
			{
				case 0:

					BaseUtil.ThumbColor = System.Windows.Media.Color.FromArgb(255, 30, 33, 45);
					BaseUtil.ThumbDownColor = System.Windows.Media.Color.FromArgb(255, 251, 41, 92);
					BaseUtil.ConcernColor = System.Windows.Media.Color.FromArgb(255, 53, 129, 189);
					break;
				// Cases 1 and 2 set identical colors. The thumb-down color differs only by alpha
				// 225 instead of 255, so it is slightly translucent. Any other id leaves the
				// colors unchanged.
				case 1:
					BaseUtil.ThumbColor = System.Windows.Media.Color.FromArgb(255, 250, 161, 45);
					BaseUtil.ThumbDownColor = System.Windows.Media.Color.FromArgb(225, 250, 161, 45);
					BaseUtil.ConcernColor = System.Windows.Media.Color.FromArgb(255, 250, 161, 45);
					break;
				case 2:
					BaseUtil.ThumbColor = System.Windows.Media.Color.FromArgb(255, 250, 161, 45);
					BaseUtil.ThumbDownColor = System.Windows.Media.Color.FromArgb(225, 250, 161, 45);
					BaseUtil.ConcernColor = System.Windows.Media.Color.FromArgb(255, 250, 161, 45);
					break;
			}
		}
	}
}
