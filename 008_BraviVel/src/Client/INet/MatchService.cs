using BraviVel.Client.INet.V2;
using BraviVel.Model.Common;
using Newtonsoft.Json;
using ProtectApp;
using Soft.Logging;
using System;
using System.Collections.Generic;

namespace BraviVel.Client.INet
{
    /// <summary>
    /// The client's web-service calls (ClientNet.MatchService). A call over a list of endpoints tries them in turn until
    /// one answers; when none does, the last endpoint's error is thrown. The feedback, FTP-info and start-up calls go to
    /// the old service (Service), the update, activity and statistics calls to ServiceV2.
    /// </summary>
    public class MatchService
    {
        /// <summary>
        /// The service endpoints, from the server list file.
        /// </summary>
        public List<string> UpdateServices()
        {
            return BraviVelUpdateService.GetVeriyfyServerV2();
        }

        public UserUpdataSoftwareResponseV2 UpdateSoftWareRequest(string url)
        {
            return NewServiceV2(url).UpdateSoftWareRequest(NewUpdateRequest());
        }

        public UserUpdataSoftwareResponseV2 UpdateSoftWareAutoRequest(string url)
        {
            return NewServiceV2(url).UpdateSoftWareAutoRequest(NewUpdateRequest());
        }

        /// <summary>
        /// Tells whether any endpoint accepts a connection, and logs those that don't (the update check calls it when
        /// its endpoints fail).
        /// </summary>
        public bool CheckNetWork()
        {
            bool reachable = false;
            foreach (string url in UpdateServices())
            {
                Uri uri;
                if (Uri.TryCreate(url, UriKind.Absolute, out uri) && SystemUtils.TestConnection(uri.Host, uri.Port, 1000))
                {
                    reachable = true;
                }
                else
                {
                    SoftLogger.Logger.Error("服务器无法连接:" + url);
                }
            }
            return reachable;
        }

        /// <summary>
        /// True once an endpoint has taken the feedback.
        /// </summary>
        public bool SendFeedBack(List<string> urls, Feedback feedback)
        {
            return TryEach(urls, url =>
            {
                NewService(url).SendFeedBack(feedback);
                return true;
            });
        }

        public UserUploadFTPInfo GetUserUpLoadInfo(List<string> urls)
        {
            return TryEach(urls, url => NewService(url).GetUserUpLoadInfo(new UserUploadFTPInfoRequest()));
        }

        public void SendUserControl(List<string> urls, UserControlInfo info)
        {
            TryEach(urls, url =>
            {
                NewService(url).SendUserControl(info);
                return true;
            });
        }

        /// <summary>
        /// Sends the decoder counts of DecoderStatisticData and notes the time of the send. The automatic send (isAuto)
        /// goes once a day, so it is skipped when a send already went out today.
        /// </summary>
        public void SendDecoderStatistics(List<string> urls, bool isAuto)
        {
            DecoderStatisticData data = DecoderStatisticData.Load();
            if (isAuto && data.LastSendTime.Date == DateTime.Today)
            {
                return;
            }

            var model = new DecoderStatisticModel
            {
                StatisticTime = DateTime.Now,
                DeviceId = HardwareIDCom.GetHardWareID(),
                Ip = data.IP,
                DecoderVersion = data.DecoderVersion,
                StatisticData1 = JsonConvert.SerializeObject(data.DecoderModuleStatistics),
                StatisticData2 = JsonConvert.SerializeObject(data.EncodeMethodStatistics)
            };
            TryEach(urls, url => NewServiceV2(url).DecoderStatistic(model));
            data.LastSendTime = DateTime.Now;
            data.Save();
        }

        /// <summary>
        /// The current activity; with no answer from any endpoint, an empty one (no activity running).
        /// </summary>
        public ActivityResponseV2 ActivityCenterResponse()
        {
            var request = new ActivityReqestV2 { SoftId = 0, DeviceId = HardwareIDCom.GetHardWareID(), Req1 = "", Req2 = "" };
            try
            {
                return TryEach(UpdateServices(), url => NewServiceV2(url).ActivityCenter(request)) ?? new ActivityResponseV2();
            }
            catch (Exception e)
            {
                SoftLogger.Logger.Error("获取活动信息出错:" + e.Message);
                return new ActivityResponseV2();
            }
        }

        private static T TryEach<T>(List<string> urls, Func<string, T> call)
        {
            Exception last = new InvalidOperationException("没有服务器地址");
            foreach (string url in urls)
            {
                try
                {
                    return call(url);
                }
                catch (Exception e)
                {
                    last = e;
                    SoftLogger.Logger.Error(string.Format("服务器 {0} 调用失败:{1}", url, e.Message));
                }
            }
            throw last;
        }

        private static UserUpdataSoftwareRequestV2 NewUpdateRequest()
        {
            return new UserUpdataSoftwareRequestV2 { SoftId = 0, DeviceSerial = HardwareIDCom.GetHardWareID(), Version = ConfigCom.GetVersionString(), VersionEx = ConfigCom.GetAppVersion(), Req1 = "", Req2 = "" };
        }

        private static Service NewService(string url)
        {
            return new Service { Url = url };
        }

        private static ServiceV2 NewServiceV2(string url)
        {
            return new ServiceV2 { Url = url };
        }
    }
}
