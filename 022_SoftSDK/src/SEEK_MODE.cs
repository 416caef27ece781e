namespace Soft.SDK
{
	/// <summary>
	/// 跳转方式选项
	/// </summary>
	public enum SEEK_MODE
	{
		/// <summary>
		/// The value is pinned at 4, not 3. SM_TIME is 1 and SM_FRAMENUMBER is 2.
		/// </summary>
		SM_UNKNOWN = 0,
		SM_TIME,
		SM_FRAMENUMBER,
		SM_PERCENT = 4,
		/// <summary>
		/// Seek by frame number to a key frame (FileVideoDecoder's FileDecodeSDK.Seek).
		/// </summary>
		KEY_POS
	}
}
