/*
 * Base for view models that raises PropertyChanged on request, with overloads for all properties,
 * one named property, or a different sender.
 */
using System.ComponentModel;

namespace CaseAssistant
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void NotifyChange()
        {
            if ( PropertyChanged != null )
            {
                // A null property name tells WPF bindings that every property of the sender may
                // have changed.
                PropertyChanged.Invoke( this, new PropertyChangedEventArgs( null ) );
            }
        }

        public virtual void NotifyChange( string propertyName )
        {
            if ( PropertyChanged != null )
            {
                PropertyChanged.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
            }
        }

        /// <summary>
        /// Lets a view model report a change on behalf of another object.
        /// </summary>
        public virtual void NotifyChange( object sender, string propertyName )
        {
            if ( PropertyChanged != null )
            {
                PropertyChanged.Invoke( sender, new PropertyChangedEventArgs( propertyName ) );
            }
        }
    }
}
