/*
 * Gives the client one static gateway to the decoder web service over two REST endpoints, an outer
 * address and an inner one. Both addresses are read from the update-address list when the type
 * initialises. NetType picks the preferred endpoint, and each channel is built lazily on first use
 * and then reused. GetDecoderFiles caches a non-empty list, and the download calls retry on the
 * other endpoint when the preferred one throws. SetControlText lets code on worker threads, such
 * as download event handlers, update WinForms controls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel.Description;
using System.ServiceModel;
using OnlineDecoderContract;
using System.Windows.Forms;

namespace OnlineDecoderClient
{
    public static class ServiceProxy
    {
        static IDecoderService channel;
        static IDecoderService innerchannel;

        /// <summary>
        /// Index 0 is the outer address and index 1 the inner one; the type cannot initialise
        /// unless the list has at least two entries.
        /// </summary>
        static List<string> updateService = BraviVelUpdateService.GetUpdateAddress();
	    static string baseAddressOut = updateService[0];
	    static string baseAddressIn = updateService[1];

        #region 0.普通的现网和内网
        private static int _netType = 0;//0现网 1内网
        public static int NetType
        {
            get { return _netType; }
            set { _netType = value; }
        }
        #endregion


        #region == Addresses ==

        public static string BaseAddress
        {
            get { return baseAddressOut; }
            // Assigning a new address discards the outer channel, so the next OuterChannel access
            // builds one for the new address; the inner channel is unaffected.
            set
            {
                channel = null;
                baseAddressOut = value;
            }
        }
        #endregion

        #region == Channels ==

        static IDecoderService InnerChannel
        {
            get
            {
                if (innerchannel == null)
                {
                    WebHttpBinding binding = new WebHttpBinding();
                    // Streams both requests and responses, with 5 s send and 10 s receive
                    // timeouts; the outer channel streams only responses and keeps the default
                    // timeouts.
                    binding.TransferMode = TransferMode.Streamed;
                    // Raised to int.MaxValue so that large file streams are not rejected by the
                    // default message-size limit.
                    binding.MaxReceivedMessageSize = Int32.MaxValue;
                    binding.Security.Mode = WebHttpSecurityMode.None;
                    binding.SendTimeout = new TimeSpan(0, 0, 5);
                    binding.ReceiveTimeout = new TimeSpan(0, 0, 10);
                    Uri url = new Uri(baseAddressIn);
                    EndpointAddress remote = new EndpointAddress(url);
                    ChannelFactory<IDecoderService> channelFactory = new ChannelFactory<IDecoderService>(binding, remote);
                    // The wrapped body style wraps operation parameters and results in elements
                    // named after them, which the service side has to match.
                    channelFactory.Endpoint.Behaviors.Add(new WebHttpBehavior()
                    {
                        DefaultBodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped,
                        FaultExceptionEnabled = true
                    });
                    innerchannel = channelFactory.CreateChannel();
                }
                return innerchannel;
            }
        }
       static IDecoderService OuterChannel
        {
            get
            {
                if (channel == null)
                {
                    WebHttpBinding binding = new WebHttpBinding();
                    binding.TransferMode = TransferMode.StreamedResponse;
                    binding.MaxReceivedMessageSize = Int32.MaxValue;
                    binding.Security.Mode = WebHttpSecurityMode.None;
                    Uri url = new Uri(baseAddressOut);
                    EndpointAddress remote = new EndpointAddress(url);
                    ChannelFactory<IDecoderService> channelFactory = new ChannelFactory<IDecoderService>(binding, remote);
                    channelFactory.Endpoint.Behaviors.Add(new WebHttpBehavior()
                    {
                        DefaultBodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped,
                        FaultExceptionEnabled = true
                    });
                    channel = channelFactory.CreateChannel();
                }
                return channel;
            }
        }

        static List<DecoderInfo> _coderlist = null;

        public static List<DecoderInfo> GetDecoderFiles()
        {
            // Only a non-empty cached list is reused; an empty or failed result is fetched again
            // on the next call.
            if (_coderlist != null && _coderlist.Count > 0)
                return _coderlist;
            try
            {
                if (NetType == 1)
                    _coderlist = InnerChannel.GetDecoderFiles();
                else
                    _coderlist = OuterChannel.GetDecoderFiles();
            }
            catch (Exception)
            { }
            // Service errors are swallowed above, and a failed or null result becomes a new empty
            // list, so callers never get null or an exception from the service call.
            if (_coderlist == null)
            {
                _coderlist = new List<DecoderInfo>();
            }
            return _coderlist;
        }


        /// <summary>
        /// Asks the preferred endpoint for a stream starting at position; if that call throws, the
        /// same request goes to the other endpoint, and an exception from that second attempt
        /// reaches the caller.
        /// </summary>
        public static Stream DownloadFileStream(string serverfile, string path, long position)
        {
            Stream str = null;
            try
            {
                if (NetType == 1)
                    str = InnerChannel.DownloadFileStream(serverfile, path, position, 0);
                else
                    str = OuterChannel.DownloadFileStream(serverfile, path, position, 0);
            }
            catch (Exception)
            {
                if (NetType == 1)
                    str = OuterChannel.DownloadFileStream(serverfile, path, position, 0);
                else
                    str = InnerChannel.DownloadFileStream(serverfile, path, position, 0);
            }
            return str;
        }

        /// <summary>
        /// Same fallback order as the overload above, but without a start offset.
        /// </summary>
        public static Stream DownloadFileStream(string serverfile, string path)
        {
            Stream str = null;
            try
            {
                if (NetType == 1)
                    str = InnerChannel.DownloadFileStream(serverfile, path);
                else
                    str = OuterChannel.DownloadFileStream(serverfile, path);
            }
            catch (Exception)
            {
                if (NetType == 1)
                    str = OuterChannel.DownloadFileStream(serverfile, path);
                else
                    str = InnerChannel.DownloadFileStream(serverfile, path);
            }
            return str;
        }
        /// <summary>
        /// When called off the UI thread for a control that has a handle, it posts itself through
        /// BeginInvoke and returns before the text changes; otherwise it sets the text directly.
        /// </summary>
        public static void SetControlText(Control col, string text)
        {
            if (col.InvokeRequired && col.IsHandleCreated)
                col.BeginInvoke(new Action<Control, string>(SetControlText), col, text);
            else
                col.Text = text;
        }
        #endregion
    }
}
