namespace Soft.SDK
{
	/// <summary>
	/// 视频制式枚举
	/// </summary>
	public enum VideoStandard
	{
		/// <summary>
		/// vsPal is 0, so it is the default for an unset field.
		/// </summary>
		vsPal,
		vsNtsc
	}
}
