namespace BraviVel.Client.INet {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using ProtectApp;
    
    #pragma warning disable 1591

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="http://tempuri.org/BraviVelAuthorityServer")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    public class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback sendFeedBackOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUserUpLoadInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendUserControlOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateSoftWareAutoRequestOperationCompleted;
        
        private System.Threading.SendOrPostCallback updateSoftWareRequestOperationCompleted;
        
        private System.Threading.SendOrPostCallback getServerFileListRequestOperationCompleted;
        
        private System.Threading.SendOrPostCallback commitApplyFormOperationCompleted;
        
        private System.Threading.SendOrPostCallback activityCenterOperationCompleted;

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Service() {
            bN0mVPkmEiLJMb2q9k.jrLnvMf8bm1tkM6fy9.Ys2Z1SHzMCltn();
            this.Url = PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1344);
        }
        
        public event SendFeedBackCompletedEventHandler SendFeedBackCompleted;

        public event GetUserUpLoadInfoCompletedEventHandler GetUserUpLoadInfoCompleted;
        
        public event SendUserControlCompletedEventHandler SendUserControlCompleted;
        
        public event UpdateSoftWareAutoRequestCompletedEventHandler UpdateSoftWareAutoRequestCompleted;
        
        public event UpdateSoftWareRequestCompletedEventHandler UpdateSoftWareRequestCompleted;
        
        public event GetServerFileListRequestCompletedEventHandler GetServerFileListRequestCompleted;
        
        public event CommitApplyFormCompletedEventHandler CommitApplyFormCompleted;
        
        public event ActivityCenterCompletedEventHandler ActivityCenterCompleted;
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BraviVelAuthorityServer/SendFeedBack", RequestNamespace="http://tempuri.org/BraviVelAuthorityServer", ResponseNamespace="http://tempuri.org/BraviVelAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendFeedBack(Feedback feedBack) {
            object[] results = this.Invoke(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1416), new object[] {
                        feedBack});
            return ((string)(results[0]));
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginSendFeedBack(Feedback feedBack, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1416), new object[] {
                        feedBack}, callback, asyncState);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EndSendFeedBack(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SendFeedBackAsync(Feedback feedBack) {
            this.SendFeedBackAsync(feedBack, null);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SendFeedBackAsync(Feedback feedBack, object userState) {
            if ((this.sendFeedBackOperationCompleted == null)) {
                this.sendFeedBackOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendFeedBackOperationCompleted);
            }
            this.InvokeAsync(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1416), new object[] {
                        feedBack}, this.sendFeedBackOperationCompleted, userState);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnSendFeedBackOperationCompleted(object arg) {
            if ((this.SendFeedBackCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendFeedBackCompleted(this, new SendFeedBackCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BraviVelAuthorityServer/GetUserUpLoadInfo", RequestNamespace="http://tempuri.org/BraviVelAuthorityServer", ResponseNamespace="http://tempuri.org/BraviVelAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserUploadFTPInfo GetUserUpLoadInfo(UserUploadFTPInfoRequest requestData) {
            object[] results = this.Invoke(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1444), new object[] {
                        requestData});
            return ((UserUploadFTPInfo)(results[0]));
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginGetUserUpLoadInfo(UserUploadFTPInfoRequest requestData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1444), new object[] {
                        requestData}, callback, asyncState);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UserUploadFTPInfo EndGetUserUpLoadInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UserUploadFTPInfo)(results[0]));
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetUserUpLoadInfoAsync(UserUploadFTPInfoRequest requestData) {
            this.GetUserUpLoadInfoAsync(requestData, null);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetUserUpLoadInfoAsync(UserUploadFTPInfoRequest requestData, object userState) {
            if ((this.getUserUpLoadInfoOperationCompleted == null)) {
                this.getUserUpLoadInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserUpLoadInfoOperationCompleted);
            }
            this.InvokeAsync(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1444), new object[] {
                        requestData}, this.getUserUpLoadInfoOperationCompleted, userState);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetUserUpLoadInfoOperationCompleted(object arg) {
            if ((this.GetUserUpLoadInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUserUpLoadInfoCompleted(this, new GetUserUpLoadInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BraviVelAuthorityServer/SendUserControl", RequestNamespace="http://tempuri.org/BraviVelAuthorityServer", ResponseNamespace="http://tempuri.org/BraviVelAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendUserControl(UserControlInfo info) {
            this.Invoke(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1482), new object[] {
                        info});
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginSendUserControl(UserControlInfo info, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1482), new object[] {
                        info}, callback, asyncState);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void EndSendUserControl(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SendUserControlAsync(UserControlInfo info) {
            this.SendUserControlAsync(info, null);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SendUserControlAsync(UserControlInfo info, object userState) {
            if ((this.sendUserControlOperationCompleted == null)) {
                this.sendUserControlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendUserControlOperationCompleted);
            }
            this.InvokeAsync(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1482), new object[] {
                        info}, this.sendUserControlOperationCompleted, userState);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnSendUserControlOperationCompleted(object arg) {
            if ((this.SendUserControlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendUserControlCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BraviVelAuthorityServer/UpdateSoftWareAutoRequest", RequestNamespace="http://tempuri.org/BraviVelAuthorityServer", ResponseNamespace="http://tempuri.org/BraviVelAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserUpdataSoftwareResponse UpdateSoftWareAutoRequest(UserUpdataSoftwareRequest requestData) {
            object[] results = this.Invoke(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1516), new object[] {
                        requestData});
            return ((UserUpdataSoftwareResponse)(results[0]));
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginUpdateSoftWareAutoRequest(UserUpdataSoftwareRequest requestData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1516), new object[] {
                        requestData}, callback, asyncState);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UserUpdataSoftwareResponse EndUpdateSoftWareAutoRequest(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UserUpdataSoftwareResponse)(results[0]));
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateSoftWareAutoRequestAsync(UserUpdataSoftwareRequest requestData) {
            this.UpdateSoftWareAutoRequestAsync(requestData, null);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateSoftWareAutoRequestAsync(UserUpdataSoftwareRequest requestData, object userState) {
            if ((this.updateSoftWareAutoRequestOperationCompleted == null)) {
                this.updateSoftWareAutoRequestOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateSoftWareAutoRequestOperationCompleted);
            }
            this.InvokeAsync(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1516), new object[] {
                        requestData}, this.updateSoftWareAutoRequestOperationCompleted, userState);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnUpdateSoftWareAutoRequestOperationCompleted(object arg) {
            if ((this.UpdateSoftWareAutoRequestCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateSoftWareAutoRequestCompleted(this, new UpdateSoftWareAutoRequestCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BraviVelAuthorityServer/UpdateSoftWareRequest", RequestNamespace="http://tempuri.org/BraviVelAuthorityServer", ResponseNamespace="http://tempuri.org/BraviVelAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserUpdataSoftwareResponse UpdateSoftWareRequest(UserUpdataSoftwareRequest requestData) {
            object[] results = this.Invoke(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1570), new object[] {
                        requestData});
            return ((UserUpdataSoftwareResponse)(results[0]));
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginUpdateSoftWareRequest(UserUpdataSoftwareRequest requestData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1570), new object[] {
                        requestData}, callback, asyncState);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UserUpdataSoftwareResponse EndUpdateSoftWareRequest(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UserUpdataSoftwareResponse)(results[0]));
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateSoftWareRequestAsync(UserUpdataSoftwareRequest requestData) {
            this.UpdateSoftWareRequestAsync(requestData, null);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateSoftWareRequestAsync(UserUpdataSoftwareRequest requestData, object userState) {
            if ((this.updateSoftWareRequestOperationCompleted == null)) {
                this.updateSoftWareRequestOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateSoftWareRequestOperationCompleted);
            }
            this.InvokeAsync(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1570), new object[] {
                        requestData}, this.updateSoftWareRequestOperationCompleted, userState);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnUpdateSoftWareRequestOperationCompleted(object arg) {
            if ((this.UpdateSoftWareRequestCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateSoftWareRequestCompleted(this, new UpdateSoftWareRequestCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BraviVelAuthorityServer/GetServerFileListRequest", RequestNamespace="http://tempuri.org/BraviVelAuthorityServer", ResponseNamespace="http://tempuri.org/BraviVelAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserUpdataSoftwareResponse GetServerFileListRequest(UserUpdataSoftwareRequest requestData) {
            object[] results = this.Invoke(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1616), new object[] {
                        requestData});
            return ((UserUpdataSoftwareResponse)(results[0]));
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginGetServerFileListRequest(UserUpdataSoftwareRequest requestData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1616), new object[] {
                        requestData}, callback, asyncState);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UserUpdataSoftwareResponse EndGetServerFileListRequest(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UserUpdataSoftwareResponse)(results[0]));
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetServerFileListRequestAsync(UserUpdataSoftwareRequest requestData) {
            this.GetServerFileListRequestAsync(requestData, null);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetServerFileListRequestAsync(UserUpdataSoftwareRequest requestData, object userState) {
            if ((this.getServerFileListRequestOperationCompleted == null)) {
                this.getServerFileListRequestOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetServerFileListRequestOperationCompleted);
            }
            this.InvokeAsync(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1616), new object[] {
                        requestData}, this.getServerFileListRequestOperationCompleted, userState);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGetServerFileListRequestOperationCompleted(object arg) {
            if ((this.GetServerFileListRequestCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetServerFileListRequestCompleted(this, new GetServerFileListRequestCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BraviVelAuthorityServer/CommitApplyForm", RequestNamespace="http://tempuri.org/BraviVelAuthorityServer", ResponseNamespace="http://tempuri.org/BraviVelAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CommitApplyForm(ApplyForm apply) {
            object[] results = this.Invoke(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1668), new object[] {
                        apply});
            return ((string)(results[0]));
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginCommitApplyForm(ApplyForm apply, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1668), new object[] {
                        apply}, callback, asyncState);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EndCommitApplyForm(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CommitApplyFormAsync(ApplyForm apply) {
            this.CommitApplyFormAsync(apply, null);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CommitApplyFormAsync(ApplyForm apply, object userState) {
            if ((this.commitApplyFormOperationCompleted == null)) {
                this.commitApplyFormOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCommitApplyFormOperationCompleted);
            }
            this.InvokeAsync(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1668), new object[] {
                        apply}, this.commitApplyFormOperationCompleted, userState);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnCommitApplyFormOperationCompleted(object arg) {
            if ((this.CommitApplyFormCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CommitApplyFormCompleted(this, new CommitApplyFormCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BraviVelAuthorityServer/ActivityCenter", RequestNamespace="http://tempuri.org/BraviVelAuthorityServer", ResponseNamespace="http://tempuri.org/BraviVelAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ActivityResponse ActivityCenter(ActivityRequest req) {
            object[] results = this.Invoke(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1702), new object[] {
                        req});
            return ((ActivityResponse)(results[0]));
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.IAsyncResult BeginActivityCenter(ActivityRequest req, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1702), new object[] {
                        req}, callback, asyncState);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ActivityResponse EndActivityCenter(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ActivityResponse)(results[0]));
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ActivityCenterAsync(ActivityRequest req) {
            this.ActivityCenterAsync(req, null);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ActivityCenterAsync(ActivityRequest req, object userState) {
            if ((this.activityCenterOperationCompleted == null)) {
                this.activityCenterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivityCenterOperationCompleted);
            }
            this.InvokeAsync(PFG4g2Y19lAP6QmwBS.HvkCscCWENClqYOAn7.v1GczuVkYu(1702), new object[] {
                        req}, this.activityCenterOperationCompleted, userState);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnActivityCenterOperationCompleted(object arg) {
            if ((this.ActivityCenterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ActivityCenterCompleted(this, new ActivityCenterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    #pragma warning restore 1591
}
