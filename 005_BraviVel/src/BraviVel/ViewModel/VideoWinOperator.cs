/*
 * Relays playback requests to whichever view subscribes to its events. PlayRecord,
 * SegmentPlayRecord and PlayRecords reduce Record objects to file paths and raise RecordPlayed,
 * SegmentRecordPlayed or RecordsPlayed; the public On* methods forward stop, pause-all and skin
 * changes. Records are looked up by file name through MainOperator.RecordOper, and the
 * calibrate-time helpers read and write CalibrateTime and IsShowCalibrateTime on the found
 * record's MRecord. The play mode is loaded from GlobalConfig.NomalConfig in the constructor and
 * written back each time PlayModeType is set. PlayRecordEventArgs carries a single path.
 */
using System;
using System.Collections.Generic;
using Soft.Controls.Wpf;
using BraviVel.Model.Data;
using System.Windows;
using System.Windows.Controls;
using log4net;
using Soft.Core;

namespace BraviVel.ViewModel
{
    public class VideoWinOperator : OperatorControl
    {
        public event EventHandler<PlayRecordEventArgs> RecordPlayed;
        public event EventHandler<PlayRecordEventArgs> SegmentRecordPlayed;
        public event EventHandler<PlayRecordsEventArgs> RecordsPlayed;
        public event EventHandler<PlayRecordStopedEventArgs> RecordStoped;
        public event EventHandler RecordAllStoped;
        public event EventHandler RecordAllPause;
        /// <summary>
        /// Unlike the other events this is a plain Action&lt;int&gt;, so subscribers receive only
        /// the index and no sender.
        /// </summary>
        public event Action<int> SkinPeeler;


        private readonly MainOperator _mainOper;
        private Record _winPlayRecord;
        private PlayModeTypes _playModeType = PlayModeTypes.OrderPlay;
        private Visibility _winBackVis = Visibility.Hidden;

        public MainOperator MainOper => _mainOper;

        public Record WinPlayRecord
        {
            get => _winPlayRecord;
            // Setting this directly raises no notification and leaves WinBackVis unchanged, unlike
            // SetPlayRecord.
            set { _winPlayRecord = value; }
        }

        public VideoWinOperator(MainOperator mainOper)
        {
            _mainOper = mainOper;
            // Reads "PlayMode" with OrderPlay's numeric value as the default and parses it with
            // int.Parse, so a non-numeric stored string throws here. Casting any parsed int to the
            // enum succeeds even if it names no defined member.
            _playModeType = (PlayModeTypes)int.Parse(GlobalConfig.NomalConfig["PlayMode", ((int)PlayModeTypes.OrderPlay).ToString(), false]);
        }

        public PlayModeTypes PlayModeType
        {
            get => _playModeType;
            set
            {
                _playModeType = value;
                // Every assignment persists the mode, even when the value is unchanged; no
                // property-change notification is raised.
                PlayModeTypeChanged();

            }
        }

        private void PlayModeTypeChanged()
        {

            // Stores the enum's integer value as a string, the same form the constructor parses
            // back.
            GlobalConfig.NomalConfig["PlayMode", false] = ((int)_playModeType).ToString();   //保存播放模式
        }

        /// <summary>
        /// 窗口背景是否可见
        /// </summary>
        public Visibility WinBackVis
        {
            get => _winBackVis;
            set
            {
                _winBackVis = value;
                NotifyChange("WinBackVis");
            }
        }

        /// <summary>
        /// 播放视频记录
        /// </summary>
        public bool SegmentPlayRecord(Record recordData, bool doMsg = true)
        {
            // Only the path travels with the event, and true is returned whether or not anyone
            // subscribed.
            PlayRecordEventArgs e = new PlayRecordEventArgs(recordData.RecordPath);
            OnSegmentRecordPlayed(e);
            return true;
        }

        /// <summary>
        /// 播放视频记录
        /// </summary>
        public bool PlayRecord(Record recordData, bool doMsg = true)
        {
            // Same pattern as SegmentPlayRecord, but it raises RecordPlayed.
            PlayRecordEventArgs e = new PlayRecordEventArgs(recordData.RecordPath);
            OnRecordPlayed(e);
            return true;
        }

        public bool PlayRecords(List<Record> records)
        {
            // With no RecordsPlayed subscriber nothing is raised and false is returned.
            if (RecordsPlayed == null)
            {
                return false;
            }

            List<string> videoFiles = new List<string>();
            for (int i = 0; i < records.Count; ++i)
            {
                // Null entries are skipped, so [a, null, b] yields two paths; an empty input still
                // raises the event with an empty list.
                if (records[i] == null)
                {
                    continue;
                }

                videoFiles.Add(records[i].RecordPath);
            }
            PlayRecordsEventArgs e = new PlayRecordsEventArgs(videoFiles);
            OnRecordsPlayed(e);
            return true;
        }


        public void SetPlayRecord(Record recordData)
        {
            _winPlayRecord = recordData;
            // Also reveals the window background through the notifying property.
            WinBackVis = Visibility.Visible;
        }

        public Record GetPlayRecord(string url)
        {
            // May return null; every caller in this class checks for null before using the result.
            return MainOper.RecordOper.GetRecordData(url);
        }

        /// <summary>
        /// Fills in a missing calibrate time by parsing the file name and returns the record's show
        /// flag. The caller gets the stored time even when the flag is false.
        /// </summary>
        public bool AutoSetCaliBrateTime(string fileName, out string caliBrateTime)
        {
            caliBrateTime = "";
            if (string.IsNullOrEmpty(fileName)) return false;
            var bIsShow = false;
            var record = GetPlayRecord(fileName);
            if (record != null && record.MRecord != null)
            {

                // An existing calibrate time is never overwritten; parsing happens only while it
                // is empty.
                if (string.IsNullOrEmpty(record.MRecord.CalibrateTime))
                {
                    //自动解析文件名时间
                    var times = Soft.Utils.StringUtil.GetFileTimeFromNameString(fileName);
                    // Only the first time found in the name is used, formatted with two
                    // fractional-second digits and marked as shown. If no time is found, the
                    // record is left unchanged.
                    if (times.Count > 0)
                    {
                        record.MRecord.CalibrateTime = times[0].ToString("yyyy-MM-dd HH:mm:ss.ff");
                        record.MRecord.IsShowCalibrateTime = true;                       
                    }
                }
                caliBrateTime = record.MRecord.CalibrateTime;
                bIsShow = record.MRecord.IsShowCalibrateTime;
            }
            return bIsShow;
        }

        /// <summary>
        /// Read-only counterpart of AutoSetCaliBrateTime: it never parses or writes, and it returns
        /// false when no time is stored, whatever the flag says.
        /// </summary>
        public bool IsVisibleCaliBrateTime(string fileName, out string calibrateTime)
        {
            calibrateTime = "";
            if (string.IsNullOrEmpty(fileName)) return false;
            var record = GetPlayRecord(fileName);
            if (record != null && record.MRecord != null)
            {
                if (!string.IsNullOrEmpty(record.MRecord.CalibrateTime))
                {
                    calibrateTime = record.MRecord.CalibrateTime;
                    return record.MRecord.IsShowCalibrateTime;
                }
            }
            return false;
        }

        public void SetCaliBrateTimeAndVisble(string fileName,string times, bool isVisble)
        {
            if (string.IsNullOrEmpty(fileName)) return;
            var record = GetPlayRecord(fileName);
            if(record!=null && record.MRecord!=null)
            {
                record.MRecord.CalibrateTime = times;
                // The flag can only be true when a non-empty time was stored, so passing an empty
                // time hides it regardless of isVisble.
                record.MRecord.IsShowCalibrateTime = !string.IsNullOrEmpty(record.MRecord.CalibrateTime) && isVisble;                        
            }
        }

        public void RecordData_FileStoped(Object sender, PlayRecordStopedEventArgs e)
        {
            // OnRecordStoped ignores the sender argument, so subscribers see this operator as the
            // sender rather than the original one.
            OnRecordStoped(sender, e);
        }

        //打包中包含多个视频时的拖动
        public List<Record> DragRecord(List<string> filenames)
        {
            // Lookup results are added as returned, including nulls, and the same list is both
            // handed to RecordOper.PlayRecords and returned.
            List<Record> records = new List<Record>();
            for (int i = 0; i < filenames.Count; i++)
            {
                Record record = _mainOper.RecordOper.GetRecordData(filenames[i]);
                records.Add(record);
            }
            _mainOper.RecordOper.PlayRecords(records);
            return records;
        }        

        /// <summary>
        /// Each raiser checks for subscribers first and passes this operator as the sender.
        /// </summary>
        private void OnRecordPlayed(PlayRecordEventArgs e)
        {
            if (RecordPlayed != null)
            {
                RecordPlayed(this, e);
            }
        }

        private void OnRecordsPlayed(PlayRecordsEventArgs e)
        {
            if (RecordsPlayed != null)
            {
                RecordsPlayed(this, e);
            }
        }

        private void OnSegmentRecordPlayed(PlayRecordEventArgs e)
        {
            if (SegmentRecordPlayed != null)
            {
                SegmentRecordPlayed(this, e);
            }
        }

        /// <summary>
        /// Public so other operators can broadcast stop-all and pause-all through this object.
        /// </summary>
        public void OnRecordAllStoped(EventArgs e)
        {
            if (RecordAllStoped != null)
            {
                RecordAllStoped(this, e);
            }
        }

        public void OnRecordAllPause(EventArgs e)
        {
            if(RecordAllPause != null)
            {
                RecordAllPause(this, e);
            }
        }
        public void OnRecordStoped(object sender, PlayRecordStopedEventArgs e)
        {
            if (RecordStoped != null)
            {
                RecordStoped(this, e);
            }
        }

        public void OnSkinPeeler(int index)
        {
            if (SkinPeeler != null)
            {
                SkinPeeler(index);
            }
        }
    }


    /// <summary>
    /// 播放视频记录窗口事件参数类
    /// </summary>
    public class PlayRecordEventArgs : EventArgs
    {
        private readonly string _url;

        /// <summary>
        /// The property is named Record but holds the path string passed to the constructor.
        /// </summary>
        public string Record => _url;

        public PlayRecordEventArgs(string url)
        {
            _url = url;
        }

    }
    
}
