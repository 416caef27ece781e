/*
 * Base for view models: raises PropertyChanged for one named property, for all properties, or on
 * behalf of another sender, and does nothing while no handler is subscribed.
 */
namespace VideoEditCommon
{
    public class ViewModelBase : System.ComponentModel.INotifyPropertyChanged
    {
        #region INotifyProperty defn

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public virtual void NotifyChange()
        {
            if (PropertyChanged != null)
            {
                // A null property name tells WPF bindings that every property of the object may
                // have changed.
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(null));
            }
        }

        public virtual void NotifyChange(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        public virtual void NotifyChange(object sender, string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
