/*
 * Runs one transcoding job on the base class's VideoCoder and turns its progress and completion
 * events into _progress, CoderState and the Watchtime stopwatch. The manager's timer calls Start
 * on waiting jobs and reads the results back each tick. Pause and WaitTask both suspend the coder
 * and differ only in the state they leave behind. Countinue resumes it. Stop runs on a worker
 * thread, stopping and disposing the coder and optionally deleting the output file.
 */
using System;
using System.Threading.Tasks;
using Soft.VideoBase;

namespace TransCodeBase
{
    class TransCoderAvi : TransCoderAbstract
    {
        public override bool Start()
        {
            if (_isStart)
            {
                Countinue();
                return true;
            }
            VideoCoder.StartPosition = -1;
            VideoCoder.EndPosition = -1;
            // The handlers are attached before VideoCoder.Start, so events raised once the coder
            // runs reach this job.
            VideoCoder.ProgressChanged += VideoCoder_ProgressChanged;
            VideoCoder.Completed += VideoCoder_Completed;
            // If the coder refuses to start, the job is left in Error; the scheduler only starts
            // Wait jobs, so it is not retried.
            _isStart = VideoCoder.Start();
            _progress = 0;
            if (_isStart)
            {
                Watchtime.Restart();
                CoderState = TransCoderState.Start;
            }else
            {
                CoderState = TransCoderState.Error;            
            }
            return _isStart;
        }

        void VideoCoder_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // The percentage is only stored here; the manager polls it every tick and forces
            // Complete once it reaches 100.
            _progress = e.ProgressPercentage;
        }

        private void VideoCoder_Completed(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // A run whose output could not be opened completes with an error (the SDK transcoder
            // completes with no arguments) and is marked Error, keeping its progress.
            bool failed = e != null && e.Error != null;
            if (!failed)
                _progress = 100;
            // _isComplete and the final state are set before CompleteTaskEventhandle fires, so the
            // handler sees the finished job.
            _isComplete = true;
            CoderState = failed ? TransCoderState.Error : TransCoderState.Complete;
            Watchtime.Stop();
            if (CompleteTaskEventhandle != null)
            {
                CompleteTaskEventhandle(this);
            }
        }

        public override void Pause()
        {
            // Without a coder, or when IsSupport is false, nothing happens and the state stays as
            // it was.
            if(null != VideoCoder && IsSupport)
            {
                VideoCoder.Pause(true);
                Watchtime.Stop();
                CoderState = TransCoderState.Pause;
                this._isPause = true;
            }
        }

        public override void Countinue()
        {
            if (null != VideoCoder && IsSupport)
            {
                // A job paused before it ever started goes back to Wait, so the timer starts it.
                if (!_isStart)
                {
                    CoderState = TransCoderState.Wait;
                    return;
                }
                VideoCoder.Pause(false);
                CoderState = TransCoderState.Start;
                Watchtime.Start();
                this._isPause = false;
            }
        }

        public override void WaitTask()
        {
            if (null != VideoCoder && IsSupport)
            {
                // Leaves the job in Wait, so the scheduler calls Start again; because _isStart is
                // already true, that call resumes through Countinue instead of restarting.
                VideoCoder.Pause(true);
                Watchtime.Stop();
                CoderState = TransCoderState.Wait;
                this._isPause = true;
            }
        }

        public override void Stop(bool isdel = true)
        {
            // Returns at once; the coder's Stop and Dispose and the file deletion run on the
            // thread pool.
            Task.Factory.StartNew(() =>
                {
                    // Once the coder reports a successful stop, IsStop keeps a later call from
                    // stopping and disposing it again.
                    if (!IsStop)
                    {
                        IsStop = VideoCoder.Stop();
                        VideoCoder.Dispose();
                    }
                    try
                    {
                        // The manager passes false for completed jobs, so finished output files
                        // stay on disk.
                        if (isdel)
                        {
                            //删除指定文件
                            if (System.IO.File.Exists(DstUrl))
                            {
                                System.IO.File.Delete(DstUrl);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    	
                    }
                });
        }
    }
}
