namespace Soft.Net.Properties
{
    /// <summary>
    /// The library's messages.
    /// </summary>
    internal static class Resources
    {
        internal static string FileNameCannotChange
        {
            get { return "The file name of a connection cannot be changed."; }
        }

        internal static string FileConnectionAlreadyOpened
        {
            get { return "The file connection is already opened."; }
        }
    }
}
