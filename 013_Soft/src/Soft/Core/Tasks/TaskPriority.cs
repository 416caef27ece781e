using System.Runtime.Serialization;

namespace Soft.Core.Tasks
{
	/// <summary>
	/// 任务级别
	/// </summary>
	[DataContract]
	public enum TaskPriority
	{
		/// <summary>
		/// 普通
		/// </summary>
		[EnumMember]
		Normal	= 0,
		/// <summary>
		/// 高级
		/// </summary>
		[EnumMember]
		High	= 1
	}
}
