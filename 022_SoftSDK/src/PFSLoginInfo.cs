/*
 * Holds what a login produced: a success flag, the parsed connection details and a list of file
 * paths, which starts out empty.
 */
using System.Collections.Generic;

namespace Soft.SDK
{
    public class PfsLoginInfo
    {
        public bool IsLoginOk
        {
            get;
            set;
        }

        public PfsUserInfo Userinfo
        {
            get;
            set;
        }

        private List<string> _fileList = new List<string>();

        public List<string> FileList
        {
            get { return _fileList; }
            set { _fileList = value; }
        }

        
    }
   
}
