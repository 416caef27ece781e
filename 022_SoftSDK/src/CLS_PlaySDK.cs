/*
 * Exposes the native playback library PlaySdkM4.dll, plus the Win32 PostMessage call, to .NET
 * through P/Invoke declarations, and adds instance methods that forward each call unchanged. The
 * structs copy the native layouts so they can be passed by reference or read from a pointer that a
 * callback receives. Creation calls return an Int32 that later per-player calls take as _iID; the
 * other calls return an Int32 result code or value. The class keeps no state and enforces no call
 * order, so the order of calls such as system creation, player creation, playback control and
 * deletion is up to the caller.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    /// <summary>
    /// 播放管理类 对插件dll的API一一声明
    /// </summary>
    public class CLS_PlaySDK
    {
        #region srtuct map to C++

        /// <summary>
        /// Four ints in declaration order with the default sequential layout, so passing it by ref
        /// gives the native side a pointer to left, top, right and bottom in that order; reordering
        /// the fields would change what the library reads.
        /// </summary>
        public struct RECT //与系统RECT一致
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// Gives the layout the library uses for the avInfo pointer that delegateGetDceAu receives;
        /// FromIntPtr copies it into a managed value.
        /// </summary>
        public struct DecAVInfo
        {
            public int iType;   //类型：音频/视频
            public int iFormat; //编码：MV4（私有编码）
            public Int32 iWidth;  //视频帧宽度
            public Int32 iHeight; //视频帧高度
            /// <summary>
            /// Only the pointer value is copied; the iDataLen bytes it points to stay in native
            /// memory and are not copied into managed memory.
            /// </summary>
            public IntPtr pucData;
            public Int32 iDataLen;

            /// <summary>
            /// Casts p to a DecAVInfo pointer and copies each field, which needs the assembly to
            /// allow unsafe code; p must be non-null and point to a readable block at least the
            /// size of this struct, otherwise the reads fault.
            /// </summary>
            public void FromIntPtr(IntPtr p)
            {
                unsafe
                {
                    DecAVInfo* p1 = (DecAVInfo*)p;
                    this.iType = p1->iType;
                    this.iFormat = p1->iFormat;
                    this.iWidth = p1->iWidth;
                    this.iHeight = p1->iHeight;
                    this.pucData = p1->pucData;
                    this.iDataLen = p1->iDataLen;
                }
            }
        }

        /// <summary>
        /// Explicit values fix each member's integer (0, 1, 2) whatever order the members are
        /// listed in.
        /// </summary>
        private enum eSpeedType
        {
            SPEED_DEC = 0,  //-X倍速    内部变量倒序
            SPEED_ADD = 1,  //+X倍速    内部变量正序 
            SPEED_SET = 2   //重置
        }

        /// <summary>
        /// The string field makes the struct non-blittable, so a by-ref call marshals a native copy
        /// in and back rather than pinning it, and m_cVerInfo travels as a pointer to a native
        /// string rather than as inline characters.
        /// </summary>
        public struct SDK_VERSION
        {
            public UInt16 m_ulMajorVersion;//SDK主版本
            public UInt16 m_ulMinorVersion;//SDK次版本
            public UInt16 m_ulBuider;//SDK编译版本号
            public String m_cVerInfo;//SDK版本信息
        };

        #endregion

        /// <summary>
        /// The Cdecl attribute makes the function pointer built from this delegate use the cdecl
        /// convention. Whoever registers an instance must keep a managed reference to it while the
        /// library may call it, because the native pointer alone does not keep the delegate from
        /// being collected.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void delegatePlayEndFun(int _iID);      //注册回调函数
        /// <summary>
        /// avInfo points to a DecAVInfo-shaped block; read it with DecAVInfo.FromIntPtr during the
        /// callback.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void delegateGetDceAu(int _iID, IntPtr avInfo);

        /// <summary>
        /// Each DllImport that names this constant loads the library on the first call through the
        /// normal DLL search path.
        /// </summary>
        private const String DllName = "PlaySdkM4.dll";

        #region dllAPI
        /// <summary>
        /// Win32 PostMessage queues the message for the window's thread and returns at once without
        /// waiting for it to be handled; false means it could not be queued.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern bool PostMessage(IntPtr _hWnd, Int32 _msg, Int32 _wParam, Int32 _lParam);//系统API    
        //系统控制接口
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_CreateSystem(IntPtr _hWnd);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_DeleteSystem();

        /// <summary>
        /// The ref overload passes the addresses of the caller's ints, which stay valid only for
        /// the length of the call. If values must be written after the call returns, only the
        /// IntPtr overload with memory the caller keeps allocated can carry them.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_CreatePlayerFromFile(IntPtr _hWnd, String _pcFileName, int _iDownloadBufSz, int _iFileTrueSz, ref int _piNowSz, int _iLastFrmNo, ref int _piCompleteFlag);

        /// <summary>
        /// IntPtr.Zero can be passed here to send a null pointer, which the ref overload cannot do.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_CreatePlayerFromFile(IntPtr _hWnd, String _pcFileName, int _iDownloadBufSz, int _iFileTrueSz, IntPtr _piNowSz, int _iLastFrmNo, IntPtr _piCompleteFlag);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_DeletePlayer(int _iID);

        /// <summary>
        /// Declarations without a CallingConvention use the platform default (Winapi), so each
        /// declaration's convention has to match the matching export.
        /// </summary>
        [DllImport(DllName)]
        public static extern void TC_RegisterEventMsg(IntPtr _hEventWnd, UInt32 _uiEventMsg);

        /// <summary>
        /// Marshals the delegate as a cdecl function pointer; keep the delegate referenced for as
        /// long as the registration lasts.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_RegisterNotifyPlayToEnd(delegatePlayEndFun _PlayEndFun);

        /// <summary>
        /// A bool parameter marshals by default as a 4-byte Win32 BOOL (nonzero is true).
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_RegisterNotifyGetDecAV(int _iID, delegateGetDceAu _GetDecAVCbk, bool _blDisplay);
        //播放控制接口

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_Play(int _iID);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_Pause(int _iID);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_Stop(int _iID);

        /// <summary>
        /// The speed value is passed through unchanged; this class applies no range check.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_FastForward(int _iID, int _iSpeed);

        [DllImport(DllName)]
        public static extern Int32 TC_FastBackward(int _iID);

        [DllImport(DllName)]
        public static extern Int32 TC_GoBegin(int _iID);

        [DllImport(DllName)]
        public static extern Int32 TC_GoEnd(int _iID);

        [DllImport(DllName)]
        public static extern Int32 TC_PlayAudio(int _iID);

        [DllImport(DllName)]
        public static extern Int32 TC_StopAudio(int _iID);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_Seek(int _iID, int _iFrameNO);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_SeekEx(int _iID, int _iFrameNo);

        /// <summary>
        /// Takes no player ID, so the volume is set through the library as a whole rather than per
        /// player.
        /// </summary>
        [DllImport(DllName)]
        public static extern Int32 TC_SetAudioVolumn(UInt16 _ustVolumn);

        /// <summary>
        /// RECT goes by reference, so any change the native side makes to it shows up in the
        /// caller's variable.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_SetPlayRect(int _iID, ref RECT _pDrawRect);

        /// <summary>
        /// _dwMask is passed through unchanged alongside the rectangle.
        /// </summary>
        [DllImport(DllName)]
        public static extern Int32 TC_SetPlayRectEx(int _iID, ref RECT _pDrawRect, Int32 _dwMask);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_SlowForward(int _iID, int _iSpeed);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_StepBackward(int _iID);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_StepForward(int _iID);
        //状态查询接口

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_GetBeginEnd(int _iID, ref int _piBegin, ref int _piEnd);

        /// <summary>
        /// No buffer length is passed, so the caller must give the StringBuilder enough Capacity
        /// before the call; the marshaler allocates a native buffer of that capacity and copies the
        /// text back afterwards.
        /// </summary>
        [DllImport(DllName)]
        public static extern Int32 TC_GetFileName(int _iID, System.Text.StringBuilder _pcFileName);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_GetFrameCount(int _iID);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_GetFrameRate(int _iID);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_GetPlayingFrameNum(int _iID);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_GetPlayTime(int _iID);

        /// <summary>
        /// Pointer overload: IntPtr.Zero sends a null pointer for an output, and a non-zero pointer
        /// must refer to writable memory for an Int32.
        /// </summary>
        [DllImport(DllName)]
        public static extern Int32 TC_GetVideoParam(int _iID, IntPtr _pWidth, IntPtr _pHeight, IntPtr _pFrameRate);

        /// <summary>
        /// Ref overload: the three values are written straight into the caller's variables.
        /// </summary>
        [DllImport(DllName)]
        public static extern Int32 TC_GetVideoParam(int _iID, ref Int32 _pWidth, ref Int32 _pHeight, ref Int32 _pFrameRate);



        //视频截图

        [DllImport(DllName)]
        public static extern Int32 TC_CaptureBmpPic(int _iID, String _pcSaveFile);

        /// <summary>
        /// [In, Out] copies the array to native memory and back, so bytes the library writes reach
        /// the caller's array. No length is passed, so the caller must size the array for whatever
        /// is written.
        /// </summary>
        [DllImport(DllName)]
        public static extern Int32 TC_CapturePic(int _iID, [In, Out] Byte[] _ppucYUV);

        //流操作

        [DllImport(DllName)]
        public static extern Int32 TC_PutStreamToPlayer(int _iID, Byte[] _pucStreamData, int _iSize);

        /// <summary>
        /// Takes the stream's header bytes and their count, and a stream buffer size for the new
        /// player; data then goes in through TC_PutStreamToPlayer under the returned ID.
        /// </summary>
        [DllImport(DllName)]
        public static extern Int32 TC_CreatePlayerFromStreamEx(IntPtr _hWnd, Byte[] _pucVideoHeadBuf, int _iHeadSize, int _iStreamBufferSize);

        [DllImport(DllName)]
        public static extern Int32 TC_CreatePlayerFromStream(IntPtr _hWnd, Byte[] _pucVideoHeadBuf, int _iHeadSize);

        [DllImport(DllName)]
        public static extern Int32 TC_CleanStreamBuffer(int _iID);


        //电子放大

        [DllImport(DllName)]
        public static extern Int32 TC_SetEZoom(int _iID, ref RECT _pRectInVideo, Int32 _iCountOfRectInVideo, IntPtr _hWndShow, ref RECT _pRectShow, Int32 _iCountOfRectShow);

        /// <summary>
        /// Takes only the player ID and no rectangles.
        /// </summary>
        [DllImport(DllName)]
        public static extern Int32 TC_ResetEZoom(int _iID);


        //CPU监控

        [DllImport(DllName)]
        public static extern Int32 TC_StartMonitorCPU();

        [DllImport(DllName)]
        public static extern Int32 TC_StopMonitorCPU();


        //视频编辑

        [DllImport(DllName)]
        public static extern Int32 TC_VECleanup();

        [DllImport(DllName)]
        public static extern Int32 TC_VEAbort();

        [DllImport(DllName)]
        public static extern Int32 TC_SegmentToFile(String _pcSaveFile, String _pcSourceFile, Int32 _iBeginFrmNo, Int32 _iEndFrmNo);

        [DllImport(DllName)]
        public static extern Int32 TC_RemoveAudio(String _pcSaveFile, String _pcSourceFile, Int32 _iBeginFrmNo, Int32 _iEndFrmNo);

        /// <summary>
        /// Takes a raw function pointer rather than a delegate, so the caller must build it, for
        /// example with Marshal.GetFunctionPointerForDelegate, and keep the source delegate alive.
        /// </summary>
        [DllImport(DllName)]
        public static extern Int32 TC_RegisterVECallBack(IntPtr _VECallBack);

        [DllImport(DllName)]
        public static extern Int32 TC_Locate(int _iID, ref int _piFrameNo);

        /// <summary>
        /// Both outputs are written into the caller's variables; the call takes no player ID.
        /// </summary>
        [DllImport(DllName)]
        public static extern Int32 TC_GetVEState(ref int _piState, ref int _piProgress);

        /// <summary>
        /// Takes two sources, each with its own begin and end frame numbers, plus the output path.
        /// </summary>
        [DllImport(DllName)]
        public static extern Int32 TC_Combine(String _pcSaveFile,
                                                String _pcSource1, Int32 _iBeginFrmNo1, Int32 _iEndFrmNo1,
                                                String _pcSource2, Int32 _iBeginFrmNo2, Int32 _iEndFrmNo2
                                                );
        //SDK版本信息

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 TC_GetVersion(ref SDK_VERSION _pVer);
        #region 点播转发
        /// <summary>
        /// Takes header bytes and their length like TC_CreatePlayerFromStream.
        /// </summary>
        [DllImport(DllName)]
        public static extern Int32 TC_CreatePlayerFromVoD(IntPtr _hWnd, Byte[] _pucVideoHeadBuf, Int32 _iHeadSize);

        [DllImport(DllName)]
        public static extern Int32 TC_SetVoDPlayerOver(int _iID);

        [DllImport(DllName)]
        public static extern Int32 TC_SetCleanVoDBuffer(int _iID);
        #endregion


        #endregion

        #region functions

        #region


        /// <summary>
        /// Forwards to the Win32 PostMessage, so true means only that the message was queued.
        /// </summary>
        public bool m_MyPostMessage(IntPtr _hWnd, Int32 _msg, Int32 _wParam, Int32 _lParam)
        {
            return PostMessage(_hWnd, _msg, _wParam, _lParam);
        }

        public Int32 m_CreateSystem(IntPtr _hWnd)
        {
            return TC_CreateSystem(_hWnd);
        }

        public Int32 m_DeleteSystem()
        {
            return TC_DeleteSystem();
        }

        /// <summary>
        /// Fills in the rest of the native parameter list: total size and last frame number as 0,
        /// and two local ints for the ref outputs. For example, m_CreatePlayerFromFile(h, "a.mp4",
        /// 1024) calls TC_CreatePlayerFromFile(h, "a.mp4", 1024, 0, ref a, 0, ref b) with a and b
        /// starting at 0.
        /// </summary>
        public Int32 m_CreatePlayerFromFile(IntPtr _hWnd, String _pcFileName, Int32 _iDownloadBufSz)
        {
            // These locals are discarded when the method returns, so anything written to them
            // during the call is lost to the caller.
            int a = 0, b = 0;
            return TC_CreatePlayerFromFile(_hWnd, _pcFileName, _iDownloadBufSz, 0, ref a, 0, ref b);
        }

        public Int32 m_DeletePlayer(Int32 _iID)
        {
            return TC_DeletePlayer(_iID);
        }

        /// <summary>
        /// The caller's delegate is passed straight through, so the caller must keep it referenced;
        /// this class stores no reference to it.
        /// </summary>
        public Int32 m_RegisterNotifyPlayToEnd(delegatePlayEndFun _PlayEndFun)
        {
            return TC_RegisterNotifyPlayToEnd(_PlayEndFun);
        }

        public Int32 m_Play(Int32 _iID)
        {
            return TC_Play(_iID);
        }

        public Int32 m_Pause(Int32 _iID)
        {
            return TC_Pause(_iID);
        }

        public Int32 m_Stop(Int32 _iID)
        {
            return TC_Stop(_iID);
        }

        public Int32 m_FastForward(Int32 _iID, Int32 _iSpeed)
        {
            return TC_FastForward(_iID, _iSpeed);
        }

        public Int32 m_FastBackward(Int32 _iID)
        {
            return TC_FastBackward(_iID);
        }

        public Int32 m_GoBegin(Int32 _iID)
        {
            return TC_GoBegin(_iID);
        }

        public Int32 m_GoEnd(Int32 _iID)
        {
            return TC_GoEnd(_iID);
        }

        public Int32 m_PlayAudio(Int32 _iID)
        {
            return TC_PlayAudio(_iID);
        }

        public Int32 m_StopAudio(Int32 _iID)
        {
            return TC_StopAudio(_iID);
        }

        public Int32 m_Seek(Int32 _iID, Int32 _iFrameNO)
        {
            return TC_Seek(_iID, _iFrameNO);
        }

        public Int32 m_SeekEx(Int32 _iID, Int32 _iFrameNo)
        {
            return TC_SeekEx(_iID, _iFrameNo);
        }

        public Int32 m_SetAudioVolumn(UInt16 _ustVolumn)
        {
            return TC_SetAudioVolumn(_ustVolumn);
        }

        /// <summary>
        /// Passing _pDrawRect on by ref keeps the caller's RECT as the variable the native call
        /// sees.
        /// </summary>
        public Int32 m_SetPlayRect(Int32 _iID, ref RECT _pDrawRect)
        {
            return TC_SetPlayRect(_iID, ref _pDrawRect);
        }

        public Int32 m_SetPlayRectEx(Int32 _iID, ref RECT _pDrawRect, Int32 _dwMask)
        {
            return TC_SetPlayRectEx(_iID, ref _pDrawRect, _dwMask);
        }

        public Int32 m_SlowForward(Int32 _iID, Int32 _iSpeed)
        {
            return TC_SlowForward(_iID, _iSpeed);
        }

        public Int32 m_StepBackward(Int32 _iID)
        {
            return TC_StepBackward(_iID);
        }

        public Int32 m_StepForward(Int32 _iID)
        {
            return TC_StepForward(_iID);
        }

        /// <summary>
        /// Both outputs pass through as refs, so the native values land in the caller's variables.
        /// </summary>
        public Int32 m_GetBeginEnd(Int32 _iID, ref Int32 _piBegin, ref Int32 _piEnd)
        {
            return TC_GetBeginEnd(_iID, ref _piBegin, ref _piEnd);
        }

        public Int32 m_GetFrameCount(Int32 _iID)
        {
            return TC_GetFrameCount(_iID);
        }

        public Int32 m_GetFrameRate(Int32 _iID)
        {
            return TC_GetFrameRate(_iID);
        }

        public Int32 m_GetPlayingFrameNum(Int32 _iID)
        {
            return TC_GetPlayingFrameNum(_iID);
        }

        public Int32 m_GetPlayTime(Int32 _iID)
        {
            return TC_GetPlayTime(_iID);
        }

        /// <summary>
        /// Forwards to the ref overload of TC_GetVideoParam.
        /// </summary>
        public Int32 m_GetVideoParam(Int32 _iID, ref Int32 _pWidth, ref Int32 _pHeight, ref Int32 _pFrameRate)
        {
            return TC_GetVideoParam(_iID, ref _pWidth, ref _pHeight, ref _pFrameRate);
        }

        public Int32 m_CaptureBmpPic(Int32 _iID, String _pcSaveFile)
        {
            return TC_CaptureBmpPic(_iID, _pcSaveFile);
        }

        /// <summary>
        /// The same array object is passed on, so bytes the native side writes appear in the
        /// caller's array.
        /// </summary>
        public Int32 m_CapturePic(Int32 _iID, [In, Out] Byte[] _ppucYUV)
        {
            return TC_CapturePic(_iID, _ppucYUV);
        }

        /// <summary>
        /// _iSize is passed on as given, so the caller must keep it within the array's length.
        /// </summary>
        public Int32 m_PutStreamToPlayer(Int32 _iID, Byte[] _pucStreamData, Int32 _iSize)
        {
            return TC_PutStreamToPlayer(_iID, _pucStreamData, _iSize);
        }

        public Int32 m_CreatePlayerFromStreamEx(IntPtr _hWnd, Byte[] _pucVideoHeadBuf, Int32 _iHeadSize, Int32 _iStreamBufferSize)
        {
            return TC_CreatePlayerFromStreamEx(_hWnd, _pucVideoHeadBuf, _iHeadSize, _iStreamBufferSize);
        }

        public Int32 m_CreatePlayerFromStream(IntPtr _hWnd, Byte[] _pucVideoHeadBuf, Int32 _iHeadSize)
        {
            return TC_CreatePlayerFromStream(_hWnd, _pucVideoHeadBuf, _iHeadSize);
        }

        public Int32 m_CleanStreamBuffer(Int32 _iID)
        {
            return TC_CleanStreamBuffer(_iID);
        }

        public Int32 m_SetEZoom(Int32 _iID, ref RECT _pRectInVideo, Int32 _iCountOfRectInVideo, IntPtr _hWndShow, ref RECT _pRectShow, Int32 _iCountOfRectShow)
        {
            // Both RECTs are passed on by ref; the count arguments go through as given.
            return TC_SetEZoom(_iID, ref _pRectInVideo, _iCountOfRectInVideo, _hWndShow, ref _pRectShow, _iCountOfRectShow);
        }

        public Int32 m_ResetEZoom(Int32 _iID)
        {
            return TC_ResetEZoom(_iID);
        }

        public Int32 m_StartMonitorCPU()
        {
            return TC_StartMonitorCPU();
        }

        public Int32 m_StopMonitorCPU()
        {
            return TC_StopMonitorCPU();
        }

        public Int32 m_VECleanup()
        {
            return TC_VECleanup();
        }

        public Int32 m_VEAbort()
        {
            return TC_VEAbort();
        }

        public Int32 m_SegmentToFile(String _pcSaveFile, String _pcSourceFile, Int32 _iBeginFrmNo, Int32 _iEndFrmNo)
        {
            return TC_SegmentToFile(_pcSaveFile, _pcSourceFile, _iBeginFrmNo, _iEndFrmNo);
        }

        public Int32 m_RemoveAudio(String _pcSaveFile, String _pcSourceFile, Int32 _iBeginFrmNo, Int32 _iEndFrmNo)
        {
            return TC_RemoveAudio(_pcSaveFile, _pcSourceFile, _iBeginFrmNo, _iEndFrmNo);
        }

        /// <summary>
        /// Forwards the raw pointer unchanged; the caller keeps the delegate alive.
        /// </summary>
        public Int32 m_RegisterVECallBack(IntPtr _VECallBack)
        {
            return TC_RegisterVECallBack(_VECallBack);
        }

        /// <summary>
        /// Registration is per player ID; the delegate must outlive the registration, just as for
        /// m_RegisterNotifyPlayToEnd.
        /// </summary>
        public Int32 m_RegisterNotifyGetDecAV(int _iID, delegateGetDceAu _GetDecAVCbk, bool _blDisplay)
        {
            return TC_RegisterNotifyGetDecAV(_iID, _GetDecAVCbk, _blDisplay);
        }

        /// <summary>
        /// _piFrameNo is a ref, so whatever the native call leaves in it comes back to the caller.
        /// </summary>
        public Int32 m_Locate(Int32 _iID, ref Int32 _piFrameNo)
        {
            return TC_Locate(_iID, ref _piFrameNo);
        }

        public Int32 m_GetVEState(ref int _piState, ref int _piProgress)
        {
            return TC_GetVEState(ref _piState, ref _piProgress);
        }

        public Int32 m_Combine(
                                                String _pcSaveFile,
                                                String _pcSource1, Int32 _iBeginFrmNo1, Int32 _iEndFrmNo1,
                                                String _pcSource2, Int32 _iBeginFrmNo2, Int32 _iEndFrmNo2
                                                )
        {
            // Arguments keep the native order: output path, then each source with its frame range.
            return TC_Combine(_pcSaveFile,
                    _pcSource1, _iBeginFrmNo1, _iEndFrmNo1,
                    _pcSource2, _iBeginFrmNo2, _iEndFrmNo2
                    );
        }

        /// <summary>
        /// The struct is marshaled in and back out, so the version fields appear in the caller's
        /// variable after the call.
        /// </summary>
        public Int32 m_GetVersion(ref SDK_VERSION _pVer)
        {
            return TC_GetVersion(ref _pVer);
        }
        /// <summary>
        /// Same argument shape as m_CreatePlayerFromStream.
        /// </summary>
        public Int32 m_CreatePlayerFromVoD(IntPtr _hWnd, Byte[] _pucVideoHeadBuf, Int32 _iHeadSize)
        {
            return TC_CreatePlayerFromVoD(_hWnd, _pucVideoHeadBuf, _iHeadSize);
        }

        public Int32 m_SetVoDPlayerOver(Int32 _iID)
        {
            return TC_SetVoDPlayerOver(_iID);
        }

        /// <summary>
        /// Forwards only the player ID, so the call acts on one player's buffer.
        /// </summary>
        public Int32 m_SetCleanVoDBuffer(Int32 _iID)
        {
            return TC_SetCleanVoDBuffer(_iID);
        }
        #endregion

        #endregion  


    }
}
