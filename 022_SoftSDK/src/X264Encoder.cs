/*
 * Binds X264Encoder.dll with the default Winapi calling convention. EncoderSdk_GetPort writes a
 * port number through ref, and OpenFile, WriteVideoFrame, CloseFile and FreePort all take that
 * port.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
	public class X264Encoder
	{
		private const string DllName = "X264Encoder.dll";

		[DllImport("X264Encoder.dll")]
		public static extern bool EncoderSdk_GetPort(ref int port);

		[DllImport("X264Encoder.dll")]
		public static extern bool EncoderSdk_FreePort(int port);

		[DllImport("X264Encoder.dll")]
		public static extern bool EncoderSdk_OpenFile(int nPort, string sFileName, int width, int height, int frameRate, int bitrate);

		[DllImport("X264Encoder.dll")]
		public static extern bool EncoderSdk_CloseFile(int nPort);

		/// <summary>
		/// The managed name drops the EncoderSdk_ prefix of the export.
		/// </summary>
		[DllImport("X264Encoder.dll", EntryPoint = "EncoderSdk_WriteVideoFrame")]
		public static extern bool WriteVideoFrame(int nPort, IntPtr data, int length, bool switchUV);
	}
}
