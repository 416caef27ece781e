namespace Soft.SDK
{
	/// <summary>
	/// 目标视频文件类型枚举
	/// </summary>
	public enum TargetVideoType
	{
		AVI = 0,
		WMV = 1,
		FLV = 2,
		/// <summary>
		/// 1000 keeps this entry clear of the format codes 0–2 that can be added to.
		/// </summary>
		TRANSFER_ORIGINAL = 1000
	}
}
