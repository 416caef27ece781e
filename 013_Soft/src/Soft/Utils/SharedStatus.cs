namespace Soft.Utils
{
	/// <summary>
	/// 信息共享类型状态
	/// </summary>
	public enum SharedStatus : uint
	{
        /// <summary>
        /// 成功
        /// </summary>
		Success						= 0x00000000u,
        /// <summary>
        /// 拒绝访问权限
        /// </summary>
		AccessDenied				= 0x00000002u,
        /// <summary>
        /// 非法
        /// </summary>
		UnknownFailure				= 0x00000008u,
        /// <summary>
        /// 名称无效
        /// </summary>
		InvalidName					= 0x00000009u,
        /// <summary>
        /// 等级无效
        /// </summary>
		InvalidLevel				= 0x0000000Au,
        /// <summary>
        /// 参数无效
        /// </summary>
		InvalidParameter			= 0x00000015u,
        /// <summary>
        /// 重复共享
        /// </summary>
		DuplicateShare				= 0x00000016u,
        /// <summary>
        /// 重定向路径
        /// </summary>
		RedirectedPath				= 0x00000017u,
        /// <summary>
        /// 设备未知
        /// </summary>
		UnknownDevice				= 0x00000018u,
        /// <summary>
        /// 没有找到网络
        /// </summary>
		NetNameNotFound				= 0x00000019u
	}
}
