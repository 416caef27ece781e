/*
 * Runs the main window of a video transcoding queue. On load it creates an AddConvertTaskOperator,
 * binds it as DataContext and drives its TransCoderMgr tasks with the start, pause and delete
 * buttons, indexed by the list's selected row. Files arrive by drag-and-drop, through the add-task
 * window, or from another launch: when App.ProgramStarted is signalled, names from a temp file are
 * queued and the window is restored. A single add-task window is opened on FileTaskAddEvent and
 * closed on TaskCompletedEvent. Button states follow the selected task's CoderState, and
 * SetTextColor copies them into the label colours.
 */
namespace NPVideoTranscode
{
 #region

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NPVideoTranscode.Properties;
using BraviVel.Model.Common;
using Soft.Controls.Wpf;
using TransCodeBase;
using TransCodeBase.Settings;
using Timer = System.Windows.Threading.DispatcherTimer;

#endregion

/// <summary>
/// MainWindow.xaml 的交互逻辑
/// </summary>
public partial class MainWindow
{
 #region Fields

 /// <summary>
 /// Null until Window_Loaded runs; every handler that touches the task manager depends on it.
 /// </summary>
 private AddConvertTaskOperator _addTaskOper;

 private AddConvertTask _addTaskWnd;
 /// <summary>
 /// True while the add-task window is open; it blocks a second add-task window and the parameter
 /// dialog.
 /// </summary>
 private bool _isShow;

 /// <summary>
 /// Selected row of lsv, or -1 when none; it is used directly as an index into AddCoderTasks.
 /// </summary>
 private int _index = -1;

 private readonly bool _isMax;

    #endregion

 public MainWindow(bool isMax)
  : base()
 {
  this.InitializeComponent();

  _isMax = isMax;

  // The alternative logo is shown only when the IsShowLogo setting parses as true; the default
  // passed here is "False".
  if (bool.Parse(BraviVel.Model.Common.CustomConfig.CustomModle["IsShowLogo", false.ToString(), false]))
  {
   var str = BraviVel.Model.Common.SkinParam.AppRun + "image/unLimitLogo.png";
   this.imagelogo.Source = BraviVel.Model.Common.ImageCom.BitmapToBitmapSource(str);
  }

  NpLanguage.GetInstance().LanguageChanged += MainWindow_LanguageChanged;
  // Applied once here so the language current at start takes effect without waiting for a change
  // event.
  LanguageChanged();
 }
 private void MainWindow_LanguageChanged(object sender, EventArgs e)
 {
   LanguageChanged();
 }

 private void LanguageChanged()
 {
   if (!NpLanguage.IsLanguageZh)
   {
     var img = new BitmapImage(new Uri("pack://application:,,,/NPVideoTranscode;component/images/white_lsv.png", UriKind.Absolute));
     this.lsv.Background = new ImageBrush(img);
   }
 }

 private readonly SolidColorBrush _txtEnableForegBrush = new SolidColorBrush(Color.FromRgb(255, 251, 240));
 private readonly SolidColorBrush _txtNoEnableForegBrush = new SolidColorBrush(Color.FromRgb(166, 166, 166));

 private void Window_Loaded(object sender, RoutedEventArgs e)
 {
  _addTaskOper = new AddConvertTaskOperator();
  _addTaskOper.FileTaskAddEvent += AddFileTaskWndShow;
  _addTaskOper.TaskCompletedEvent += CloseTaskWndShow;
  this.DataContext = _addTaskOper;

  // A timeout of -1 waits forever, and executeOnlyOnce false keeps the wait registered, so
  // OnProgramStarted runs on a pool thread every time the handle is signalled.
  ThreadPool.RegisterWaitForSingleObject(App.ProgramStarted, OnProgramStarted, null, -1, false);

  Wizard.Container = this;
  // The wizard flag comes from saved configuration; BtnSkip_OnClick clears and saves it.
  Wizard.IsWizard = _addTaskOper.ConfigOper.ParamConfigOper.IsWizard;
  if (Wizard.IsWizard)
  {
   Wizard.RunImportFiles();
  }

  BraviVel.Model.Common.SystemUtils.SetWindowNoCoverToolbar(this);

  if (this._isMax)
  {
    // The pool thread's Invoke queues behind this Loaded handler, so maximizing happens after
    // loading, and going through the toggle keeps btnWindowState checked to match.
    Task.Factory.StartNew(() =>
    {
      this.Dispatcher.Invoke((Action)(() =>
      {
        this.btnWindowState.IsChecked = true;
        this.BtnWindowState_OnClick(null, null);
      }));
    });
  }
 }

 /// <summary>
 /// Runs on a thread-pool thread, so each UI step goes through a dispatcher.
 /// </summary>
 private void OnProgramStarted(object state, bool timeout)
 {
  AcceptVideoMessage();

  Application.Current.Dispatcher.Invoke(new Action(NormalWinState));
 }

 #region 成员方法

 public void AcceptVideoMessage()
 {
  #region 接收同一个文件中的视频文件名，并加入视频转换列表中

  // The file holds one path per line and is deleted after reading, so the same names are not
  // queued twice.
  string path = Path.Combine(Path.GetTempPath(), "defaultMsg.txt");
  if (File.Exists(path))
  {
   string[] files = File.ReadLines(path).ToArray();
   File.Delete(path);

   // Marshalled to the UI thread because the operator is bound to the window.
   Dispatcher.Invoke(new Action(() => _addTaskOper.AddTaskFileCount(files)));
  }

  #endregion
 }

 /// <summary>
 ///   在NPVideoTranscode正常显示在task bar中
 /// </summary>
 private void NormalWinState()
 {
  if (Visibility == Visibility.Hidden)
   Visibility = Visibility.Visible;
  // Queued rather than run inline, so restoring from minimized happens after the visibility and
  // activation steps below.
  Application.Current.Dispatcher.BeginInvoke(new Action(() =>
  {
    if (WindowState == WindowState.Minimized)
    {
      WindowState = WindowState.Normal;
    }
  }));
  if (Visibility != Visibility.Visible)
  {
   Visibility = Visibility.Visible;
   Show();
  }
  Activate();
 }

 private void AddFileTaskWndShow(object sender, EventArgs e)
 {
  Application.Current.MainWindow.Activate();
  // Later events while the window is open only activate the main window.
  if (!_isShow)
  {
   _addTaskWnd = new AddConvertTask();
   _addTaskWnd.AddTaskOper = _addTaskOper;
   _addTaskWnd.Closing += _addTaskWnd_Closing;
   _addTaskWnd.Show();

   _isShow = true;
  }
 }

 private void CloseTaskWndShow(object sender, EventArgs e)
 {
  // Closing raises _addTaskWnd_Closing, which resets _isShow and empties the pending file list.
  _addTaskWnd.Close();

  Focus();
 }

 private void _addTaskWnd_Closing(object sender, CancelEventArgs e)
 {
  _isShow = false;

  // Cleared so the next add-task window starts with no files.
  _addTaskWnd.AddTaskOper.AddFileTaskCollection.Clear();
 }

 /// <summary>
 /// Returns true, disabling Start and Pause, when the selected task is Complete; the callers then
 /// skip their action.
 /// </summary>
 private bool CheckIsComplete()
 {
  if (_addTaskOper.TransCoderMgr.AddCoderTasks[_index].CoderState == TransCoderState.Complete)
  {
   btnStart.IsEnabled = false;
   btnPause.IsEnabled = false;

   return true;
  }

  return false;
 }
 private void btnStart_Click(object sender, RoutedEventArgs e)
 {
  if (_index >= 0)
  {
   if (CheckIsComplete())
   {
    return;
   }

   // Resumes the selected task; afterwards only Pause stays enabled.
   _addTaskOper.TransCoderMgr.CountinueTask(_index);

   btnStart.IsEnabled = false;
   btnPause.IsEnabled = true;

   SetTextColor();
  }
 }

 private void btnPause_Click(object sender, RoutedEventArgs e)
 {
  if (_index >= 0)
  {
   if (CheckIsComplete())
   {
    return;
   }

   _addTaskOper.TransCoderMgr.PauseTask(_index);

   btnStart.IsEnabled = true;
   btnPause.IsEnabled = false;

   SetTextColor();
  }
 }

 private void btnDelete_Click(object sender, RoutedEventArgs e)
 {
  if (_index >= 0)
  {
   // Delete stays enabled after the stop; Start and Pause are turned off.
   _addTaskOper.TransCoderMgr.StopTask(_index);

   btnStart.IsEnabled = false;
   btnPause.IsEnabled = false;

   SetTextColor();
  }
 }

 private void lsv_MouseDown(object sender, MouseButtonEventArgs e)
 {
  // Clearing the selection raises lsv_SelectionChanged, which sets _index to -1.
  lsv.SelectedItem = null;
  btnPause.IsEnabled = false;
  btnStart.IsEnabled = false;
  btnDelete.IsEnabled = false;

  SetTextColor();
 }

 private void SetTextColor()
 {
  // Each label gets the light colour when its button is enabled and grey otherwise.
  txtStart.Foreground = btnStart.IsEnabled ? _txtEnableForegBrush : _txtNoEnableForegBrush;
  txtPause.Foreground = btnPause.IsEnabled ? _txtEnableForegBrush : _txtNoEnableForegBrush;
  txtDele.Foreground = btnDelete.IsEnabled ? _txtEnableForegBrush : _txtNoEnableForegBrush;
 }

 private void lsv_SelectionChanged(object sender, SelectionChangedEventArgs e)
 {
  // For example, a Pause task enables only Start, a Work task only Pause, and a Wait or Complete
  // task neither; Delete is enabled for any selected row.
  _index = lsv.SelectedIndex;
  if (_index >= 0)
  {
   btnDelete.IsEnabled = true;

   if (_addTaskOper.TransCoderMgr.AddCoderTasks[_index].CoderState == TransCoderState.Wait
    || _addTaskOper.TransCoderMgr.AddCoderTasks[_index].CoderState == TransCoderState.Complete)
   {
    btnPause.IsEnabled = false;
    btnStart.IsEnabled = false;
   }

   if (_addTaskOper.TransCoderMgr.AddCoderTasks[_index].CoderState == TransCoderState.Pause)
   {
    btnStart.IsEnabled = true;
    btnPause.IsEnabled = false;
   }

   if (_addTaskOper.TransCoderMgr.AddCoderTasks[_index].CoderState == TransCoderState.Work)
   {
    btnStart.IsEnabled = false;
    btnPause.IsEnabled = true;
   }
  }

  SetTextColor();
 }

 private void btnClose_Click(object sender, RoutedEventArgs e)
 {
  // Asks only once, at the first task that is neither Error nor Complete; answering anything but
  // Yes cancels the exit.
  for (int i = 0; i < _addTaskOper.TransCoderMgr.AddCoderTasks.Count; ++i)
  {
   if (_addTaskOper.TransCoderMgr.AddCoderTasks[i].CoderState != TransCoderState.Error &&
    _addTaskOper.TransCoderMgr.AddCoderTasks[i].CoderState != TransCoderState.Complete)
   {
    if (CMessageBox.Show(NpLanguage.GetText("Tip_ExitFileExist"),
        NpLanguage.GetText("Button_Tip"),
        CMessageBoxButton.YesNo,
        CMessageBoxImage.Question) != CMessageBoxResult.Yes)
    {
     return;
    }

    break;
   }
  }

  if (_addTaskWnd != null)
  {
   _addTaskWnd.Close();
  }
  // Killing the process ends it at once, with no normal shutdown of the application.
  Process.GetCurrentProcess().Kill();
 }

 private void btnMin_Click(object sender, RoutedEventArgs e)
 {
  WindowState = WindowState.Minimized;
 }

 private void btnParam_Click(object sender, RoutedEventArgs e)
 {
   // The modal parameter dialog cannot open while the add-task window is open.
   if (_isShow)
  {
   return;
  }

  var config = new ConfigWnd
  {
    ConfigOper = _addTaskOper.ConfigOper
  };
  config.ShowDialog();
 }

 private void Window_DragOver(object sender, DragEventArgs e)
 {
  // Accepts Explorer file drops or a plain string array, matching the two formats Window_Drop
  // reads.
  if (e.Data.GetDataPresent(DataFormats.FileDrop)
   || e.Data.GetDataPresent(typeof(String[])))
  {
   e.Effects = DragDropEffects.All;
  }
  else
  {
   e.Effects = DragDropEffects.None;
  }

  e.Handled = true;
 }

 private void Window_Drop(object sender, DragEventArgs e)
 {
  object obj = null;
  if (e.Data.GetDataPresent(DataFormats.FileDrop))
  {
   obj = e.Data.GetData(DataFormats.FileDrop);
  }
  else if (e.Data.GetDataPresent(typeof(String[])))
  {
   obj = e.Data.GetData(typeof(String[]));
  }

  // paths is null when the data holds neither format: nothing is added then.
  var paths = obj as String[];
  if (paths != null)
  {
   _addTaskOper.AddTaskFileCount(paths);
  }
 }

 private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
 {
  if (e.Key == Key.Delete)
  {
   Thread.Sleep(10);
   // Acts on the current selection, so it does nothing when _index is -1.
   btnDelete_Click(null, null);
  }
 }

 #endregion

 private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
 {
  if (e.LeftButton == MouseButtonState.Pressed)
  {
    this.DragMove();
  }
 }

 private void BtnSkip_OnClick(object sender, RoutedEventArgs e)
 {
  // Turns the wizard off persistently, and hides the wizard canvas in an open add-task window.
  this._addTaskOper.ConfigOper.ParamConfigOper.IsWizard = false;
  this._addTaskOper.ConfigOper.ParamConfigOper.Save();

   if (this._addTaskWnd != null)
  {
   this._addTaskWnd.SetWizardCanvasHide();
  }
 }

  private void BtnWindowState_OnClick(object sender, RoutedEventArgs e)
  {
    // A null IsChecked is treated like unchecked and restores the normal state.
    if (this.btnWindowState.IsChecked.HasValue)
    {
      if (this.btnWindowState.IsChecked.Value)
      {
        this.WindowState = System.Windows.WindowState.Maximized;
        return;
      }
    }

    this.WindowState = System.Windows.WindowState.Normal;
  }

  private void UIElement_OnMouseDown(object sender, MouseButtonEventArgs e)
  {
    if (e.ClickCount == 2)
    {
      // Toggling a null IsChecked leaves it null, which BtnWindowState_OnClick treats as normal.
      this.btnWindowState.IsChecked = !this.btnWindowState.IsChecked;
      this.BtnWindowState_OnClick(null, null);
    }
  }
 }
}
