/*
 * Code-behind for the list of clips to join, bound to a MainOperator whose ListJoinData holds the
 * VideoJoinBackData items in join order. A left press on an item selects it and starts dragging
 * it. The drop handler then moves it within ListJoinData, while DragOver scrolls near the list
 * edges at most once per 1.3 seconds, timed by a stopwatch restarted when the drag starts.
 * Selection is mirrored into the operator's SelectIndex, a delete button removes the clip its Tag
 * names, and double-clicking the selected clip plays it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Diagnostics;
using BraviVel.Model.Common;
using Soft.Controls.Wpf;

namespace VideoJoin
{
    /// <summary>
    /// VideoJoinList.xaml 的交互逻辑
    /// </summary>
    public partial class VideoJoinList
    {
        private MainOperator _mainOper;
        /// <summary>
        /// _dragItem is the item under the press; _pointSource and _pointTarget are the press and
        /// drop positions in list coordinates, compared to decide which side of the target a drop
        /// lands on.
        /// </summary>
        private ListBoxItem _dragItem;
        private Point _pointSource;
        private Point _pointTarget;

        /// <summary>
        /// 绑定的视频拼接操作类
        /// </summary>
        public MainOperator MainOper
        {
            get { return _mainOper; }
            set
            {
                _mainOper = value;
                if (_mainOper != null)
                {
                    DataContext = _mainOper;
                }
            }
        }
 
        /// <summary>
        /// 构造函数
        /// </summary>
        public VideoJoinList()
        {
            _time = new Stopwatch();

            InitializeComponent();
        }

        /// <summary>
        /// 单击删除按钮的事件
        /// </summary>
        /// <param name="sender">发生此事件的对象(常为指向该类的指针)</param>
        /// <param name="e">事件参数</param>
        private void BtnClose_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var btn = sender as XButtonEx;
            if (btn != null)
            {
                // The Tag carries the clip path; the first ListJoinData entry with that path is
                // removed, and nothing happens if none matches.
                var fullName = btn.Tag as string;
                var index = -1;
                for (var i = 0; i < _mainOper.ListJoinData.Count; i++)
                {
                    if (fullName == _mainOper.ListJoinData[i].VideoPath)
                    {
                        index = i;
                        break;

                    }
                }
                if (index >= 0)
                {
                    _mainOper.ListJoinDataRemoveAt(index);
                }
            }
        }

        /// <summary>
        /// 列表框选择对象发生变化的事件
        /// </summary>
        /// <param name="sender">发生此事件的对象(常为指向该类的指针)</param>
        /// <param name="e">事件参数</param>
        private void ListImage_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = listImage.SelectedItem as VideoJoinBackData;
            if (item != null)
            {
                // There is no break, so if several video files share the path the last match wins;
                // with no match SelectIndex is left as it was.
                for (var i = 0; i < _mainOper.ListVideoFiles.Count; i++)
                {
                    if (item.VideoPath == _mainOper.ListVideoFiles[i].FullName)
                    {
                        _mainOper.SelectIndex = i;
                    }
                }
            }
        }
        /// <summary>
        ///预览鼠标左键按下的事件
        /// </summary>
        /// <param name="sender">发生此事件的对象(常为指向该类的指针)</param>
        /// <param name="e">事件参数</param>
        private void ListImage_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Double clicks return here so the second click does not start a new drag and
            // ListImage_OnMouseDoubleClick can handle it.
            if(sender is XButton || e.ClickCount > 1)
            {
                return;
            }
            _pointSource = e.GetPosition(listImage);
            var result = VisualTreeHelper.HitTest(listImage, _pointSource);
            if (result == null)
            {
                return;
            }

            _dragItem = null;
            _dragItem = VisualUtils.FindVisualParent<ListBoxItem>(result.VisualHit);
            if (_dragItem == null || _dragItem.Content == null)
            {
                return;
            }
            var obj = _dragItem.Content as VideoJoinBackData;
            if (obj != null)
            {
                // Restarting the stopwatch makes DragOver wait 1300 ms before its first scroll.
                _time.Restart();
                listImage.SelectedItem = obj;
                var data = new DataObject(obj);
                DragDrop.DoDragDrop(listImage, data, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// 预览拖拽对象释放的事件
        /// </summary>
        /// <param name="sender">发生此事件的对象(常为指向该类的指针)</param>
        /// <param name="e">事件参数</param>
        private void ListImage_OnDrop(object sender, DragEventArgs e)
        {
            _pointTarget = e.GetPosition(listImage);

            var result = VisualTreeHelper.HitTest(listImage, _pointTarget);
            if (result == null)
            {
                return;
            }
            
            var obj = e.Data.GetData(typeof(VideoJoinBackData)) as VideoJoinBackData;
            if (obj == null)
            {
                return;
            }
            var listBoxItem = VisualUtils.FindVisualParent<ListBoxItem>(result.VisualHit);

            // Dropped on empty list space: the item is taken out and appended at the end.
            if (listBoxItem == null)
            {
                //移动到最后
                _mainOper.ListJoinData.Remove(obj);
                _mainOper.ListJoinData.Add(obj);
                listImage.SelectedItem = obj;
                return;
            }

            var target = listBoxItem.Content as VideoJoinBackData;
            // Dropping an item onto itself leaves the order unchanged.
            if (target == null || target == obj)
            {
                return;
            }
            //move
            if (_pointTarget.X < _pointSource.X)
            {
                _mainOper.ListJoinData.Remove(obj);
                _mainOper.ListJoinData.Insert(_mainOper.ListJoinData.IndexOf(target), obj);
            }
            else
            {
                // Dropped to the right, a second reference goes after the target and the older one
                // is removed afterwards. For [A,B,C], dragging A onto B gives [A,B,A,C], and if
                // Remove drops the first match, as list collections do, the result is [B,A,C].
                var index = _mainOper.ListJoinData.IndexOf(target);

                if (index >= 0 && index + 1 < _mainOper.ListJoinData.Count)
                {
                    _mainOper.ListJoinData.Insert(index + 1, obj);
                }
                else if (index == _mainOper.ListJoinData.Count - 1)
                {
                    _mainOper.ListJoinData.Add(obj);
                }
                _mainOper.ListJoinData.Remove(obj);
            }
            // Clearing first makes assigning obj a real change even if it was still selected, so
            // SelectionChanged runs again.
            listImage.SelectedItem = null;
            listImage.SelectedItem = obj;
        }

        /// <summary>
        /// 双击视频的图片播放视频
        /// </summary>
        /// <param name="sender">发生此事件的对象(常为指向该类的指针)</param>
        /// <param name="e">事件参数</param>
        private void ListImage_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var p = e.GetPosition(listImage);
            var result = VisualTreeHelper.HitTest(listImage, p);
            if (result == null)
            {
                return;
            }

            var listBoxItem = VisualUtils.FindVisualParent<ListBoxItem>(result.VisualHit);
            // Only a double click on the already selected item plays it.
            if (listBoxItem == null || listBoxItem.Content == null || listBoxItem.Content != listImage.SelectedItem)
            {
                return;
            }
            var target = listBoxItem.Content as VideoJoinBackData;
            if (target != null)
            {
                _mainOper.VideoControlModel.OpenPlay(target.VideoPath);
            }
        }


        private readonly Stopwatch _time;
        /// <summary>
        /// 拖拽释放时的移动动作
        /// </summary>
        /// <param name="sender">发生此事件的对象(常为指向该类的指针)</param>
        /// <param name="e">事件参数</param>
        private void ListImage_OnDragOver(object sender, DragEventArgs e)
        {
            // Each scroll step restarts the timer, so steps come at most once every 1300 ms.
            if (_time.ElapsedMilliseconds <= 1300) return;

            _time.Restart();
            var p = e.GetPosition(listImage);
            var result = VisualTreeHelper.HitTest(listImage, p);
            if (result == null)
            {
                return;
            }

            var listBoxItem = VisualUtils.FindVisualParent<ListBoxItem>(result.VisualHit);
            if (listBoxItem == null || listBoxItem.Content == null )
            {                
                return;
            }

            var target = listBoxItem.Content as VideoJoinBackData;
            if (target != null)
            {
                var index = _mainOper.ListJoinData.IndexOf(target);
                
                // Beyond the width of MaxCount - 1 items the next item is scrolled into view; with
                // items 150 wide and MaxCount 4, that is past x = 450. The index bounds exclude
                // the first and last items.
                if (p.X > listBoxItem.ActualWidth * (_mainOper.MaxCount - 1) && index > 0 && index < _mainOper.ListJoinData.Count - 1)
                {
                    listImage.ScrollIntoView(_mainOper.ListJoinData[index + 1]);
                }

                // Within the first item's width from the left edge, the previous item is scrolled
                // into view when the target has one.
                if (p.X < listBoxItem.ActualWidth && index - 1 >= 0 && index < _mainOper.ListJoinData.Count)
                {
                    listImage.ScrollIntoView(_mainOper.ListJoinData[index - 1]);
                }
            }
        }
    }
}
