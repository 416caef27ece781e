using System.Resources;

namespace BraviVel
{
    /// <summary>
    /// The program's text table (Resources.resx): the library update's messages.
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager Manager = new ResourceManager("BraviVel.Resources", typeof(Resources).Assembly);

        public static string GetString(string name)
        {
            return Manager.GetString(name);
        }
    }
}
