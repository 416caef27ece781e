using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
	public class CLSSDK
	{
        /// <summary>
        /// Cdecl must match the native side; a mismatch corrupts the stack when the library calls
        /// back. The caller must keep the delegate instance referenced for as long as the library
        /// may call it, or the garbage collector can free the thunk the native side still holds.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void delegatePlayEndFun(int _iID);
        /// <summary>
        /// Receives a pointer to a native DecAVInfo; read it with DecAVInfo.FromIntPtr inside the
        /// callback, since the pointer is only known to be valid while the library calls in.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void delegateGetDceAu(int _iID, IntPtr avInfo);
        /// <summary>
        /// Field order and types must stay as they are: FromIntPtr reinterprets native memory with
        /// this exact layout, so adding, removing or reordering fields breaks every read.
        /// </summary>
        public struct DecAVInfo
        {
            public int iType;
            public int iFormat;
            public int iWidth;
            public int iHeight;
            /// <summary>
            /// Points into native memory; the bytes are not copied, so copy iDataLen bytes out
            /// before the callback returns if they are needed later.
            /// </summary>
            public IntPtr pucData;
            public int iDataLen;
            /// <summary>
            /// Copies the six fields out of the native struct by raw pointer cast; needs the
            /// project to allow unsafe code. A zero pointer is not checked and faults on the first
            /// field read.
            /// </summary>
            public unsafe void FromIntPtr(IntPtr p)
            {
                DecAVInfo* pI = (DecAVInfo*)p;
                iType = pI->iType;
                iFormat = pI->iFormat;
                iWidth = pI->iWidth;
                iHeight = pI->iHeight;
                pucData = pI->pucData;
                iDataLen = pI->iDataLen;
            }
        }

        /// <summary>
        /// Not referenced by any method here; the values 0, 1 and 2 are the only information it
        /// carries.
        /// </summary>
        enum eSpeedType
        {
            SPEED_DEC = 0,
            SPEED_ADD = 1,
            SPEED_SET = 2
        }
		
		/// <summary>
		/// Layout matches the Win32 RECT (four 32-bit ints in left, top, right, bottom order), so
		/// it can be passed by ref where the library expects a rectangle pointer.
		/// </summary>
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}
		/// <summary>
		/// The string member is marshalled as a pointer; the native call expects the buffer behind
		/// it to hold at least 32 bytes, so passing a short or null string can yield
		/// SDK_MEMORY_TOO_SMALL or SDK_INPUT_NULL_PTR.
		/// </summary>
		public struct SDK_VERSION
		{
			public UInt16 m_ulMajorVersion;
			public UInt16 m_ulMinorVersion;
			public UInt16 m_ulBuider;
			public string m_cVerInfo;
		}		


        /// <summary>
        /// Relative path, resolved against the process search path at first call; the library fails
        /// to load with DllNotFoundException if the application is started from a directory where
        /// SDK\Cls is not reachable.
        /// </summary>
        private const String DllName = "SDK\\Cls\\PlaySdkM4.dll";
        #region User32 API
        [DllImport("User32.dll")]
        public static extern bool PostMessage(IntPtr _hWnd, int _msg, int _wParam, int _lParam);

        /// <summary>
        /// Posts asynchronously and returns only whether the message was queued, not whether it was
        /// handled.
        /// </summary>
        public bool m_MyPostMessage(IntPtr _hWnd, int _msg, int _wParam, int _lParam)
        {
            return PostMessage(_hWnd, _msg, _wParam, _lParam);
        }
        #endregion
		/////////////////////创建和释放系统/////////////
		//创建播放系统
		//_hWnd				：显示窗口句柄
		//返回值	>0			：成功
        //          SDK_INVALID_HWND     ：窗口句柄不对
        //          SDK_CREATE_ERROR     ：创建失败,可能已创建
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_CreateSystem(IntPtr  _hWnd);
        /// <summary>
        /// Must succeed before any player is created; a second call without m_DeleteSystem in
        /// between reports SDK_CREATE_ERROR.
        /// </summary>
        public int m_CreateSystem(IntPtr _hWnd)
        {
            return TC_CreateSystem(_hWnd);
        }

		//释放播放系统
		//返回值	>0			：成功
        //          SDK_NO_CREATE        ：尚未创建
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_DeleteSystem();

        /// <summary>
        /// Call only after every player has been removed with m_DeletePlayer, as the players belong
        /// to the system being released.
        /// </summary>
        public int m_DeleteSystem()
        {
            return TC_DeleteSystem();
        }

		/////////////////////创建和删除播放器/////////////
		//播放本地文件
		//_pcFileName		：文件名
		//_iDownloadBufSz	：缓存大小，或者建议使用源文件的2倍大小
		//_iFileTrueSz		：文件真实大小。若文件为正在上传的文件，则填0
		//_piNowSz（out）	：已下载的大小,缓存放不下，返回SDK_DOWNLOAD_INDEX_BUFFER_LIMIT
		//_iLastFrmNo		：续传开始帧编号
		//_piCompleteFlag = 1表示取够了播放前缓冲，开始播放，之后再调用时，可以清空ProgressCtrl
		//返回值	>=0			：播放器句柄
        //  SDK_NO_CREATE        :尚未创建
        //  SDK_INVALID_PARAM   :参数错误，_pcFileName 为空
        //  SDK_INPUT_NULL_PTR  :输入指针是空（_pcFileName为空）
        //  SDK_FILE_OPEN_ERROR :打开文件
        //  SDK_ALLOC_MEMORY_ERROR  :分配内存失败
        //  SDK_DOWNLOAD_FILE_ERROR :下载数据是发生错误。可能关键帧是未知数据，导致读取视频过程中出错，继续播放应该不会有问题
        //  SDK_DOWNLOAD_INDEX_BUFFER_LIMIT ：下载索引时缓冲不够（_iDownloadBufSz太小），返回时已下载部分
		[DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TC_CreatePlayerFromFile(IntPtr _hWnd, string _pcFileName, int _iDownloadBufSz, int _iFileTrueSz, ref int _piNowSz, int _iLastFrmNo, ref int _piCompleteFlag);

        /// <summary>
        /// Fixes the real file size at 0, which the native comment treats as a file still being
        /// uploaded, and resume frame at 0; the downloaded size and completion flag are discarded,
        /// so an SDK_DOWNLOAD_INDEX_BUFFER_LIMIT result gives the caller no size to retry with. A
        /// suggested buffer size is twice the file size, e.g. 40 MB for a 20 MB file.
        /// </summary>
        public int m_CreatePlayerFromFile(IntPtr _hWnd , string _pcFileName, int _iDownloadBufSz)
        {
            int a = 0;
            int b = 0;
            return TC_CreatePlayerFromFile(_hWnd, _pcFileName, _iDownloadBufSz, 0,ref a,0,ref b);
        }

        /// <summary>
        /// Overload taking raw pointers so callers can pass IntPtr.Zero for the out values; it uses
        /// the same Cdecl calling convention as the ref overload above.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TC_CreatePlayerFromFile(IntPtr _hWnd, String _pcFileName, int _iDownloadBufSz, int _iFileTrueSz, IntPtr _piNowSz, int _iLastFrmNo, IntPtr _piCompleteFlag);

		//删除播放器
		//_iID				：播放器句柄
        //	STATUS_OK         	：成功
        //	SDK_UNKNOW_ERROR    ：未知错误
		//	SDK_NO_CREATE		：尚未创建
		//	SDK_INVALID_ID		：_iID错误
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_DeletePlayer(Int32 _iID);

        /// <summary>
        /// The ID is not valid after this returns; any callback registered for it must no longer be
        /// relied on.
        /// </summary>
        public int m_DeletePlayer(int _iID)
        {
            return TC_DeletePlayer(_iID);
        }
		////////////////////功能函数////////////////////
		//通知播放结束,只能在创建之后调用
		//_PlayEndFun		：起始结束的回调函数
		//返回值	>0			：成功，STATUS_OK
		//	SDK_INVALID_PARAM   :参数错误，
		//	SDK_NO_CREATE		：尚未创建
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TC_RegisterNotifyPlayToEnd(CLSSDK.delegatePlayEndFun _PlayEndFun);

        /// <summary>
        /// The library keeps this function pointer; hold the delegate in a field for the life of
        /// the system, not in a local, or the callback can fire into collected memory.
        /// </summary>
        public int m_RegisterNotifyPlayToEnd(delegatePlayEndFun _PlayEndFun)
        {
            return TC_RegisterNotifyPlayToEnd(_PlayEndFun);
        }

        //注册接收事件消息的窗口
        [DllImport(DllName)]
        public static extern void TC_RegisterEventMsg(IntPtr _hEventWnd, UInt32 _uiEventMsg);

		//播放
		/*	结束回调_hEventWnd接收到0x7003消息，即不会再调用_PlayEndFun(int _iID),此方式为废弃方式
		 *  通过TC_RegisterNotifyPlayToEnd 新方式得到播放结束的回调*/
		//_iID				：播放器句柄
		//返回值	>0			：成功
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_Play(Int32 _iID);

        /// <summary>
        /// End of playback is reported through the delegate registered with
        /// m_RegisterNotifyPlayToEnd, not by the 0x7003 window message.
        /// </summary>
        public int m_Play(int _iID)
        {
            return TC_Play(_iID);
        }

        //暂停（当前播放帧停留）
		//_iID				：播放器句柄
		//返回值	>0			：成功
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_Pause(Int32 _iID);

        public int m_Pause(int _iID)
        {
            return TC_Pause(_iID);
        }

        //停止（当前播放帧停留）
		//_iID				：播放器句柄
		//返回值	>0			：成功
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_Stop(Int32 _iID);

        public int m_Stop(int _iID)
        {
            return TC_Stop(_iID);
        }

        //快进（从当前帧，等比快进，下次自动消除）
        //_iID              ：播放器id
        //_iSpeed           : 速度
        //返回值	>0			：成功
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_FastForward(Int32 _iID, Int32 _iSpeed);

        /// <summary>
        /// The speed change applies from the current frame and is cleared automatically on the next
        /// playback action.
        /// </summary>
        public int m_FastForward(int _iID, int _iSpeed)
        {
            return TC_FastForward(_iID, _iSpeed);
        }

        //快退(未实现)
        //_iID              ：播放器id
        //返回值	>0			：成功
        [DllImport(DllName)]
        public static extern Int32 TC_FastBackward(Int32 _iID);

        /// <summary>
        /// The native function is described as not implemented; do not expect playback to reverse.
        /// </summary>
        public int m_FastBackward(int _iID)
        {
            return TC_FastBackward(_iID);
        }

        //开始，播放区从第一帧开始
        //_iID              ：播放器id
        //返回值	>0			：成功
        [DllImport(DllName)]
        public static extern Int32 TC_GoBegin(Int32 _iID);

        public int m_GoBegin(int _iID)
        {
            return TC_GoBegin(_iID);
        }

        //末尾，播放区最后一帧结束
        //_iID              ：播放器id
        //返回值	>0			：成功
        [DllImport(DllName)]
        public static extern Int32 TC_GoEnd(Int32 _iID);

        public int m_GoEnd(int _iID)
        {
            return TC_GoEnd(_iID);
        }

        //播放器的声音，若创建时选择播放声音，这放开始播放
        //_iID              ：播放器id
        //返回值	>0			：成功
        [DllImport(DllName)]
        public static extern Int32 TC_PlayAudio(Int32 _iID);

        public int m_PlayAudio(int _iID)
        {
            return TC_PlayAudio(_iID);
        }

        //播放器的声音，这停止声音
        //_iID              ：播放器id
        //返回值	>0			：成功
        [DllImport(DllName)]
        public static extern Int32 TC_StopAudio(Int32 _iID);

        public int m_StopAudio(int _iID)
        {
            return TC_StopAudio(_iID);
        }

        //跳到多少帧
        //_iID              ：播放器id
        //返回值	值	：成功		SDK_NO_CREATE
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_Seek(Int32 _iID, Int32 _iFrameNO);

        /// <summary>
        /// Jumps to a frame number; the valid range can be read with m_GetBeginEnd.
        /// </summary>
        public int m_Seek(int _iID, int _iFrameNO)
        {
            return TC_Seek(_iID, _iFrameNO);
        }

		//丢弃关键帧的跳转播放
        //_iID              ：播放器id
        //返回值	值	：成功		SDK_NO_CREATE
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_SeekEx(Int32 _iID, Int32 _iFrameNo);

        /// <summary>
        /// Differs from m_Seek in that key frames are dropped during the jump.
        /// </summary>
        public int m_SeekEx(int _iID, int _iFrameNo)
        {
            return TC_SeekEx(_iID, _iFrameNo);
        }

        //设置音量
        //_ustVolumn		：音量
        //返回值			SDK_UNKNOW_ERROR：_ustVolumn > 0xFFFF
        //					大于0 成功
        [DllImport(DllName)]
        public static extern Int32 TC_SetAudioVolumn(UInt16 _ustVolumn);

        /// <summary>
        /// Applies to the whole system, not to one player, since no player ID is passed. Taking
        /// UInt16 keeps the value within 0 to 0xFFFF, the range above which the library reports
        /// SDK_UNKNOW_ERROR.
        /// </summary>
        public int m_SetAudioVolumn(UInt16 _ustVolumn)
        {
            return TC_SetAudioVolumn(_ustVolumn);
        }

        //设置播放区域，_iID为播放器ID，与CreatePlayer返回值相同
        //_iID              ：播放器id
        //_pDrawRect		：窗口播放区域
        //返回值	    STATUS_OK          ：成功
		//					SDK_ILLEGAL_RECT	:非法的矩形区域，新设置的大小并没有超出原有的范围
		//					SDK_NO_CREATE		：尚未创建
		//					SDK_OPERATE_INTERNAL_ERROR  :生成BITMAP出错了
        //					SDK_DRAW_ERROR      :BITMAP对象选入DC发生了错误
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int TC_SetPlayRect(int _iID,ref RECT _pDrawRect);

        //设置播放区域，功能与上面的相同，只是多加了一个参数
        [DllImport(DllName)]
        public static extern int TC_SetPlayRectEx(int _iID, ref RECT _pDrawRect, int _dwMask);

        /// <summary>
        /// Passed by ref so the library reads the caller's struct in place; the caller's RECT may
        /// be changed on return.
        /// </summary>
        public int m_SetPlayRect(int _iID, ref RECT _pDrawRect)
        {                     
            return TC_SetPlayRect(_iID, ref _pDrawRect);
        }
        //ref关键字，将RECT数据的地址传给了实际的调用程序，所以需要在上层使用结构体的地方用ref可以修改其中的值

        
        //_iID              ：播放器id
        //_pDrawRect		：窗口播放区域
        //_dwMask			：任意协作参数，可以给任何用户预留,如果_pDrawRect不为空，则_dwMask弃置不用,返回SDK_INPUT_NULL_PTR
        //返回值	    STATUS_OK          ：成功
		//					SDK_ILLEGAL_RECT	:非法的矩形区域，新设置的大小并没有超出原有的范围
		//					SDK_NO_CREATE		：尚未创建
		//					SDK_INPUT_NULL_PTR	：如果_pDrawRect为空并且_dwMask为为NULL，则返回该指针为空错误
		//					SDK_OPERATE_INTERNAL_ERROR  :生成BITMAP出错了
		//					SDK_DRAW_ERROR      :BITMAP对象选入DC发生了错误
        public int m_SetPlayRectEx(int _iID, ref RECT _pDrawRect, int _dwMask)
        {
            // The library may report SDK_INPUT_NULL_PTR in relation to _dwMask, but a ref struct
            // is never null here.
            return TC_SetPlayRectEx(_iID, ref _pDrawRect, _dwMask);
        }
		
        //慢放
        //_iID              ：播放器id
        //_iSpeed           : 速度
        //返回值	    STATUS_OK          ：成功
        //                  其他
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_SlowForward(Int32 _iID, Int32 _iSpeed);

        public int m_SlowForward(int _iID, int _iSpeed)
        {
            return TC_SlowForward(_iID, _iSpeed);
        }

        //倒退一帧
        //_iID              ：播放器id
        //返回值	    STATUS_OK          ：成功
        //                  其他
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_StepBackward(Int32 _iID);

        public int m_StepBackward(int _iID)
        {
            return TC_StepBackward(_iID);
        }

        //前进一帧
        //_iID              ：播放器id
        //返回值	    STATUS_OK          ：成功
        //                  其他
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_StepForward(Int32 _iID);

        public int m_StepForward(int _iID)
        {
            return TC_StepForward(_iID);
        }

        
        //获取播放区域，index
        //_iID              ：播放器id
        //_piBegin			：(out)播放区域的第一帧帧号
        //_piEnd			：(out)播放区域的最后一帧帧号
        //返回值	    STATUS_OK          ：成功
        //                  SDK_NO_CREATE     ：无该ID的播放器
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_GetBeginEnd(Int32 _iID, ref Int32 _piBegin, ref Int32 _piEnd);

        /// <summary>
        /// Fills both ref arguments with the first and last frame numbers of the play range; they
        /// are left as passed if the ID is unknown.
        /// </summary>
        public int m_GetBeginEnd(int _iID, ref int _piBegin, ref int _piEnd)
        {
            return TC_GetBeginEnd(_iID, ref _piBegin, ref _piEnd);
        }

        //获得文件的名称
        //_iID              ：播放器id
        //_pcFileName(o)    ：文件的名称
        //返回值	    STATUS_OK          ：成功
        //                  SDK_NO_CREATE       ：没有该播放器
        //                  SDK_MEMORY_TOO_SMALL：内存地址太小
        //                  SDK_OPERATE_INTERNAL_ERROR  ：其他错误
        [DllImport(DllName)]
        public static extern Int32 TC_GetFileName(Int32 _iID, System.Text.StringBuilder _pcFileName);

        //获得文件总帧数
        //_iID              ：播放器id
        //返回值	    -1                ：没有建立该播放器
        //                  其他
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_GetFrameCount(Int32 _iID);

        /// <summary>
        /// Returns -1 when no player exists for the ID, so check before using it as a count.
        /// </summary>
        public int m_GetFrameCount(int _iID)
        {
            return TC_GetFrameCount(_iID);
        }

        //获得文件帧率
        //_iID              ：播放器id
        //返回值	    -1                ：没有建立该播放器
        //                  其他
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_GetFrameRate(Int32 _iID);

        /// <summary>
        /// Returns -1 when no player exists for the ID; guard before dividing by it, e.g. frame
        /// count 750 at 25 fps gives 30 seconds.
        /// </summary>
        public int m_GetFrameRate(int _iID)
        {
            return TC_GetFrameRate(_iID);
        }

        //获得文件当前播放的帧编号
        //_iID              ：播放器id
        //返回值	    -1                ：没有建立该播放器
        //                  其他
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_GetPlayingFrameNum(Int32 _iID);

        public int m_GetPlayingFrameNum(int _iID)
        {
            return TC_GetPlayingFrameNum(_iID);
        }

        //获得文件总播放时间，可以使用ustlp.QuadPart / conuter。然后使用DateTime的对象调用TimeOfDay.tostring(@"hh':'mm':'ss")
        //_iID              ：播放器id
        //返回值	    STATUS_OK          ：成功
        //                  SDK_NO_CREATE     ：无该ID的播放器
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_GetPlayTime(Int32 _iID);

        /// <summary>
        /// The returned total play time comes back as the function result, so error codes and a
        /// valid time share the same int.
        /// </summary>
        public int m_GetPlayTime(int _iID)
        {
            return TC_GetPlayTime(_iID);
        }

        //获得视频的高宽和帧率
        //_iID              ：播放器id
        //_pWidth(out)      ：视频的高
        //_pHeight(out)     ：视频的宽
        //_pFrameRate(out)  ：视频的帧率
        //返回值	    STATUS_OK          ：成功
        //                  SDK_NO_CREATE       ：没有该播放器
        //                  SDK_INPUT_NULL_PTR  ：都是空指针输入
        //                  SDK_OPERATE_INTERNAL_ERROR：视频解码器没有得到信息
        [DllImport(DllName)]
        public static extern Int32 TC_GetVideoParam(Int32 _iID, IntPtr _pWidth, IntPtr _pHeight, IntPtr _pFrameRate);
        [DllImport(DllName)]
        public static extern Int32 TC_GetVideoParam(Int32 _iID, ref Int32 _pWidth, ref Int32 _pHeight, ref Int32 _pFrameRate);
        /// <summary>
        /// The native comment lists width as height and height as width; the order of the ref
        /// arguments is what the library fills.
        /// </summary>
        public int m_GetVideoParam(Int32 _iID, ref Int32 _pWidth, ref Int32 _pHeight, ref Int32 _pFrameRate)
        {
            return TC_GetVideoParam(_iID, ref _pWidth, ref _pHeight, ref _pFrameRate);
        }

        //抓取图片保存为pcSaveFile所指位图文件
        //_iID              ：播放器id
        //_pcSaveFile(in)   ：抓拍保存的文件
        //返回值	    STATUD_OK          ：成功
        //                  SDK_NO_CREATE         ：该播放器没有创建
        //                  SDK_FILE_OPEN_ERROR   ：打开文件错误
        //                  SDK_CREATE_PICTURE_ERROR  ：保存图片时写文件错误
        //                  SDK_ALLOC_MEMORY_ERROR    ：分配内存失败
        //                  SDK_OPERATE_INTERNAL_ERROR：保存灰度图时尚未实现
        //                  SDK_INPUT_NULL_PTR        ：文件名为空
        [DllImport(DllName)]
        public static extern Int32 TC_CaptureBmpPic(Int32 _iID, String _pcSaveFile);

        /// <summary>
        /// Writes a bitmap to the given path; a null or empty name gives SDK_INPUT_NULL_PTR.
        /// </summary>
        public int m_CaptureBmpPic(int _iID, String _pcSaveFile)
        {
            return TC_CaptureBmpPic(_iID, _pcSaveFile);
        }

        //抓拍YUV图像数据，儿不保存为图片文件，得到的抓拍数据可以传给上层的
        //_iID              ：播放器id
        //_ppucYUV(OUT)     ：用来存储抓拍的YUV图像数据，内存由SDK分配，如果yuv类型，存数据,当场景类型为0时
        //返回值	    STATUD_OK          ：成功
        //                  SDK_NO_CREATE         ：该播放器没有创建
        //                  SDK_INPUT_NULL_PTR    ：文件名为空
        [DllImport(DllName)]
        public static extern Int32 TC_CapturePic(Int32 _iID,
            [In, Out] Byte[] _ppucYUV);

        /// <summary>
        /// The array is marshalled in and out, so it must be allocated by the caller large enough
        /// for one YUV frame of the current size from m_GetVideoParam; no length is passed, so the
        /// library cannot check it.
        /// </summary>
        public int m_CapturePic(int _iID, [In, Out] Byte[] _ppucYUV)
        {
            return TC_CapturePic(_iID, _ppucYUV);
        }

        [DllImport(DllName)]
        public static extern Int32 TC_PutStreamToPlayer(Int32 _iID, Byte[] _pucStreamData, Int32 _iSize);

        /// <summary>
        /// _iSize tells the library how many bytes to read; keep it no larger than the array
        /// length.
        /// </summary>
        public int m_PutStreamToPlayer(int _iID, Byte[] _pucStreamData, int _iSize)
        {
            return TC_PutStreamToPlayer(_iID, _pucStreamData, _iSize);
        }

        ////////////////////流模式函数的实现/////////////////////////
        //从流文件创建一个新的播放器
        //_hWnd             ：显示窗口句柄
        //_pucVideoHeadBuf	：视频头指针，第一个字节表示码流类型
		//					0x01 –预览主码流
		//					0x02-- 预览子码流
		//					0x11--回放主码流
		//					0x12--回放子码流
        //_iHeadSize        ：视频头长度
        //_iStreamBufferSize：可设为-1,缓冲区最好能放入3-10s的视频，视具体情况可以超过10s，或设置为缓冲区大小
        //返回值	>0			：播放器句柄
        [DllImport(DllName)]
        public static extern Int32 TC_CreatePlayerFromStreamEx(IntPtr _hWnd, Byte[] _pucVideoHeadBuf, Int32 _iHeadSize, Int32 _iStreamBufferSize);

        /// <summary>
        /// The first header byte selects the stream type: 0x01 and 0x02 for preview main and sub
        /// streams, 0x11 and 0x12 for playback main and sub. A buffer size of -1 is accepted; a
        /// buffer holding 3 to 10 seconds of video is suggested.
        /// </summary>
        public int m_CreatePlayerFromStreamEx(IntPtr _hWnd, Byte[] _pucVideoHeadBuf, int _iHeadSize, int _iStreamBufferSize)
        {
            return TC_CreatePlayerFromStreamEx(_hWnd, _pucVideoHeadBuf, _iHeadSize, _iStreamBufferSize);
        }


        //从流文件创建一个新的播放器
        //_hWnd             ：显示窗口句柄
        //_pucVideoHeadBuf	：视频头指针，第一个字节表示码流类型
		//					0x01 –预览主码流
		//					0x02-- 预览子码流
		//					0x11--回放主码流
		//					0x12--回放子码流
        //_iHeadSize        ：视频头长度
        //返回值	>0			：播放器句柄
        [DllImport(DllName)]
        public static extern Int32 TC_CreatePlayerFromStream(IntPtr _hWnd, Byte[] _pucVideoHeadBuf, Int32 _iHeadSize);

        /// <summary>
        /// Same as m_CreatePlayerFromStreamEx without a buffer size; header byte rules are the
        /// same.
        /// </summary>
        public int m_CreatePlayerFromStream(IntPtr _hWnd, Byte[] _pucVideoHeadBuf, int _iHeadSize)
        {
            return TC_CreatePlayerFromStream(_hWnd, _pucVideoHeadBuf, _iHeadSize);
        }

        //清除流缓存
        //_iID　         ：播放器句柄
        //返回值	    STATUS_OK          ：成功
        //              SDK_NO_CREATE：尚未创建
        //              SDK_INVALID_ID ：_iID错误
        [DllImport(DllName)]
        public static extern Int32 TC_CleanStreamBuffer(Int32 _iID);

        /// <summary>
        /// Drops queued stream data for this player, e.g. before feeding data from a new position.
        /// </summary>
        public int m_CleanStreamBuffer(int _iID)
        {
            return TC_CleanStreamBuffer(_iID);
        }


        //设置电子放大
        //_iID              ：播放器句柄
        //_pRectInVideo		：视频中感兴趣的区域，大小由DRAWSIZE结构决定，若为空，则恢复到不放大状态
        //_iCountOfRectInVideo:视频中感兴趣的区域的个数
        //_hWndShow			：显示窗口句柄，若指定，须指向一支持拉惦GDI的窗口
        //_pRectShow		：放大视频在显示窗口上的原始位置，若为空，则发大到显示窗口客户区
        //_iCountOfRectInVideo:放大视频在显示窗口上的原始位置的个数
        //返回值	    STATUS_OK          ：成功
        //              SDK_NO_CREATE：尚未创建
        //              SDK_ILLEGAL_RECT： _iRectCount为0，或 _pRectInVideo和 _pRectShow都为空，或都非空
        //              SDK_INVALID_ID ：_iID错误
        //              SDK_COUNT_NOT_EQUAL &_hWndShow 不合法
        [DllImport(DllName)]
        public static extern Int32 TC_SetEZoom(Int32 _iID, ref RECT _pRectInVideo, Int32 _iCountOfRectInVideo, IntPtr _hWndShow, ref RECT _pRectShow, Int32 _iCountOfRectShow);

        /// <summary>
        /// Pass counts that match the number of rectangles; SDK_ILLEGAL_RECT is returned for a
        /// count of 0, and SDK_COUNT_NOT_EQUAL when the counts or window handle do not agree. With
        /// ref structs neither rectangle can be null, so restoring the normal view goes through
        /// m_ResetEZoom.
        /// </summary>
        public int m_SetEZoom(int _iID, ref RECT _pRectInVideo, int _iCountOfRectInVideo, IntPtr _hWndShow, ref RECT _pRectShow, int _iCountOfRectShow)
        {
            return TC_SetEZoom(_iID, ref _pRectInVideo, _iCountOfRectInVideo, _hWndShow, ref _pRectShow, _iCountOfRectShow);
        }

        //恢复原始比例
        //_iID　         ：播放器句柄
        //返回值	    STATUS_OK          ：成功
        //              SDK_NO_CREATE：尚未创建
        //              SDK_INVALID_ID ：_iID错误
        [DllImport(DllName)]
        public static extern Int32 TC_ResetEZoom(Int32 _iID);

        public int m_ResetEZoom(int _iID)
        {
            return TC_ResetEZoom(_iID);
        }

        [DllImport(DllName)]
        public static extern Int32 TC_StartMonitorCPU();

        public int m_StartMonitorCPU()
        {
            return TC_StartMonitorCPU();
        }

        [DllImport(DllName)]
        public static extern Int32 TC_StopMonitorCPU();

        public int m_StopMonitorCPU()
        {
            return TC_StopMonitorCPU();
        }

        //清除资源,不用等待完成
        [DllImport(DllName)]
        public static extern Int32 TC_VECleanup();

        /// <summary>
        /// Returns without waiting for cleanup to finish.
        /// </summary>
        public int m_VECleanup()
        {
            return TC_VECleanup();
        }

        //取消正在进行的视频编辑操作
        [DllImport(DllName)]
        public static extern Int32 TC_VEAbort();

        /// <summary>
        /// Cancels the clip, audio-removal or join operation currently running.
        /// </summary>
        public int m_VEAbort()
        {
            return TC_VEAbort();
        }

        //截取视频文件，获得新的文件
//        _pcSaveFile(in)   ：用于保存截取操作得到的新文件名，如果为空则返回错误
//        _pcSourceFile(in) ：进行截取操作的源文件名
//        _iBeginFrmNo(in)  ：截取的起始帧序号
//        _iEndFrmNo(in)    ：截取的终止帧序号
//        返回值	    STATUS_OK          ：成功
//                     SDK_UNKNOW_ERROR   ：其他错误
//                     SDK_VE_BUSY        ：音视频编辑模块处于忙状态
//                     SDK_INVALID_PARAM  ：帧序号非法
        [DllImport(DllName)]
        public static extern Int32 TC_SegmentToFile(String _pcSaveFile, String _pcSourceFile, Int32 _iBeginFrmNo, Int32 _iEndFrmNo);

        /// <summary>
        /// Only one editing operation runs at a time; a second call while busy gives SDK_VE_BUSY.
        /// Progress can be polled with m_GetVEState.
        /// </summary>
        public int m_SegmentToFile(String _pcSaveFile, String _pcSourceFile, int _iBeginFrmNo, int _iEndFrmNo)
        {
            return TC_SegmentToFile(_pcSaveFile, _pcSourceFile, _iBeginFrmNo, _iEndFrmNo);
        }

        //去掉视频文件的声音轨道，获得新视频文件
        //_pcSaveFile(in)   ：用于保存去除声音轨道操作得到的新文件名，如果为空则返回错误
        //_pcSourceFile(in) ：进行去除声音轨道操作的源文件名
        //_iBeginFrmNo(in)  ：去除声音轨道的起始帧序号
        //_iEndFrmNo(in)    ：去除声音轨道的终止帧序号
        //返回值	    STATUS_OK          ：成功
        //                  SDK_UNKNOW_ERROR   ：其他错误
        //                  SDK_VE_BUSY        ：音视频编辑模块处于忙状态
        //                  SDK_INVALID_PARAM  ：帧序号非法
        [DllImport(DllName)]
        public static extern Int32  TC_RemoveAudio(String _pcSaveFile, String _pcSourceFile, Int32 _iBeginFrmNo, Int32 _iEndFrmNo);

        /// <summary>
        /// Same busy rule as m_SegmentToFile; the frame range limits where the audio track is
        /// removed.
        /// </summary>
        public int m_RemoveAudio(String _pcSaveFile, String _pcSourceFile, int _iBeginFrmNo, int _iEndFrmNo)
        {
            return TC_RemoveAudio(_pcSaveFile, _pcSourceFile, _iBeginFrmNo, _iEndFrmNo);
        }

        //注册进度回调
        [DllImport(DllName)]
        public static extern Int32 TC_RegisterVECallBack(IntPtr _VECallBack);

        /// <summary>
        /// Takes a raw function pointer; if it comes from Marshal.GetFunctionPointerForDelegate,
        /// keep that delegate referenced while editing runs.
        /// </summary>
        public int m_RegisterVECallBack(IntPtr _VECallBack)
        {
            return TC_RegisterVECallBack(_VECallBack);
        }

        //拼接编辑附加函数二：
        //获取播放帧
        [DllImport(DllName)]
        public static extern Int32 TC_Locate(Int32 _iID, ref Int32 _piFrameNo);

        /// <summary>
        /// Writes the current playing frame into the ref argument.
        /// </summary>
        public int m_Locate(int _iID, ref int _piFrameNo)
        {
            return TC_Locate(_iID, ref _piFrameNo);
        }

        //获取音视频编辑模块当前状态
        [DllImport(DllName)]
        public static extern Int32 TC_GetVEState(ref Int32 _piState, ref Int32 _piProgress);

        /// <summary>
        /// Fills state and progress through the ref arguments; useful for polling an edit started
        /// by the calls above.
        /// </summary>
        public int m_GetVEState(ref int _piState, ref int _piProgress)
        {
            return TC_GetVEState(ref _piState, ref _piProgress);
        }

        //拼接编辑
        //_pcSaveFile  (in)   ：用于保存拼接操作得到的新文件名，如果为空则返回错误
        //_pcSource1   (in)   ：用于进行拼接编辑的第一个源文件名
        //_iBeginFrmNo1(in)   ：用于进行拼接编辑的第一个源文件中指定的起始帧序号
        //_iEndFrmNo1  (in)   ：用于进行拼接编辑的第一个源文件中指定的终止帧序号
        //_pcSource2   (in)   ：用于进行拼接编辑的第二个源文件名
        //_iBeginFrmNo2(in)   ：用于进行拼接编辑的第二个源文件中指定的起始帧序号
        //_iEndFrmNo2  (in)   ：用于进行拼接编辑的第二个源文件中指定的终止帧序号

        //返回值	    STATUS_OK          ：成功
        //                     SDK_UNKNOW_ERROR   ：其他错误
        //                     SDK_VE_BUSY        ：音视频编辑模块处于忙状态
        //                     SDK_INVALID_PARAM  ：帧序号非法
        //                     SDK_CODEC_FORBIDDEN：视频编码格式不一样，不能拼接
        //                     SDK_CANT_COMBINE   ：两段视频的尺寸或帧率参数不同
        [DllImport(DllName)]
        public static extern Int32 TC_Combine(String _pcSaveFile, String _pcSource1, Int32 _iBeginFrmNo1, Int32 _iEndFrmNo1, String _pcSource2, Int32 _iBeginFrmNo2, Int32 _iEndFrmNo2);

        /// <summary>
        /// Both sources must share the video codec, size and frame rate, otherwise
        /// SDK_CODEC_FORBIDDEN or SDK_CANT_COMBINE is returned.
        /// </summary>
        public int m_Combine(String _pcSaveFile, String _pcSource1, int _iBeginFrmNo1, int _iEndFrmNo1, String _pcSource2, int _iBeginFrmNo2, int _iEndFrmNo2)
        {
            return TC_Combine(_pcSaveFile, _pcSource1, _iBeginFrmNo1, _iEndFrmNo1, _pcSource2, _iBeginFrmNo2, _iEndFrmNo2);
        }

        //////////////////// 停止视频编辑操作 end ///////////////////

        //获取SDK版本，返回该结构体SDK_VERSION
        //_pVer             ：存储版本信息的一个结构，，调用此接口前，应保证传入的结构体参数中的指针成员指向的内容的大小至少为32字节
        //返回值	    STATUS_OK          ：获取SDK版本信息成功，说明传入的结构体指针非空
        //                 SDK_INPUT_NULL_PTR ：版本信息结构作为输入参数的指针为空
        //                 SDK_MEMORY_TOO_SMALL:传入的版本结构作为输出参数的成员指针指向的内存空间不够
        //                 SDK_OPERATE_INTERNAL_ERROR：获取版本号信息内部错误
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_GetVersion(ref SDK_VERSION _pVer);

        /// <summary>
        /// See SDK_VERSION: the string member must point to at least 32 bytes.
        /// </summary>
        public int m_GetVersion(ref SDK_VERSION _pVer)
        {
            return TC_GetVersion(ref _pVer);
        }

        //创建播放器  ［IN］_hWnd              ：显示窗口句柄 
        //_pucVideoHeadBuf［IN］：视频头指针 
        //_iHeadSize      ［IN］：视频头长度 
        //返回值 >0 ：播放器句柄
        [DllImport(DllName)]
        public static extern Int32 TC_CreatePlayerFromVoD(IntPtr _hWnd, Byte[] _pucVideoHeadBuf, Int32 _iHeadSize);

        /// <summary>
        /// Creates a player for on-demand data; feed it afterwards and end with m_SetVoDPlayerOver.
        /// </summary>
        public int m_CreatePlayerFromVoD(IntPtr _hWnd, Byte[] _pucVideoHeadBuf, int _iHeadSize)
        {
            return TC_CreatePlayerFromVoD(_hWnd, _pucVideoHeadBuf, _iHeadSize);
        }

        [DllImport(DllName)]
        public static extern Int32 TC_SetVoDPlayerOver(Int32 _iID);

        public int m_SetVoDPlayerOver(int _iID)
        {
            return TC_SetVoDPlayerOver(_iID);
        }

        [DllImport(DllName)]
        public static extern Int32 TC_SetCleanVoDBuffer(Int32 _iID);

        public int m_SetCleanVoDBuffer(int _iID)
        {
            return TC_SetCleanVoDBuffer(_iID);
        }

        /// <summary>
        /// With _blDisplay the library is told whether to keep drawing frames while also delivering
        /// decoded data through the callback. Keep the delegate referenced for the player's
        /// lifetime.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_RegisterNotifyGetDecAV(Int32 _iID, delegateGetDceAu _GetDecAVCbk, Boolean _blDisplay);
        public int m_RegisterNotifyGetDecAV(Int32 _iID, delegateGetDceAu _GetDecAVCbk, Boolean _blDisplay)
        {
            return TC_RegisterNotifyGetDecAV(_iID, _GetDecAVCbk,  _blDisplay);
        }
    }
}
