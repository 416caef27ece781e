/*
 * Plays a file through a native CLSSDK player and reports its picture data to the base decoder as
 * I420 frames. Open creates the player, stores its handle in _decorder and registers _onDecFrame
 * for decoded data. Start reopens from _fileName when needed, plays at twice normal speed and
 * raises the started notification. Stop, Close and Dispose delete the player and reset _decorder
 * to -1, and every native call that tears down the player first checks for a handle of zero or
 * more. _isOpen tells Start whether a fresh Open is needed.
 */
using System;
using Soft.SDK;
using Soft.VideoBase;

namespace Soft.ClsVideo
{
	/// <summary>
	/// ClearSight解码器。
	/// </summary>
	[VideoBase.SupportSdkRule(typeof(ClsVideoDecoder.ClsSupportRule))]
	class ClsVideoDecoder : VideoDecoderBase
	{
		#region 类型声明
		/// <summary>
		/// Accepts a file when its path contains ".CLSTM". string.Contains here compares ordinally,
		/// so a lower-case ".clstm" path does not match.
		/// </summary>
		internal class ClsSupportRule : SdkRule
		{
			/// <summary>
			/// 支持。
			/// </summary>
			/// <param name="file"></param>
			/// <param name="sample"></param>
			/// <returns></returns>
			public override bool Support(string file, byte[] sample)
			{
				if (file.Contains(".CLSTM"))
					return true;

                var str = System.Text.Encoding.ASCII.GetString(sample);

			    str = str.ToUpper();

				return false;
			}
		}
		#endregion

		#region 变量声明
		/// <summary>
		/// 解码数据回调。
		/// </summary>
		private CLSSDK.delegateGetDceAu _onDecFrame;

		/// <summary>
		/// 播放句柄。
		/// </summary>
		private int _decorder = -1;

		/// <summary>
		/// 是否已经打开。
		/// </summary>
		private bool _isOpen;
		#endregion

		#region 函数声明
		/// <summary>
		/// 释放资源。
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// The handle is copied and the field cleared before the native calls, so a later Stop
			// or Close sees -1 and does not delete the same player again.
			int temp = _decorder;
			_decorder = -1;
			_isOpen = false;
			if (temp >= 0)
			{
				CLSSDK.TC_Stop(temp);
				CLSSDK.TC_DeletePlayer(temp);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// 打开一个文件。
		/// </summary>
		/// <param name="s">打开的文件名，如果是网络文件则打开成功会回调ost里面已经实现的api,如果出错自己回调handle。</param>
		/// <returns></returns>
		public override bool Open(string s)
		{
			int nWidth = 0;
			int nHeight = 0;

			// A negative return means the player could not be created; Open then returns false and
			// leaves _isOpen unchanged.
			_decorder = CLSSDK.TC_CreatePlayerFromFile(IntPtr.Zero,
													   s,
													   0, 0,
													   ref nWidth,
													   0, ref nHeight);

			if (_decorder >= 0)
			{
				//已经打开。
				_isOpen = true;
				_fileName = s;

				//注册回调。
				CLSSDK.TC_RegisterNotifyGetDecAV(_decorder, _onDecFrame, false);
				return true;
			}

			return false;
		}

		/// <summary>
		/// 打开一个文件。
		/// </summary>
		/// <param name="file">文件名。</param>
		/// <param name="result">错误结果。</param>
		/// <returns></returns>
		public override bool Open(string file, ref int result)
		{
            // result is not written here, so the caller keeps whatever value it passed in.
            return Open(file);
		}

		/// <summary>
		/// 打开一个文件。
		/// </summary>
		/// <param name="file">打开的文件名，如果是网络文件则打开成功会回调ost里面已经实现的api,如果出错自己回调handle。</param>
		/// <param name="result">打开成功或失败的信息。</param>
		/// <param name="hard"></param>
		/// <param name="isAudio"></param>
		/// <param name="param"></param>
		/// <returns></returns>
		public override bool Open(string file, ref int result, int hard, bool isAudio, object param)
		{
            return Open(file, ref result);
		}

		/// <summary>
		/// 开始。
		/// </summary>
		/// <returns></returns>
		public override int Start()
		{
			base.SetPosition(0);

            // This handles a second Start. The first Start after Open plays and clears _isOpen.
            // The next call finds _isOpen false with a live handle, so Stop deletes that player
            // and Open creates a new one from _fileName.
            if (!_isOpen && _decorder >= 0)
            {
                Stop();
            }

            // Returns 1 when reopening fails; 0 means playback was started.
            if (!_isOpen && !Open(_fileName))
            {
                return 1;
            }

            if (_isOpen)
            {
                CLSSDK.TC_Play(_decorder);

                //进行2倍快放。
                CLSSDK.TC_FastForward(_decorder, 2);
            }

            //重置打开状态为假，下次调用Start时，需要重新打开。
            _isOpen = false;

            //已经开始的消息。
            base.OnSnaped();

    	    return 0;
        }

	    /// <summary>
        /// 停止。
        /// </summary>
        public override void Stop()
        {
	        if (_decorder >= 0)
	        {
	            CLSSDK.TC_Stop(_decorder);
	            CLSSDK.TC_DeletePlayer(_decorder);
	        }
	        _decorder = -1;
	        _isOpen = false;
	        base.SetPosition(0);
        }

        /// <summary>
        /// 关闭。
        /// </summary>
        public override void Close()
        {
            if (_decorder >= 0)
                Stop();

        }

        /// <summary>
        /// 帧数。
        /// </summary>
        /// <returns></returns>
        public override int GetFrameCount()
        {
	        return CLSSDK.TC_GetFrameCount(_decorder);
        }

        /// <summary>
        /// 帧率。
        /// </summary>
        /// <returns></returns>
        public override float GetFrameRate()
        {
	        return CLSSDK.TC_GetFrameRate(_decorder);
        }

        /// <summary>
        /// 得到文件时长。
        /// </summary>
        /// <returns>文件时长。(秒)</returns>
        public override int GetFileTime()
        {
	        // Duration in whole seconds. The rate is truncated to int before dividing: 250 frames
	        // at 25.0 fps gives 10, and 900 frames at 29.97 fps uses 29 and gives 31. A count or
	        // rate of zero or less returns 0.
	        int fileFrameCount = this.GetFrameCount();
	        int framerate = (int)this.GetFrameRate();

	        if (fileFrameCount <= 0 || framerate <= 0)
                return 0;

	        return fileFrameCount / framerate;
        }

        /// <summary>
        /// 跳转帧数。
        /// </summary>
        /// <param name="frameNum">帧数。</param>
        /// <returns></returns>
        public override int SetPosition(int frameNum)
        {
	        // Seeks only when the requested frame differs from the base position, and returns
	        // frameNum in either case.
	        if (this.GetPosition() != frameNum)
	        {
		        CLSSDK.TC_SeekEx(_decorder, frameNum);
                base.SetPosition(frameNum);
	        }

	        return frameNum;
        }

		#endregion

		#region 回调函数。
		/// <summary>
		/// 回调解码数据
		/// </summary>
		/// <param name="iHandle">播放句柄</param>
		/// <param name="ipBuffer">数据指针，当iType为0时为图像数据</param>
		private void OnGetDecData(int iHandle, IntPtr ipBuffer)
		{
		    CLSSDK.DecAVInfo decInfo;

			decInfo = new CLSSDK.DecAVInfo();

			decInfo.FromIntPtr(ipBuffer);

			// Only records with iType 0, which are image data, are forwarded. pucData is passed on
			// with iDataLen as its length.
			if (decInfo.iType != 0)
			    return;

            int width = decInfo.iWidth;
            int height = decInfo.iHeight;

            this.RawFrame(decInfo.pucData, width, height, decInfo.iDataLen, ChromaType.I420, 0);
		}

		/// <summary>
		/// 当解码开始时。
		/// </summary>
		/// <param name="iHandle"></param>
		/// <param name="iUserParam"></param>
		private void OnBeginPlay(int iHandle, int iUserParam)
		{
		    //已经打开的消息。
		    base.OnSnaped();
		}

		/// <summary>
		/// 当回调播放完毕时。
		/// </summary>
		/// <param name="iHandle"></param>
		/// <param name="iUserParam"></param>
		private void OnStopPlay(int iHandle, int iUserParam)
		{
		    //已经完成的消息。
		    base.OnDecodeCompleted();
		}

		#endregion

	}
}
