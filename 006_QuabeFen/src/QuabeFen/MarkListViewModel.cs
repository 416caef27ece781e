/*
 * View model for a list of marks: it holds an observable collection of MarkViewInfo items and the
 * current selection, and it drives a display control and a video control. Selecting an item seeks
 * the video to the item's frame, pauses it, loads the item's saved image as the display background
 * and puts its figures on the display. Deleting an item raises ItemDeleted and removes the item.
 * It then clears the display if the list is empty, or otherwise selects a neighbouring item. Each
 * item reaches the delete command through its own DeleteCmd, which forwards to DeleteCommand here.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;
using System.Windows.Input;
using Soft.Drawings;
using System.Windows.Forms;
using Soft.Utils;

namespace QuabeFen
{
    /// <summary>
    /// 标记的ViewModel
    /// </summary>
    public class MarkListViewModel : ViewModelBase, IMarkView
    {
        ObservableCollection<MarkViewInfo> _source = null;
        IDisplayControl _displayControl;
        IVideoControl _videoControl;
        public MarkListViewModel(IDisplayControl control, IVideoControl videoControl)
        {
            _displayControl = control;
            _videoControl = videoControl;
            _source = new ObservableCollection<MarkViewInfo>();
            InitCommand();
        }
        /// <summary>
        /// 数据源
        /// </summary>
        public ObservableCollection<MarkViewInfo> BitsSource
        {
            get { return _source; }
            set
            {
                _source = value;
                NotifyChange("BitsSource");
            }
        }
        /// <summary>
        /// 删除当前选中标记
        /// </summary>
        public void DeleteCurrentItem()
        {
            if (_selectedItem == null) return;
            // The index is taken before removal so the neighbour can be chosen afterwards. If the
            // selection is not in the collection, the index is -1 and the first item is chosen.
            int index = this.BitsSource.IndexOf(_selectedItem);//获取位置
            // Handlers run while the item is still in BitsSource, whereas the Delete command
            // removes the item first and raises the event after.
            if (this.ItemDeleted != null)
                this.ItemDeleted(_selectedItem, EventArgs.Empty);
            this.BitsSource.Remove(_selectedItem);
            if (this.BitsSource.Count <= 0)
            {
                _displayControl.Image.FigureClear();
                _displayControl.Image.Invalidate();
            }
            else
            {
                // Removing index 2 of four items selects the new index 1, which is the item that
                // sat just before it. Removing index 0 selects the new first item.
                this.SelectedItem = index > 0 ? this.BitsSource[index - 1] : this.BitsSource[0];
                Selected(index > 0 ? this.BitsSource[index - 1] : this.BitsSource[0]);
            }
        }
        public void AddItem(MarkViewInfo info)
        {
            this.BitsSource.Add(info);
            this.SelectedItem = info;
            Selected(info);
        }

        private void InitCommand()
        {
            // Both commands receive the bound item as their parameter and ignore anything that is
            // not a MarkViewInfo.
            _deleteCmd = new DelegateCommand(Delete);
            _selectCmd = new DelegateCommand(Selected);
        }
        /// <summary>
        /// 当项被删除
        /// </summary>
        public event EventHandler ItemDeleted;
        /// <summary>
        /// 删除命令
        /// </summary>
        /// <param name="sender"></param>
        private void Delete(object sender)
        {
            var info = sender as MarkViewInfo;
            if (info == null)
                return;
            int index = this.BitsSource.IndexOf(info);
            this.BitsSource.Remove(info);
            if (this.ItemDeleted != null)
                this.ItemDeleted(info, EventArgs.Empty);
            if (this.BitsSource.Count <= 0)
            {
                _displayControl.Image.FigureClear();
                _displayControl.Image.Invalidate();
            }
            else
            {
                this.SelectedItem = index > 0 ? this.BitsSource[index - 1] : this.BitsSource[0];
                Selected(index > 0 ? this.BitsSource[index - 1] : this.BitsSource[0]);
            }
        }
        /// <summary>
        /// 选择命令
        /// </summary>
        /// <param name="sender"></param>
        private void Selected(object sender)
        {
            var viewInfo = sender as MarkViewInfo;
            if (viewInfo == null)
                return;
            _videoControl.SetPostion(viewInfo.FrameNum);
            _videoControl.Pause();
            if (_displayControl.Image.BackgroundImage != null)
                _displayControl.Image.BackgroundImage.Dispose();
            _displayControl.Image.BackgroundImage = PicUtil.GetImage(viewInfo.OrignalImagePath);

            // The figures are copied into a new list, so changes to the display's Items list leave
            // the mark's own list unchanged, although the figure objects themselves are shared.
            // FigureInfoList must not be null, because AddRange throws on null.
            List<FigurePaintInfo> _list = new List<FigurePaintInfo>();
            _list.AddRange(viewInfo.FigureInfoList);
            _displayControl.Image.GetFigureObject().Items = _list;
            _displayControl.Image.Invalidate();
        }
        /// <summary>
        /// 选择命令
        /// </summary>
        public ICommand SelectCmd
        {
            get
            {
                return _selectCmd;
            }
        }

        public void Delete()
        {
        }
        /// <summary>
        /// 删除命令
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                return _deleteCmd;
            }
        }

        private MarkViewInfo _selectedItem;
        private ICommand _selectCmd;
        private ICommand _deleteCmd;

        public MarkViewInfo SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;
                NotifyChange("SelectedItem");
            }
        }
    }
}
