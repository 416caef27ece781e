using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace ProtectApp
{
    [GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "ServiceSoap", Namespace = "http://tempuri.org/BraviVelAuthorityServer")]
    public class Service : SoapHttpClientProtocol
    {
        private SendOrPostCallback SendFeedBackOperationCompleted;

        private SendOrPostCallback GetUserUpLoadInfoOperationCompleted;

        private SendOrPostCallback SendUserControlOperationCompleted;

        private SendOrPostCallback UpdateSoftWareRequestOperationCompleted;

        private SendOrPostCallback GetServerFileListRequestOperationCompleted;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Service()
        {
            RuntimeProtection.Loader.Initialize();
            this.Url = StringProtection.Strings.Get(1082);
        }

        public event SendFeedBackCompletedEventHandler SendFeedBackCompleted;

        public event GetUserUpLoadInfoCompletedEventHandler GetUserUpLoadInfoCompleted;

        public event SendUserControlCompletedEventHandler SendUserControlCompleted;

        public event UpdateSoftWareRequestCompletedEventHandler UpdateSoftWareRequestCompleted;

        public event GetServerFileListRequestCompletedEventHandler GetServerFileListRequestCompleted;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SoapDocumentMethod("http://tempuri.org/BraviVelAuthorityServer/SendFeedBack", RequestNamespace = "http://tempuri.org/BraviVelAuthorityServer", ResponseNamespace = "http://tempuri.org/BraviVelAuthorityServer", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string SendFeedBack(Feedback feedBack)
        {
            object[] results = Invoke(StringProtection.Strings.Get(1154), new object[] {
                        feedBack});
            return (string)results[0];
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAsyncResult BeginSendFeedBack(Feedback feedBack, AsyncCallback callback, object asyncState)
        {
            return BeginInvoke(StringProtection.Strings.Get(1182), new object[] {
                        feedBack}, callback, asyncState);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string EndSendFeedBack(IAsyncResult asyncResult)
        {
            object[] results = EndInvoke(asyncResult);
            return (string)results[0];
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendFeedBackAsync(Feedback feedBack)
        {
            this.SendFeedBackAsync(feedBack, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendFeedBackAsync(Feedback feedBack, object userState)
        {
            if ((this.SendFeedBackOperationCompleted == null))
            {
                this.SendFeedBackOperationCompleted = new SendOrPostCallback(this.OnSendFeedBackOperationCompleted);
            }
            this.InvokeAsync(StringProtection.Strings.Get(1210), new object[] {
                        feedBack}, this.SendFeedBackOperationCompleted, userState);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSendFeedBackOperationCompleted(object arg)
        {
            if ((this.SendFeedBackCompleted != null))
            {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.SendFeedBackCompleted(this, new SendFeedBackCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SoapDocumentMethod("http://tempuri.org/BraviVelAuthorityServer/GetUserUpLoadInfo", RequestNamespace = "http://tempuri.org/BraviVelAuthorityServer", ResponseNamespace = "http://tempuri.org/BraviVelAuthorityServer", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public UserUploadFTPInfo GetUserUpLoadInfo(UserUploadFTPInfoRequest requestData)
        {
            object[] results = Invoke(StringProtection.Strings.Get(1238), new object[] {
                        requestData});
            return ((UserUploadFTPInfo)(results[0]));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAsyncResult BeginGetUserUpLoadInfo(UserUploadFTPInfoRequest requestData, AsyncCallback callback, object asyncState)
        {
            return BeginInvoke(StringProtection.Strings.Get(1276), new object[] {
                        requestData}, callback, asyncState);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserUploadFTPInfo EndGetUserUpLoadInfo(IAsyncResult asyncResult)
        {
            object[] results = EndInvoke(asyncResult);
            return ((UserUploadFTPInfo)(results[0]));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetUserUpLoadInfoAsync(UserUploadFTPInfoRequest requestData)
        {
            this.GetUserUpLoadInfoAsync(requestData, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetUserUpLoadInfoAsync(UserUploadFTPInfoRequest requestData, object userState)
        {
            if ((this.GetUserUpLoadInfoOperationCompleted == null))
            {
                this.GetUserUpLoadInfoOperationCompleted = new SendOrPostCallback(this.OnGetUserUpLoadInfoOperationCompleted);
            }
            this.InvokeAsync(StringProtection.Strings.Get(1314), new object[] {
                        requestData}, this.GetUserUpLoadInfoOperationCompleted, userState);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnGetUserUpLoadInfoOperationCompleted(object arg)
        {
            if ((this.GetUserUpLoadInfoCompleted != null))
            {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetUserUpLoadInfoCompleted(this, new GetUserUpLoadInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SoapDocumentMethod("http://tempuri.org/BraviVelAuthorityServer/SendUserControl", RequestNamespace = "http://tempuri.org/BraviVelAuthorityServer", ResponseNamespace = "http://tempuri.org/BraviVelAuthorityServer", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void SendUserControl(UserControlInfo info)
        {
            object[] results = Invoke(StringProtection.Strings.Get(1352), new object[] {
                        info});
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAsyncResult BeginSendUserControl(UserControlInfo info, AsyncCallback callback, object asyncState)
        {
            return BeginInvoke(StringProtection.Strings.Get(1386), new object[] {
                        info}, callback, asyncState);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EndSendUserControl(IAsyncResult asyncResult)
        {
            EndInvoke(asyncResult);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendUserControlAsync(UserControlInfo info)
        {
            this.SendUserControlAsync(info, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendUserControlAsync(UserControlInfo info, object userState)
        {
            if ((this.SendUserControlOperationCompleted == null))
            {
                this.SendUserControlOperationCompleted = new SendOrPostCallback(this.OnSendUserControlOperationCompleted);
            }
            this.InvokeAsync(StringProtection.Strings.Get(1420), new object[] {
                        info}, this.SendUserControlOperationCompleted, userState);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSendUserControlOperationCompleted(object arg)
        {
            if ((this.SendUserControlCompleted != null))
            {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.SendUserControlCompleted(this, new AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SoapDocumentMethod("http://tempuri.org/BraviVelAuthorityServer/UpdateSoftWareRequest", RequestNamespace = "http://tempuri.org/BraviVelAuthorityServer", ResponseNamespace = "http://tempuri.org/BraviVelAuthorityServer", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public UserUpdataSoftwareResponse UpdateSoftWareRequest(UserUpdataSoftwareRequest requestData)
        {
            object[] results = Invoke(StringProtection.Strings.Get(1454), new object[] {
                        requestData});
            return ((UserUpdataSoftwareResponse)(results[0]));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAsyncResult BeginUpdateSoftWareRequest(UserUpdataSoftwareRequest requestData, AsyncCallback callback, object asyncState)
        {
            return BeginInvoke(StringProtection.Strings.Get(1500), new object[] {
                        requestData}, callback, asyncState);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserUpdataSoftwareResponse EndUpdateSoftWareRequest(IAsyncResult asyncResult)
        {
            object[] results = EndInvoke(asyncResult);
            return ((UserUpdataSoftwareResponse)(results[0]));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateSoftWareRequestAsync(UserUpdataSoftwareRequest requestData)
        {
            this.UpdateSoftWareRequestAsync(requestData, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateSoftWareRequestAsync(UserUpdataSoftwareRequest requestData, object userState)
        {
            if ((this.UpdateSoftWareRequestOperationCompleted == null))
            {
                this.UpdateSoftWareRequestOperationCompleted = new SendOrPostCallback(this.OnUpdateSoftWareRequestOperationCompleted);
            }
            this.InvokeAsync(StringProtection.Strings.Get(1546), new object[] {
                        requestData}, this.UpdateSoftWareRequestOperationCompleted, userState);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUpdateSoftWareRequestOperationCompleted(object arg)
        {
            if ((this.UpdateSoftWareRequestCompleted != null))
            {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.UpdateSoftWareRequestCompleted(this, new UpdateSoftWareRequestCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SoapDocumentMethod("http://tempuri.org/BraviVelAuthorityServer/GetServerFileListRequest", RequestNamespace = "http://tempuri.org/BraviVelAuthorityServer", ResponseNamespace = "http://tempuri.org/BraviVelAuthorityServer", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public UserUpdataSoftwareResponse GetServerFileListRequest(UserUpdataSoftwareRequest requestData)
        {
            object[] results = Invoke(StringProtection.Strings.Get(1592), new object[] {
                        requestData});
            return ((UserUpdataSoftwareResponse)(results[0]));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAsyncResult BeginGetServerFileListRequest(UserUpdataSoftwareRequest requestData, AsyncCallback callback, object asyncState)
        {
            return BeginInvoke(StringProtection.Strings.Get(1644), new object[] {
                        requestData}, callback, asyncState);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserUpdataSoftwareResponse EndGetServerFileListRequest(IAsyncResult asyncResult)
        {
            object[] results = EndInvoke(asyncResult);
            return ((UserUpdataSoftwareResponse)(results[0]));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetServerFileListRequestAsync(UserUpdataSoftwareRequest requestData)
        {
            this.GetServerFileListRequestAsync(requestData, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetServerFileListRequestAsync(UserUpdataSoftwareRequest requestData, object userState)
        {
            if ((this.GetServerFileListRequestOperationCompleted == null))
            {
                this.GetServerFileListRequestOperationCompleted = new SendOrPostCallback(this.OnGetServerFileListRequestOperationCompleted);
            }
            this.InvokeAsync(StringProtection.Strings.Get(1696), new object[] {
                        requestData}, this.GetServerFileListRequestOperationCompleted, userState);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnGetServerFileListRequestOperationCompleted(object arg)
        {
            if ((this.GetServerFileListRequestCompleted != null))
            {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetServerFileListRequestCompleted(this, new GetServerFileListRequestCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }
    }
    
    [GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://tempuri.org/BraviVelAuthorityServer")]
    public class Feedback
    {
        private int pointField;
        
        private string userAdviseField;
        
        private string provinceField;
        
        private string cityField;
        
        private string districtField;
        
        private string bureauField;
        
        private string userNameField;
        
        private string telField;
        
        private string mailField;
        
        private string uploadTimeField;
        
        private string unDecodeFilesField;
        
        private string unClearFilesField;
        
        private string str1Field;
        
        private string str2Field;
        
        private string str3Field;
        
        private string str4Field;
        
        private string str5Field;
        
        private string str6Field;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Feedback()
        {
            RuntimeProtection.Loader.Initialize();
        }

        public int Point
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.pointField;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.pointField = value;
            }
        }
        
        public string UserAdvise
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.userAdviseField;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.userAdviseField = value;
            }
        }
        
        public string Province
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.provinceField;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.provinceField = value;
            }
        }
        
        public string City
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.cityField;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.cityField = value;
            }
        }
        
        public string District
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.districtField;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.districtField = value;
            }
        }
        
        public string Bureau
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.bureauField;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.bureauField = value;
            }
        }
        
        public string UserName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.userNameField;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.userNameField = value;
            }
        }
        
        public string Tel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.telField;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.telField = value;
            }
        }
        
        public string Mail
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.mailField;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.mailField = value;
            }
        }
        
        public string UploadTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.uploadTimeField;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.uploadTimeField = value;
            }
        }
        
        public string UnDecodeFiles
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.unDecodeFilesField;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.unDecodeFilesField = value;
            }
        }
        
        public string UnClearFiles
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.unClearFilesField;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.unClearFilesField = value;
            }
        }
        
        public string str1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.str1Field;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.str1Field = value;
            }
        }
        
        public string str2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.str2Field;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.str2Field = value;
            }
        }
        
        public string str3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.str3Field;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.str3Field = value;
            }
        }
        
        public string str4
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.str4Field;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.str4Field = value;
            }
        }
        
        public string str5
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.str5Field;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.str5Field = value;
            }
        }
        
        public string str6
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.str6Field;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.str6Field = value;
            }
        }
    }
}
