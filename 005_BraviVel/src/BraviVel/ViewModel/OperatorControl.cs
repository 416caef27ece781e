/*
 * Adds shared operations to ObjectControl over its ControlData items: notifying all items and
 * itself, removing one item, and collecting the items an operation should act on from the current
 * object and the selection.
 */
using System.Runtime.CompilerServices;
using BraviVel.Model.Common;
using Soft.Controls.Wpf;

namespace BraviVel.ViewModel
{
    public abstract class OperatorControl : ObjectControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ResourceNotify()
        {
            // A null item collection only skips the items; the control itself is still notified.
            if (_objectControlS != null)
            {
                foreach (var item in _objectControlS)
                    item.NotifyChange();
            }
            NotifyChange();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DelectObject(ControlData data)
        {
            // Runs while data is still in the collection, before it is removed.
            SetCurrentSimpleDel(data);
            ObjectControlS.Remove(data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ControlDataCollection GetSelectList()
        {
            if (CurrentObject == null)
            {
                // No current object shows a warning and returns null, so callers must check for
                // null.
                CMessageBox.Show(MsgTextCom.MsgContentStr22, MsgTextCom.MsgCaptionStr1, CMessageBoxButton.OK, CMessageBoxImage.Asterisk);
                return null;
            }
            var objLst = new ControlDataCollection();

            // Three selected items give all three; zero or one selected gives only the current
            // object, even if the single selection is a different item.
            if(SelectedObjectControlS.Count>1)
            {
                foreach (var item in this.SelectedObjectControlS)
                {                 
                    objLst.Add(item);
                }
            }
            else
            {
                objLst.Add(_currentObject);
            }
            // Clearing here means a second call returns just the current object.
            this.SelectedObjectControlS.Clear();
            return objLst;
        }
    }
}
