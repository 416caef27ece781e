/*
 * Declares Cdecl P/Invoke bindings to a native image-processing library. CreatTIP returns an
 * instance handle. The filters take that handle as their first argument, and ShutDownTVR releases
 * it. Each filter reads a raw image through an unmanaged pointer, described by width, height and a
 * format code. It writes its result into a byte array the caller supplies, and no length goes with
 * that array, so the caller must size it. Super-resolution runs in a fixed order: IPSuperReParam,
 * IPSuperReINImages, the parameterless IPSuperReProcessing, then IPSuperReOutImages, which reports
 * the enlarged width and height back by reference.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    /// <summary>
    /// Holds only static extern declarations and one wrapper, so it keeps no state of its own; all
    /// state lives in the native instance behind the IntPtr handle.
    /// </summary>
    public class IPCORE
    {
        /// <summary>
        /// A relative path that includes a subfolder, and every import in this class binds to this
        /// one library; it is loaded on the first call to any of them, so a missing file surfaces
        /// only then, as DllNotFoundException.
        /// </summary>
        private const string DllName = @"Tipdll\TIPCORE.dll";

	   //自动一个检测和跟踪实例
    [DllImport(DllName, EntryPoint = "CreatTIP", CallingConvention = CallingConvention.Cdecl)]
	    public extern static IntPtr CreatTIP();
	   //关闭一个检测和跟踪实例
    [DllImport(DllName, EntryPoint = "ShutDownTVR", CallingConvention = CallingConvention.Cdecl)]
	    public extern static bool   ShutDownTVR(IntPtr ptr);

	   //图像处理示例:滤波
	   //实例地址；输入图像数据；图像宽度;图像高度
	   //图像格式：0单通道灰度图像；2彩色BGR图像;4彩色RGBA图像值不能为1和3
	   //[in]sizeW\输入核尺寸（单位：点）—行列数相等的正奇数；
	   //[out]dst图像数据	
    [DllImport(DllName, EntryPoint = "IPBlur", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   IPBlur(IntPtr pt, IntPtr imgPrt, int w, int h, int formart, int size, Byte[] dst);
	   //高斯滤波
    [DllImport(DllName, EntryPoint = "IPGaussianBlur", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   IPGaussianBlur(IntPtr pt, IntPtr imgPrt, int w, int h, int formart, int size, Byte[] dst);
	   //中值滤波
    [DllImport(DllName, EntryPoint = "IPMedianBlur", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   IPMedianBlur(IntPtr pt, IntPtr imgPrt, int w, int h, int formart, int size, Byte[] dst);
	   //双边滤波
    [DllImport(DllName, EntryPoint = "IPBilateralFilter", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   IPBilateralFilter(IntPtr pt, IntPtr imgPrt, int w, int h, int formart, int d, int sigaColor, int sigaSpace, Byte[] dst);
	   //直方图均衡
    [DllImport(DllName, EntryPoint = "IPEqualizeHist", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   IPEqualizeHist(IntPtr pt, IntPtr imgPrt, int w, int h, int formart, int it, Byte[] dst);
	   //retinex
    [DllImport(DllName, EntryPoint = "IPRetinex", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   IPRetinex(IntPtr pt, IntPtr imgPrt, int w, int h, int formart, int sigma, int scale, Byte[] dst);
	   //亮度调整
    [DllImport(DllName, EntryPoint = "IPBright", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   IPBright(IntPtr pt, IntPtr imgPrt, int w, int h, int formart, int bt, Byte[] dst);
	   //对比度调整
    [DllImport(DllName, EntryPoint = "IPContrast", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   IPContrast(IntPtr pt, IntPtr imgPrt, int w, int h, int formart, double cn, Byte[] dst);
	   //色调饱和度调整
    [DllImport(DllName, EntryPoint = "IPHueSat", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   IPHueSat(IntPtr pt, IntPtr imgPrt, int w, int h, float hue, float sat, Byte[] dst);

	   //去雾
	   //[in]pt实例地址；imgPrt输入图像地址；w,h,formart图像宽度，高度，格式，详情参见IPBlur\
	   //[in]dm去雾模式 0弱 1中等 2强 [in]fs快慢 0采用单尺度增强
	   //[out]dst图像数据
    [DllImport(DllName, EntryPoint = "IPReFog", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   IPReFog(IntPtr pt, IntPtr imgPrt, int w, int h, int formart, int dm, int fs, Byte[] dst);
	   //锐化
    [DllImport(DllName, EntryPoint = "IPSharp", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   IPSharp(IntPtr pt, IntPtr imgPrt, int w, int h, int formart, Byte[] dst);
        //伽马调整
    [DllImport(DllName, EntryPoint = "IPGamma", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   IPGamma(IntPtr pt, IntPtr imgPrt, int w, int h, int formart, float gamma, Byte[] dst);
	   //颜色平衡
    [DllImport(DllName, EntryPoint = "IPColorBanlance", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void  IPColorBanlance(IntPtr pt, IntPtr imgPrt, int w, int h, int formart, float gray, Byte[] dst);
	   //图像二值化
    [DllImport(DllName, EntryPoint = "IPOstuSegment", CallingConvention = CallingConvention.Cdecl)]
        public extern static void IPOstuSegment(IntPtr pt, IntPtr imgPrt, int w, int h, int formart, Byte[] dst);
	   //边缘检测
    [DllImport(DllName, EntryPoint = "IPEdgeDetect", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   IPEdgeDetect(IntPtr pt, IntPtr imgPrt, int w, int h, int formart,int method, Byte[] dst);
	   //傅里叶变换
    [DllImport(DllName, EntryPoint = "IPFourierTs", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   IPFourierTs(IntPtr pt, IntPtr imgPrt, int w, int h, int formart, Byte[] dst, ref int width, ref int  height);
	   //矫正
    [DllImport(DllName, EntryPoint = "IPUndistor", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   IPUndistor(IntPtr pt, IntPtr imgPrt, int w, int h, int formart, double fx, double fy, double k1, double k2, double p1, double p2, Byte[] dst);
	   //同态滤波
    [DllImport(DllName, EntryPoint = "IPHomomorphic", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   IPHomomorphic(IntPtr pt, IntPtr imgPrt, int w, int h, int formart, float scale, float low, float high, Byte[] dst);
	   //小波降噪
    [DllImport(DllName, EntryPoint = "IPWaveletDenoise", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   IPWaveletDenoise(IntPtr pt, IntPtr imgPrt, int w, int h, int formart, int layer, Byte[] dst);

	   //运动去噪
	   //[in]pt实例地址；imgPrt输入图像地址；w,h,formart图像宽度，高度，格式，详情参见IPBlur\
	   //[in]len 长度（单位：点） [in]angle 当前长度的角度（单位：度）[out]dst图像数据
    [DllImport(DllName, EntryPoint = "IPtDeMotionNoise", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   IPtDeMotionNoise(IntPtr pt, IntPtr imgPrt, int w, int h, int formart, float len, float theta, Byte[] dst);

        //以下为超分的接口
	   //设置算法参数,必须在IPSuperReINImages之前调用
	   //[in]pt实例地址；
	   //[in]scale—长宽的放缩比例，例如scale=2，目标图像是1080P，则原始图像应该是540P
	   //[in]iterations—运动补偿的迭代次数
	   //[in]radius—运动补偿过程中平均滤波半径
	   //[in]optflow—0使用LiuOpticFlow 1使用BroxOpticFlow，其余值使用CPU版LiuOpticFlow	
    [DllImport(DllName, EntryPoint = "IPSuperReParam", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void   IPSuperReParam(IntPtr pt,int scale, int iterations, int radius, int optflow);

	   //输入图像，图像可以为灰度图像，也可以为BGR3通道彩色图像
    [DllImport(DllName, EntryPoint = "IPSuperReINImages", CallingConvention = CallingConvention.Cdecl)]
	    public extern static void IPSuperReINImages(IntPtr pt, IntPtr imgPrt, int w, int h, int formart);

	   //图像处理
    [DllImport(DllName, EntryPoint = "IPSuperReProcessing", CallingConvention = CallingConvention.Cdecl)]
	    public extern static bool   IPSuperReProcessing();

	   //获取超分后的图像数据，注意宽和高是超分之后才会改变的，因为超分不仅会扩大图像，还有锐化的功能
	   //[out]高分辨率的图像
	   //[out]w为超分辨率后图像的宽度；h为超分辨率后图像的高度
    [DllImport(DllName, EntryPoint = "IPSuperReOutImages", CallingConvention = CallingConvention.Cdecl)]
	    public extern static bool   IPSuperReOutImages(IntPtr pt, Byte[] dst, ref int w, ref int h);

	   //特征点匹配
	   //[in]pt实例地址；
	   //[in]img1与img2为待匹配的图像，格式要求为BGR3通道的彩色图象
	   //[in]w,h,formart图像宽度，高度，格式，详情参见IPBlur
	   //[ref]mpt为存储匹配点对的结构体，具体见MatchPoint定义
	   //[in]md为匹配方法，取值0、1或2，0为直接使用原图进行匹配，1为提取关键点后用原图像素点进行匹
	   //配，2为提取关键点后分别从各个方向进行特征提取再用特征点进行匹配
	    public static bool  IPFeatureMatch(IntPtr pt, IntPtr img1, int w1, int h1, IntPtr img2, int w2, int h2, int format, ref MatchPoint mpt, int md)
	    {
	        // Passes mpt on without ref. MatchPoint is a class, so the native side writes into the
	        // same object the caller holds. Because mpt is never reassigned here, the caller's
	        // reference still points to that filled object afterwards.
	        return IPFeatureMatchNative(pt, img1, w1, h1, img2, w2, h2, format, mpt, md);
	    }

    /// <summary>
    /// MatchPoint holds arrays, so it is not blittable, and a class parameter of that kind is
    /// copied in only by default; [In, Out] makes the marshaller copy num and the four coordinate
    /// arrays back after the call, which is how results reach the caller.
    /// </summary>
    [DllImport(DllName, EntryPoint = "IPFeatureMatch", CallingConvention = CallingConvention.Cdecl)]
	    private extern static bool  IPFeatureMatchNative(IntPtr pt, IntPtr img1, int w1, int h1, IntPtr img2, int w2, int h2, int format, [In, Out] MatchPoint mpt, int md);
    }

    /// <summary>
    /// Sequential layout fixes the unmanaged image as num followed by four inline blocks of 5000
    /// ints, 4 + 4 × 20000 = 80004 bytes, which must match the native struct field for field; the
    /// initializers give each array exactly SizeConst elements, so a fresh object can be marshalled
    /// with no further setup.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MatchPoint
    {
        /// <summary>
        /// Marshalled as the first 4 bytes of the record, ahead of the coordinate blocks; each
        /// array has room for 5000 entries whatever this holds.
        /// </summary>
        public int num;
        //一张图片的坐标序列
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5000)]
        public int[] x1 = new int[5000];
        /// <summary>
        /// Index i of y1 goes with x1[i] to form one point in the first image, and x2[i], y2[i]
        /// give the corresponding point in the second.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5000)]
        public int[] y1 = new int[5000];
        //另一张图片对应的坐标序列
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5000)]
        public int[] x2 = new int[5000];
        /// <summary>
        /// SizeConst must stay equal to the initializer length and to the native array size;
        /// changing only one of them shifts or truncates what is copied back.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5000)]
        public int[] y2 = new int[5000];
    }
}
