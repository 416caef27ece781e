/*
 * Maps the space and arrow keys to video playback actions through WPF routed commands. The
 * constructor builds each RoutedUICommand with its key gesture, plus a CommandBinding whose
 * Executed handler forwards to the IVideoControl given at construction. Callers read the bindings
 * from Bindings. The keys only act once a caller adds those bindings to an element's
 * CommandBindings, and then only while keyboard focus is inside that element.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
namespace VideoEditCommon
{
    public class HotKeyControl
    {
        private ICommand _playOrPauseCmd;
        private ICommand _lastFrameCmd;
        private ICommand _nextFrameCmd;
        private ICommand _slowCmd;
        private ICommand _fastCmd;
        private readonly IVideoControl _videoControl;
        /// <summary>
        /// Filled once by InitBindings in the order play/pause, next, previous, slow, fast.
        /// Bindings returns this same list object, so changes made through it change this
        /// instance's bindings.
        /// </summary>
        private List<CommandBinding> _bindings;
        public HotKeyControl(IVideoControl videoControl)
        {
            _videoControl = videoControl;
            // Each instance creates its own command objects, so two HotKeyControl instances never
            // share commands, and each binding only answers to the command created here.
            InitBindings();
        }
        private void InitBindings()
        {
            _bindings = new List<CommandBinding>();

            var gestureCollection = new InputGestureCollection() { new KeyGesture(Key.Space) };
            _playOrPauseCmd = new RoutedUICommand("PlayOrPause", "PlayOrPause", typeof(HotKeyControl),gestureCollection);
            var binding = new CommandBinding(_playOrPauseCmd);
            binding.Executed += new ExecutedRoutedEventHandler(PlayOrPause_Executed);
            _bindings.Add(binding);

            gestureCollection = new InputGestureCollection() { new KeyGesture(Key.Right) };
            _nextFrameCmd = new RoutedUICommand("NextFrame", "NextFrame", typeof(HotKeyControl), gestureCollection);
            binding = new CommandBinding(_nextFrameCmd);
            binding.Executed += new ExecutedRoutedEventHandler(Next);
            _bindings.Add(binding);

            gestureCollection = new InputGestureCollection() { new KeyGesture(Key.Left) };
            _lastFrameCmd = new RoutedUICommand("LastFrame", "LastFrame", typeof(HotKeyControl), gestureCollection);
            binding = new CommandBinding(_lastFrameCmd);
            binding.Executed += new ExecutedRoutedEventHandler(Last);
            _bindings.Add(binding);

            gestureCollection = new InputGestureCollection() { new KeyGesture(Key.Down) };
            _slowCmd = new RoutedUICommand("Slow", "Slow", typeof(HotKeyControl), gestureCollection);
            binding = new CommandBinding(_slowCmd);
            binding.Executed += new ExecutedRoutedEventHandler(Slow);
            _bindings.Add(binding);

            gestureCollection = new InputGestureCollection() { new KeyGesture(Key.Up) };
            // The Up key drives _fastCmd, whose name and handler are both "Speed".
            _fastCmd = new RoutedUICommand("Speed", "Speed", typeof(HotKeyControl), gestureCollection);
            binding = new CommandBinding(_fastCmd);
            binding.Executed += new ExecutedRoutedEventHandler(Speed);
            _bindings.Add(binding);
        }

        public List<CommandBinding> Bindings
        {
            get { return _bindings; }
        }
        private void PlayOrPause_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Acts as a toggle: when IsPlaying is true this passes false (pause), otherwise it
            // passes true (play).
            _videoControl.PlayOrPause(!_videoControl.IsPlaying);
        }
        private void Next(object sender, ExecutedRoutedEventArgs e)
        {
            _videoControl.NextFrame();
        }

        private void Last(object sender, ExecutedRoutedEventArgs e)
        {
            _videoControl.PrevFrame();
        }

        private void Slow(object sender, ExecutedRoutedEventArgs e)
        {
            _videoControl.Slow();
        }

        private void Speed(object sender, ExecutedRoutedEventArgs e)
        {
            _videoControl.Speed();
        }

    }
}
