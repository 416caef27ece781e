/*
 * Code-behind for the main window: it builds one MainOperator when the window loads, makes it the
 * DataContext and hands the same instance to the join list control, and most handlers forward to
 * it. Files enter through drag and drop, through the video-info dialog callback, or from another
 * process. For the last route, a wait on App.ProgramStarted reads a temp file of paths, deletes
 * it, adds the paths on the UI thread and brings the window forward. Key presses drive the
 * operator's video control model. Checkbox handlers keep each VideoFile's IsSelected flag matched
 * with the operator's join list. Closing empties the background-image directory and stops an
 * unfinished combine.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using BraviVel.Model.Common;
using Soft.Controls.Wpf;
using Soft.Language;
using Soft.Logging;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using Image = System.Windows.Controls.Image;
using MenuItem = System.Windows.Controls.MenuItem;
using MessageBox = Soft.Controls.Wpf.CMessageBox;
using WindowState = System.Windows.WindowState;

#endregion

namespace VideoJoin
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Holds the localized text for the "Second" key; it is set in the constructor and
        /// refreshed on every language change.
        /// </summary>
        public static String NumStr = "";
        #region   == 变量 ==
        /// <summary>
        /// Stays null until Window_Loaded, so handlers that can run earlier (key up, closing, the
        /// menu items) check it first.
        /// </summary>
        MainOperator _mainOper = null;
        /// <summary>
        /// Read once in Window_Loaded to decide whether the window starts maximized.
        /// </summary>
        readonly bool _isMax;
        /// <summary>
        /// Directory reported by the last GetVideoInfoWindow run; an empty value means closing has
        /// nothing to delete, and each new dialog run overwrites the previous path.
        /// </summary>
        string _imgeBackPath = "";
        /// <summary>
        /// Row under the cursor at the last left-button press; reset before each hit test.
        /// </summary>
        ListBoxItem _dragItem = null;


        #endregion

        #region   == 构造 ==
        public MainWindow(bool isMax)
        {

            // Must run before imagelogo and the other named elements are touched below.
            InitializeComponent();


            _isMax = isMax;
            //logo标志替换
            if (bool.Parse(CustomConfig.CustomModle["IsReplaceLogo", bool.FalseString, false]))
            {

                // Reached only when the IsReplaceLogo setting parses as true; bool.Parse throws if
                // the setting is not True/False text.
                var source = ImageCom.BitmapToBitmapSource("VideoJoin" + "/Resources/LogoPic.png");
                // A null source leaves the logo declared in XAML in place.
                if (source != null) this.imagelogo.Source = source;


            }

            // Calling LanguageChanged right after subscribing fills NumStr before any change event
            // fires.
            NpLanguage.GetInstance().LanguageChanged += MainWindow_LanguageChanged;
            LanguageChanged();
            // PreviewKeyUp tunnels, so the window sees the key before focused child controls do.
            this.PreviewKeyUp += MainWindow_KeyUp;

        }

        void MainWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // Before Window_Loaded, or while no video model exists, keys pass through untouched.
            if (_mainOper != null && _mainOper.VideoControlModel != null)
            {

                // Space passes the opposite of IsPlaying to PlayOrPause, so a playing video gets
                // false and a stopped one gets true.
                if (e.Key == Key.Space)
                {
                    if (_mainOper.VideoControlModel.IsPlaying)
                    {
                        _mainOper.VideoControlModel.PlayOrPause(false);
                    }
                    else
                    {
                        _mainOper.VideoControlModel.PlayOrPause(true);
                    }
                }
                // Left and Right step one frame; Up and Down call Speed and Slow.
                if (e.Key == Key.Right)
                {
                    _mainOper.VideoControlModel.NextFrame();
                }
                if (e.Key == Key.Left)
                {
                    _mainOper.VideoControlModel.PrevFrame();
                }
                if (e.Key == Key.Up)
                {
                    _mainOper.VideoControlModel.Speed();
                }
                if (e.Key == Key.Down)
                {
                    _mainOper.VideoControlModel.Slow();
                }
                // Once a model exists, every key is marked handled here, including keys that match
                // no case, so the bubbling KeyUp does not reach child controls.
                e.Handled = true;
            }

        }

        void MainWindow_LanguageChanged(object sender, EventArgs e)
        {
            LanguageChanged();
        }

        void LanguageChanged()
        {
            MainWindow.NumStr = NpLanguage.GetText("Second");
        }
        #endregion

        #region   == 窗口、视频文件和列表加载 ==
        /// <summary>
        /// 窗口加载
        /// </summary>
        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The operator gets the video view's display control plus two callbacks, which it uses
            // to open the info and export dialogs modally on this thread.
            _mainOper = new MainOperator(this.videoShowControl1.videoDisplay1)
            {
                GetVideoInfoWndEvent = GetVideoInfoWnd,//设置获取视频信息窗口显示的回调
                ExportVideoJoinWndEvent = ExporttVideoJoinWnd,//导出视频信息窗口显示的回调
            };
            // Bindings in the window resolve against the operator from this point on.
            this.DataContext = _mainOper;
            // The join list control shares this instance, so both views change the same
            // collections.
            this.videoJoinList1.MainOper = _mainOper;
            //注册命名管道回调，有视频文件拷过来，播放
            ThreadPool.RegisterWaitForSingleObject(App.ProgramStarted, OnProgramStarted, null, -1, false);

            //快速引导初始化
            Wizard.Container = this;
            // The wizard state comes from saved config; when it is on, the import step starts with
            // an empty argument. BtnSkip_OnClick turns it off.
            Wizard.IsWizard = _mainOper.ConfigProgram.IsWizard;
            if (_mainOper.ConfigProgram.IsWizard)
                Wizard.RunImportFiles("");

            SystemUtils.SetWindowNoCoverToolbar(this);//设置窗口不被wx的放大镜挡住
            // The maximize is posted from a worker task back to the dispatcher, so it runs after
            // Loaded returns. Setting the toggle before calling its handler keeps the button and
            // WindowState in agreement.
            if (_isMax)
            {
                //最大化初始化
                Task.Factory.StartNew(() => this.Dispatcher.Invoke(new Action(() =>
                {
                    this.btnWindowState.IsChecked = true;
                    BtnWindowState_OnClick(null, null);
                })));
            }

        }

        /// <summary>
        /// 当收缩到任务
        ///放大 待命的线程
        /// </summary>
        void OnProgramStarted(Object state, bool timeout)
        {

            // Runs on a thread-pool thread each time App.ProgramStarted is signalled, because the
            // wait was registered with an infinite timeout and is not one-shot.
            AcceptVideoMessage();
            // Restoring the window touches UI state, so it is marshalled to the dispatcher.
            Application.Current.Dispatcher.Invoke(new Action(NormalWinState));
        }

        /// <summary>
        /// 处理 应该播放文件的消息
        /// </summary>
        public void AcceptVideoMessage()
        {
            // The handover file sits in the temp directory with one path per line.
            String path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "VideoJoinClient.txt");
            if (File.Exists(path))
            {
                // ToArray reads to the end and releases the file before the delete; deleting it
                // stops the next signal from replaying the same paths.
                string[] files = File.ReadLines(path).ToArray();
                File.Delete(path);

                // Invoke is synchronous, so the list is updated on the UI thread before this
                // thread-pool call returns.
                Dispatcher.Invoke(new Action(() => AddVideosToJoin(files)));
            }
        }

        private void AddVideosToJoin(string[] files)
        {
            // AddFileToListView returning true means the files were already listed (no new file);
            // then the selection is rebuilt to exactly the handed-over files and export starts straight away.
            if (_mainOper.AddFileToListView(files))//无新增则勾选
            {
                // Unchecking select-all and running its handler clears IsSelected on every file
                // and removes each JoinData from the join list.
                this.xcbSelectAll.IsChecked = false;
                XcbSelectAll_OnClick(xcbSelectAll, null);
                try
                {
                    // Matching uses exact string equality on FullName, so a path written with
                    // different case or form does not match.
                    foreach (VideoFile vfFile in _mainOper.ListVideoFiles)
                    {
                        if (files.Any(t => vfFile.FullName == t))
                        {
                            vfFile.IsSelected = true;
                            _mainOper.AddJoinListData(vfFile.JoinData);
                        }
                    }
                    // Any exception from the selection loop or the export command is logged at
                    // Info level and swallowed.
                    _mainOper.ExportJoinFileCmd.Execute(null);
                }
                catch (Exception ex)
                {
                    SoftLogger.Logger.Info(ex.Message);
                }
            }

        }

        /// <summary>
        /// 当收缩到任务栏时，右键点击添加ctl参数文件使程序放在最前端
        /// </summary>
        void NormalWinState()
        {
            // A window hidden to the tray is made visible before it is restored.
            if (this.Visibility == Visibility.Hidden)
                this.Visibility = Visibility.Visible; //显示主窗口
            // BeginInvoke queues the restore from minimized, so it runs after this method returns.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                //从任务栏里恢复窗口大小
                if (this.WindowState == WindowState.Minimized)
                {
                    this.WindowState = WindowState.Normal;
                }
            }));
            //从托盘里恢复窗口显示
            if (this.Visibility != Visibility.Visible)
            {
                this.Visibility = Visibility.Visible;
                Show();
            }
            this.Activate();

        }
        #endregion

        #region   == 窗口事件 ==

        /// <summary>
        /// 获取视频信息窗口显示的回调
        /// </summary>
        void GetVideoInfoWnd(object obj, EventArgs e)
        {

            // Only a List<string> of paths opens the dialog; any other argument is ignored.
            List<string> files = obj as List<string>;
            if (files != null)
            {
                GetVideoInfoWindow getVideoInfoWindow = new GetVideoInfoWindow(files, _mainOper);
                // After the modal dialog closes, its image directory is kept for cleanup at
                // closing and its file list replaces the operator's list as a whole.
                getVideoInfoWindow.ShowDialog();
                _imgeBackPath = getVideoInfoWindow.VideoImagebackPath;
                _mainOper.ListVideoFiles = getVideoInfoWindow.ListVideoFiles;
            }
        }

        /// <summary>
        /// 导出视频合并窗口显示的回调
        /// </summary>
        void ExporttVideoJoinWnd(object obj, EventArgs e)
        {
            // The export window is owned by the application's main window, and ShowDialog blocks
            // until it closes.
            ExportProgressWindow wndExportVideoJoin = new ExportProgressWindow
            {
                MainOper = _mainOper,
                Owner = Application.Current.MainWindow
            };
            wndExportVideoJoin.ShowDialog();
        }
        /// <summary>
        /// 窗口拖动事件
        /// </summary>
        private void MainWindow_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                // WPF's DragMove throws unless the left button is down, which the check above
                // ensures.
                this.DragMove();
            }
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            // Close raises Closing synchronously, so the cleanup runs first; Kill then ends the
            // process even while the registered wait and other threads remain.
            Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// 最小化
        /// </summary>
        private void btnMin_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }
        /// <summary>
        /// 设置视频路径
        /// </summary>
        private void BtnSetVideopath_OnClick(object sender, RoutedEventArgs e)
        {
            SystemConfig systemConfig = new SystemConfig(_mainOper);
            systemConfig.ShowDialog();

        }

        private void Listview1_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Mirrors the list's SelectedIndex, which is -1 when nothing is selected.
            _mainOper.SelectIndex = listview1.SelectedIndex;
        }


        private void Listview1_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Resets the index to -1, which the double-click handler treats as no row.
            _mainOper.SelectIndex = -1;
        }

        /// <summary>
        /// 双击选中行，执行 播放
        /// </summary>
        private void Listview1_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

            Point hitPoint = e.GetPosition(listview1);
            HitTestResult hitTestResult = VisualTreeHelper.HitTest(listview1, hitPoint);

            // Double-clicks on empty space or on a row's checkbox do not start playback.
            if (hitTestResult == null) return;
            if (VisualUtils.FindVisualParent<CheckBox>(hitTestResult.VisualHit) != null) return;
            if (_mainOper.SelectIndex < 0 || sender is CheckBox) return;
            // The index goes straight into ListVideoFiles, so the list view must show that
            // collection in the same order.
            string fileName = _mainOper.ListVideoFiles[_mainOper.SelectIndex].FullName;
            _mainOper.VideoControlModel.OpenPlay(fileName);
            this.videoShowControl1.Focus();


        }

        private void ListView_DragOver(object sender, DragEventArgs e)
        {
            // Accepts both shell file drops and plain string[] payloads; anything else shows the
            // no-drop cursor.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent(typeof(string[])))
                e.Effects = DragDropEffects.All;
            else
                e.Effects = DragDropEffects.None;
            e.Handled = true;
        }

        private void ListView_Drop(object sender, DragEventArgs e)
        {
            Object filesObj = null;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                filesObj = e.Data.GetData(DataFormats.FileDrop);
            else if (e.Data.GetDataPresent(typeof(string[])))
                filesObj = e.Data.GetData(typeof(string[]));
            // files is null when neither format is present, and it is passed on as is.
            string[] files = filesObj as string[];
            _mainOper.AddFileToListView(files);
        }
        #endregion

        #region   == 关闭窗口 ==
        /// <summary>
        /// 关闭窗口清空图片背景
        /// </summary>
        private void MainWindow_OnClosing(object sender, CancelEventArgs e)
        {
            // Files are deleted one at a time, so a failure is logged and the rest are still
            // removed; the directory itself is kept.
            if (_imgeBackPath != string.Empty)
            {

                foreach (string str in Directory.GetFileSystemEntries(_imgeBackPath))
                {
                    try
                    {
                        File.Delete(str);
                    }
                    catch (Exception ex)
                    {
                        SoftLogger.Logger.Info(ex.Message);
                    }
                }
            }
            // A combine that has not finished is stopped before the window closes.
            if (_mainOper != null&&!_mainOper.IsComplete)
            {
                _mainOper.CloseVideoCombine();
            }
        }
        #endregion

        private void CheckBoxEx_OnClick(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            // The row's join data travels in the checkbox Tag; other senders are ignored.
            if (checkBox == null || !(checkBox.Tag is VideoJoinBackData)) { return; }
            VideoJoinBackData data = checkBox.Tag as VideoJoinBackData;

            if (checkBox.IsChecked != null && (bool)checkBox.IsChecked)
            {
                _mainOper.AddJoinListData(data);

            }
            else
            {
                // Unchecking removes the data only when it is present in ListJoinData.
                if (_mainOper.ListJoinData.Contains(data))
                    _mainOper.ListJoinDataRemove(data);
            }
        }

        private void XcbSelectAll_OnClick(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null) { return; }
            if ((checkBox.IsChecked != null && (bool)checkBox.IsChecked))
            {

                // Only files that are not yet selected are added, so files already selected do not
                // add their JoinData twice.
                for (int i = 0; i < _mainOper.ListVideoFiles.Count; i++)
                {
                    if (!_mainOper.ListVideoFiles[i].IsSelected)
                    {
                        _mainOper.ListVideoFiles[i].IsSelected = true;
                        _mainOper.AddJoinListData(_mainOper.ListVideoFiles[i].JoinData);
                    }
                }

            }
            else
            {

                // Unchecking clears every file and removes its JoinData straight from
                // ListJoinData.
                for (int i = 0; i < _mainOper.ListVideoFiles.Count; i++)
                {
                    _mainOper.ListVideoFiles[i].IsSelected = false;
                    _mainOper.ListJoinData.Remove(_mainOper.ListVideoFiles[i].JoinData);
                }

            }
        }

        /// <summary>
        /// 把视频添加到视频合并点击
        /// </summary>
        private void RightClickGuide_OnClick(object sender, RoutedEventArgs e)
        {
            // The wizard's index becomes the selection, so the queue command acts on the row the
            // wizard points at.
            _mainOper.SelectIndex = Wizard.Index;
            _mainOper.AddVideJoinQueueCmd.Execute(null);
        }


        private void BtnSkip_OnClick(object sender, RoutedEventArgs e)
        {
            // Turning off the wizard is saved right away.
            _mainOper.ConfigProgram.IsWizard = false;
            _mainOper.ConfigProgram.SaveCmd.Execute(null);
        }

        /// <summary>
        /// 鼠标左键按下
        ///  设置被拖拽的项 
        /// </summary>
        private void Listview1_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A second click does not start a drag, so the double-click handler can still play the
            // row.
            if (sender is XButton || e.ClickCount > 1) return;
            Point hitPoint = e.GetPosition(listview1);

            HitTestResult hitTestResult = VisualTreeHelper.HitTest(listview1, hitPoint);
            if (hitTestResult == null) return;
            if (VisualUtils.FindVisualParent<CheckBox>(hitTestResult.VisualHit) != null) return;
            _dragItem = null;
            // Walks up from the hit visual to the containing row; rows whose content is not a
            // VideoFile start no drag.
            _dragItem = VisualUtils.FindVisualParent<ListBoxItem>(hitTestResult.VisualHit);
            if (_dragItem == null) return;
            if (_dragItem.Content == null) return;
            VideoFile file = _dragItem.Content as VideoFile;


            if (file != null)
            {
                // Selecting first fires SelectionChanged, which updates SelectIndex before the
                // drag.
                this.listview1.SelectedItem = file;
                DataObject dataContent = new DataObject(file);
                // DoDragDrop blocks until the drop ends and carries the VideoFile object itself as
                // data.
                DragDrop.DoDragDrop(listview1, dataContent, DragDropEffects.Copy);
            }
        }

        ///<summary>
        /// 设置窗口最大化或还原
        ///</summary>
        private void BtnWindowState_OnClick(object sender, RoutedEventArgs e)
        {
            // A null IsChecked counts as unchecked and restores the normal size.
            if (this.btnWindowState.IsChecked != null && (bool)this.btnWindowState.IsChecked)
            {
                this.WindowState = WindowState.Maximized;
            }
            else
            {
                this.WindowState = WindowState.Normal;
            }
        }

        /// MainWindow 标题栏鼠标左键双击
        private void UIElement_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {

                // Negating a nullable bool leaves null as null, which the handler treats as normal
                // size.
                this.btnWindowState.IsChecked = !this.btnWindowState.IsChecked;
                BtnWindowState_OnClick(null, null);
            }
        }

        /// <summary>
        /// 视频合并列表右键菜单,清空与删除
        /// </summary>
        private void MenuItemClear_OnClick(object sender, RoutedEventArgs e)
        {
            if (_mainOper != null)
            {
                // The clear/delete context menu runs DeleSelectCmd.
                _mainOper.DeleSelectCmd.Execute(null);
            }
        }

        /// <summary>
        ///  视频合并列表右键菜单,添加到视频
        /// </summary>
        private void MenuItemAdd_OnClick(object sender, RoutedEventArgs e)
        {
            if (_mainOper != null)
            {
                // Queues the current selection for joining, with the same command the wizard step
                // uses.
                _mainOper.AddVideJoinQueueCmd.Execute(null);
            }
        }
    }
}
