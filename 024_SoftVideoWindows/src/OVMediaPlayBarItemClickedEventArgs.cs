/*
 * Carries the play bar item that was clicked to click handlers; the item is fixed at construction.
 */
namespace Soft.Video.Windows
{
    using System;

    public class OVMediaPlayBarItemClickedEventArgs : EventArgs
    {
        private OVMediaPlayBarItem _clickedItem;

        public OVMediaPlayBarItemClickedEventArgs(OVMediaPlayBarItem clickedItem)
        {
            this._clickedItem = clickedItem;
        }
        
        public OVMediaPlayBarItem ClickedItem
        {
            get { return this._clickedItem; }
        }
    }
}
