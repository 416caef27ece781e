/*
 * Read-only list of play bar items with two lookups kept in parallel lists: item names and item
 * types. Add, Remove and Clear change all three lists together, so index i refers to the same item
 * in each. Name and type lookups return the first match, or null.
 */
namespace Soft.Video.Windows
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;

    public class OVMediaPlayBarItemCollection : ReadOnlyCollectionBase
    {
        private OVMediaPlayBar  controlBar;
        private List<OVMediaPlayBarItemType>   typeList;
        /// <summary>
        /// Holds each name as it was when the item was added, so a later change to the control's
        /// Name does not affect lookups.
        /// </summary>
        private StringCollection keyCollection;

        public OVMediaPlayBarItemCollection(OVMediaPlayBar controlBar)
        {
            this.controlBar = controlBar;
            this.keyCollection = new StringCollection();
            this.typeList = new List<OVMediaPlayBarItemType>();
        }

        public OVMediaPlayBarItem this[string name]
        {
            get
            {
                // StringCollection.IndexOf is case-sensitive and returns the first match, so a
                // later item with a duplicate name cannot be reached by name.
                int index = this.keyCollection.IndexOf(name);
                if (index >= 0)
                {
                    return (OVMediaPlayBarItem) base.InnerList[index];
                }
                return null;
            }
        }

        public OVMediaPlayBarItem GetItem(OVMediaPlayBarItemType type)
        {
            int index = this.typeList.IndexOf(type);
            if (index >= 0)
            {
                return (OVMediaPlayBarItem) base.InnerList[index];
            }
            return null;
        }

        /// <summary>
        /// Appending to all three lists in the same call is what keeps their indexes aligned.
        /// </summary>
        protected internal virtual void Add(OVMediaPlayBarItem barItem)
        {
            base.InnerList.Add(barItem);
            this.keyCollection.Add(barItem.Name);
            this.typeList.Add(barItem.ItemType);
        }

        /// <summary>
        /// Only the first item with the name is removed, and its control is not disposed.
        /// </summary>
        protected internal virtual bool Remove(string name)
        {
            int index = this.keyCollection.IndexOf(name);
            if (index >= 0)
            {
                base.InnerList.RemoveAt(index);
                this.keyCollection.RemoveAt(index);
                this.typeList.RemoveAt(index);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each owned control is disposed and detached, so items still referenced elsewhere hold a
        /// null control afterwards.
        /// </summary>
        protected internal void Clear()
        {
            foreach (OVMediaPlayBarItem item in base.InnerList)
            {
                if (item.OwnedControl != null)
                {
                    item.OwnedControl.Dispose();
                    item.OwnedControl = null;
                }
            }
            base.InnerList.Clear();
            this.keyCollection.Clear();
            this.typeList.Clear();
        }
    }
}
