/*
 * Binds a native object-detection library through Cdecl P/Invoke. A handle from CreatTIS is
 * configured with SetIputImage and SetTISPara. Detection fills an ObectRect passed by reference,
 * then StopDetect and ShutDownTIS end the run and release the handle; AutoImageCut needs no
 * handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public class TISCore
    {
        private const string DllName = @"Tisdll\ISCore.dll";
        //ARRAY_LEN 对应C++目标位置数据结构的定值
        public const int ARRAY_LEN = 5;
        
        //目标位置信息对应C++结构
        [StructLayout(LayoutKind.Sequential)]
        public struct TRect
        {
          public int x;
          public int y;
          public int width;
          public int height;
          /// <summary>
          /// An inline array of ARRAY_LEN floats, which makes each TRect 4 ints plus 5 floats, or
          /// 36 bytes, in unmanaged memory; ARRAY_LEN must equal the native length.
          /// </summary>
          [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = ARRAY_LEN)]
          public float[] likehood;
        }
        //目标框对应C++结构
        [StructLayout(LayoutKind.Sequential)]
        public struct ObectRect
        {
           /// <summary>
           /// Fixed room for 1000 boxes, so an ObectRect is 1000 × 36 + 4 = 36004 bytes, and the
           /// whole block is copied on each ref call.
           /// </summary>
           [MarshalAsAttribute(UnmanagedType.ByValArray, SizeConst = 1000)]
           public TRect[] rect;
           /// <summary>
           /// Follows the inline array in memory, so it sits at byte offset 36000.
           /// </summary>
           public int num;
        }

        //自动一个检测和跟踪实例
        [DllImport(DllName, EntryPoint = "CreatTIS", CallingConvention = CallingConvention.Cdecl)]
	    public extern static IntPtr CreatTIS();
	    //设置检测图像及图像属性
        [DllImport(DllName, EntryPoint = "SetIputImage", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   SetIputImage(IntPtr pt, IntPtr img, int w, int h,float[] dis,bool align);
        //设置检测参数
        [DllImport(DllName, EntryPoint = "SetTISPara", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   SetTISPara(IntPtr pt, int pstep,float minscale, float maxscale,float sstep,int rm);
	    //传统的目标检测
        [DllImport(DllName, EntryPoint = "RunDetect", CallingConvention = CallingConvention.Cdecl)]
	    public extern static bool   RunDetect(IntPtr pt, IntPtr img, int w, int h, ref ObectRect @or);
	    //复杂场景目标检测
        [DllImport(DllName, EntryPoint = "RunRectDetect", CallingConvention = CallingConvention.Cdecl)]
	    public extern static bool   RunRectDetect(IntPtr pt, IntPtr img, int w, int h, ref ObectRect ir, ref ObectRect @or);
	    //停止检测程序
        [DllImport(DllName, EntryPoint = "StopDetect", CallingConvention = CallingConvention.Cdecl)]
	    public extern static bool   StopDetect(IntPtr pt);
	    //关闭一个检测和跟踪实例
        [DllImport(DllName, EntryPoint = "ShutDownTIS", CallingConvention = CallingConvention.Cdecl)]
	    public extern static bool   ShutDownTIS(IntPtr pt);
        //自适应图像裁减
        [DllImport(DllName, EntryPoint = "AutoImageCut", CallingConvention = CallingConvention.Cdecl)]
        public extern static bool AutoImageCut(IntPtr img, int w, int h, TRect ir, ref TRect @or);
    }
}
