/*
 * Plays a file through the Kaer SDK, which delivers decoded frames through a registered callback
 * and does no polling of its own. HandleVideoData works out the frame size from the buffer length
 * and forwards each buffer as YV12. Open records the file name and marks the file open. Start
 * registers the callback, reopens the file when needed and starts playback. Stop closes the file,
 * so each later Start must reopen it. A static 32-entry table guarded by a lock hands out ids from
 * 65 upward to owning objects.
 */
using System;
using System.Text;

using Soft.SDK;

namespace KaerDecoders
{
	[Soft.VideoBase.SupportSdkRule(typeof(KaerVideoDecoder.KaerSupportRule))]
	class KaerVideoDecoder : Soft.VideoBase.VideoDecoderBase
	{
		int playerId;
		/// <summary>
		/// Registered in Start; holding it in a field keeps the delegate reachable while native
		/// code may still call it.
		/// </summary>
		private KaerSDK.PFVideoData videoDataCallback;
		/// <summary>
		/// True only between a successful Open and the next Start, which clears it so a repeated
		/// Start reopens _fileName.
		/// </summary>
		private bool fileOpened;
		private int frameWidth;
		private int frameHeight;

		/// <summary>
		/// Shared by all instances and guarded by slotLock; an entry's index plus 65 is the id
		/// handed out.
		/// </summary>
		static object[] slots;

		static object slotLock;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static int AllocateSlot(object owner)
		{
			lock (slotLock)
			{
				// Takes the first free entry: index 0 yields id 65, and the last of the 32 entries
				// yields 96. When every entry is taken, -1 is returned.
				for (int index = 0; index < 32; index++)
				{
					if (slots[index] == null)
					{
						slots[index] = owner;
						return index + 65;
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
				// Maps an id back to its index; ids outside 65..96, such as -1 or 97, are ignored.
				int index = id - 65;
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

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool Open(string fileName)
		{
			if (KaerSDK.KE_OpenFile_Ex(playerId, fileName, 0) == 0)
			{
				// A zero result counts as success; the size is cleared so HandleVideoData detects
				// it again for the new file.
				frameWidth = 0;
				frameHeight = 0;
				fileOpened = true;
				this._fileName = fileName;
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

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int Start()
		{
			base.SetPosition(0);
			// The callback is registered before the open check and before KE_Play.
			KaerSDK.KE_SetCallbackAfterDecode(playerId, 0, 0, videoDataCallback, null, "");
			if ((!fileOpened))
			{
				// Start reports failure as 1 only when the reopen fails; otherwise it returns 0.
				if (!Open(_fileName))
					return 1;
			}
			KaerSDK.KE_Play(playerId, IntPtr.Zero);
			fileOpened = false;
			OnSnaped();
			return 0;
		}

		//停止播放
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Stop()
		{
			// Stop closes the file instead of only pausing it, which is why Start reopens it.
			KaerSDK.KE_CloseFile_Ex(playerId);
			base.SetPosition(0);
		}

		//关闭播放组件
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Close()
		{
		}

		//返回当前文件总帧数

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetFrameCount()
		{
			return KaerSDK.KE_GetFileTotalFrames(playerId);
		}

		//返回当前文件的播放速度
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override float GetFrameRate()
		{
			return 0;
		}

		//返回当前总播放时间，单位为秒
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetFileTime()
		{
			return KaerSDK.KE_GetFileTotalTimes(playerId);
		}

		//设置播放位置
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int SetPosition(int position)
		{
			if (base.GetPosition() != position)
			{
				int frameCount = GetFrameCount();
				if (frameCount == 0)
					return -1;
				// The SDK receives a percentage: position 250 of 1000 frames gives 25. Integer
				// division truncates, so position 9 of 1000 gives 0. A zero frame count returns -1
				// before any division.
				if (!KaerSDK.KE_SetPlayPos(playerId, position * 100 / frameCount))
					return -1;
				base.SetPosition(position);
			}
			return position;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void HandleVideoData(int port, int reserved1, int reserved2, IntPtr data, int size, bool flag, int reserved3, int reserved4)
		{
			// Size is inferred from the YV12 byte count of 1.5 bytes per pixel; e.g. 352*288*3/2 =
			// 152064. If no size matches, width and height stay 0 and detection is retried on the
			// next callback.
			if (0 == frameWidth || 0 == frameHeight)
			{
				if (size == (352 * 288 * 3 / 2))
				{
					frameWidth = 352;
					frameHeight = 288;
				}
				else if (size == (704 * 576 * 3 / 2))
				{
					frameWidth = 704;
					frameHeight = 576;
				}
				else if (size == (720 * 576 * 3 / 2))
				{
					frameWidth = 720;
					frameHeight = 576;
				}
				else if (size == (1280 * 720 * 3 / 2))
				{
					frameWidth = 1280;
					frameHeight = 720;
				}
				else if (size == (1920 * 1080 * 3 / 2))
				{
					frameWidth = 1920;
					frameHeight = 1080;
				}
			}

			// The frame is forwarded even when its size was not recognised, with the dimensions
			// left at 0.
			RawFrame(data, frameWidth, frameHeight, size, Soft.VideoBase.ChromaType.YV12, (long)0);
		}

		internal class KaerSupportRule : Soft.VideoBase.SdkRule
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override bool Support(string path, byte[] buffer)
			{
				if (path.Contains(StringTable2.StringTable2.GetString(415830)))
					return true;
				Encoding.ASCII.GetString(buffer).ToUpper();
				return false;
			}
		}

		static KaerVideoDecoder()
		{
			// The table and its lock are created here, before any slot call can run.
			slots = new object[32];
			slotLock = new object();
		}
	}
}
