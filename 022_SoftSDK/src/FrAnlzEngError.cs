namespace Soft.SDK
{
    /// <summary> 人脸分析引擎错误码定义 </summary>
    public enum FrAnlzEngError
    {
        /// <summary> 没有错误！ </summary>
        FRANLZE_NOERROR = 0,

        /// <summary> 功能失败！ </summary>
        FRANLZE_FAIL = -1,

        /// <summary> 没有授权密钥！ </summary>
        FRANLZE_NOKEY = -2,

        /// <summary> 授权的版本不够！ </summary>
        FRANLZE_NOLISENCE = -3,

        /// <summary> 无效的参数！ </summary>
        FRANLZE_INVALID_PARAM = -4,

        /// <summary> 内存分配失败！ </summary>
        FRANLZE_NOT_ENOUGH_MEM = -5,

        /// <summary> 当前图象无人脸！ </summary>
        FRANLZE_NOFACE = -6,

        /// <summary> 请求的功能在当前的授权版本中没有。 </summary>
        FME_NOFEATURE = -7
    }
}
