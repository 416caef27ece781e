/*
 * Contract for a list of marks backed by an observable MarkViewInfo collection, with add and
 * delete-current operations, a delete command and an ItemDeleted event.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace VideoEditCommon
{
    public interface IMarkView
    {
        ObservableCollection<MarkViewInfo> BitsSource { get; }

        void AddItem(MarkViewInfo info);

        void DeleteCurrentItem();

        ICommand DeleteCommand { get; }

        event EventHandler ItemDeleted;
    }
}
