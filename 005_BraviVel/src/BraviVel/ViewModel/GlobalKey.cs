namespace BraviVel.ViewModel
{
    #region 键值
    /// <summary>
    /// 键值
    /// </summary>
    public enum KeyFlags
    {
        /// <summary>
        /// These values combine with bitwise OR, so Ctrl+Shift is 0x2 | 0x4 = 0x6. There is no
        /// Flags attribute, so a combined value prints as a number.
        /// </summary>
        MOD_None = 0x0,
        MOD_ALT = 0x1,
        MOD_CONTROL = 0x2,
        MOD_SHIFT = 0x4,
        MOD_WIN = 0x8,
    }
    #endregion

    #region 外壳变更通知事件
    /// <summary>
    /// 外壳变更通知事件
    /// </summary>
    public enum SHChangeNotifyEventID : long
    {
        /// <summary>
        /// All of the events have occurred.
        /// </summary>
        SHCNE_ALLEVENTS = 0x7FFFFFFF,

        /// <summary>
        /// An association in the registry has changed. 
        /// </summary>
        SHCNE_ASSOCCHANGED = 0x8000000,

        /// <summary>
        /// The attributes of an item or folder have changed. 
        /// </summary>
        SHCNE_ATTRIBUTES = 0x0800,
        /// <summary>
        /// A nonfolder item has been created.
        /// </summary>

        SHCNE_CREATE = 0x00000002,
        /// <summary>
        /// A nonfolder item has been deleted.
        /// </summary>

        SHCNE_DELETE = 0x00000004,
        /// <summary>
        /// A drive has been added.
        /// </summary>

        SHCNE_DRIVEADD = 0x00000100,
        /// <summary>
        /// A drive has been added and the Shell should create a new window for the drive.
        /// </summary>

        SHCNE_DRIVEADDGUI = 0x00010000,

        /// <summary>
        /// A drive has been removed. 
        /// </summary>
        SHCNE_DRIVEREMOVED = 0x00000080,


        /// <summary>
        /// The amount of free space on a drive has changed.
        /// </summary>
        SHCNE_FREESPACE = 0x00040000,

        /// <summary>
        /// Storage media has been inserted into a drive.
        /// </summary>
        SHCNE_MEDIAINSERTED = 0x00000020,
        /// <summary>
        /// Storage media has been removed from a drive. 
        /// </summary>
        SHCNE_MEDIAREMOVED = 0x00000040,

        /// <summary>
        /// A folder has been created.
        /// </summary>
        SHCNE_MKDIR = 0x00000008,

        /// <summary>
        /// A folder on the local computer is being shared via the network. 
        /// </summary>
        SHCNE_NETSHARE = 0x00000200,
        /// <summary>
        /// A folder on the local computer is no longer being shared via the network. 
        /// </summary>
        SHCNE_NETUNSHARE = 0x00000400,

        /// <summary>
        /// A folder has been renamed.
        /// </summary>
        SHCNE_RENAMEFOLDER = 0x00020000,
        /// <summary>
        ///  A nonfolder item has been renamed.  
        /// </summary>
        SHCNE_RENAMEITEM = 0x00000001,

        /// <summary>
        /// A folder has been removed. 
        /// </summary>
        SHCNE_RMDIR = 0x00000010,

        /// <summary>
        /// The computer has disconnected from a server. 
        /// </summary>
        SHCNE_SERVERDISCONNECT = 0x00004000,

        /// <summary>
        /// The contents of an existing folder have changed, but the folder still exists and has not been renamed.  
        /// </summary>
        SHCNE_UPDATEDIR = 0x00001000,

        /// <summary>
        /// An image in the system image list has changed.
        /// </summary>
        SHCNE_UPDATEIMAGE = 0x00008000,

        /// <summary>
        /// An existing nonfolder item has changed, but the item still exists and has not been renamed.
        /// </summary>
        SHCNE_UPDATEITEM = 0x00002000,

        /// <summary>
        /// This is the union of the per-item events above: 0x20000 | 0x2000 | 0x1000 | 0x800 | 0x1F
        /// covers renaming a folder, updating an item or directory, attributes, and creating,
        /// deleting or renaming items and folders.
        /// </summary>
        SHCNE_DISKEVENTS = 0x0002381F,

        /// <summary>
        /// This is the union of association, free-space, image-list and drive or media events, plus
        /// bit 0x04000000, which has no member in this enum.
        /// </summary>
        SHCNE_GLOBALEVENTS = 0x0C0581E0,

        /// <summary>
        /// This value is above int.MaxValue. It fits only because the underlying type is long, so
        /// narrowing it to a 32-bit argument needs an unchecked cast.
        /// </summary>
        SHCNE_INTERRUPT = 0x80000000,

    };
    #endregion

    #region SHChangeNotify
    public enum SHChangeNotifyFlags : int
    {
        /// <summary>
        /// Each name selects a single way to read the item arguments, so use one value at a time.
        /// The A forms take ANSI strings and the W forms take UTF-16 strings.
        /// </summary>
        SHCNF_IDLIST = 0x0000,
        SHCNF_PATHA = 0x0001,
        SHCNF_PRINTERA = 0x0002,
        SHCNF_DWORD = 0x0003,
        SHCNF_PATHW = 0x0005,
        SHCNF_PRINTERW = 0x0006,
    };
    #endregion
}
