using System;

namespace Soft.Core
{
    /// <summary>
    /// Icon信息
    /// </summary>
    public struct IconInfo
    {
        /// <summary>
        /// No layout attribute is given, so the default sequential layout of a C# struct applies.
        /// </summary>
        public bool fIcon;  //如果图标为True；如果光标为false  
        public int xHotspot; //x坐标更改为热点。  
        public int yHotspot; //y坐标更改为热点。  
        public IntPtr hbmMask; //（位图）的按位屏蔽。  
        public IntPtr hbmColor; //（位图）彩色位图。  
    }

}
