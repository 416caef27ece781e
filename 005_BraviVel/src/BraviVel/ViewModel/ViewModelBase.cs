using System;
using System.Linq.Expressions;

namespace BraviVel.ViewModel
{
    /// <summary>
    /// The view models' base: Soft.Core's change notice, and the notice named by a property expression
    /// (() => Property) that the settings and update view models raise. Its XML type name differs from Soft.Core's, so
    /// that a settings class derived from it (PlayHotKey) can be serialized.
    /// </summary>
    [System.Xml.Serialization.XmlType("BraviVelViewModelBase")]
    public class ViewModelBase : Soft.Core.ViewModelBase
    {
        protected string GetMemberName<T>(Expression<Func<T>> property)
        {
            return ((MemberExpression)property.Body).Member.Name;
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            NotifyChange(GetMemberName(property));
        }
    }
}
