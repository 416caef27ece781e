namespace Soft.Video.Windows
{
    /// <summary>
    /// The argument of UndistorEventHandler (Events.cs); ucUndistor raises no event, so nothing fills it.
    /// </summary>
    public class UndistorArgument
    {
    }
}
