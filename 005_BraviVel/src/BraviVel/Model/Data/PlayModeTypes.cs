namespace BraviVel.Model.Data
{
    /// <summary>
    /// How the play list goes on after a file ends; stored in the settings as its number (0 to 4).
    /// </summary>
    public enum PlayModeTypes
    {
        SinglePlay,
        OrderPlay,
        RandomPlay,
        SingleLoopPlay,
        OrderLoopPlay
    }
}
