/*
 * Menu item data types derived from ObjectControl; the checked variant adds only an IsCheckable
 * property, and that property always returns true.
 */
using System;

namespace BraviVel.ViewModel
{
    public class NormalMenuItemControlData : ObjectControl
    {
    }

    public class IsCheckedMenuItemControlData : ObjectControl
    {
        public Boolean IsCheckable
        {
            get
            {
                return true;
            }
        }
    }
}
