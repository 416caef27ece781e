using System;
using System.Collections.Generic;

namespace BraviVel.Model.Data
{
    /// <summary>
    /// The platform that a remembered login belongs to; its value is the index of the platform list.
    /// </summary>
    public enum PlatMode
    {
        MeetPvg,
        MeetPfs
    }

    /// <summary>
    /// A remembered platform login; the selected one of each platform is offered first.
    /// </summary>
    [Serializable]
    public class LoginUser
    {
        public string Ip { get; set; }

        public int Port { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public string Version { get; set; }

        public PlatMode Platform { get; set; }

        public bool IsSelected { get; set; }
    }

    /// <summary>
    /// The remembered platform logins, kept in Record\LoginUser.xml beside the program.
    /// </summary>
    public class LoginUserAssist
    {
        private readonly string _path = AppDomain.CurrentDomain.BaseDirectory + "Record\\LoginUser.xml";

        public List<LoginUser> UserList { get; private set; }

        public LoginUserAssist()
        {
            UserList = XmlListFile.Load<LoginUser>(_path);
        }

        public void SaveData()
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(_path));
            XmlListFile.Save(_path, UserList);
        }
    }
}
