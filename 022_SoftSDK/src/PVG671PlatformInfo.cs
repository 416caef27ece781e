/*
 * Logs in to a platform through the native SDK and gathers its camera and server listing into one
 * PVGLoginInfo. LoginPvg parses the URL into _pvgUserinfo, initializes the net, play and file
 * libraries, and logs in. Only when the net init, file init and login results are all OK does it
 * enumerate objects, cameras then servers, through callbacks that fill _pvgLoginInfo. The login
 * handle _loginHD is shared by the login, both listings and LogOut. Every LoginPvg call returns
 * the same _pvgLoginInfo instance and changes it in place.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Soft.SDK
{
    public class PVG671PlatformInfo:IPVGPlatformInfo
    {

        /// <summary>
        /// Parsed URL parts; AnalysisUrl replaces this with a fresh object on each call and
        /// attaches it to _pvgLoginInfo.
        /// </summary>
        private PVGUserInfo _pvgUserinfo = new PVGUserInfo();
        /// <summary>
        /// One instance for the object's whole life; LoginPvg returns this same reference every
        /// time, so earlier callers see later updates.
        /// </summary>
        private PVGLoginInfo _pvgLoginInfo = new PVGLoginInfo();
        /// <summary>
        /// Native session handle filled by NP_NET_Login and reused by the listings and by LogOut;
        /// it is not reset after logout.
        /// </summary>
        private IntPtr _loginHD = IntPtr.Zero;

        /// <param name="Url">rtsp://203.0.113.10:554/user/password/Camera01 or
        /// pvg://203.0.113.10:554/user/password/Camera01[/yyyyMMddHHmmss][/yyyyMMddHHmmss]</param>
        private void AnalysisUrl(string Url)
        {
            // Starting from a new object keeps fields from a previous URL from leaking into this
            // one when the new URL has fewer parts.
            _pvgUserinfo = new PVGUserInfo();
            string[] array = Url.Split(new char[] { ':' });
            if (array.Length >= 4)
            {
                string tempIp = array[2].Replace("//", "");
                _pvgUserinfo.Ip = tempIp;
                // array[3] must split on '/' into at least port, user and password, as in
                // "554/u/p". A non-numeric port leaves 0 because the TryParse result is ignored.
                string[] array1 = array[3].Split(new char[] { '/' });
                int port = 0;
                int.TryParse(array1[0], out port);
                _pvgUserinfo.Port = port;
                _pvgUserinfo.User = array1[1];
                _pvgUserinfo.PassWord = array1[2];
                if (array.Length >= 5)
                {
                    // Drops the first character, the '/' that follows the fourth colon in the
                    // example, so "/Cam" gives "Cam".
                    string tempCameraPath = array[4].Remove(0, 1);
                    _pvgUserinfo.CameraPath = tempCameraPath;
                    // Seven or more parts: array[5] and array[6] are the begin and end times in
                    // yyyyMMddHHmmss form.
                    if (array.Length >= 7)//time record
                    {
                        try
                        {
                            _pvgUserinfo.BeginTime = DateTime.ParseExact(array[5], "yyyyMMddHHmmss",System.Globalization.CultureInfo.CurrentCulture);
                            _pvgUserinfo.EndTime = DateTime.ParseExact(array[6],"yyyyMMddHHmmss",System.Globalization.CultureInfo.CurrentCulture);
                        }
                        catch (Exception)
                        {
                            // If either time fails to parse, both are set to DateTime.MinValue. A
                            // begin time that parsed is overwritten when the end time fails.
                            _pvgUserinfo.BeginTime = _pvgUserinfo.EndTime = DateTime.MinValue;
                        }
                    }
                }
            }

            // Runs even when the URL had fewer than four parts, so an empty user info is still
            // attached.
            _pvgLoginInfo.Userinfo = _pvgUserinfo;
        }

        public PVGLoginInfo LoginPvg(string url)
        {
            AnalysisUrl(url);
            clsError.Net_Error errInit = PVG671PlaySDK.NP_NET_Init();
            // NP_PLAY_Init is declared void, so its outcome cannot take part in the check below.
            PVG671PlaySDK.NP_PLAY_Init();
            clsError.Net_Error errFile = PVG671PlaySDK.NP_FILE_Init();
            clsError.Net_Error errLogin = PVG671PlaySDK.NP_NET_Login(ref _loginHD, _pvgUserinfo.Ip, _pvgUserinfo.Port, _pvgUserinfo.User, _pvgUserinfo.PassWord);
            // Any code other than OK from net init, file init or login marks the login failed and
            // skips the listing.
            if (clsError.Net_Error.OK == errInit && clsError.Net_Error.OK == errFile && clsError.Net_Error.OK == errLogin)
            {
                _pvgLoginInfo.IsLoginOk = true;
                GetCameraInfoList();
            }
            else
            {
                _pvgLoginInfo.IsLoginOk = false;
            }

            return _pvgLoginInfo;
        }

        private void GetCameraInfoList()
        {
            // ClearAll runs before the two listings refill PvgCameraPlaces through the callbacks.
            _pvgLoginInfo.ClearAll();
            // A 1000-byte block is passed as the user parameter to both listings and freed right
            // after. Neither callback reads it.
            IntPtr userparam = Marshal.AllocHGlobal(1000);
            // Cameras are listed before servers so that CallServerEvent can stamp the server title
            // onto cameras already added.
            PVG671PlaySDK.NP_NET_ListObjects(_loginHD, PVG671PlaySDK.NetType.NPNET_TYPE_CAMERA, null, 0, new PVG671PlaySDK.CallBackGetListEventHandle(CallCameraListEvent), userparam);
            PVG671PlaySDK.NP_NET_ListObjects(_loginHD, PVG671PlaySDK.NetType.NPNET_TYPE_SERVER, null, 0, new PVG671PlaySDK.CallBackGetListEventHandle(CallServerEvent), userparam);
            Marshal.FreeHGlobal(userparam);
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Builds one CameraInfo from the key/value text in objInfo: "addr" to CameraPort, "path"
        /// to DeviceTitle, "name" to CameraPath and "title" to CameraTitle.
        /// </summary>
        private bool CallCameraListEvent(IntPtr userParam, IntPtr userHD, PVG671PlaySDK.NetType objType, string objName, string objInfo)
        {
            PVGCameraPlace.CameraInfo cameraInfo = new PVGCameraPlace.CameraInfo();
            // One 1024-byte buffer is reused for all four keys and read as an ANSI string each
            // time; reallength is never consulted.
            IntPtr valuebuf= Marshal.AllocHGlobal(1024);
            int reallength = 0;
            PVG671PlaySDK.NP_NET_InfoParseKeyValue(objInfo, "addr", valuebuf, 1024, ref reallength);
            cameraInfo.CameraPort = Marshal.PtrToStringAnsi(valuebuf);
            PVG671PlaySDK.NP_NET_InfoParseKeyValue(objInfo, "path", valuebuf, 1024, ref reallength);
            cameraInfo.DeviceTitle = Marshal.PtrToStringAnsi(valuebuf);
            // Device titles stay unique, so ten cameras on one device add that title once.
            if (!_pvgLoginInfo.PvgCameraPlaces.ListDeviceTitle.Contains(cameraInfo.DeviceTitle))
            {
                _pvgLoginInfo.PvgCameraPlaces.ListDeviceTitle.Add(cameraInfo.DeviceTitle);
            }
            PVG671PlaySDK.NP_NET_InfoParseKeyValue(objInfo, "name", valuebuf, 1024, ref reallength);
            cameraInfo.CameraPath = Marshal.PtrToStringAnsi(valuebuf);
            PVG671PlaySDK.NP_NET_InfoParseKeyValue(objInfo, "title", valuebuf, 1024, ref reallength);
            cameraInfo.CameraTitle = Marshal.PtrToStringAnsi(valuebuf);
            Marshal.FreeHGlobal(valuebuf);
            _pvgLoginInfo.PvgCameraPlaces.CameraInfos.Add(cameraInfo);
            // Returns true to the SDK for every camera object.
            return true;
        }

        /// <summary>
        /// Copies the server's title to the place and to every camera gathered so far. If several
        /// servers are reported, the last title wins.
        /// </summary>
        private bool CallServerEvent(IntPtr userParam, IntPtr userHD, PVG671PlaySDK.NetType objType, string objName, string objInfo)
        {
            IntPtr valuebuf = Marshal.AllocHGlobal(1024);
            int reallength = 0;
            PVG671PlaySDK.NP_NET_InfoParseKeyValue(objInfo, "title", valuebuf, 1024, ref reallength);
            string serverTitle = Marshal.PtrToStringAnsi(valuebuf);
            Marshal.FreeHGlobal(valuebuf);
            _pvgLoginInfo.PvgCameraPlaces.ServerTitle = serverTitle;
            foreach (var VARIABLE in _pvgLoginInfo.PvgCameraPlaces.CameraInfos)
            {
                VARIABLE.ServerTitle = serverTitle;
            }
            return true;
        }

        /// <summary>
        /// Logs out with the stored handle and marks the shared login info as not logged in. The
        /// library cleanup imports are not called here.
        /// </summary>
        public void LogOut()
        {
            PVG671PlaySDK.NP_NET_Logout(_loginHD);
            _pvgLoginInfo.IsLoginOk = false;
        }
    }
}
