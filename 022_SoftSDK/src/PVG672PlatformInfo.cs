/*
 * Connects to a PVG video platform from one colon-separated address string and builds a snapshot
 * of its cameras. LoginPvg parses the string into a PVGUserInfo, initialises the native net, play
 * and file libraries, and logs in, which fills the native handle. On success it asks the library
 * to list cameras and then servers through two callbacks. The callbacks write into one
 * PVGLoginInfo that this object keeps and returns from every login, so a reference taken earlier
 * also sees later refreshes. LogOut uses the handle saved by the last login.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;

namespace Soft.SDK
{

    public class PVG672PlatformInfo : IPVGPlatformInfo
    {
        #region 变量

        /// <summary>
        /// Replaced by a new object on each parse, so no field from an earlier address carries
        /// over.
        /// </summary>
        private PVGUserInfo _pvgUserinfo = new PVGUserInfo();
        /// <summary>
        /// One instance for the whole life of this object; LoginPvg returns this same reference,
        /// and the listing callbacks fill it.
        /// </summary>
        private PVGLoginInfo _pvgLoginInfo = new PVGLoginInfo();

        //登陆句柄
        private IntPtr _loginHD = IntPtr.Zero;

        #endregion

        #region 函数

        /// <summary>
        /// 解析平台地址流
        /// </summary>
        /// <param name="Url"></param>
        private void AnalysisUrl(String Url)
        {
            _pvgUserinfo = new PVGUserInfo();
            string[] Addressparameter = Url.Split(':');
            // With fewer than four parts every field keeps its default, yet this empty user info
            // is still attached further down.
            if (Addressparameter.Length >= 4)
            {
                string url = Addressparameter[2].Replace("//", "");
                _pvgUserinfo.Ip = url;
                string[] userAndPassWord = Addressparameter[3].Split('/');
                int port = 0; 
                // A port that is not a number leaves 0 instead of throwing; if the user or
                // password segment is missing, the indexing below throws IndexOutOfRangeException.
                int.TryParse(userAndPassWord[0],out port);
                _pvgUserinfo.Port = port;
                _pvgUserinfo.User = userAndPassWord[1];
                _pvgUserinfo.PassWord = userAndPassWord[2];
                if (Addressparameter.Length >= 5)
                {
                    // Drops the first character, the slash in front of the camera path.
                    string objectname = Addressparameter[4].Remove(0, 1);
                    _pvgUserinfo.CameraPath = objectname;
                    if (Addressparameter.Length >= 7)
                    {
                        try
                        {
                            // Each time must be exactly fourteen digits in yyyyMMddHHmmss order.
                            _pvgUserinfo.BeginTime = DateTime.ParseExact(Addressparameter[5], "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
                            _pvgUserinfo.EndTime = DateTime.ParseExact(Addressparameter[6], "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
                        }
                        catch (Exception)
                        {
                            // One bad time voids both, so MinValue in either field means there is
                            // no time range.
                            _pvgUserinfo.BeginTime = _pvgUserinfo.EndTime = DateTime.MinValue;
                        }
                    }
                }
            }
            _pvgLoginInfo.Userinfo = _pvgUserinfo;
        }            

        public PVGLoginInfo LoginPvg(String url)
        {
            //先对isystem进行授权试用版在开启
            try
            {
                // Any exception from this preliminary PFS login is swallowed, so it never stops
                // the PVG login.
                IPfsPlatformInfo pfs = new PfsPlatformInfo();
                pfs.Login("123456");
            }
            catch (Exception) { }
            this.AnalysisUrl(url);
            // Success needs the net init, file init and login results all to equal zero; the play
            // init result is not checked.
            clsError.Net_Error netInitResult = PVG672PlaySDK.NP_NET_Init();            //初始化NET
            PVG672PlaySDK.NP_PLAY_Init();           //初始化PLAY
            clsError.Net_Error fileInitResult = PVG672PlaySDK.NP_FILE_Init();//初始化 录像文件
            clsError.Net_Error loginResult = PVG672PlaySDK.NP_NET_Login(ref _loginHD, _pvgUserinfo.Ip, _pvgUserinfo.Port, _pvgUserinfo.User, _pvgUserinfo.PassWord);
            if (netInitResult == 0 && fileInitResult == 0 && loginResult == 0)
            {
                _pvgLoginInfo.IsLoginOk = true;
                // The camera list is refreshed only after a successful login; after a failed one,
                // the previous list stays in place.
                GetCameraInfoList();

            }
            else
            {
                _pvgLoginInfo.IsLoginOk = false;
            }
            return _pvgLoginInfo;
        }

        //采集摄像头信息
        private void GetCameraInfoList()
        {
            // Clearing first makes each login rebuild the list instead of appending duplicates.
            _pvgLoginInfo.ClearAll();
            // The same block is passed as the user parameter to both listings and freed after
            // them; neither callback reads it.
            IntPtr userparam = Marshal.AllocHGlobal(1000);
            PVG672PlaySDK.NP_NET_ListObjects(_loginHD, PVG672PlaySDK.NetType.NPNET_TYPE_CAMERA, null, 0, CallCameraListEvent, userparam);
            // Servers are listed after cameras because CallServerEvent stamps its title onto the
            // cameras already collected.
            PVG672PlaySDK.NP_NET_ListObjects(_loginHD, PVG672PlaySDK.NetType.NPNET_TYPE_SERVER, null, 0, CallServerEvent, userparam);
            Marshal.FreeHGlobal(userparam);
            // Blocks the calling thread for one second after both listing calls have returned.
            Thread.Sleep( 1000);
        }

        //获取摄像头信息事件
        private bool CallCameraListEvent(IntPtr userParam, IntPtr userHD, PVG672PlaySDK.NetType objType, string objName, string objInfo)
        {
            PVGCameraPlace.CameraInfo objectInfo = new PVGCameraPlace.CameraInfo();
            // One 1024-byte buffer is reused for every key, and each value is read as an ANSI
            // string up to its first zero byte.
            IntPtr valueBuf = Marshal.AllocHGlobal(1024);
            int reallength = 0;
            PVG672PlaySDK.NP_NET_InfoParseKeyValue(objInfo, "addr", valueBuf, 1024, ref reallength);
            objectInfo.CameraPort = (Marshal.PtrToStringAnsi(valueBuf));
            PVG672PlaySDK.NP_NET_InfoParseKeyValue(objInfo, "path", valueBuf, 1024, ref reallength);
            objectInfo.DeviceTitle = (Marshal.PtrToStringAnsi(valueBuf));
            // DeviceTitle holds the "path" value; ListDeviceTitle keeps each distinct value once,
            // in the order first seen.
            if (!_pvgLoginInfo.PvgCameraPlaces.ListDeviceTitle.Contains(objectInfo.DeviceTitle))//如果集合里没有该设备型号，则添加进去
            {
                _pvgLoginInfo.PvgCameraPlaces.ListDeviceTitle.Add(objectInfo.DeviceTitle);
            }
            PVG672PlaySDK.NP_NET_InfoParseKeyValue(objInfo, "name", valueBuf, 1024, ref reallength);
            objectInfo.CameraPath = (Marshal.PtrToStringAnsi(valueBuf));
            PVG672PlaySDK.NP_NET_InfoParseKeyValue(objInfo, "title", valueBuf, 1024, ref reallength);
            objectInfo.CameraTitle = (Marshal.PtrToStringAnsi(valueBuf));
            Marshal.FreeHGlobal(valueBuf);
            _pvgLoginInfo.PvgCameraPlaces.CameraInfos.Add(objectInfo);
            return true;
        }
        //获取服务器信息事件
        private bool CallServerEvent(IntPtr userParam, IntPtr userHD, PVG672PlaySDK.NetType objType, string objName, string objInfo)
        {
            IntPtr valueBuf = Marshal.AllocHGlobal(1024);
            int reallength = 0;
            PVG672PlaySDK.NP_NET_InfoParseKeyValue(objInfo, "title", valueBuf, 1024, ref reallength);
            string serTitle = Marshal.PtrToStringAnsi(valueBuf);
            Marshal.FreeHGlobal(valueBuf);
            // With several servers the last callback wins, both for ServerTitle and for every
            // camera.
            _pvgLoginInfo.PvgCameraPlaces.ServerTitle = serTitle;
            foreach (var camera in _pvgLoginInfo.PvgCameraPlaces.CameraInfos)
            {
                camera.ServerTitle = serTitle;
            }
            return true;
        }

        public void LogOut()
        {
            // The result is ignored and the handle is left as it is.
            PVG672PlaySDK.NP_NET_Logout(_loginHD);
            _pvgLoginInfo.IsLoginOk = false;
        }


        #endregion
    }
}
