/*
 * Maps five keyboard keys to video playback actions: Space toggles play and pause, Right and Left
 * step one frame forward or back, Down calls Slow and Up calls Speed. The constructor builds one
 * RoutedUICommand per action, each with a single KeyGesture, and a CommandBinding whose Executed
 * handler forwards to the IVideoControl passed in. The caller must add the Bindings list to an
 * element's CommandBindings before the keys have any effect.
 */
using System.Collections.Generic;
using System.Windows.Input;

namespace QuabeFen
{
    public class HotKeyControl
    {
        private ICommand _playOrPauseCmd;
        private ICommand _lastFrameCmd;
        private ICommand _nextFrameCmd;
        private ICommand _slowCmd;
        private ICommand _fastCmd;
        /// <summary>
        /// Read only when a command executes, so a null control is not caught at construction and
        /// fails on the first key press instead.
        /// </summary>
        private IVideoControl _videoControl;
        private List<CommandBinding> _bindings;

        public HotKeyControl(IVideoControl videoControl)
        {
            _videoControl = videoControl;

            InitBindings();
        }

        private void InitBindings()
        {
            _bindings = new List<CommandBinding>();

            // A fresh gesture collection is created for each command, so each command carries only
            // its own key.
            InputGestureCollection inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.Space));
            _playOrPauseCmd = new RoutedUICommand("PlayOrPause", "PlayOrPause", typeof(HotKeyControl), inputs);
            CommandBinding playOrPauseBinding = new CommandBinding(_playOrPauseCmd);
            playOrPauseBinding.Executed += PlayOrPause_Executed;
            _bindings.Add(playOrPauseBinding);

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.Right));
            _nextFrameCmd = new RoutedUICommand("NextFrame", "NextFrame", typeof(HotKeyControl), inputs);
            CommandBinding nextBinding = new CommandBinding(_nextFrameCmd);
            nextBinding.Executed += Next;
            _bindings.Add(nextBinding);


            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.Left));
            _lastFrameCmd = new RoutedUICommand("lastFrame", "lastFrame", typeof(HotKeyControl), inputs);
            CommandBinding lastBinding = new CommandBinding(_lastFrameCmd);
            lastBinding.Executed += Last;
            _bindings.Add(lastBinding);



            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.Down));
            _slowCmd = new RoutedUICommand("Slow", "Slow", typeof(HotKeyControl), inputs);
            CommandBinding slowBinding = new CommandBinding(_slowCmd);
            slowBinding.Executed += Slow;
            _bindings.Add(slowBinding);



            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.Up));
            _fastCmd = new RoutedUICommand("Fast", "Fast", typeof(HotKeyControl), inputs);
            CommandBinding fastBinding = new CommandBinding(_fastCmd);
            fastBinding.Executed += Speed;
            _bindings.Add(fastBinding);

        }

        /// <summary>
        /// Returns the live list rather than a copy, so changes the caller makes to it alter the
        /// bindings held here.
        /// </summary>
        public List<CommandBinding> Bindings
        {
            get
            {
                return _bindings;
            }
        }

        private void PlayOrPause_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Passes the negation of the current state, so Space starts playback when stopped and
            // pauses it when playing.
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
