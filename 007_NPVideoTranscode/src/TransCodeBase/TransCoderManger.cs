/*
 * Keeps the job list and uses a 500 ms DispatcherTimer to refresh each job's display text and to
 * start waiting jobs. At most ExecuteMax jobs (2 by default) may be in the Start state at once.
 * State labels are localized through NpLanguage and refreshed when the language changes. The
 * public index-based methods pause, resume, stop and remove jobs. When every slot is taken,
 * resuming a job pushes the last running job back to Wait. Completion events dispose coders that
 * are not IsTranscodeSoft on a worker thread.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace TransCodeBase
{
    public class TransCoderManger : ViewModelBase
    {
        /// <summary>
        /// 最大线程任务
        /// </summary>
        private int _executeMax;

        /// <summary>
        /// The limit is read on every tick, so a change applies at the next schedule; only jobs in
        /// Start count against it.
        /// </summary>
        public int ExecuteMax
        {
            get { return _executeMax; }
            set { _executeMax = value; }
        }

        /// <summary>
        /// 定时器
        /// </summary>
        private DispatcherTimer _taskTimer; 


        /// <summary>
        /// 任务列表
        /// </summary>
        private ObservableCollection<TransCoderAbstract> _taskList;

        /// <summary>
        /// Exposes the same collection that GetCoderRunCount and GetLastOneRunTaskIndex read
        /// through _taskList.
        /// </summary>
        public ObservableCollection<TransCoderAbstract> AddCoderTasks
        {
            get { return _taskList; }
            set { _taskList = value; }
        }

        //"等待"  "开始"  "暂停"  "完成"  "错误"  
        private string _waitStateStr;
        private string _startStateStr;
        private string _pauseStateStr;
        private string _completeStateStr;
        private string _errorStateStr;

        public TransCoderManger()
        {
            _executeMax  = 2;
            _taskTimer = new DispatcherTimer();

            _waitStateStr = "等待";
            _startStateStr = "开始";
            _pauseStateStr = "暂停";
            _completeStateStr = "完成";
            _errorStateStr = "错误";
            // The Chinese defaults are also the keys passed to GetText; calling LanguageChanged
            // right away translates them before the first tick.
            NpLanguage.GetInstance().LanguageChanged += new System.EventHandler(this.TransCoderManger_LanguageChanged);
            this.LanguageChanged();
            _taskList =new ObservableCollection<TransCoderAbstract>();
            this._taskTimer.Tick += this.TaskTimer_Tick;
            // The TimeSpan arguments are days, hours, minutes, seconds and milliseconds, giving
            // 500 ms.
            _taskTimer.Interval = new TimeSpan(0,0,0,0,500);
            _taskTimer.Start();
        }

        private void TransCoderManger_LanguageChanged(object sender, EventArgs e)
        {
            this.LanguageChanged();
        }

        private void LanguageChanged()
        {
            //"等待"  "开始"  "暂停"  "完成"  "错误"  
            _waitStateStr = NpLanguage.GetText("等待");
            _startStateStr =NpLanguage.GetText("开始");
            _pauseStateStr = NpLanguage.GetText("暂停");
            _completeStateStr = NpLanguage.GetText("完成");
            _errorStateStr = NpLanguage.GetText("错误");
        }


        public void AddTaskCoder(TransCoderParamType paramtype)
        {
            TransCoderAbstract Coder = TransCoderAbstract.Create(paramtype);
            // The completion handler is attached before the job joins the list, so the timer
            // cannot start an unsubscribed job.
            Coder.CompleteTaskEventhandle += this.TransCoder_TaskCompleted;
            AddCoderTasks.Add(Coder);
        }

        private void TransCoder_TaskCompleted(TransCoderAbstract obj)
        {
            // Only coders that are not IsTranscodeSoft are stopped and disposed here, off the
            // dispatcher thread.
            if (!obj.VideoCoder.IsTranscodeSoft)
            {
                Task.Factory.StartNew(() =>
                {
                    obj.VideoCoder.Stop();
                    obj.VideoCoder.Dispose();             
                });
            } 
        }



        /// <summary>
        /// 定时器
        /// </summary>
        private void TaskTimer_Tick(object sender, EventArgs e)
        {
            // Updating first means a job that has reached 100% is marked Complete, and stops
            // counting as running, before free slots are counted.
            TaskUpdateState();
            TaskSchedule();
        }
        /// <summary>
        /// 更新任务状态
        /// </summary>
        private void TaskUpdateState()
        {
            for (int i = 0; i < AddCoderTasks.Count; i++)
            {
                TransCoderAbstract obj = AddCoderTasks[i];
                if (obj != null)
                {
                    if (obj.Progress >= 100 && obj.CoderState != TransCoderState.Complete)
                    {
                        obj.CoderState = TransCoderState.Complete;
                    }
                    obj.ProgressStr = obj.Progress.ToString() + "%";
                    obj.CoderStateStr = AnalyzeTaskState(obj.CoderState);
                    // The hh format shows only the hours component of the day, so 3725 seconds
                    // gives "01:02:05" but 90000 seconds gives "01:00:00".
                    obj.TimeComplete = TimeSpan.FromSeconds((double) obj.TimeSecond).ToString(@"hh\:mm\:ss");
                }
            }
        }

        /// <summary>
        /// 任务调度
        /// </summary>
        private void TaskSchedule()
        {
            //获取当前正在进行转码的任务
            if (GetCoderRunCount() >= _executeMax)
            {
                return;
            }
            int TaskRunCount = GetCoderRunCount();
            for (int i = 0; i < AddCoderTasks.Count; i++)
            {
                // Walks in list order, so earlier waiting jobs start first; starting stops once
                // ExecuteMax jobs run.
                if (TaskRunCount >= _executeMax)
                {
                    break;
                }
                if (AddCoderTasks[i].CoderState == TransCoderState.Wait)
                {
                    // Start can fail and set Error, so the count only rises when the job is really
                    // in Start. Example: with a limit of 2, one job running and two waiting, the
                    // first waiting job starts, the count reaches 2 and the loop stops.
                    AddCoderTasks[i].Start();
                    if (AddCoderTasks[i].CoderState == TransCoderState.Start)
                    {
                        TaskRunCount++;
                    }
                }
            }
        }

        /// <summary>
        /// 获取当前正在进行转码的任务数量
        /// </summary>
        private int GetCoderRunCount()
        {
            int RunCount = 0;
            for (int i = 0; i < _taskList.Count;i++)
            {
                if (_taskList[i].CoderState == TransCoderState.Start)
                {
                    RunCount++;
                }
            }
            return RunCount;
        }

        /// <summary>
        /// 获取最后一个运行的任务查找(考虑没有进度模糊情况)
        /// </summary>
        /// <returns>-1表示查找失败</returns>
        private int GetLastOneRunTaskIndex()
        {
            // Returns the index of the last Start job only when exactly ExecuteMax jobs are
            // running, otherwise -1. Example: with a limit of 2 and jobs 0 and 3 running, it
            // returns 3.
            int lastIndex = 0;
            int count = 0;
            for (int i = 0; i < _taskList.Count;i++)
            {
                if (_taskList[i].CoderState == TransCoderState.Start)
                {
                    lastIndex = i;
                    count++;
                }
            }
            if (count != _executeMax)
            {
                lastIndex = -1;
            }
            return lastIndex;
        }

        private string AnalyzeTaskState(TransCoderState state)
        {
            //"等待"  "开始"  "暂停"  "完成"  "错误"  
            string str = _waitStateStr;

            // States not listed fall back to the wait label.
            switch (state)
            {
                case TransCoderState.Start:
                    str = _startStateStr;
                    break;
                case TransCoderState.Pause:
                    str = _pauseStateStr;
                    break;
                case TransCoderState.Complete:
                    str = _completeStateStr;
                    break;
                case TransCoderState.Wait:
                    str = _waitStateStr;
                    break;
                case TransCoderState.Error:
                    str = _errorStateStr;
                    break;
            }
            return str;
        }

        /// <summary>
        /// 暂停任务
        /// </summary>
        /// <param name="index"></param>
        public void PauseTask(int index)
        {
            // Indices outside the list are ignored.
            if (index >= 0 && index < AddCoderTasks.Count)
            {
                AddCoderTasks[index].Pause();
            }
        }
        /// <summary>
        /// 继续任务
        /// </summary>
        /// <param name="index"></param>
        public void CountinueTask(int index)
        {
            if (index >= 0 && index < AddCoderTasks.Count)
            {
                // A waiting job has nothing to resume; the timer starts it.
                if (AddCoderTasks[index].CoderState == TransCoderState.Wait)
                {
                    return;
                }
                // The resumed job enters Start directly, without the scheduler, so the last
                // running job is moved to Wait to keep the count at ExecuteMax; the timer resumes
                // it later.
                int last = GetLastOneRunTaskIndex();
                if (last >= 0)
                {
                    AddCoderTasks[last].WaitTask();
                }
                AddCoderTasks[index].Countinue();
            }
        }

        public void StopTask(int index)
        {
            if (index >= 0 && index < AddCoderTasks.Count)
            {
                try
                {
                    // Only unfinished jobs have their output deleted; Stop throwing is swallowed.
                    AddCoderTasks[index].Stop(AddCoderTasks[index].CoderState != TransCoderState.Complete);
                }
                catch (Exception)
                {
                	
                }
                // The job leaves the list at once, even though its Stop work is still running in
                // the background.
                AddCoderTasks.RemoveAt(index);
            }
        }
    }
}
