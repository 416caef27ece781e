/*
 * Maps keys to playback actions on an IVideoControl. The constructor builds five routed commands,
 * each with one key gesture, and pairs each with a CommandBinding whose Executed handler forwards
 * to the video control. The bindings are only collected in the Bindings list. They take effect
 * once a caller adds them to a WPF element's CommandBindings, because nothing in this class
 * attaches them. The class is marked obsolete with a note that its shortcuts stop working easily.
 */
using System.Windows;
using System.Windows.Input;

namespace VideoJoin
{
    [System.Obsolete("快捷键易失效不用此方法")]
    public class HotKeyControl
    {
        #region Private Member

        /// <summary>
        /// 快捷事件方法定义
        /// </summary>
        private ICommand _playOrPauseCmd;
        private ICommand _lastFrameCmd;
        private ICommand _nextFrameCmd;
        private ICommand _slowCmd;
        private ICommand _fastCmd;
        /// <summary>
        /// 当前的视频窗口指针
        /// </summary>
        private readonly IVideoControl _videoControl;
        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="videoControl"></param>
        public HotKeyControl(IVideoControl videoControl)
        {
            // The control that all five commands act on; it is stored before the bindings are
            // built.
            _videoControl = videoControl;
            
            // Called from the constructor, so Bindings is never null after construction.
            InitBindings();
        }
        
        private void InitBindings()
        {

            #region 注册窗口快捷事件

            // Each call builds a fresh list and adds five bindings to it, one per key.
            _bindings = new System.Collections.Generic.List<CommandBinding>();

            // Space toggles play and pause; the gesture is stored on the command itself, so it is
            // active wherever the binding is in scope.
            var temp = new InputGestureCollection(new[] { new KeyGesture(Key.Space) });
            _playOrPauseCmd = new RoutedUICommand(@"暂停/继续播放", @"暂停/继续播放", typeof(HotKeyControl), temp);
            var cb = new CommandBinding(_playOrPauseCmd);
            cb.Executed += PlayOrPause_Executed;
            _bindings.Add(cb);

            // Right arrow steps one frame forward.
            temp = new InputGestureCollection(new[] { new KeyGesture(Key.Right) });
            _nextFrameCmd = new RoutedUICommand(@"下一帧(暂停状态下)", @"下一帧(暂停状态下)", typeof(HotKeyControl), temp);
            cb = new CommandBinding(_nextFrameCmd);
            cb.Executed += Next;
            _bindings.Add(cb);

            // Left arrow steps one frame back.
            temp = new InputGestureCollection(new[] { new KeyGesture(Key.Left) });
            _lastFrameCmd = new RoutedUICommand(@"上一帧(暂停状态下)", @"上一帧(暂停状态下)", typeof(HotKeyControl), temp);
            cb = new CommandBinding(_lastFrameCmd);
            cb.Executed += Last;
            _bindings.Add(cb);

            // Down arrow lowers the playback speed and Up arrow below raises it.
            temp = new InputGestureCollection(new[] { new KeyGesture(Key.Down) });
            _slowCmd = new RoutedUICommand(@"降速播放", @"降速播放", typeof(HotKeyControl), temp);
            cb = new CommandBinding(_slowCmd);
            cb.Executed += Slow;
            _bindings.Add(cb);

            temp = new InputGestureCollection(new[] { new KeyGesture(Key.Up) });
            _fastCmd = new RoutedUICommand(@"加速播放", @"加速播放", typeof(HotKeyControl), temp);
            cb = new CommandBinding(_fastCmd);
            cb.Executed += Speed;
            _bindings.Add(cb);

            #endregion

        }

        #region property

        private System.Collections.Generic.List<CommandBinding> _bindings;

        /// <summary>
        /// Callers must add these to an element's CommandBindings for the keys to work.
        /// </summary>
        public System.Collections.Generic.List<CommandBinding> Bindings
        {
            get { return _bindings; }
        }

        #endregion
        

        #region 快捷键处理方法

        /// <summary>
        /// 暂停或继续
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void PlayOrPause_Executed(object sender, ExecutedRoutedEventArgs e)
        {

            // Passes the opposite of the current state: false while playing, true while not
            // playing.
            this._videoControl.PlayOrPause(!this._videoControl.IsPlaying);

        }

        /// <summary>
        /// 下一帧
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Next(object sender, ExecutedRoutedEventArgs e)
        {

            // The frame step is left entirely to the video control; the playing state is not
            // checked here.
            this._videoControl.NextFrame();
            
        }

        /// <summary>
        /// 上一帧
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Last(object sender, ExecutedRoutedEventArgs e)
        {
            this._videoControl.PrevFrame();
            
        }

        /// <summary>
        /// 慢速
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Slow(object sender, ExecutedRoutedEventArgs e)
        {
            this._videoControl.Slow();
        }

        /// <summary>
        /// 加速
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Speed(object sender, ExecutedRoutedEventArgs e)
        {
            this._videoControl.Speed();
        }

        #endregion

    }
}
