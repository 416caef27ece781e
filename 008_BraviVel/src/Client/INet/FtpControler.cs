using System;
using System.IO;
using System.Net;

namespace BraviVel.Client.INet
{
    /// <summary>
    /// FTP transfers of the update download and the feedback upload. Address is the server folder, such as
    /// "ftp://host:21/dir"; remote names are relative to it. Close aborts the transfer in progress from another thread.
    /// </summary>
    public class FtpControler
    {
        private readonly NetworkCredential _credential;

        private volatile FtpWebRequest _request;

        public FtpControler(string user, string pass)
        {
            _credential = new NetworkCredential(user, pass);
        }

        public string Address { get; set; }

        /// <summary>
        /// Called with the byte count of each block that DownLoadFile writes.
        /// </summary>
        public Action<long> GetDownloadLengthEvent { get; set; }

        /// <summary>
        /// Uploads localFile as remoteName; throws when the server refuses it or Close aborts it.
        /// </summary>
        public void UploadFile(string localFile, string remoteName)
        {
            FtpWebRequest request = Open(remoteName, WebRequestMethods.Ftp.UploadFile);
            using (FileStream source = File.OpenRead(localFile))
            using (Stream target = request.GetRequestStream())
            {
                source.CopyTo(target);
            }
            request.GetResponse().Close();
        }

        /// <summary>
        /// Downloads remoteName into localFile; false when Close aborted it, an exception when the server fails.
        /// </summary>
        public bool DownLoadFile(string remoteName, string localFile)
        {
            FtpWebRequest request = Open(remoteName, WebRequestMethods.Ftp.DownloadFile);
            try
            {
                using (WebResponse response = request.GetResponse())
                using (Stream source = response.GetResponseStream())
                using (FileStream target = File.Create(localFile))
                {
                    byte[] buffer = new byte[64 * 1024];
                    int count;
                    while ((count = source.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        target.Write(buffer, 0, count);
                        GetDownloadLengthEvent?.Invoke(count);
                    }
                }
                return true;
            }
            catch (WebException e) when (e.Status == WebExceptionStatus.RequestCanceled)
            {
                return false;
            }
        }

        public void Close()
        {
            FtpWebRequest request = _request;
            if (request != null)
            {
                request.Abort();
            }
        }

        private FtpWebRequest Open(string remoteName, string method)
        {
            var request = (FtpWebRequest)WebRequest.Create(Address + "/" + remoteName);
            request.Method = method;
            request.Credentials = _credential;
            request.UseBinary = true;
            _request = request;
            return request;
        }
    }
}
