/*
 * Holds connection details: host, port, credentials and a file path; AnalysisUrl fills in only the
 * host, port and file path.
 */
namespace Soft.SDK
{
    public class PfsUserInfo
    {
        public string Ip
        {
            get;
            set;
        }

        public int Port
        {
            get;
            set;
        }

        public string User
        {
            get;
            set;
        }

        public string PassWord
        {
            get;
            set;
        }

        public string FilePath
        {
            get;
            set;
        }
    }
}
