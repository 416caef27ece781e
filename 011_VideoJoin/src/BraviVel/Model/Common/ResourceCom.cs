/*
 * Looks up application-wide WPF resources by key and casts them to the type the caller asks for.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using Soft.Core;

namespace BraviVel.Model.Common
{
	/// <summary>
	/// 资源常见操作汇总类
	/// </summary>
	public static class ResourceCom
	{
		/// <summary>
		/// 根据Key获取资源-基础方法
		/// </summary>
		/// <param name="key">资源key</param>
		/// <returns>object</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static object GetObject(string key)
		{
			try
			{
				object obj = Application.Current.Resources[key];
				if (obj != null)
				{
					return obj;
				}
				// A missing key returns the key itself, so GetString("Title") yields "Title" when
				// it is undefined, while GetBrush and GetImageSource yield null because a string
				// is neither type.
				return key;
			}
			catch (Exception)
			{
				// Returns null when the lookup throws, e.g. when there is no current Application.
				return null;
			}
		}

		/// <summary>
		/// 获取资源
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetString(string key)
		{
			return GetObject(key) as string;
		}

		/// <summary>
		/// 获取某个资源刷-刷子
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Brush GetBrush(string key)
		{
			return GetObject(key) as Brush;
		}

		/// <summary>
		/// 获取图片资源
		/// </summary>
		/// <param name="key">图片资源key</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ImageSource GetImageSource(string key)
		{
			return GetObject(key) as ImageSource;
		}
	}
}
