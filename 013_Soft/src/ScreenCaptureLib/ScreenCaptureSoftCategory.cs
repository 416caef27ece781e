namespace ScreenCaptureLib
{
    /// <summary>
    /// Member names (None aside) are lower case as they stand, and ToString returns them in that case.
    /// </summary>
    public enum ScreenCaptureSoftCategory
    {
        vcs = 0,
        bravivel = 1,
        ape = 2,
        other = 3,
        None = 4
    }
}
