using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace VideoCombine
{
	public class ArguParam
	{
		/// <summary>
		/// 最大线程
		/// </summary>
		public int MaxThread;
		/// <summary>
		/// 量化色(打马赛克深度)
		/// </summary>
		public int Quantizer;
		/// <summary>
		/// 步长
		/// </summary>
		public int Step;
		
		/// <summary>
		/// 输出视频宽
		/// </summary>
		public int Width;
		/// <summary>
		/// 输出视频高
		/// </summary>
		public int Height;
		/// <summary>
		/// 输出视频帧率
		/// </summary>
		public int FrameRate;
		/// <summary>
		/// 原视频总帧数
		/// </summary>
		public int TotalFrame;

		/// <summary>
		/// TotalFrame stays 0 until the caller sets it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ArguParam()
		{
			this.MaxThread = 2;
			this.Quantizer = 4;
			this.Step = 1;
			// The default output is 352×288 at 25 frames per second.
			this.Width = 352;
			this.Height = 288;
			this.FrameRate = 25;
		}
	}
}
