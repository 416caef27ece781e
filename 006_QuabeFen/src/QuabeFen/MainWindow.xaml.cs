/*
 * Hosts the video editor's main window. It builds the main view model from the display control, a
 * config window and itself, and binds the view model's hotkeys. It wires view-model callbacks to
 * the marker slider so fragments are read and selection rectangles are cleared on it. A
 * thread-pool wait on App.ProgramStarted lets another launch hand over a file path through a temp
 * text file, which is then opened and the window restored. Window state follows a toggle button or
 * a title double-click, and closing forwards to the view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Shapes;
using QuabeFen.Views;
using VideoEditCommon;
using BraviVel.Model.Common;

namespace QuabeFen
{
    public partial class MainWindow : Window, IWindow
    {
        readonly MainWindowViewModel _mainViewModel;

        /// <summary>
        /// When true, the window is maximized once it has loaded; see MainWindow_OnLoaded.
        /// </summary>
        readonly bool _isMax;
        public MainWindow(bool isMax)
        {
            InitializeComponent();
            _isMax = isMax;
            _mainViewModel = new MainWindowViewModel(Container.VideoshowControl.DisplayControl, this, new ConfigWindow());
            CommandBindings.AddRange(_mainViewModel.VideoControl.HotKeyCtrl.Bindings);
            DataContext = _mainViewModel;
            _mainViewModel.VideoControlModel.FragmentsCallbackEvent =
                new VideoControlViewModel.FragmentsCallbackEventHandler(FragmentCallBack);
            Container.markerSlider1.DataContext = _mainViewModel.VideoControlModel;
            _mainViewModel.VideControlModel.OpenFileEvent = new VideoControlViewModel.OpenFileEventHandler(OpenFileCallBack);
            _mainViewModel.VideControlModel.ClearSelectedRectangle = ClearSelectedRectangle;

            // 接收外部消息
            ThreadPool.RegisterWaitForSingleObject(App.ProgramStarted, OnProgramStarted, null, -1, false);
            Closing += MainWindow_Closing;

            // This stays false when the config value is missing or is not a valid bool, so the
            // logo is loaded only for an explicit true.
            bool isUseLogo = false;
            var parseResult = bool.TryParse(CustomConfig.CustomModle[ExInfoConfig.IsUseVideoscopeLogo,
                                            bool.FalseString], out isUseLogo);
            if (isUseLogo)
            {
                var logoPath = ExInfoConfig.LogoName;

                imagelogo.Source = Common.BitmapToBitmapSource(logoPath);
                
            }
        }

        void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            _mainViewModel.Close();
        }

        void OpenFileCallBack(string url)
        {
            Container.markerSlider1.Clear();
        }

        void ClearSelectedRectangle(Rectangle rec)
        {
            Container.markerSlider1.Clear(rec);
        }

        List<Fragment> FragmentCallBack()
        {
            // Dispatcher.Invoke runs synchronously, so fs is filled on the UI thread before it is
            // returned to the calling worker thread.
            if (!CheckAccess())
            {
                List<Fragment> fs = null;
                Dispatcher.Invoke(new Action(() =>
                    {
                        fs = Container.markerSlider1.Fragments;
                    }));
                return fs;
            }
            else
            {
                return Container.markerSlider1.Fragments;
            }
        }

        /// <summary>
        /// This runs on a thread-pool thread each time App.ProgramStarted is signaled, because the
        /// wait has an infinite timeout and is not one-shot; window changes must therefore go
        /// through the Dispatcher.
        /// </summary>
        void OnProgramStarted(object state, bool timeout)
        {
            AcceptVideoMessage();
            Dispatcher.Invoke(new Action(() =>
            {
                WindowState = WindowState.Normal;
            }));
        }

        /// <summary>
        /// 接收外部消息并判断是否打开外部文件
        /// </summary>
        public void AcceptVideoMessage()
        {
            var txtPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), BaseUtil.VideoEditTxt);
            if (File.Exists(txtPath))
            {
                // The file is deleted right after reading so the same request is not opened twice;
                // an empty or nonexistent path is ignored.
                var filepath = File.ReadAllText(txtPath);
                File.Delete(txtPath);
                if (!string.IsNullOrEmpty(filepath) && File.Exists(filepath))
                {
                    var files = new[] { filepath };
                    Dispatcher.Invoke(new Action(() => _mainViewModel.OperationModel.OpenPlay(filepath)));
                }
            }
        }

        private void BtnWindowState_OnClick(object sender, RoutedEventArgs e)
        {
            // A null IsChecked falls back to Normal. The double-click toggle keeps null as null,
            // because !null is null.
            if (btnWindowState.IsChecked.HasValue)
            {
                if (btnWindowState.IsChecked.Value)
                {
                    WindowState = WindowState.Maximized;
                }
                else
                {
                    WindowState = WindowState.Normal;
                }
            }
            else
            {
                WindowState = WindowState.Normal;
            }
        }

        private void UIElement_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                btnWindowState.IsChecked = !btnWindowState.IsChecked;
                BtnWindowState_OnClick(null, null);
            }
        }

        private void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            Common.SetWindowNoCoverToolbar(this);
            if (_isMax)
            {
                // Invoking from a pool thread means the maximize can only run once the UI thread
                // is free, which is after this Loaded handler has returned.
                Task.Factory.StartNew(() => Dispatcher.Invoke(new Action(() =>
                {
                    btnWindowState.IsChecked = true;
                    BtnWindowState_OnClick(null, null);
                })));
            }
        }

    }
}
