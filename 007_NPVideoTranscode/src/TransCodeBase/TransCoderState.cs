namespace TransCodeBase
{
    /// <summary>
    /// State of a conversion job: the scheduler starts Wait jobs, counts Start jobs as running (the main window reads
    /// that state as Work), and leaves Pause, Complete and Error jobs alone.
    /// </summary>
    public enum TransCoderState
    {
        Wait,
        Start,
        Work = Start,
        Pause,
        Complete,
        Error
    }
}
