/*
 * Item shown in the mark list. It carries a frame number, a timestamp split into display strings,
 * the path of the saved image, a preview bitmap and the figures drawn on that frame. Its delete
 * command hands the call to the owning IMarkView, so a single list-level handler removes any item.
 * Property setters raise change notices through NotifyChange so bound views refresh, except for
 * OrignalImagePath and FigureInfoList.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using System;
using Soft.Drawings;
using System.Windows.Input;
namespace QuabeFen
{
    /// <summary>
    /// MarkViewInfo
    /// </summary>
    public class MarkViewInfo : ViewModelBase
    {
        int _id = 0;
        DateTime _dateTimer;
        string _orignalImagePath = null;
        BitmapImage _markSource = null;
        IMarkView _markView;
        string _yymmdd = null;
        string _hhmmss = null;
        ICommand _deleteCmd;
        List<FigurePaintInfo> _figureinfo;

        public MarkViewInfo(IMarkView markview)
        {
            // Each item needs the list it belongs to in order to be deleted, so a null view is
            // refused with NoNullAllowedException.
            if (markview == null)
                throw new System.Data.NoNullAllowedException("没有数据源");
            _markView = markview;
            InitCommand();
        }

        private void InitCommand()
        {
            _deleteCmd = new DelegateCommand(Delete);
        }
        private void Delete(object sender)
        {
            // The parameter passed to DeleteCmd is handed on unchanged, so binding the item itself
            // lets the list's Delete find and remove it.
            _markView.DeleteCommand.Execute(sender);
        }

        /// <summary>
        /// FrameNum
        /// </summary>
        public int FrameNum
        {
            // FrameNum is stored in _id, and the list view model seeks the video to this value
            // when the item is selected.
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                NotifyChange("FrameNum");
            }
        }
        /// <summary>
        /// 时间
        /// </summary>
        public DateTime DateTimer
        {
            get
            {
                return _dateTimer;
            }
            set
            {
                _dateTimer = value;
                // The parts are not zero-padded: a time of 9:05:03 gives "9:5:3", and month 3
                // gives "3月". Setting DateTimer also raises notices for YYMMDD and HHMMSS.
                YYMMDD = string.Format("{0}年{1}月{2}日", _dateTimer.Year, _dateTimer.Month, _dateTimer.Day);
                HHMMSS = string.Format("{0}:{1}:{2}", _dateTimer.Hour, _dateTimer.Minute, _dateTimer.Second);
                NotifyChange("DateTimer");
            }
        }
        /// <summary>
        /// yyyy年mm月dd日
        /// </summary>
        public string YYMMDD
        {
            get
            {
                return _yymmdd;
            }
            set
            {
                _yymmdd = value;
                NotifyChange("YYMMDD");
            }
        }
        /// <summary>
        /// 时间分秒
        /// </summary>
        public string HHMMSS
        {
            get
            {
                return _hhmmss;
            }
            set
            {
                _hhmmss = value;
                NotifyChange("HHMMSS");
            }
        }
        /// <summary>
        /// 标记原始图片地址
        /// </summary>
        public string OrignalImagePath
        {
            get
            {
                return _orignalImagePath;
            }
            set
            {
                _orignalImagePath = value;
            }
        }
        public BitmapImage MarkSource
        {
            get
            {
                return _markSource;
            }
            set
            {
                _markSource = value;
                NotifyChange("MarkSource");
            }
        }
        /// <summary>
        /// 删除命令
        /// </summary>
        public ICommand DeleteCmd
        {
            get { return _deleteCmd; }
        }
        /// <summary>
        /// 标记集合
        /// </summary>
        public List<FigurePaintInfo> FigureInfoList
        {
            get
            {
                return _figureinfo;
            }
            set
            {
                _figureinfo = value;
            }
        }
    }
}
