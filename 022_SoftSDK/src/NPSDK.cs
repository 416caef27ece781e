namespace Soft.SDK
{
	/// <summary> 播放命令 </summary>
	public enum NpPlayControl
	{
		/// <summary>
		/// Values are implicit from zero, so inserting or reordering members changes the numbers
		/// passed to the native player.
		/// </summary>
		NPPLAY_CMD_PLAY = 0,
		NPPLAY_CMD_PAUSE,
		NPPLAY_CMD_FAST,
		NPPLAY_CMD_SLOW,
		NPPLAY_CMD_NORMAL,
		NPPLAY_CMD_FULL,
		NPPLAY_CMD_FRAME,
		NPPLAY_CMD_GETTIME,
		NPPLAY_CMD_GETSTATUS,
		NPPLAY_CMD_GETSPEED
	}

	/// <summary> 播放器状态 </summary>
	public enum NpStatus
	{ 
		/// <summary>
		/// Numbered from zero in declaration order; pause is zero.
		/// </summary>
		NPPLAY_STATUS_PAUSE = 0,
		NPPLAY_STATUS_RUN,
		NPPLAY_STATUS_STEP
	}

	/// <summary> 播放流类型 </summary>
	public enum NpPlayStreamType
	{ 
		/// <summary>
		/// Implicitly zero and one.
		/// </summary>
		NPPLAY_STREAMTYPE_REALSTREAM,
		NPPLAY_STREAMTYPE_NONREALSTREAM
	}

	/// <summary> 网点类型 </summary>
	public enum NpNetType
	{
		// 未知网点类型
		NPNET_TYPE_UNKNOWN  = 0,
		// 服务器
		NPNET_TYPE_SERVER   = 0x01,   
		// 门口机
		NPNET_TYPE_GATEWAY  = 0x02,	
		// 设备
		NPNET_TYPE_DEVICE   = 0x04,
		// 摄像头
		NPNET_TYPE_CAMERA   = 0x10,
		// 监视器
		NPNET_TYPE_MONITOR  = 0x20,
		// 音频
		NPNET_TYPE_AUDIO    = 0x40,
		// 中继输入
		NPNET_TYPE_TRUNKIN  = 0x100,
		// 中继输出
		NPNET_TYPE_TRUNKOUT = 0x200,
		// 报警输入
		NPNET_TYPE_ALARMIN  = 0x1000,
		// 报警输出
		NPNET_TYPE_ALARMOUT = 0x2000
	}

    /// <summary>
    /// Plain strings with no marshalling attributes.
    /// </summary>
    public struct NpGroupInfo
    {
        /// <summary> 组名 </summary>
        public string name;

        /// <summary> 组的父组名称 </summary>
        public string parent;
    }
}
