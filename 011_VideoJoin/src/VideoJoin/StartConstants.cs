namespace VideoJoin
{
    /// <summary>
    /// 单实例运行的事件名：第二次启动时打开它，通知已运行的程序
    /// </summary>
    public static class EventWaitHandleConfig
    {
        public const string AppStarted = "VideoJoin";
    }

    /// <summary>
    /// 程序启动时加入全局原子表的名称，供其他程序查找
    /// </summary>
    public static class AtomStrings
    {
        public const string SupportedOutFile = "SupportedOutFile";
        public const string ErrorLogProController = "ErrorLogProController";
    }

    /// <summary>
    /// 解码 SDK 的注册信息
    /// </summary>
    public static class Bige
    {
        /// <summary>
        /// 注册的客户名：不在仓库中，为空
        /// </summary>
        public const string SDKvv = "";
    }

    /// <summary>
    /// 注册表路径
    /// </summary>
    public static class StringsUtil
    {
        /// <summary>
        /// HKCU 下播放器设置的根
        /// </summary>
        public const string HKCU_PlayerSet_Root = @"SOFTWARE\BraviVel\PlayerSet\";
    }
}
