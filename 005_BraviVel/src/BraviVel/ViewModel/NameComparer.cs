using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BraviVel.Model.Data;

namespace BraviVel.ViewModel
{
    /// <summary>
    /// 文件名比较
    /// </summary>
    public class NameComparer : IComparer<MRecord>
    {
        /// <summary>
        /// When false, results are negated, so the order is descending.
        /// </summary>
        private readonly bool _isAsc;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="isAsc"></param>
        public NameComparer(bool isAsc)
        {
            _isAsc = isAsc;
        }
        /// <summary>
        /// 比较方法
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(MRecord x, MRecord y)
        {
            // Both records must be non-null; a null record throws instead of being sorted first or
            // last.
            if (x == null || y == null) throw new ArgumentException("比较对象为null");

            // A new culture object is built on each comparison.
            var ci = new CultureInfo("zh-cn");
            if (_isAsc) //升序
            {
                // Only the file name is compared, case-insensitively under zh-CN rules. So
                // "C:\b\A.mp4" and "D:\a\a.mp4" compare equal, and the directory is ignored.
                return string.Compare(Path.GetFileName(x.FilePath), Path.GetFileName(y.FilePath), true, ci);
            }
            else//降序
            {
                // Negating swaps the order: a result of 1 becomes -1.
                return -1 * string.Compare(Path.GetFileName(x.FilePath), Path.GetFileName(y.FilePath), true, ci);
            }
        }
    }
    /// <summary>
    /// 添加时间比较
    /// </summary>
    public class DateTimeComparer : IComparer<MRecord>
    {
        private readonly bool _isAsc;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="isAsc"></param>
        public DateTimeComparer(bool isAsc)
        {
            _isAsc = isAsc;
        }
        /// <summary>
        /// 比较方法
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(MRecord x, MRecord y)
        {
            // Null records are not checked here; AddDateTime is read directly.
            var result = x.AddDateTime.CompareTo(y.AddDateTime);
            return _isAsc ? result : result * -1;
        }
    }

    /// <summary>
    /// 播放时间比较
    /// </summary>
    public class PlayTimeComparer : IComparer<MRecord>
    {
        private readonly bool _isAsc;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="isAsc"></param>
        public PlayTimeComparer(bool isAsc)
        {
            _isAsc = isAsc;
        }
        /// <summary>
        /// 比较方法
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(MRecord x, MRecord y)
        {
            // Sorts by BeginDateTime, the time play began, not by duration.
            var result = x.BeginDateTime.CompareTo(y.BeginDateTime);
            return _isAsc ? result : result * -1;
        }
    }
}
