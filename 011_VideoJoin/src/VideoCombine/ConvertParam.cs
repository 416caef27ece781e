/*
 * Holds conversion settings and keeps them as XML in Cfg\Convert_param.xml, a path relative to the
 * current working directory. Load reads the file through Serializer.Unpack; when that yields null,
 * it builds default values and writes them back with Save.
 */
using BraviVel.Model.Common;
using Soft.Core;
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace VideoCombine
{
	/// <summary>
	/// 参数类
	/// </summary>
	[Serializable]
	public class ConvertParam
	{
		/// <summary>
		/// 过滤百分比
		/// </summary>
		private int _filterIndex;
		/// <summary>
		/// 最大线程
		/// </summary>
		private int _maxThread;
		/// <summary>
		/// 量化色(打马赛克深度)
		/// </summary>
		private int _quantizer;
		/// <summary>
		/// 步长
		/// </summary>
		private int _step = 1;
		/// <summary>
		/// 视频类型
		/// </summary>
		private int _cameraType;

		/// <summary>
		/// 过滤百分比
		/// </summary>
		public int FilterIndex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._filterIndex;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._filterIndex = value;
			}
		}

		/// <summary>
		/// 最大线程
		/// </summary>
		public int MaxThread
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._maxThread;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._maxThread = value;
			}
		}

		/// <summary>
		/// 量化色(打马赛克深度)
		/// </summary>
		public int Quantizer
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._quantizer;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._quantizer = value;
			}
		}

		/// <summary>
		/// 步长
		/// </summary>
		public int Step
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._step;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._step = value;
			}
		}

		/// <summary>
		/// 视频类型
		/// </summary>
		public int CameraType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._cameraType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._cameraType = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ConvertParam Load()
		{
			// This instance only supplies the type to Unpack and is then replaced.
			ConvertParam convertParam = new ConvertParam();
			// The cast throws InvalidCastException if Unpack returns an object that is not a
			// ConvertParam.
			convertParam = (ConvertParam)Serializer.Unpack("Cfg\\Convert_param.xml", convertParam.GetType());
			if (convertParam == null)
			{
				// These defaults differ from a bare new ConvertParam(), where FilterIndex,
				// MaxThread and Quantizer are 0; only Step starts at 1 in both.
				convertParam = new ConvertParam();
				convertParam._filterIndex = 1;
				convertParam._maxThread = 4;
				convertParam._quantizer = 4;
				convertParam._step = 1;
				convertParam._cameraType = 0;
				// Saving right away lets the next Load read these values instead of rebuilding
				// them, provided Pack succeeds.
				convertParam.Save();
			}
			return convertParam;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Save()
		{
			// Writes the current property values to the same relative path that Load reads from.
			Serializer.Pack("Cfg\\Convert_param.xml", this);
		}
	}
}
