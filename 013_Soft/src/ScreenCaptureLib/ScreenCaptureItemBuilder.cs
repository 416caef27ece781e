/*
 * Builds the set of capture-toolbar items from controls and tool strip items registered by type,
 * and holds small helpers shared by the capture library. A ScreenCaptureItemMapping writes
 * type-to-control pairs into a builder's two dictionaries. Build then asks the ScreenCaptureBase
 * to wrap each pair and stores the results in a ScreenCaptureItemCollection, which finds items by
 * name or by type. HardwareAcceleration toggles two DirectX registry values, and the remaining
 * classes are event arguments carrying a frame, a check state, a consumed item or an error
 * description.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ScreenCaptureLib
{
    public class ScreenCaptureItemBuilder
    {
        #region Member field

        /// <summary>
        /// The bar whose factory methods create every item; the built collection is tied to it.
        /// </summary>
        private readonly ScreenCaptureBase controlBar = null;

        private ScreenCaptureItemMapping mapping;
        private Dictionary<ScreenCaptureItemType, Control> itemCtls = null;
        private Dictionary<ScreenCaptureItemType, ToolStripItem> itemStrip = null;

        #endregion

        #region Ctor
        public ScreenCaptureItemBuilder(ScreenCaptureBase captureBase)
        {
            this.controlBar = captureBase;

            // Both dictionaries start empty; the public setters let callers replace them outright.
            this.itemCtls = new Dictionary<ScreenCaptureItemType, Control>();
            this.itemStrip = new Dictionary<ScreenCaptureItemType, ToolStripItem>();
        }
        #endregion

        #region Properties

        public Dictionary<ScreenCaptureItemType, Control> ItemCtls
        {
            get { return itemCtls; }
            set { itemCtls = value; }
        }

        public Dictionary<ScreenCaptureItemType, ToolStripItem> ItemStrip
        {
            get { return itemStrip; }
            set { itemStrip = value; }
        }
        #endregion

        #region Method
        /// <summary>
        /// Wraps every registered Control first, then every ToolStripItem, through the bar's
        /// factory methods. Pairs for which the factory returns null are left out. Within each
        /// group, the dictionary's enumeration order decides item order.
        /// </summary>
        public ScreenCaptureItemCollection Build()
        {
            ScreenCaptureItemCollection builder = new
                ScreenCaptureItemCollection(this.controlBar);

            ScreenCaptureItem captureItem = null;
            foreach (ScreenCaptureItemType item in itemCtls.Keys)
            {
                captureItem = this.controlBar.CreateItem(item, this.itemCtls[item]);
                if (captureItem != null)
                {
                    // The type is stamped on the item here so the collection can find it by type.
                    captureItem.ItemType = item;
                    builder.Add(captureItem);
                }
            }

            foreach (ScreenCaptureItemType item in itemStrip.Keys)
            {
                captureItem = this.controlBar.CreateToolStripItem(item, this.itemStrip[item]);
                if (captureItem != null)
                {
                    captureItem.ItemType = item;
                    builder.Add(captureItem);
                }
            }
            return builder;
        }
        #endregion
    }

    #region Collection
    /// <summary>
    /// Keeps three lists aligned by index: the items, their names and their types. Add and Remove
    /// update all three together, so an index found in one list selects the same item in the
    /// others.
    /// </summary>
    public class ScreenCaptureItemCollection : System.Collections.ReadOnlyCollectionBase
    {
        #region Field
        private ScreenCaptureBase controlBar;
        //用于保存工具栏项目类型的集合
        private List<ScreenCaptureItemType> itemTypeCollection;

        //用于保存工具栏名称的集合
        private System.Collections.Specialized.StringCollection _typeCollection;
        #endregion

        #region Constructors

        ///<summary>
        ///Initializes a new ScreenCaptureItemCollection.
        ///</summary>
        ///<param name="controlBar">The ScreenCaptureBase that this collection belongs to.</param>
        public ScreenCaptureItemCollection(ScreenCaptureBase controlBar)
        {
            this.controlBar = controlBar;
            _typeCollection = new System.Collections.Specialized.StringCollection();
            itemTypeCollection = new List<ScreenCaptureItemType>();
        }
        #endregion

        #region Properities
        public ScreenCaptureItem this[string name]
        {
            get
            {
                // Returns the first item with this name, or null. Add accepts duplicate names, but
                // only the first is reachable here.
                int index = _typeCollection.IndexOf(name);
                if (index >= 0)
                    return ((ScreenCaptureItem)InnerList[index]);
                return null;
            }
        }
        #endregion

        #region methods
        public ScreenCaptureItem GetItem(ScreenCaptureItemType type)
        {
            // Finds an item by type in the same way, returning the first match or null.
            int index = itemTypeCollection.IndexOf(type);
            if (index >= 0)
                return ((ScreenCaptureItem)InnerList[index]);
            return null;
        }

        protected internal virtual void Add(ScreenCaptureItem barItem)
        {
            InnerList.Add(barItem);
            // The name is captured when the item is added, so renaming an item later leaves this
            // lookup on the old name.
            _typeCollection.Add(barItem.Name);
            itemTypeCollection.Add(barItem.ItemType);
        }

        protected internal virtual bool Remove(string name)
        {
            // Removes the first item with this name from all three lists, and returns false if no
            // name matches.
            int index = _typeCollection.IndexOf(name);
            if (index >= 0)
            {
                InnerList.RemoveAt(index);
                _typeCollection.RemoveAt(index);
                itemTypeCollection.RemoveAt(index);
                return true;
            }
            return false;
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Fills a builder's dictionaries. The overload chosen by the argument's static type decides
    /// whether Build later uses CreateItem or CreateToolStripItem for it.
    /// </summary>
    public class ScreenCaptureItemMapping
    {
        private ScreenCaptureItemBuilder builder;
        public ScreenCaptureItemMapping(ScreenCaptureItemBuilder builder)
        {
            this.builder = builder;
        }
        public void Add(ScreenCaptureItemType itemType, Control ownedControl)
        {
            // Dictionary.Add throws ArgumentException if this type is already registered in the
            // same dictionary.
            builder.ItemCtls.Add(itemType, ownedControl);
        }
        public void Add(ScreenCaptureItemType itemType, ToolStripItem ownedControl)
        {
            builder.ItemStrip.Add(itemType, ownedControl);
        }
    }

    /// <summary>
    /// Writes the DirectDraw EmulationOnly and Direct3D SoftwareOnly values under
    /// HKEY_LOCAL_MACHINE. Open sets both to 0 and Close sets both to 1.
    /// </summary>
    public static class HardwareAcceleration
    {
        #region Constants

        private const string regKeyD3DPath = @"SOFTWARE\Microsoft\Direct3D\Drivers";

        private const string regKeyDDPath = @"SOFTWARE\Microsoft\DirectDraw";

        #endregion

        #region Member fields
        private static Microsoft.Win32.RegistryKey regKeyDD = null;
        private static Microsoft.Win32.RegistryKey regKeyD3D = null;
        #endregion

        #region Constructors

        /// <summary>
        /// 静态构造函数
        /// </summary>
        static HardwareAcceleration()
        {
            //打开DirectX 目录
            try
            {
                // CreateSubKey opens the key for writing and creates it if absent. Writing to this
                // hive usually needs administrator rights; on failure the error is logged and the
                // field stays null.
                regKeyDD = Microsoft.Win32.Registry.LocalMachine.
                    CreateSubKey(regKeyDDPath);
            }
            catch (Exception ex)
            {
                Soft.Core.LogPrinter.Write(ex.Message);
            }

            //打开Direct3D 目录
            try
            {
                regKeyD3D = Microsoft.Win32.Registry.LocalMachine.
                    CreateSubKey(regKeyD3DPath);
            }
            catch (Exception ex)
            {
                Soft.Core.LogPrinter.Write(ex.Message);
            }
        }



        #endregion

        #region Methods

        public static void Open()
        {
            try
            {
                // Each value is written in its own try block, so a failure on one key still lets
                // the other be set. A key left null by the static constructor ends up as an
                // exception that is only logged.
                regKeyDD.SetValue("EmulationOnly", 0);
            }
            catch (Exception ex)
            {
                LogWrite(ex);
            }
            try
            {
                regKeyD3D.SetValue("SoftwareOnly", 0);
            }
            catch (Exception ex)
            {
                LogWrite(ex);
            }
        }

        public static void Close()
        {
            try
            {
                // Mirrors Open with 1 in place of 0, using the same per-key error handling.
                regKeyDD.SetValue("EmulationOnly", 1);
            }
            catch (Exception ex)
            {
                LogWrite(ex);
            }

            try
            {
                regKeyD3D.SetValue("SoftwareOnly", 1);
            }
            catch (Exception ex)
            {
                LogWrite(ex);
            }
        }

        private static void LogWrite(Exception ex)
        {
            // One message text serves failures from both Open and Close.
            Soft.Core.LogPrinter.Write("Open/Disable hardware acceleration raise error: {0}",
            ex.Message);
        }
        #endregion
    }

    /// <summary>
    /// Carries one buffered item from FrameBuffer to its Consumed handlers.
    /// </summary>
    public class ConsumerEventArgs<T> : EventArgs
    {
        private T data;
        public T Data
        {
            get { return data; }
        }
        public ConsumerEventArgs(T data)
        {
            this.data = data;
        }
    }
    public class CheckedEventArgs : EventArgs
    {
        private bool isChecked;
        public CheckedEventArgs(bool check)
        {
            this.isChecked = check;
        }
        public bool IsChecked
        {
            get { return isChecked; }
        }
    }
    #region class NewFrameEventArgs
    /// <summary>
    /// 新图像帧的事件
    /// </summary>
    public class NewFrameEventArgs : EventArgs
    {
        #region Member fields
        /// <summary>
        /// Holds the caller's bitmap reference, so handlers share that same object with the sender.
        /// </summary>
        private System.Drawing.Bitmap _frame = null;
        #endregion

        #region Constructors
        /// <summary>
        /// 构造函数
        /// </summary>
        public NewFrameEventArgs(System.Drawing.Bitmap frame)
        {
            this._frame = frame;
        }
        #endregion

        #region Properties

        /// <summary>
        /// 得到图像帧
        /// </summary>
        public System.Drawing.Bitmap Frame
        {
            get
            {
                return _frame;
            }
        }

        #endregion
    }
    #endregion

    public class VideoSourceErrorEventArgs : EventArgs
    {
        private string description;
        public VideoSourceErrorEventArgs(string description)
        {
            this.description = description;
        }
        public string Description
        {
            get { return description; }
        }
    }
}
