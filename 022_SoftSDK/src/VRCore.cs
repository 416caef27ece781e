/*
 * Binds VRCore.dll through P/Invoke with the Cdecl convention. CreatTVR takes a path and returns
 * an opaque handle, which RunDetect, RunDetect1 and ShutDownTVR take as their first argument.
 * RunDetect passes an image pointer with its width and height and fills a VehicleData.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
	public class VRCore
	{
		public struct VehicleData
		{
			public int LOGOID;

			public int TYPEID;

			public TRect vehiclerect;

			public TRect logorect;

			public int color;

			/// <summary>
			/// Copies every field from unmanaged memory by treating p as a VehicleData pointer. The
			/// block at p must be laid out exactly like this struct, and an IntPtr.Zero p faults on
			/// the first read.
			/// </summary>
			public unsafe void FromIntPtr(IntPtr p)
			{
				unsafe
				{
					VehicleData* ptr = (VehicleData*)(void*)p;
					LOGOID = ptr->LOGOID;
					TYPEID = ptr->TYPEID;
					vehiclerect = ptr->vehiclerect;
					logorect = ptr->logorect;
					color = ptr->color;
				}
			}
		}

		public struct TRect
		{
			private int x;

			private int y;

			private int width;

			private int height;
		}

		public const int VOLKSWAGEN = 0;

		public const int BUICK = 1;

		public const int AUDI = 2;

		public const int TOYOTA = 3;

		public const int FORD = 4;

		public const int NISSAN = 5;

		public const int CHERY = 6;

		public const int HYUNDAI = 7;

		public const int HONDA = 8;

		public const int CHEVER = 9;

		public const int KIA = 10;

		public const int WHITE = 0;

		public const int BLACK = 1;

		public const int GRAY = 2;

		public const int RED = 3;

		public const int GREEN = 4;

		public const int BLUE = 5;

		public const int YELLOW = 6;

		private const string DllName = "VRCore.dll";

		[DllImport("VRCore.dll", EntryPoint = "CreatTVR", CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr CreatTVR(string path);

		[DllImport("VRCore.dll", EntryPoint = "RunDetect", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool RunDetect(IntPtr pt, IntPtr img, int w, int h, ref VehicleData vec);

		/// <summary>
		/// Binds the same native export as RunDetect, but writes the result to a buffer the caller
		/// owns, which FromIntPtr can then read into a VehicleData.
		/// </summary>
		[DllImport("VRCore.dll", EntryPoint = "RunDetect", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool RunDetect1(IntPtr pt, IntPtr img, int w, int h, IntPtr vec);

		[DllImport("VRCore.dll", EntryPoint = "ShutDownTVR", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool ShutDownTVR(IntPtr pt);
	}
}
