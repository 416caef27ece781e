/*
 * Connects to a PFS service named by a URL string and lists every file reachable from the root
 * folder. Login parses the URL into host, port and path, creates the service handle, then walks
 * the folder tree into _fileList and returns the shared _pfsLoginInfo. LogOut destroys the service
 * handle on a background task. The walk keeps its search handle, pending folders and file count in
 * fields, so this state carries over from one call to the next.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Soft.SDK
{
    public class PfsPlatformInfo : IPfsPlatformInfo
    {
        /// <summary>
        /// The same instance is returned from every Login call, so a caller holding an earlier
        /// result sees later changes.
        /// </summary>
        private PfsLoginInfo _pfsLoginInfo = new PfsLoginInfo();
        private PfsUserInfo _pfsUserInfo;
        /// <summary>
        /// -1 means no service; LogOut acts only on values above zero.
        /// </summary>
        private int _serviceHd = -1;
        private int _findFileHd = -1;
        private int _fileCount =0;
        /// <summary>
        /// Folders found but not yet searched; GetAllFilesEx keeps looping until this is empty.
        /// </summary>
        private List<string> _dirList = new List<string>();
        private List<string> _fileList = new List<string>();

        public void LogOut()
        {
            if (_serviceHd > 0)
            {
                // Copied to a local so the background task destroys this handle even though the
                // field is reset to -1 at once.
                int serviceHd = _serviceHd;
                Task.Factory.StartNew(() =>
                {
                    PFSSDK.PFS_DestroyService(serviceHd);
                });
                _serviceHd = -1;
            }
        }

        public PfsLoginInfo Login(string url)
        {
            // An empty or null URL returns the shared info untouched, without connecting.
            if (string.IsNullOrEmpty(url))
            {
                return _pfsLoginInfo;
            }

            _pfsUserInfo = AnalysisUrl(url);
            // Success means PFS_CreateService returned 0; the listing below runs either way.
            _pfsLoginInfo.IsLoginOk = PFSSDK.PFS_CreateService(_pfsUserInfo.Ip, _pfsUserInfo.Port, out _serviceHd) == 0;

            // Without clearing, paths from an earlier login would remain in the list.
            _fileList.Clear();
            GetAllFilesEx("/");
            // The login info shares this list, so the next Login clears what an earlier result
            // holds.
            _pfsLoginInfo.FileList = _fileList;
            _pfsLoginInfo.Userinfo = _pfsUserInfo;

            return _pfsLoginInfo;
        }

        
        private PfsUserInfo AnalysisUrl(string url)
        {
            PfsUserInfo userinfo = new PfsUserInfo();
            string[] ar = url.Split(':');
            if (ar.Length >= 3)
            {
                string ip = ar[1].Replace(@"//", "");  
                userinfo.Ip = ip;

                int port = 0;
                int.TryParse(ar[2], out port);
                userinfo.Port = port;
                if (ar.Length > 3)
                {
                    userinfo.FilePath = ar[3];
                }
            }

            return userinfo;
        }

        /// <summary>
        /// Breadth-first walk: searches dir, queues each subfolder in _dirList, then keeps
        /// searching the first queued folder until none remain. Each path is built with
        /// Path.Combine and added only if not already present; _fileCount counts only the files
        /// added during this call.
        /// </summary>
        private void GetAllFilesEx(string dir)
        {
            _fileCount = 0;
            PFSSDK.PFS_FileAttribute pfs_fileattribute;
            if (PFSSDK.PFS_FindFirstFile(_serviceHd, dir, out pfs_fileattribute, out _findFileHd) == 0)
            {
                string filepath = System.IO.Path.Combine(dir, pfs_fileattribute.name);
                if (!pfs_fileattribute.isDir)
                {
                    if (!_fileList.Contains(filepath))
                    {
                        _fileList.Add(filepath);
                        _fileCount++;
                    }
                }
                else
                {
                    if (!_dirList.Contains(filepath))
                    {
                        _dirList.Add(filepath);
                    }
                }
            }

            while (PFSSDK.PFS_FindNextFile(_findFileHd, out pfs_fileattribute) == 0)
            {
                string f = System.IO.Path.Combine(dir, pfs_fileattribute.name);
                if (!pfs_fileattribute.isDir)
                {
                    if (!_fileList.Contains(f))
                    {
                        _fileList.Add(f);
                        _fileCount++;
                    }
                }
                else
                {
                    if (!_dirList.Contains(f))
                    {
                        _dirList.Add(f);
                    }
                }
            }

            
            string d = dir;
            // On the first pass d is still the starting folder, which is not in _dirList, so it is
            // searched a second time; the Contains checks stop its entries from being added twice.
            while (_dirList.Count > 0)
            {
                if (_dirList.Contains(d))
                {
                    _dirList.Remove(d);
                }                

                // Closes the previous search before a new handle is written into _findFileHd.
                PFSSDK.PFS_FindClose(_findFileHd);
                if (PFSSDK.PFS_FindFirstFile(_serviceHd, d, out pfs_fileattribute, out _findFileHd) == 0)
                {
                    string filepath = System.IO.Path.Combine(d, pfs_fileattribute.name);
                    if (!pfs_fileattribute.isDir)
                    {
                        if (!_fileList.Contains(filepath))
                        {
                            _fileList.Add(filepath);
                            _fileCount++;
                        }
                    }
                    else
                    {
                        if (!_dirList.Contains(filepath))
                        {
                            _dirList.Add(filepath);
                        }
                    }
                }

                while (PFSSDK.PFS_FindNextFile(_findFileHd, out pfs_fileattribute) == 0)
                {
                    string f = System.IO.Path.Combine(d, pfs_fileattribute.name);
                    if (!pfs_fileattribute.isDir)
                    {
                        if (!_fileList.Contains(f))
                        {
                            _fileList.Add(f);
                            _fileCount++;
                        }
                    }
                    else
                    {
                        if (!_dirList.Contains(f))
                        {
                            _dirList.Add(f);
                        }
                    }
                }

                // The next folder is taken from the front and is removed at the top of the next
                // pass, before it is searched.
                if (_dirList.Count > 0)
                {
                    d = _dirList[0];
                }
            }

            // The last search handle is closed here; earlier ones are closed before each
            // folder is searched.
            PFSSDK.PFS_FindClose(_findFileHd);            
        }

    }

}
