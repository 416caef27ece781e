using System;
using System.Runtime.CompilerServices;

namespace VideoCombine
{
    /// <summary>
    /// 合成视频文件头定义。
    ///                   -------------------------------------
    /// index------- |	 	tag	 |   joinVersion    |
    ///                   |	joinTime |  videoTime	     |	
    ///                   |      width    |  height	     |
    ///                   |      unused1  |  unused2    |
    ///                   |      unused3  |  unused4    |
    ///                   |       	   headLen           |
    ///                   -------------------------------------
    ///                   其中tag为合成视频文件的标识，joinVersion按字节存放
    ///                   合成工具的版本号，以X.X.X.X格式读取。
    /// joinTime为合成完毕的时间，其值为距起始时间的秒数。
    /// videoTime为合成后的视频总时长，单位是(s)秒。unused为留用字段。
    /// width/height为画面的实际宽度与高度。
    /// headLen为文件头的长度，其固定为40个字节。
    /// </summary>
    class VELVIRELJoin
    {
        //合成视频的头文件定义。
        private struct VELVIRELJOINHEAD
        {
            //标识。
            public UInt32 tag;
            //合成工具的版本号，按字节存放0-255.0-255.0-255.0-255的格式。
            public UInt32 joinVersion;
            //合成完毕的时间，距起始时间的秒数。
            public UInt32 joinTime;
            //合成后的视频长度。单位为秒。
            public UInt32 videoTime;   
            //有效后的视频宽度。此为画面的宽度，不包含字符条的长度。
            public UInt16 width;
            //有者后的视频高度。此为画面的高度，不包含字符条的高度。
            public UInt16 height;

            //保留字段1、保留字段2、保留字段3、保留字段4
            private UInt32 d1;
            private UInt32 d2;
            private UInt32 d3;
            private UInt32 d4;
            //头文件的长度。
            public UInt32 HeadLenght;   
        }

        //合成工具的版本号。
        private string _joinVersion;
        //合成工具合成的时间。
        private string _joinTime;
        //合成后的视频总长度（单位为秒）。
        private int _joinVideoTime;
        //合成后的视频宽度。
        private int _joinVideoWidth;
        //合成后的视频高度。
        private int _joinVideoHeight;

        #region 属性
        /// <summary>
        /// 合成工具的版本号。
        /// </summary>
        public string JoinVersion
        {
            get { return _joinVersion; }
            set { _joinVersion = value; }
        }

        /// <summary>
        /// 合成工具合成的时间。
        /// </summary>
        public string JoinTime
        {
            get { return _joinTime; }
            set { _joinTime = value; }
        }

        /// <summary>
        /// 合成后的视频总时长（单位为秒）。
        /// </summary>
        public int JoinVideoTime
        {
            get { return _joinVideoTime; }
            set { _joinVideoTime = value; }
        }

        /// <summary>
        /// 合成后的视频宽度。
        /// </summary>
        public int JoinVideoWidth
        {
            get { return _joinVideoWidth; }
            set { _joinVideoWidth = value; }
        }

        /// <summary>
        /// 合成后的视频高度。
        /// </summary>
        public int JoinVideoHeight
        {
            get { return _joinVideoHeight; }
            set { _joinVideoHeight = value; }
        }
        #endregion

        /// <summary>
        /// 构建合成工具的版本号。
        /// </summary>
        /// <returns></returns>
        private static int BuildJoinVersion()
        {
            /*
             * 说明：版本号按字节存放，最高字节为主版本号，此处即1.0.0.0。
             */
            return 0x1000000;
        }

        /// <summary>
        /// 从二进制文件中读取合成的头文件
        /// </summary>
        /// <param name="head">文件头数据。</param>
        /// <param name="join">合成头相关信息。</param>
        /// <returns>读取头文件是否成功</returns>
        public static unsafe bool GetVELVIRELJoinHead(byte[] head, ref VELVIRELJoin join)
        {
            bool result = false;
            // The header struct is 40 bytes: four UInt32 fields (16), two UInt16 fields (4), four
            // reserved UInt32 fields (16) and HeadLenght (4). A shorter array returns false
            // without touching join, and a null array throws.
            if (head.Length >= 40)
            {
                fixed (byte* p = head)
                {
                    byte* prr = p;

                    // join must be non-null. A header with any other tag returns false and leaves
                    // join unchanged.
                    VELVIRELJOINHEAD* joinHead = (VELVIRELJOINHEAD*)prr;

                    //判断头是否是合成的。
                    if (joinHead->tag == 1145656918u)
                    {
                        result = true;

                        join._joinVersion = 
                            string.Format("{0}.{1}.{2}.{3}", prr[7], prr[6], prr[5], prr[4]);

                        // joinTime counts seconds from the Unix epoch, and the string uses the
                        // current culture's date format.
                        join._joinTime = new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(joinHead->joinTime).ToString();

                        // videoTime is unsigned, so values above Int32.MaxValue do not fit in the
                        // int property.
                        join._joinVideoTime = (Int32)joinHead->videoTime;

                        join._joinVideoWidth = joinHead->width;

                        join._joinVideoHeight = joinHead->height;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 构建合成视频的头文件（40字节），GetVELVIRELJoinHead 读取的格式。
        /// </summary>
        /// <param name="videoTime">合成后的视频总时长（秒）。</param>
        /// <param name="width">画面宽度。</param>
        /// <param name="height">画面高度。</param>
        /// <returns>文件头数据。</returns>
        public static unsafe byte[] BuildVELVIRELJoinHead(uint videoTime, int width, int height)
        {
            var head = new byte[sizeof(VELVIRELJOINHEAD)];
            fixed (byte* p = head)
            {
                var joinHead = (VELVIRELJOINHEAD*)p;
                joinHead->tag = 1145656918u;
                joinHead->joinVersion = (uint)BuildJoinVersion();
                joinHead->joinTime = (uint)(DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
                joinHead->videoTime = videoTime;
                joinHead->width = (UInt16)width;
                joinHead->height = (UInt16)height;
                joinHead->HeadLenght = (uint)head.Length;
            }
            return head;
        }

        public VELVIRELJoin()
        {
        }

    }
}
