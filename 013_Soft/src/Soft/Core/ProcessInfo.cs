namespace Soft.Core
{
    /// <summary>
    /// The name a running video mark editor (QuabeFen) is known by: its single-instance event, through which a second
    /// start hands over to the first, and a global atom that other programs can look for. Written from its caller.
    /// </summary>
    public class ProcessInfo
    {
        public const string CutterWindowName = "QuabeFen";
    }

    /// <summary>The editor's second global atom, added beside ProcessInfo's at start.</summary>
    public class ProcessInfoedit
    {
        public const string CutterWindowName = "QuabeFenEdit";
    }
}
