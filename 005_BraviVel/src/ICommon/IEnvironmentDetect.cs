namespace ICommon
{
    /// <summary>
    /// 运行环境检测
    /// </summary>
    public interface IEnvironmentDetect
    {
        /// <summary>
        /// Checks the runtime environment; it has no result value.
        /// </summary>
        void Detect();
    }
}
