using System.Threading;

namespace ScreenCapturing
{
    /// <summary>
    /// The recorder's start signal between its processes, a named auto-reset event. The first recorder creates it and its
    /// window waits on it (OnProgramStarted brings the window back); a recorder started while one runs (the main program
    /// starts it again on each click of its record button) sets it and ends. FrmCopyScreenBraviVel reads the same signal
    /// as AutoResetObj.waitObj, FrmCopyScreenApe as ProcessSignals.Instance.hStoped.
    /// </summary>
    internal sealed class ExitSignalHolder
    {
        public static readonly ExitSignalHolder Instance = new ExitSignalHolder();

        public readonly EventWaitHandle StartedEvent;

        /// <summary>False when another recorder had created the signal already.</summary>
        public readonly bool IsFirstStart;

        private ExitSignalHolder()
        {
            StartedEvent = new EventWaitHandle(false, EventResetMode.AutoReset, "ScreenCapturing.ProgramStarted", out IsFirstStart);
        }

        public static ExitSignalHolder AutoResetObj
        {
            get { return Instance; }
        }

        public EventWaitHandle waitObj
        {
            get { return StartedEvent; }
        }
    }

    internal sealed class ProcessSignals
    {
        public static readonly ProcessSignals Instance = new ProcessSignals();

        public EventWaitHandle hStoped
        {
            get { return ExitSignalHolder.Instance.StartedEvent; }
        }
    }
}
