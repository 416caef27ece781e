/*
 * Holds one mark for data binding: its frame number, its timestamp split into date and time text,
 * its image and its figure list. Property setters raise PropertyChanged through ViewModelBase.
 * Deletion is routed back to the IMarkView passed in, whose DeleteCommand does the work.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using Soft.Drawings;
using System.Data;

namespace VideoEditCommon
{
    public class MarkViewInfo : ViewModelBase
    {
        private int _id;
        private DateTime _dateTimer;
        private string _orignalImagePath;
        private BitmapImage _markSource;
        private readonly IMarkView _markView;
        private string _yymmdd;
        private string _hhmmss;
        private System.Windows.Input.ICommand _deleteCmd;
        private List<FigurePaintInfo> _figureinfo;
        public MarkViewInfo(IMarkView markview)
        {
            if (markview == null)
            {
                // Rejected here because Delete dereferences _markView; without this check the
                // failure would surface only when DeleteCmd runs.
                throw new NoNullAllowedException("MarkView is null!");
            }
            _markView = markview;
            InitCommand();
        }

        private void InitCommand()
        {
            _deleteCmd = new DelegateCommand(Delete);
        }

        private void Delete(object sender)
        {
            // The command parameter arrives as sender and is handed unchanged to the view's
            // command.
            _markView.DeleteCommand.Execute(sender);
        }
        

        public int FrameNum
        {
            get { return _id; }
            set
            {
                _id = value;
                NotifyChange("FrameNum");
            }
        }

        public DateTime DateTimer
        {
            get { return _dateTimer; }
            set
            {
                _dateTimer = value;
                // Parts are not zero-padded: a time of 09:07:03 gives HHMMSS "9:7:3", and month
                // and day likewise drop leading zeros. Both text properties raise their own
                // notifications before "DateTimer".
                YYMMDD = string.Format("{0}-{1}-{2}",_dateTimer.Year, _dateTimer.Month, _dateTimer.Day);
                HHMMSS = string.Format("{0}:{1}:{2}", _dateTimer.Hour, _dateTimer.Minute, _dateTimer.Second);
                NotifyChange("DateTimer");
            }
        }

        public string YYMMDD
        {
            get { return _yymmdd; }
            set
            {
                _yymmdd = value;
                NotifyChange("YYMMDD");
            }
        }

        public string HHMMSS
        {
            get { return _hhmmss; }
            set
            {
                _hhmmss = value;
                NotifyChange("HHMMSS");
            }
        }

        public string OrignalImagePath
        {
            get
            {
                return _orignalImagePath;
            }
            set
            {
                // Neither this setter nor FigureInfoList raises a notification, so bindings to
                // these two do not refresh when the values are replaced.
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

        public System.Windows.Input.ICommand DeleteCmd { get { return _deleteCmd; } }


        public List<FigurePaintInfo> FigureInfoList 
        {
            get { return _figureinfo; }
            set { _figureinfo = value; }
        }

    }
}
