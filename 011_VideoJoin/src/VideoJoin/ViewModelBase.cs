/*
 * Base for view models that implements INotifyPropertyChanged. Its three NotifyChange overloads
 * raise PropertyChanged for all properties, for one named property, or with a sender chosen by the
 * caller.
 */
namespace VideoJoin
{
    using System.ComponentModel;

    /// <summary>
    /// ViewModel基类。
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// 属性变化时触发.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 手动通知属性被修改.
        /// </summary>
        public virtual void NotifyChange()
        {
            if (PropertyChanged != null)
            {
                // A null property name tells WPF bindings that every property may have changed.
                PropertyChanged(this, new PropertyChangedEventArgs(null));
            }
        }

        /// <summary>
        /// 手动通知属性被修改.
        /// </summary>
        /// <param name="propertyName">属性名称.</param>
        public virtual void NotifyChange(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Lets this object raise a change on behalf of another; handlers see the given sender
        /// rather than this view model.
        /// </summary>
        public virtual void NotifyChange(object sender, string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
