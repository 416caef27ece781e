using Soft.SDK;

namespace Soft.VideoBase
{
    #region VoidDelegates

    /// <summary>
    /// 回调委托 SnapedCallback 用于通知抓拍过程的完成
    /// </summary>
    public delegate void SnapedCallback();
    #endregion
}
