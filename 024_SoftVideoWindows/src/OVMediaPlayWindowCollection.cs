/*
 * Read-only indexed view of a player's display windows. The indexer casts the inner list entry and
 * throws ArgumentOutOfRangeException for an index outside the list.
 */
namespace Soft.Video.Windows
{
    using System.Collections;
    using System.ComponentModel;

    /// <summary>
    /// Marks the collection as not meant to be offered as a data-binding source.
    /// </summary>
    [ListBindable(false)]
    public class OVMediaPlayWindowCollection : ReadOnlyCollectionBase
    {
        private OVMediaPlayer owner;

        public OVMediaPlayWindowCollection(OVMediaPlayer owner)
        {
            this.owner = owner;
        }
    
        public OVMediaPlayWindow this[int index]
        {
            get { return (OVMediaPlayWindow)InnerList[index]; }
        }

        internal void Add(OVMediaPlayWindow item)
        {
            
        }

        internal void Remove(OVMediaPlayWindow item)
        {
            
        }
    }
}
