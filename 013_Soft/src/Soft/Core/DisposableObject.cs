using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Soft.Core
{
    /// <summary>
    /// 可释放对象类
    /// </summary>
    [ComVisible(true),       //将公共类型或成员公开给 COM 客户端
    CLSCompliant(true)]
    public abstract class DisposableObject : IDisposable
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        protected DisposableObject() { }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~DisposableObject() { Dispose(false); }

        #region 属性

        /// <summary>
        /// IsDisposed is the only state the base class keeps; Dispose(bool) sets it.
        /// </summary>
        private bool isDisposed = false;
        private bool shouldDispose = false;

        /// <summary>
        /// 是否被释放
        /// </summary>
        public virtual bool IsDisposed { get { return isDisposed; } protected set { isDisposed = value; } }

        /// <summary>
        /// 是否需要被释放
        /// </summary>
        public virtual bool ShouldDispose { get { return shouldDispose; } protected set { shouldDispose = value; } }

        #endregion

        #region 方法

        /// <summary>
        /// 检查是否被释放
        /// </summary>
        protected void CheckDisposed()
        {
            // GetType gives the runtime type, so the exception names the derived class.
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing,
        /// releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // True lets overrides release managed objects too. The finalizer passes false because
            // objects it refers to may already be finalized.
            Dispose(true);

            // After an explicit Dispose the finalizer has nothing left to do, so it is taken off
            // the finalization queue.
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// class is reclaimed by garbage collection.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls, including a later finalizer run, return without effect.
            if (IsDisposed)
                return;

            IsDisposed = true;
        }

        #endregion
    }
}
