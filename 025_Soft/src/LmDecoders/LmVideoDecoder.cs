/*
 * Plays a file through the LM SDK, with playback driven by SDK callbacks and not by a thread of
 * its own. HandleDecodedFrame passes I420 frames on unchanged. It converts YV12 frames to 24-bit
 * data in an unmanaged buffer that it keeps for reuse and frees in Close. Handlers for the first
 * shown frame and for the end of the file raise OnSnaped and OnDecodeCompleted. Open registers a
 * file callback before opening, and Start registers the play callback before playing. A static
 * 64-entry table guarded by a lock hands out ids equal to entry indexes.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

using Soft.SDK;

namespace LmDecoders
{
	[Soft.VideoBase.SupportSdkRule(typeof(LmVideoDecoder.LmSupportRule))]
	class LmVideoDecoder : Soft.VideoBase.VideoDecoderBase
	{
		/// <summary>
		/// Passed to LM_SetPlayCallBack in Start; the field keeps the delegate reachable while
		/// native code holds it.
		/// </summary>
		LMSDK.LM_CALLBACK playCallback;

		/// <summary>
		/// Registered in Open with a null user pointer, and the registration takes no player id.
		/// </summary>
		LMSDK.LM_PLAY_CALLBACK_FILEREFDONE fileRefDoneCallback;

		int playerId;// 播放ID 

		/// <summary>
		/// Unmanaged conversion buffer owned by this instance; Zero means none is allocated.
		/// </summary>
		IntPtr bgrBuffer;

		/// <summary>
		/// Bytes currently allocated at bgrBuffer; a frame needing more than this triggers a
		/// reallocation.
		/// </summary>
		int bgrBufferSize;

		static object[] slots;   

		static object slotLock;    

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static int AllocateSlot(object owner)
		{
			lock (slotLock)
			{
				// Takes the first free entry and returns its index, 0..63, or -1 when all 64 are
				// taken.
				for (int index = 0; index < 64; index++)
				{
					if (slots[index] == null)
					{
						slots[index] = owner;
						return index;
					}
				}
			}
			return -1;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void ReleaseSlot(int id)
		{
			lock (slotLock)
			{
				// Ids equal indexes, so any id outside 0..63 is ignored.
				int index = id;
				if (index < 0 || index >= slots.Length)
				{
					return;
				}
				slots[index] = null;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (playerId >= 0)
				ReleaseSlot(playerId);
			base.Dispose(disposing);
		}

		/// <summary>
		/// 打开文件。
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool Open(string fileName)
		{
			// Registered on every Open, before LM_OpenFile is called.
			LMSDK.LM_SetFileRefCallBack(fileRefDoneCallback, IntPtr.Zero);
            if (LMSDK.LM_OpenFile(playerId, fileName))
            {
				return true;
            }
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool Open(string fileName, ref int handle)
		{
			return Open(fileName);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool Open(string fileName, ref int handle, int option, bool flag, object state)
		{
			return Open(fileName);
		}

		/// <summary>
		/// 开始播放
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int Start()
		{
			base.SetPosition(0);	//	播放前定位
			// The play callback is set before LM_Play starts. Start returns 0 whatever these calls
			// do.
			LMSDK.LM_SetPlayCallBack(playerId, playCallback, IntPtr.Zero);
			LMSDK.LM_Play(playerId, IntPtr.Zero);
			return 0;
		}

		//停止播放
		/// <summary>
		/// 停止播放
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Stop()
		{
			LMSDK.LM_Stop(playerId);
			base.SetPosition(0);
		}

		//关闭播放组件
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Close()
		{
			// The SDK is closed first, then the buffer is freed and reset to Zero, so a later
			// frame allocates a new one and a second Close frees nothing.
			LMSDK.LM_Close(playerId);
			if (bgrBuffer != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(bgrBuffer);
				bgrBuffer = IntPtr.Zero;
			}
		}

		//返回当前文件总帧数
		/// <summary>
		/// 返回当前文件总帧数
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetFrameCount()
		{
			return (int)LMSDK.LM_GetFileTotalFrames(playerId);
		}

		//返回当前文件的播放速度
		/// <summary>
		/// 返回当期文件的播放速度（ 未知）
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override float GetFrameRate()
		{
			return 0;
		}

		//返回当前总播放时间，单位为秒
		/// <summary>
		/// 返回当前总播放时间，单位为秒
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetFileTime()
		{
			// The cast binds before the division, so the SDK value is truncated by integer
			// division: 125400 gives 125.
			return (int)LMSDK.LM_GetFileTotalTime(playerId)/1000;
		}

		//设置播放位置
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int SetPosition(int position)
		{
			if (base.GetPosition() != position)
			{
				// The seek result is not checked; the base position is updated either way.
				LMSDK.LM_SetPlayFrameNum(playerId, (uint)position);
				base.SetPosition(position);
			}
			return position;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		unsafe uint HandleDecodedFrame(IntPtr frameData, IntPtr frameInfo, IntPtr user, uint reserved)        
		{
			// Reads width, height, stride, type and size from the SDK's frame-info structure
			// behind the pointer.
			LMSDK.LM_FRAME_INFO* pVoid = (LMSDK.LM_FRAME_INFO*)(void*)frameInfo;
			if (pVoid->nFrameType != LMSDK.VIDEO_TYPE_I420 && pVoid->nFrameType != LMSDK.VIDEO_TYPE_YV12)
				return 1986;//返回帧数据类型错误
			int width = pVoid->nWidth;
			int height = pVoid->nHeight;
			int stride = pVoid->nStride;
			int pFrameType = pVoid->nFrameType;
			int nSize = pVoid->nSize;
			Soft.VideoBase.ChromaType type;
			switch (pFrameType)
			{
				// I420 data is handed on in place with the SDK's own byte count, without copying.
				case LMSDK.VIDEO_TYPE_I420:
					type = Soft.VideoBase.ChromaType.I420;
                    RawFrame(frameData, width, height, nSize, type, 0);
                    break;
				case LMSDK.VIDEO_TYPE_YV12:
                    {
                        // The buffer is sized from the YV12 frame, for example 704*576*3 =
                        // 1216512 bytes, and is reused until a larger frame arrives.
                        if (bgrBuffer == IntPtr.Zero || bgrBufferSize < width * height * 3)
                        {
                            // The old buffer is freed before the larger one replaces it, so only
                            // one allocation is held at a time.
                            if (bgrBuffer != IntPtr.Zero)
                                Marshal.FreeHGlobal(bgrBuffer);
                            bgrBuffer = Marshal.AllocHGlobal(width * height * 3);
                            bgrBufferSize = width * height * 3;
                        }
                        // The destination stride is width*3 bytes, and the source stride comes
                        // from the frame info.
                        LMSDK.LM_Yv12ToBgr(bgrBuffer, width * 3, frameData, stride, width, height);
                        RawFrame(bgrBuffer, width, height, width * height * 3, Soft.VideoBase.ChromaType.RGB24, 0);
                    }
					break;
			}
			return 0;
		}

		//显示第一帧时的回调函数
		/// <summary>
		/// 显示第一帧时的回调函数
		/// </summary>
		/// <param name="windowId">显示窗口ID</param>
		/// <param name="pVoid">为NULL</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void HandleFirstFrame(int windowId, IntPtr pVoid)
		{
			// Within this class, this is the only place OnSnaped is raised.
			OnSnaped();
		}

		//到结尾的回调函数
		/// <summary>
		/// 到文件结尾的回调函数
		/// </summary>
		/// <param name="windowId">显示窗口ID</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void HandleFileEnd(int windowId, int reserved)
		{
			// Within this class, this is the only place OnDecodeCompleted is raised.
			OnDecodeCompleted();
		}
		
		internal class LmSupportRule : Soft.VideoBase.SdkRule
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override bool Support(string path, byte[] buffer)
			{
				// The path is lower-cased before matching, so its letter case does not affect the
				// result.
				if (path.ToLower().Contains(StringTable2.StringTable2.GetString(415858)))
					return true;
				Encoding.ASCII.GetString(buffer).ToUpper();
				return false;
			}
		}

		static LmVideoDecoder()
		{
			slots = new object[64];
			slotLock = new object();
		}
	}
}
