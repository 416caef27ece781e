/*
 * Collects pairs of item type and control through the nested Mappings object, which writes into
 * the builder's private dictionary. Build then asks the play bar to create an item for each pair,
 * keeps the non-null results in a new collection and empties the pending pairs.
 */
namespace Soft.Video.Windows
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class OVMediaPlayBarItemBuilder : IDisposable
    {
        private OVMediaPlayBar _playBar;
        private OVMediaPlayBarItemMappings _mappings;
        /// <summary>
        /// Keyed by item type, so each type can be mapped once; Dictionary.Add throws
        /// ArgumentException when a type is added twice.
        /// </summary>
        private Dictionary<OVMediaPlayBarItemType, Control> _itemCtls;

        public OVMediaPlayBarItemBuilder(OVMediaPlayBar playBar)
        {
            _playBar = playBar;
            _itemCtls = new Dictionary<OVMediaPlayBarItemType, Control>();
        }

        public OVMediaPlayBarItemMappings Mappings
        {
            get
            {
                if (_mappings == null)
                {
                    _mappings = new OVMediaPlayBarItemMappings(this);
                }
                return _mappings;
            }
        }

        public OVMediaPlayBarItemCollection Build()
        {
            OVMediaPlayBarItemCollection results = new OVMediaPlayBarItemCollection(_playBar);
            // The order of items in the result follows the dictionary's enumeration order.
            foreach (OVMediaPlayBarItemType type in _itemCtls.Keys)
            {
                OVMediaPlayBarItem item = _playBar.CreateItem(type, _itemCtls[type]);
                if (item != null)
                    results.Add(item);
            }
            // Because pending pairs are cleared, a second Build with no new mappings returns an
            // empty collection.
            _itemCtls.Clear();
            return results;
        }

        /// <summary>
        /// Only the pending mappings are cleared; no controls are disposed.
        /// </summary>
        public void Dispose()
        {
            Mappings.Clear();
        }

        public class OVMediaPlayBarItemMappings
        {
            private OVMediaPlayBarItemBuilder _builder;

            internal OVMediaPlayBarItemMappings(OVMediaPlayBarItemBuilder builder)
            {
                _builder = builder;
            }

            public void Add(OVMediaPlayBarItemType itemType, Control ownedControl)
            {
                _builder._itemCtls.Add(itemType, ownedControl);
            }

            public void Clear()
            {
                _builder._itemCtls.Clear();
            }
        }
    }
}
