namespace Soft.Video.Windows
{
    #region 代理声明

    /// <summary>
    /// ClearBlock代理
    /// </summary>
    /// <param name="args"></param>
    public delegate void ClearBlockFuncEventHandler(ClearBlockArgument args);

    /// <summary>
    /// ClearNoise代理
    /// </summary>
    /// <param name="args"></param>
    public delegate void ClearNoiseFuncEventHandler(ClearNoiseArgument args);

    /// <summary>
    /// ColorBanlacne代理
    /// </summary>
    /// <param name="args"></param>
    public delegate void ColorBanlanceEvenhandler(ColorBanlanceArgument args);

    /// <summary>
    /// Fog代理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public delegate void ReFogEventHandler(object sender, ReFogArgument args);

    /// <summary>
    /// Undistor代理
    /// </summary>
    /// <param name="args"></param>
    public delegate void UndistorEventHandler(UndistorArgument args);

    /// <summary>
    /// Blur代理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public delegate void BlurEventHandler(object sender, BlurArgument args);

    #endregion
}
