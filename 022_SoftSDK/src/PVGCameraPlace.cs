/*
 * Data model for one platform's listing: a server title, a list of device titles and a list of
 * CameraInfo records. PVG671PlatformInfo's listing callbacks fill it. Both lists start empty
 * rather than null, and their setters can replace them.
 */
using System.Collections.Generic;

namespace Soft.SDK
{
    public class PVGCameraPlace
    {
        private string _serverTitle;

        public string ServerTitle
        {
            get { return _serverTitle; }
            set { _serverTitle = value; }
        }

        /// <summary>
        /// The camera callback checks Contains before adding, so no title is added twice.
        /// </summary>
        private List<string> _listdeviceTitle = new List<string>();

        public List<string> ListDeviceTitle
        {
            get { return _listdeviceTitle; }
            set { _listdeviceTitle = value; }
        }

        private List<CameraInfo> _cameraInfos = new List<CameraInfo>();

        public List<CameraInfo> CameraInfos
        {
            get { return _cameraInfos; }
            set { _cameraInfos = value; }
        }
        /// <summary>
        /// Per-camera record. The camera callback fills CameraPort from the "addr" key, DeviceTitle
        /// from "path", CameraPath from "name" and CameraTitle from "title". The server callback
        /// then sets ServerTitle.
        /// </summary>
        public class CameraInfo
        {
            /// <summary>
            /// Platform instance name in api
            /// </summary>
            private string _serverTitle;
            
            public string ServerTitle
            {
                get { return _serverTitle; }
                set { _serverTitle = value; }
            }

            private string _deviceTitle;

            public string DeviceTitle
            {
                get { return _deviceTitle; }
                set { _deviceTitle = value; }
            }
            private string _cameraTitle;

            public string CameraTitle
            {
                get { return _cameraTitle; }
                set { _cameraTitle = value; }
            }
            private string _cameraPath;
            /// <summary>
            /// A unique reference within the Camera Place
            /// </summary>
            public string CameraPath
            {
                get { return _cameraPath; }
                set { _cameraPath = value; }
            }
            private string _cameraPort;
            /// <summary>
            /// Unique physical port in Device
            /// </summary>
            public string CameraPort
            {
                get { return _cameraPort; }
                set { _cameraPort = value; }
            }
        }
    }
}
