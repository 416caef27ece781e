namespace Soft.Core.Tasks
{
	/// <summary>
	/// 任务执行状态
	/// </summary>
	public enum TaskStatus
	{
		/// <summary>
		/// 已创建
		/// </summary>
		Created			= 0,
		/// <summary>
		/// 等待执行
		/// </summary>
		WaitingToRun	= 1,
		/// <summary>
		/// 正在执行
		/// </summary>
		Running			= 2,
		/// <summary>
		/// 执行完成
		/// </summary>
		RanToCompletion	= 3,
		/// <summary>
		/// 已取消
		/// </summary>
		Canceled		= 4,
		/// <summary>
		/// 执行失败
		/// </summary>
		Faulted			= 5
	}
}
