/*
 * Translates a decoder ChromaType into the renderer's COLOR_SPACE value, and for most formats the
 * name stays the same.
 */
using System.Runtime.CompilerServices;
using Soft.Logging;
using Soft.SDK.VideoRender;
using Soft.VideoBase;
namespace ColorSpaceMapping
{
	internal sealed class ChromaColorSpaceMapper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static COLOR_SPACE ToColorSpace(ChromaType source)
		{
			COLOR_SPACE result;
			// Only RV15 and RV16 are renamed, becoming RGB555 and RGB565. Any chroma not listed
			// here falls through to UNKNOWN instead of throwing.
			switch (source)
			{
			case ChromaType.YV12:
				result = COLOR_SPACE.YV12;
				break;
			case ChromaType.I420:
				result = COLOR_SPACE.I420;
				break;
			case ChromaType.YUY2:
				result = COLOR_SPACE.YUY2;
				break;
			case ChromaType.UYVY:
				result = COLOR_SPACE.UYVY;
				break;
			case ChromaType.NV12:
				result = COLOR_SPACE.NV12;
				break;
			case ChromaType.RGB24:
				result = COLOR_SPACE.RGB24;
				break;
			case ChromaType.RV15:
				result = COLOR_SPACE.RGB555;
				break;
			case ChromaType.RV16:
				result = COLOR_SPACE.RGB565;
				break;
			case ChromaType.RGB32:
				result = COLOR_SPACE.RGB32;
				break;
			default:
				result = COLOR_SPACE.UNKNOWN;
				break;
			}
			return result;
		}
	}
}
