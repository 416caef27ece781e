using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Soft.Logging;

namespace BraviVel.Model.Common
{
	/// <summary>
	/// 控件工具Visual类
	/// </summary>
	public class VisualUtils
	{
		/// <summary>
		/// the constructor
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected VisualUtils()
		{
		}

		/// <summary>
		/// Finds a parent of a given item in the visual tree. 
		/// </summary>
		/// <param name="obj">The item whose parents are queried.</param>
		/// <typeparam name="T">The type of the queried item.</typeparam>
		/// <returns>The first parent item that matches the submitted type parameter. 
		/// If not matching item can be found, a null reference is being returned.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T FindVisualParent<T>(DependencyObject obj) where T : class
		{
			// The walk starts with obj itself, so it is returned when it already matches T.
			for (; obj != null; obj = VisualTreeHelper.GetParent(obj))
			{
				if (obj is T)
					return obj as T;
			}

			return null;
		}

		/// <summary>
		/// 查找指定对象的子孙类型的控件，如果没有找到，则返回null
		/// </summary>
		/// <param name="obj">指定对象.</param>
		/// <typeparam name="T">控件类型.</typeparam>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T FindVisualChild<T>(DependencyObject obj) where T : DependencyObject
		{
			// Depth-first search: each child's whole subtree is searched before its next sibling,
			// so the first match found may not be the shallowest.
			if (obj != null)
			{
				for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
				{
					var child = VisualTreeHelper.GetChild(obj, i);
					var item = child as T;

					if (item != null) return item;

					// Recursion depth equals the visual tree depth.
					var item2 = FindVisualChild<T>(child);
					if (item2 != null) return item2;
				}
			}

			// no child that found with the type provided
			return null;
		}
	}
}
