/*
 * Keeps the bindable list of marks and the selected mark. Selecting a mark moves the video to its
 * frame and pauses. The shown image is then replaced with the mark's stored original image, and
 * the drawn figures with a copy of the mark's figure list. A new item is selected as soon as it is
 * added. Deleting, either the selected item or one passed to DeleteCommand, raises ItemDeleted and
 * removes the item. Then it either clears the drawing when the list is empty or selects the item
 * just before the removed one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Soft.Drawings;
using Soft.Utils;

namespace VideoEditCommon
{
    public class MarkListViewModel : ViewModelBase, IMarkView
    {
        /// <summary>
        /// 集合
        /// </summary>
        private ObservableCollection<MarkViewInfo> _source;
        private readonly IDisplayControl _displayControl;
        private readonly IVideoControl _videoControl;
        /// <summary>
        /// The sender is the removed MarkViewInfo. DeleteCurrentItem raises it before removal, and
        /// Delete raises it after removal.
        /// </summary>
        public event EventHandler ItemDeleted;
        /// <summary>
        /// 选中项
        /// </summary>
        private MarkViewInfo _selectedItem;

        public MarkListViewModel(IDisplayControl control,IVideoControl videoControl)
        {
            _displayControl = control;
            _videoControl = videoControl;
            _source = new ObservableCollection<MarkViewInfo>();
            InitCommand();
        }

        public ObservableCollection<MarkViewInfo> BitsSource
        {
            get { return _source; }
            set 
            { 
                _source = value;
                this.NotifyChange("BitsSource"); 
            }
        }

        /// <summary>
        /// 删除当前选中项
        /// </summary>
        public void DeleteCurrentItem()
        {
            if (_selectedItem != null)
            {
                // The index is taken before removal to pick the next selection: deleting index 3
                // of 5 selects the item now at index 2, and deleting index 0 selects the new first
                // item.
                int idx = BitsSource.IndexOf(_selectedItem);
                //通知外部更新
                if (ItemDeleted != null)
                    ItemDeleted(_selectedItem, EventArgs.Empty);

                BitsSource.Remove(_selectedItem);
                // Once the list is empty, only the figures are cleared and repainted; the
                // background image stays.
                if (BitsSource.Count <= 0)
                {

                    //清空绘画
                    _displayControl.Image.FigureClear();
                    _displayControl.Image.Invalidate();

                }
                else
                {
                    // SelectedItem only updates the binding; Selected is what loads that item into
                    // the display.
                    SelectedItem = (idx <= 0) ? BitsSource[0] : BitsSource[idx - 1];
                    Selected((idx <= 0) ? BitsSource[0] : BitsSource[idx - 1]);
                }
            }

        }


        /// <summary>
        /// 添加注释信息到列表中
        /// </summary>
        /// <param name="info"></param>
        public void AddItem(MarkViewInfo info)
        {

            // The item goes to the end of the list and is selected at once, so the video jumps to
            // its frame.
            BitsSource.Add(info);
            SelectedItem = info;
            Selected(info);

        }

     
        #region 命令

        private ICommand _selectCmd;
        private ICommand _deleteCmd;
        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            _deleteCmd = new DelegateCommand(Delete);
            _selectCmd = new DelegateCommand(Selected);
        }

        /// <summary>
        /// 删除注释列表中某一项
        /// </summary>
        /// <param name="sender"></param>
        private void Delete(object sender)
        {
            // A null parameter, or one that is not a MarkViewInfo, is ignored.
            MarkViewInfo info = sender as MarkViewInfo;
            if (info == null)
                return;

            // If info is not in the list, IndexOf gives -1, so nothing is removed, the event still
            // fires, and the first item is selected.
            int idx = BitsSource.IndexOf(info);
            BitsSource.Remove(info);
            //通知外部更新
            if (ItemDeleted != null)
                ItemDeleted(info, EventArgs.Empty);
            if (BitsSource.Count <= 0)
            {

                //清空绘画
                _displayControl.Image.FigureClear();
                _displayControl.Image.Invalidate();

            }
            else
            {

                SelectedItem = (idx <= 0) ? BitsSource[0] : BitsSource[idx - 1];

                Selected((idx <= 0) ? BitsSource[0] : BitsSource[idx-1]);

                

            }
 
        }

        /// <summary>
        /// 被选中响应函数
        /// </summary>
        /// <param name="sender"></param>
        private void Selected(object sender)
        {
            var info = sender as MarkViewInfo;
            if (info == null)
                return;

           
            //设置当前帧
            _videoControl.SetPostion(info.FrameNum);
            _videoControl.Pause();
            // The previous image is disposed before being replaced.
            if (_displayControl.Image.BackgroundImage != null)
                _displayControl.Image.BackgroundImage.Dispose();

            _displayControl.Image.BackgroundImage = PicUtil.GetImage(info.OrignalImagePath);

            // The display gets its own list, so adding or removing figures there leaves
            // info.FigureInfoList unchanged, though the items themselves are shared.
            List<FigurePaintInfo> templist = new List<FigurePaintInfo>();
            templist.AddRange(info.FigureInfoList);

            _displayControl.Image.GetFigureObject().Items = templist;
            _displayControl.Image.Invalidate();

            
        }

        /// <summary>
        /// The command parameter should be a MarkViewInfo; anything else is ignored by Selected.
        /// </summary>
        public ICommand SelectCmd
        {
            get { return _selectCmd; }
        }

        public ICommand DeleteCommand
        {
            get { return _deleteCmd; }
        }
        #endregion

        /// <summary>
        /// 当前选中项
        /// </summary>
        public MarkViewInfo SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            // Setting this only raises the change notification and does not touch the display or
            // the video position.
            set
            {
                _selectedItem = value;
                NotifyChange("SelectedItem");
            }
        }
    }
}
