/*
 * Base class for view models: subclasses call NotifyChange to raise PropertyChanged and override
 * Dispose(bool) for cleanup, which the public Dispose invokes with true.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography;

namespace Soft.Core
{
    public class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// 属性Change事件定义.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///发送属性改变的广播
        /// </summary>
        public virtual void NotifyChange()
        {
            // A null property name tells data binding that all properties of the object may have
            // changed.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(null));
        }

        /// <summary>
        ///发送指定属性改变的广播
        /// </summary>
        public virtual void NotifyChange(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        ///发送指定属性改变的广播
        /// </summary>
        public virtual void NotifyChange(object sender, string propertyName)
        {
            // Lets the caller raise the event with another object as sender, such as a child whose
            // property changed.
            if (this.PropertyChanged != null)
                this.PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Blocks the caller until every finalizer already queued has run, after Dispose(true)
            // has returned.
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// override 实现销毁动作
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
