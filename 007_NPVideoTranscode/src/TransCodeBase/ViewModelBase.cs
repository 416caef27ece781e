/*
 * Base class for view models that raise INotifyPropertyChanged. The NotifyChange overloads raise
 * PropertyChanged for one named property or, with a null name, for all properties. The third
 * overload lets the caller report a different sender.
 */
using System;
using System.ComponentModel;

namespace TransCodeBase
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void NotifyChange()
        {
            // With no subscribers the event is null and nothing is raised.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs(null));
            }
        }

        public virtual void NotifyChange(String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public virtual void NotifyChange(Object sender, String propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged.Invoke(sender, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
