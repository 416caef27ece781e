namespace ICommon
{
    /// <summary>
    /// 网络连通检测
    /// </summary>
    public interface IPingNet
    {
        /// <summary>
        /// Returns true when the address answers.
        /// </summary>
        bool PingIp(string ipAddress);
    }
}
