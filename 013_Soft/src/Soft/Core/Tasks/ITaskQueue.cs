using System;
using System.Collections;
using System.Collections.Generic;

namespace Soft.Core.Tasks
{
	/// <summary>
	/// 任务队列接口
	/// </summary>
	public interface ITaskQueue : IEnumerable<Task>, ICollection, IEnumerable
	{
        /// <summary>
        /// 清空任务
        /// </summary>
        void Clear();
        /// <summary>
		/// 任务是否存在
		/// </summary>
		/// <param name="task">任务</param>
		/// <returns>存在返回true,不存在返回false</returns>
        bool Contains(Task task);
        /// <summary>
		/// 添加任务
		/// </summary>
		/// <param name="task">任务</param>
        void Push(Task task);
        /// <summary>
		/// 访问队列头任务
		/// </summary>
		/// <returns>任务</returns>
        Task Peek();
        /// <summary>
		/// 弹出队列头任务
		/// </summary>
		/// <returns>任务</returns>
         Task Pop();
        /// <summary>
		/// 移除指定任务
		/// </summary>
		/// <param name="task">任务</param>
		/// <returns>存在返回true,不存在返回false</returns>
         bool Remove(Task task);

        /// <summary>
		/// 任务添加处理
		/// </summary>
        event EventHandler<TaskEventArgs> TaskAdded;
        /// <summary>
		/// 任务移除处理
		/// </summary>
        event EventHandler<TaskEventArgs> TaskRemoved;
	}
}
