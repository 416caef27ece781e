/*
 * Carries the values parsed from a PVG address string: host, port, credentials, camera path and an
 * optional recording time range. Every property is a plain get and set with no checks.
 */
using System;

namespace Soft.SDK
{
    public class PVGUserInfo
    {
        private string _ip;
        /// <summary>
        /// Zero when the port text was not a number.
        /// </summary>
        private int _port;
        private string _user;
        private string _passWord;
        private string _cameraPath;
        /// <summary>
        /// Stays DateTime.MinValue when no times were given, and both begin and end are set to it
        /// when either fails to parse.
        /// </summary>
        private DateTime _beginTime;
        private DateTime _endTime;

        public string Ip
        {
            get { return _ip; }
            set { _ip = value; }
        }

        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        public string PassWord
        {
            get { return _passWord; }
            set { _passWord = value; }
        }

        public string CameraPath
        {
            get { return _cameraPath; }
            set { _cameraPath = value; }
        }

        public DateTime BeginTime
        {
            get { return _beginTime; }
            set { _beginTime = value; }
        }

        public DateTime EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
    }
}
