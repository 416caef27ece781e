/*
 * Holds one login session's state: the camera place tree, a login-success flag and the user info,
 * all exposed as settable properties.
 */
using System.Net.Sockets;
using System.Xml.Serialization;
using Soft.SDK;
using Soft.Utils;
using Soft.Core;


namespace Soft.VideoBase

{
    public class PVGLoginInfo
    {

        private PVGCameraPlace pvgPlaces = new PVGCameraPlace();

        private bool isLoginOK = false;
        private PVGUserInfo pvgloginInfor;

        public PVGCameraPlace PvgCameraPlaces { get => pvgPlaces; set => pvgPlaces = value; }
        public bool IsLoginOk { get => isLoginOK; set => isLoginOK = value; }
        public PVGUserInfo Userinfo { get => pvgloginInfor; set => pvgloginInfor = value; }

        /// <summary>
        /// Empties the server title and both lists in place but keeps the same PVGCameraPlace
        /// object, the login flag and the user info.
        /// </summary>
        public void ClearAll()
        {
            PvgCameraPlaces.ServerTitle = "";
            PvgCameraPlaces.ListDeviceTitle.Clear();
            PvgCameraPlaces.CameraInfos.Clear();
        }


    }
}
