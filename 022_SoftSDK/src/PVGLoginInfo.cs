/*
 * Holds the result of one PVG login: a success flag, the parsed user info, and the camera and
 * server listing, which PVG672PlatformInfo clears and refills in place.
 */
namespace Soft.SDK
{
    //pvg登陆信息类
    public class PVGLoginInfo
    {
        private int _loginHd;//登陆句柄
        /// <summary>
        /// Created with the object, so ClearAll and the listing callbacks never find it null.
        /// </summary>
        private PVGCameraPlace _pvgCameraPlaces = new PVGCameraPlace();//pvg下摄像头列表集合
        private bool _isLoginOk = false;
        private PVGUserInfo _userinfo;

        public int LoginHd
        {
            get { return _loginHd; }
            set { _loginHd = value; }
        }

        public PVGCameraPlace PvgCameraPlaces
        {
            get { return _pvgCameraPlaces; }
            set { _pvgCameraPlaces = value; }
        }

        public bool IsLoginOk
        {
            get { return _isLoginOk; }
            set { _isLoginOk = value; }
        }

        public PVGUserInfo Userinfo
        {
            get { return _userinfo; }
            set { _userinfo = value; }
        }

        /// <summary>
        /// Empties the lists in place and blanks the server title, so anyone holding
        /// PvgCameraPlaces also sees the reset.
        /// </summary>
        public void ClearAll()
        {
            PvgCameraPlaces.ServerTitle = "";
            PvgCameraPlaces.ListDeviceTitle.Clear();
            PvgCameraPlaces.CameraInfos.Clear();
        }
    }
}
