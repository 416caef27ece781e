using System;
using System.Collections.ObjectModel;

namespace BraviVel.ViewModel
{
    /// <summary>
    /// 截图文件列表: the captures and clips taken from one video, shown under it in the record page's capture tab.
    /// </summary>
    public class PicListControl
    {
        public PicListControl(RecordOperator recordOper)
        {
            RecordOper = recordOper;
            ListBoxData = new ObservableCollection<PicDetailData>();
        }

        public RecordOperator RecordOper { get; private set; }

        public string VideoPath { get; set; }

        public string VideoName { get; set; }

        public bool IsOpen { get; set; }

        public ObservableCollection<PicDetailData> ListBoxData { get; private set; }
    }

    /// <summary>
    /// One capture or clip (IsCutVideo) of a video, checked for joining.
    /// </summary>
    public class PicDetailData
    {
        public PicDetailData(RecordOperator recordOper)
        {
            RecordOper = recordOper;
        }

        public RecordOperator RecordOper { get; private set; }

        public bool IsCutVideo { get; set; }

        public bool IsCheckItem { get; set; }

        public string PicPath { get; set; }

        public string VideoPath { get; set; }

        public string CutVideoPath { get; set; }

        public Uri ImageUri { get; set; }

        public string PicTime { get; set; }
    }
}
