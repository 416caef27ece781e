/*
 * Base of a chain of window decorators: each one wraps an IWindowPara, can hold child decorators
 * that its Apply runs, and itself implements IWindowPara by forwarding every size, position and
 * state property to the wrapped window. Because a decorator is also an IWindowPara, one decorator
 * can wrap another, and every layer's writes land on the same underlying window. Each subclass
 * decides in Apply whether its children run before or after its own change.
 */
using Soft.Logging;
using System.Collections.Generic;
using System.Windows;
using System.Runtime.CompilerServices;
using BraviVel.Model.Data;

namespace BraviVel.ViewModel
{
    public abstract class WindowDecorator : IWindowPara, IControlPara
    {
        /// <summary>
        /// 窗体对象
        /// </summary>
        protected IWindowPara m_window;
        /// <summary>
        /// 装饰链表
        /// </summary>
        protected List<WindowDecorator> decorators;

        /// <summary>
        /// 应用装饰器
        /// </summary>
        public abstract void Apply();

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected WindowDecorator(IWindowPara window)
        {
            m_window = window;
        }

        /// <summary>
        /// Duplicates are kept and run once per entry, in insertion order; adding a decorator to
        /// itself or to one of its descendants makes Apply recurse without end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void AddDecorator(WindowDecorator decorator)
        {
            if (decorators == null)
                decorators = new List<WindowDecorator>();

            decorators.Add(decorator);
        }

        #region 实现窗体参数

        /// <summary>
        /// 窗体左侧坐标
        /// </summary>
        public double Left
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_window.Left; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_window.Left = value; }
        }

        /// <summary>
        /// 窗体上册坐标
        /// </summary>
        public double Top
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_window.Top; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_window.Top = value; }
        }

        /// <summary>
        /// 窗体宽度
        /// </summary>
        public double Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_window.Width; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_window.Width = value; }
        }

        /// <summary>
        /// 窗体高度
        /// </summary>
        public double Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_window.Height; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_window.Height = value; }
        }

        /// <summary>
        /// 窗体允许的最大宽度
        /// </summary>
        public double MaxWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_window.MaxWidth; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_window.MaxWidth = value; }
        }

        /// <summary>
        /// 窗体允许的最大高度
        /// </summary>
        public double MaxHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_window.MaxHeight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_window.MaxHeight = value; }
        }

        /// <summary>
        /// 窗体状态
        /// </summary>
        public WindowState WindowState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_window.WindowState; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_window.WindowState = value; }
        }

        #endregion
    }
}
