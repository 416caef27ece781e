/*
 * Downloads a decoder as a zip archive into an SDK folder under the application directory, unpacks
 * it and then deletes the archive. Start runs StartTask on a task, which finds the entry named
 * after the server file plus ".zip" and hands it to a DecoderDown. That object's progress events
 * are re-raised as this object's own. Its completion triggers the unzip, the archive deletion and
 * this object's DownCompleted. Stop forwards to the inner download once one exists.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OnlineDecoderContract;
using System.IO;

namespace OnlineDecoderClient
{
    public class DecoderTask : IDecoderDown
    {
        IDecoderDown _decoderDown;
        string _savefile;
        string _serverfile;
        string extend = ".zip";

        string _folder;

        public string FolderPath
        {
            get { return _folder; }
            set { _folder = value; }
        }

        public event EventHandler<DecoderDownEventArgs> PostionChanged;

        public event EventHandler<DecoderDownCompletedEventArgs> DownCompleted;

        public DecoderTask(string serverfile)
        {
            // The lookup in the service list compares against this full name, so "abc" becomes
            // "abc.zip".
            _serverfile = serverfile + extend;
            _folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SDK");
        }

        private void StartTask()
        {
            List<DecoderInfo> collist = GetDecoderList();
            DecoderInfo info = collist.Find((t) => { return t.FileName == _serverfile; });
            // A null info, from no matching entry or from the empty list returned when the service
            // call fails, makes StartDownDecoder return false; completion is then reported as a
            // failure without any download.
            bool suc = StartDownDecoder(info);
            if (!suc)
                OnDownCompleted(new DecoderDownCompletedEventArgs(false));
        }

        public List<DecoderInfo> GetDecoderList()
        {
            List<DecoderInfo> backlist = null;
            try
            {
                backlist = ServiceProxy.GetDecoderFiles();
            }
            catch (Exception)
            {
                if (backlist == null)
                {
                    backlist = new List<DecoderInfo>();
                }
            }
            return backlist;
        }

        private bool StartDownDecoder(DecoderInfo coderInfo)
        {
            if (coderInfo == null)
                return false;
            string[] strInfos = coderInfo.MapPath.Split('/');
            // The archive is saved in the SDK folder under the server's file name, and the first
            // MapPath segment is passed as the server path.
            _savefile = Path.Combine(_folder, coderInfo.FileName);
            _decoderDown = new DecoderDown(_savefile, coderInfo.FileName, strInfos[0], coderInfo.FileLength);
            _decoderDown.PostionChanged += DecoderDown_PostionChanged;
            _decoderDown.DownCompleted += DecoderDown_DownCompleted;
            _decoderDown.Start();
            return true;
        }

        /// <summary>
        /// Extracts the archive into a subfolder named after it without its extension, so "abc.zip"
        /// goes into SDK\abc; any exception is logged and reported as false.
        /// </summary>
        private bool UnZipDeocder(string moduleName)
        {
            try
            {
                string foldername = Path.GetFileNameWithoutExtension(moduleName);
                string foldpath = Path.Combine(_folder, foldername);
                Zip.Decompress(_folder, foldpath, _serverfile);
            }
            catch (Exception ex)
            {
                Logger.WriteErrorLog(ex.Message);
                return false;
            }
            return true;
        }

        private void DeleteZip()
        {
             System.IO.File.Delete(_savefile);
        }

        void DecoderDown_PostionChanged(object sender, DecoderDownEventArgs e)
        {
            OnPostionChanged(e);
        }

        /// <summary>
        /// Runs on the download worker thread. A failed unzip turns a successful download into a
        /// failure, and the archive is deleted whether or not the download or unzip succeeded,
        /// before DownCompleted is raised.
        /// </summary>
        void DecoderDown_DownCompleted(object sender, DecoderDownCompletedEventArgs e)
        {
            if (e.Success)
            {
                System.Diagnostics.Debug.WriteLine("DownCompleted");
                DecoderDown down = sender as DecoderDown;
                if (!UnZipDeocder(down.Serverfile))
                    e = new DecoderDownCompletedEventArgs(false);
            }
            DeleteZip();
            OnDownCompleted(e);
        }

        private void OnPostionChanged(DecoderDownEventArgs e)
        {
            if (PostionChanged != null)
            {
                PostionChanged(this, e);
            }
        }

        private void OnDownCompleted(DecoderDownCompletedEventArgs e)
        {
            if (DownCompleted != null)
            {
                DownCompleted(this, e);
            }
        }


        public void Start()
        {
            Task.Factory.StartNew(() =>
            {
                StartTask();
            }
            );
        }

        /// <summary>
        /// Does nothing until StartTask has created the inner download, so a Stop called right
        /// after Start may have no effect.
        /// </summary>
        public void Stop()
        {
            if (_decoderDown != null)
                _decoderDown.Stop();
        }

        public void Close()
        {
            
        }
    }
}
