/*
 * Downloads one decoder file from the service into a local file on a background thread, and
 * reports progress and completion through events. Start queues Download, which opens the local
 * file at the saved position and asks ServiceProxy for a stream from that same offset. Download
 * hands both streams to CopyStream. CopyStream copies in 2048-byte blocks, raises PostionChanged
 * after each full block and checks the stop signal that Stop sets. It then records the final file
 * position, so a later Start resumes from there. Both events are raised on the worker thread, not
 * the caller's.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using OnlineDecoderContract;

namespace OnlineDecoderClient
{
    public class DecoderDown : IDecoderDown
    {
        private string _folderPath;

        public string FolderPath
        {
            get { return _folderPath; }
            set { _folderPath = value; }
        }

        public event EventHandler<DecoderDownEventArgs> PostionChanged;

        public event EventHandler<DecoderDownCompletedEventArgs> DownCompleted;
        /// <summary>
        /// Auto-reset: a successful WaitOne in CopyStream clears it again, so one Stop call cancels
        /// one copy.
        /// </summary>
        private AutoResetEvent _stopEvent = new AutoResetEvent(false);
        private string _savefile;  //保存本地文件
        private string _serverfile; //服务端文件名

        public string Serverfile
        {
            get { return _serverfile; }
        }

        public string Savefile
        {
            get { return _savefile; }
        }
        private string _path;//下载路径

        /// <summary>
        /// Right-shift applied both to the file length and to the written positions, so Max and the
        /// reported progress share one scale; it stays 0 for lengths up to int.MaxValue.
        /// </summary>
        private int div =0;

        /// <summary>
        /// Offset in the local file and on the server where the next Download starts; it is updated
        /// after every copy, including stopped ones.
        /// </summary>
        private long position = 0;//Position

        private long Max;   //要下载的文件大小

        const int buffersize = 2048;    //每次下载的字节数,可以随网速来调节

        /// <summary>
        /// Looks the module up by exact FileName in the service's list; if there is no match, it
        /// returns after setting only the folder, leaving the save file, server name and path null
        /// and Max at 0.
        /// </summary>
        public DecoderDown(string modulename)
        {
             List<DecoderInfo> collist = GetDecoderList();
             DecoderInfo info = collist.Find((t) => { return t.FileName == modulename; });

             _folderPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory);
             if (info == null)
                 return;
             // The first '/'-separated segment of MapPath is passed to the service as the path
             // argument.
             string[] strInfos = info.MapPath.Split('/');
             if (info.FileLength > int.MaxValue)
             {
                 // Floor of log10 minus 9, which is the digit count minus 10: a 12-digit length
                 // such as 100,000,000,000 gives div 2, a right shift that divides by 4.
                 div = (int)Math.Log10(info.FileLength) - 9;
                 div = div < 0 ? 0 : div;
             }
             Max = (int)(info.FileLength >> (div));

            _savefile = Path.Combine(_folderPath, info.FileName);
            _serverfile = modulename;
            _path = strInfos[0];
             
        }

        public List<DecoderInfo> GetDecoderList()
        {
            List<DecoderInfo> backlist=null;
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

        /// <summary>
        /// Takes the file details directly instead of querying the service; DecoderTask creates
        /// downloads through this constructor.
        /// </summary>
        public DecoderDown(string savefile, string serverfile, string path,long filelength)
        {
            if (filelength > int.MaxValue)
            {
                div = (int)Math.Log10(filelength) - 9;
                div = div < 0 ? 0 : div;
            }
            Max = (int)(filelength >> (div));

            _savefile = savefile;
            _serverfile = serverfile;
            _path = path; 
        }

        
        /// <summary>
        /// Returns at once; Download runs through asynchronous delegate invocation on a thread-pool
        /// thread.
        /// </summary>
        public void Start()
        {
            new Action(Download).BeginInvoke(null, null);
        }

        /// <summary>
        /// Blocks the caller for 100 ms after signalling; the copy loop only sees the signal after
        /// its next Read returns data.
        /// </summary>
        public void Stop()
        {
            _stopEvent.Set();
            Thread.Sleep(100);
        }


        public void Close()
        {
           
        }

        //下载文件
        private void Download()
        {
            try
            {
                // OpenOrCreate keeps existing bytes, so writing from position continues a partial
                // file; FileShare.ReadWrite lets other code open the file meanwhile.
                var str = new FileStream(_savefile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                str.Position = position;
                var stream = ServiceProxy.DownloadFileStream(_serverfile, _path, position);
                bool suc = CopyStream(stream, str);

                // Reports false when the service returned no stream, the copy failed or Stop was
                // seen; exceptions here, including ones thrown by completion handlers, are only
                // logged.
                OnDownCompleted(new DecoderDownCompletedEventArgs(suc));
            }
            catch (Exception ex)
            {
                Logger.WriteErrorLog(ex.Message);
            }
        }
        private bool CopyStream(Stream fromstream, Stream tostream)
        {
            if (fromstream == null)
            {
                return false;
            }
            bool suc = true;
            var bytes = new byte[buffersize];
            int value = 0;
            //设置当前值
            int currval = 0;
            try
            {
                // Reads into the buffer from offset currval, so writes only happen in whole
                // 2048-byte blocks; for example, reads of 1500 and 548 bytes fill the buffer and
                // trigger one write.
                while ((value = fromstream.Read(bytes, currval, buffersize - currval)) > 0)
                {
                    // When stopped, the bytes just read and any partial block are dropped, so the
                    // recorded position covers only data actually written.
                    if (_stopEvent.WaitOne(0, false))
                    {
                        suc = false;
                        break;
                    }
                    currval += value;
                    if (currval == buffersize)
                    {
                        tostream.Write(bytes, 0, currval);
                        currval = 0;
                        // Progress is the written length shifted by div, paired with Max on the
                        // same scale.
                        OnPostionChanged(new DecoderDownEventArgs((int)(tostream.Position >> div), Max));
                    }
                }
                if (suc)
                {
                    // A short final block is written only when the copy was not stopped.
                    if (currval > 0)
                        tostream.Write(bytes, 0, currval);

                    OnPostionChanged(new DecoderDownEventArgs((int)(tostream.Position >> div), Max));
                }
            }
            catch (Exception ex)
            {
                suc = false;
                Logger.WriteErrorLog(ex.Message);
            }
            finally
            {
                // Saved before closing so a later Start resumes at this offset; the local stream
                // is closed here on every path.
                position = tostream.Position;

                tostream.Close();
                
                tostream.Dispose();
            }
            return suc;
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
    }
}
