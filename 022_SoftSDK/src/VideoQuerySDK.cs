/*
 * Declares P/Invoke bindings and marshaled struct layouts for VOFile.dll. ViOR_Create returns an
 * opaque handle that every other ViOR_ function takes first, and ViOR_Realse takes it to release
 * it. The line, region, time, type, score, exclusion and sort calls set up the handle. ViOR_Count
 * and the GetInfo, GetIcon and GetTrack calls then read results by an int index into vi_obj,
 * ObjIcon and ObjTrack. The order of struct fields and the fixed array sizes define the native
 * layout, so changing either moves every later field.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
	public class VideoQuerySDK
	{
		public struct Back_Img
		{
			public int M_W;

			public int M_H;

			public int M_Len;

			public IntPtr M_Img;
		}

		public struct ColorSortParam
		{
			public int CNum;

			/// <summary>
			/// ByValArray stores exactly five 32-bit values inline, so the native struct reserves
			/// five slots no matter what CNum holds.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5, ArraySubType = UnmanagedType.U4)]
			public uint[] Colors;
		}

		public struct CrossLineParam
		{
			public M_Point M_P1;

			public M_Point M_P2;

			public int M_Bdir;

			public M_Point M_D3;
		}

		public struct ImageSortParam
		{
			public byte[] M_Rgb;

			public int M_W;

			public int M_H;

			public int M_Step;

			public float M_Wt;
		}

		public struct M_Point
		{
			public int M_X;

			public int M_Y;
		}

		public struct ObjID
		{
			public int M_Fid;

			public int M_Oid;
		}

		public struct ObjIDS
		{
			/// <summary>
			/// Holds an inline block of 2180 ObjID pairs, and marshaling copies the whole block on
			/// each call.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2180, ArraySubType = UnmanagedType.Struct)]
			public ObjID[] pts;
		}

		public struct ObjIcon
		{
			public int M_Fid;

			public int M_Oid;

			public int M_BBmp;

			public int M_Len;

			public Size M_Sz;

			/// <summary>
			/// Only the pointer value is copied here. The icon bytes stay in native memory and must
			/// be read from there, for example with Marshal methods.
			/// </summary>
			public IntPtr M_Icon;
		}

		public struct ObjTrack
		{
			public int M_Fid;

			public int M_Oid;

			public int Score;

			public uint M_Start;

			public uint M_Frames;

			/// <summary>
			/// Holds a raw pointer into native memory. A copy of ObjTrack does not carry the data
			/// this pointer addresses.
			/// </summary>
			public IntPtr rcs;
		}

		public struct Rect
		{
			public short M_Left;

			public short M_Top;

			public short M_Right;

			public short M_Bottom;
		}

		public struct RegionParam
		{
			/// <summary>
			/// Always holds twenty inline points. M_Ptn comes right after them, so changing
			/// SizeConst shifts every field that follows.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20, ArraySubType = UnmanagedType.Struct)]
			public M_Point[] pts;

			public int M_Ptn;

			public int M_Inout;
		}

		public struct SMALL_RECT
		{
			public short M_Left;

			public short M_Top;

			public short M_Right;

			public short M_Bottom;
		}

		public struct Size
		{
			public int M_Width;

			public int M_Height;
		}

		public enum Sort_Type
		{
			Sort_Id,

			Sort_Color,

			Sort_Size,

			/// <summary>
			/// The values jump from 2 to 8 and then 16, so they do not follow declaration order.
			/// Casts to and from int must use these exact numbers.
			/// </summary>
			Sort_Time = 8,

			Sort_Image = 0x10
		}

		public struct SortParam
		{
			public int M_Type;

			public ColorSortParam M_Csp;

			public ImageSortParam M_Isp;
		}

		public struct TKeyPoint
		{
			public short M_X;

			public short M_Y;

			public int M_Frame;
		}

		public struct vi_obj
		{
			public uint M_ID;

			public uint M_Group;

			public uint M_Start;

			public uint M_Frames;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.U2)]
			public ushort[] M_Size;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.I1)]
			public byte[] M_Score;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.R4)]
			public float[] M_Type;

			/// <summary>
			/// Holds 82 inline 32-bit elements. Because vi_obj is one fixed-size block, every
			/// SizeConst in it sets the offsets of M_Fid, M_Img_Pos and M_Rc_Pos.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 82, ArraySubType = UnmanagedType.U4)]
			public int[] M_Feature;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 60, ArraySubType = UnmanagedType.I1)]
			public byte[] M_Color;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10, ArraySubType = UnmanagedType.Struct)]
			public TKeyPoint[] M_Pts;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 5, ArraySubType = UnmanagedType.U4)]
			public int[] M_Iframe;

			public int M_Fid;

			public uint M_Img_Pos;

			public uint M_Rc_Pos;
		}

		/// <summary>
		/// The leading backslash roots the path at the current drive, so the library is loaded from
		/// that drive's root folder and not from the application directory.
		/// </summary>
		private const string DllName = "\\VASDK\\VOFile.dll";

		/// <summary>
		/// Only this import sets CharSet.Unicode, so out_path and out_name reach native code as
		/// UTF-16 strings.
		/// </summary>
		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_Create", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr ViOR_Create(string out_path, string out_name, int w, int h, int fid, bool bmp);

		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_Realse", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ViOR_Realse(IntPtr obj);

		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_Line", CallingConvention = CallingConvention.Cdecl)]
		public static extern int ViOR_Line(IntPtr obj, ref CrossLineParam cls, int op);

		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_Region", CallingConvention = CallingConvention.Cdecl)]
		public static extern int ViOR_Region(IntPtr obj, ref RegionParam rgns, int op);

		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_Time", CallingConvention = CallingConvention.Cdecl)]
		public static extern int ViOR_Time(IntPtr obj, int begin, int end);

		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_Type", CallingConvention = CallingConvention.Cdecl)]
		public static extern int ViOR_Type(IntPtr obj, int type);

		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_Score", CallingConvention = CallingConvention.Cdecl)]
		public static extern int ViOR_Score(IntPtr obj, int type, int low, int hight);

		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_Exclude_Rect", CallingConvention = CallingConvention.Cdecl)]
		public static extern int ViOR_Exclude_Rect(IntPtr obj, ref Rect rc);

		/// <summary>
		/// The array is passed as a pointer to its first element with no length attached, so ptn is
		/// the only count the native side receives. The same holds for index and n in
		/// ViOR_Exclude_Index.
		/// </summary>
		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_Exclude_Region", CallingConvention = CallingConvention.Cdecl)]
		public static extern int ViOR_Exclude_Region(IntPtr obj, M_Point[] rgns, int ptn);

		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_Exclude_Index", CallingConvention = CallingConvention.Cdecl)]
		public static extern int ViOR_Exclude_Index(IntPtr obj, int[] index, int n);

		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_sort_Set", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool ViOR_sort_Set(IntPtr obj, ref SortParam sp);

		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_sort_Clear", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ViOR_sort_Clear(IntPtr obj);

		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_sort_Weight", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool ViOR_sort_Weight(IntPtr obj, ref SortParam sp, float[] wt);

		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_Reset", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ViOR_Reset(IntPtr obj);

		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_Count", CallingConvention = CallingConvention.Cdecl)]
		public static extern int ViOR_Count(IntPtr obj);

		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_GetAll", CallingConvention = CallingConvention.Cdecl)]
		[Obsolete("未调试通过，暂时先不调用")]
		public static extern bool ViOR_GetAll(IntPtr obj, ref ObjIDS buf);

		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_GetInfo", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool ViOR_GetInfo(IntPtr obj, int index, ref vi_obj info);

		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_GetIcon", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool ViOR_GetIcon(IntPtr obj, int index, ref ObjIcon icon);

		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_GetTrack", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool ViOR_GetTrack(IntPtr obj, int index, ref ObjTrack track);

		/// <summary>
		/// Fills a Back_Img whose M_Img points into native memory. ViOR_FreeBack takes the same
		/// struct by ref.
		/// </summary>
		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_GetBack", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool ViOR_GetBack(IntPtr obj, ref Back_Img bkimg);

		[DllImport("\\VASDK\\VOFile.dll", EntryPoint = "ViOR_FreeBack", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool ViOR_FreeBack(IntPtr obj, ref Back_Img bkimg);
	}
}
