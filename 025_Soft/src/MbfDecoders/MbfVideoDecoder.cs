/*
 * Plays a file through the Mbf SDK, whose registered decode callback feeds frames to the base
 * class. HandleDecodedFrame reads the frame-info structure and forwards I420 or YV12 data in
 * place, dropping any other type. Start registers that callback and starts playback, Stop halts it
 * and Close closes the file. Seeking converts a frame position into a fraction of the total
 * frames. A static 64-entry table guarded by a lock hands out ids equal to entry indexes.
 */
using System;
using System.Text;

using Soft.SDK;

namespace MbfDecoders
{
	[Soft.VideoBase.SupportSdkRule(typeof(MbfVideoDecoder.MbfSupportRule))]
	class MbfVideoDecoder : Soft.VideoBase.VideoDecoderBase
	{
		/// <summary>
		/// Registered in Start; held in a field so the delegate stays reachable while native code
		/// may call it.
		/// </summary>
		MbfSDK.NET_POSAPLAY_DecodeCallBack decodeCallback;

		int playerId;

		static object[] slots;

		static object slotLock;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static int AllocateSlot(object owner)
		{
			lock (slotLock)
			{
				// Takes the first free entry and returns its index, 0..63, or -1 when full.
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
				// Ids equal indexes; anything outside 0..63 is ignored.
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

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool Open(string fileName)
		{
			if (MbfSDK.NET_POSAPLAY_OpenFile(playerId, fileName))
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

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int Start()
		{
			base.SetPosition(0);
			// The callback is registered before NET_POSAPLAY_Play is called.
			MbfSDK.NET_POSAPLAY_SetDecCallBackMend(playerId, decodeCallback, 0x1);
			MbfSDK.NET_POSAPLAY_Play(playerId, 0);
			// OnSnaped is raised right after playback is requested, not when a frame arrives.
			OnSnaped();
			return 0;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Stop()
		{
			MbfSDK.NET_POSAPLAY_Stop(playerId);
			base.SetPosition(0);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Close()
		{
			// Only Close closes the file; Stop just halts playback.
			MbfSDK.NET_POSAPLAY_CloseFile(playerId);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetFrameCount()
		{
			return (int)MbfSDK.NET_POSAPLAY_GetTotalFrames(playerId);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override float GetFrameRate()
		{
			return 0;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetFileTime()
		{
			// The SDK value is returned as is, cast to int without any unit conversion.
			return (int)MbfSDK.NET_POSAPLAY_GetFileTime(playerId);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int SetPosition(int position)
		{
			if (base.GetPosition() != position)
			{
				// The SDK takes a fraction of the whole: position 250 of 1000 frames gives 0.25.
				float ratio = (float)position / (float)GetFrameCount();
				if (!MbfSDK.NET_POSAPLAY_SetPlayPos(playerId, ratio))
					return -1;
				base.SetPosition(position);
			}
			return position;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		unsafe void HandleDecodedFrame(int port, IntPtr pVoid, uint size, IntPtr pInfo, uint reserved1, uint reserved2)
		{
			int width, height, type;
			Soft.VideoBase.ChromaType _type;
			// Width, height and type are read from the SDK's frame-info structure behind the
			// pointer.
			MbfSDK.JALNONOR_FRAME_INFO* frameInfo = (MbfSDK.JALNONOR_FRAME_INFO*)(void*)pInfo;
			width = frameInfo->nWidth;
			height = frameInfo->nHeight;
			type = frameInfo->nType;//0-未知视频帧，1-I420, 2-YV12
			// Any other type, such as the unknown type 0, returns here without delivering a frame.
			if (type != (int)MbfSDK.POSA_FRAME_YV12 &&
				type != (int)MbfSDK.POSA_FRAME_I420)
				return;

			switch (type)
			{
				case (int)MbfSDK.POSA_FRAME_I420:
					_type = Soft.VideoBase.ChromaType.I420;
					break;
				case (int)MbfSDK.POSA_FRAME_YV12:
					_type = Soft.VideoBase.ChromaType.YV12;
					break;
				default:
					_type = Soft.VideoBase.ChromaType.I420;
					break;
			}
			// Frame data is forwarded in place with the SDK's byte count, with no copy or
			// conversion.
			RawFrame(pVoid, width, height, (int)size, _type, (long)0);
		}

		internal class MbfSupportRule : Soft.VideoBase.SdkRule
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override bool Support(string path, byte[] buffer)
			{
				// The path is lower-cased before matching, so its case does not matter.
				if (path.ToLower().Contains(StringTable2.StringTable2.GetString(415868)))
					return true;
				Encoding.ASCII.GetString(buffer).ToUpper();
				return false;
			}
		}

		static MbfVideoDecoder()
		{
			// Runs before any slot call, creating the 64-entry table and its lock.
			slots = new object[64];
			slotLock = new object();
		}
	}
}
