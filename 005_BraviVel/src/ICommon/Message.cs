namespace ICommon
{
    /// <summary>
    /// 一个托管使用的非托管CPU详细信息
    /// </summary>
    public struct CPUInfo
    {
        /// <summary>
        /// Oem的ID值
        /// </summary>
        public uint dwOenId;
        /// <summary>
        /// 内存页的大小和粒度
        /// </summary>
        public uint dwPageSize;
        /// <summary>
        /// 指向最低内存地址的指针
        /// </summary>
        public uint lpMinimumApplicationAddress;
        /// <summary>
        /// 指向最高内存地址的指针
        /// </summary>
        public uint lpMaximumApplicationAddress;
        /// <summary>
        /// 活动处理器的屏蔽
        /// </summary>
        public uint dwActiveProcessorMask;
        /// <summary>
        /// 处理器的数量
        /// </summary>
        public uint dwNumberOfProcessors;
        /// <summary>
        /// 处理器的体系和类型
        /// </summary>
        public uint dwProcessorType;
        /// <summary>
        /// 虚拟内存起始位置的粒度
        /// </summary>
        public uint dwAllocationGranularity;
        /// <summary>
        /// 处理器的等级
        /// </summary>
        public uint dwProcessorLevel;
        /// <summary>
        /// 处理器的修订号
        /// </summary>
        public uint dwProcessorRevision;
    }


    /// <summary>
    /// 一个托管使用的非托管系统内存的详细信息
    /// </summary>
    public struct MemoryInfo
    {
        /// <summary>
        /// 结构大小
        /// </summary>
        public uint dwLength;
        /// <summary>
        /// 物理内存利用率
        /// </summary>
        public uint dwMemoryLoad;
        /// <summary>
        /// 总物理内存的大小
        /// </summary>
        public uint dwTotalPhys;
        /// <summary>
        /// 可用物理内存的大小
        /// </summary>

        public uint dwAvailPhys;
        /// <summary>
        /// 表示可以存储在分页文件中的当前已提交的最大虚拟内存量。
        /// </summary>
        public uint dwTotalPageFile;
        /// <summary>
        /// 表示可以存储在分页文件中的当前已提交的最大虚拟内存量。通过总提交限制减去当前已提交的虚拟内存量来计算这个值
        /// </summary>
        public uint dwAvailPageFile;
        /// <summary>
        /// 调用进程的用户模式部分的总虚拟地址空间的大小
        /// </summary>
        public uint dwTotalVirtual;
        /// <summary>
        /// 调用进程的用户模式部分中未保留和未提交的虚拟内存的大小
        /// </summary>
        public uint dwAvailVirtual;
    }

    /// <summary>
    /// 一个托管使用的系统时间的详细信息
    /// </summary>
    public struct SystemTimeInfo
    {
        /// <summary>
        /// 从GMT开始的当前年份
        /// </summary>
        public ushort wYear;
        /// <summary>
        /// 当前月份；Jan=1
        /// </summary>
        public ushort wMonth;
        /// <summary>
        /// 当前星期的日；Sun=0
        /// </summary>
        public ushort wDayOfWeek;
        /// <summary>
        /// 月份内的当前日
        /// </summary>
        public ushort wDay;
        /// <summary>
        /// 当前小时
        /// </summary>
        public ushort wHour;
        /// <summary>
        /// 当前分钟
        /// </summary>
        public ushort wMinute;
        /// <summary>
        /// 当前秒
        /// </summary>
        public ushort wSecond;
        /// <summary>
        /// 当前毫秒
        /// </summary>
        public ushort wMilliseconds;
    }
}
