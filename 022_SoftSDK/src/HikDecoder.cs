namespace Soft.SDK
{
    /// <summary>
    /// 流类型
    /// </summary>
    public enum HikStreamType
    {
        // 海康头4HKH开头未加密
        FourHKH = 0,
        // 含系统头 IMKH 开头，需去掉12个字节
        IMKH = 1,
    }


    /// <summary>
    /// 流头类型
    /// </summary>
    public enum HikStreamHeadType
    {
        /// <summary> 无头 </summary>
        NONE = 0,
        /// <summary> 流头 4HKH 开头 </summary>
        FourHKH = 1,
        /// <summary> 流头 4MSH 开头 </summary>
        FourMSH = 2,
        /// <summary> 流头 IMKH 开头 </summary>
        IMKH = 3,
    }
}
