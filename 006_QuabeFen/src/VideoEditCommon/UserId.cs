namespace VideoEditCommon
{
    /// <summary>The brandings that Common.UseId selects (App.SetDotColor: 0 混搭, 1 V2.7, 2 V.100).</summary>
    public enum UserId
    {
        配置0 = 0,
        Id延光 = 1,
        Idtorvevan = 2
    }
}
