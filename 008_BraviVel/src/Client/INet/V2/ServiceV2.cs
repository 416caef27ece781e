#pragma warning disable 1591

namespace BraviVel.Client.INet.V2 {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="http://tempuri.org/SoftAuthorityServer")]
    public class ServiceV2 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback UpdateFileRequestOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendFeedBack_V0OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserUpLoadInfo_V0OperationCompleted;
        
        private System.Threading.SendOrPostCallback SendUserControl_V0OperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSoftWareAutoRequest_V0OperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSoftWareRequest_V0OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetServerFileListRequest_V0OperationCompleted;
        
        private System.Threading.SendOrPostCallback CommitApplyForm_V0OperationCompleted;
        
        private System.Threading.SendOrPostCallback SendFeedBackOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserUpLoadInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendUserControlOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSoftWareAutoRequestOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSoftWareRequestOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetServerFileListRequestOperationCompleted;
        
        private System.Threading.SendOrPostCallback CommitApplyFormOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUpdateVehiclePicOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVehicleDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpLoadVehicleDataOperationCompleted;
        
        private System.Threading.SendOrPostCallback ActivityCenterOperationCompleted;
        
        private System.Threading.SendOrPostCallback DecoderStatisticOperationCompleted;

        /// <remarks/>
        public ServiceV2() {
            ProtectedStrings.Initialize();
            this.Url = ProtectedStrings.Get(3312);
        }
        
        /// <remarks/>
        public event UpdateFileRequestCompletedEventHandler UpdateFileRequestCompleted;
        
        /// <remarks/>
        public event SendFeedBack_V0CompletedEventHandler SendFeedBack_V0Completed;
        
        /// <remarks/>
        public event GetUserUpLoadInfo_V0CompletedEventHandler GetUserUpLoadInfo_V0Completed;
        
        /// <remarks/>
        public event SendUserControl_V0CompletedEventHandler SendUserControl_V0Completed;
        
        /// <remarks/>
        public event UpdateSoftWareAutoRequest_V0CompletedEventHandler UpdateSoftWareAutoRequest_V0Completed;
        
        /// <remarks/>
        public event UpdateSoftWareRequest_V0CompletedEventHandler UpdateSoftWareRequest_V0Completed;
        
        /// <remarks/>
        public event GetServerFileListRequest_V0CompletedEventHandler GetServerFileListRequest_V0Completed;
        
        /// <remarks/>
        public event CommitApplyForm_V0CompletedEventHandler CommitApplyForm_V0Completed;
        
        /// <remarks/>
        public event SendFeedBackCompletedEventHandler SendFeedBackCompleted;
        
        /// <remarks/>
        public event GetUserUpLoadInfoCompletedEventHandler GetUserUpLoadInfoCompleted;
        
        /// <remarks/>
        public event SendUserControlCompletedEventHandler SendUserControlCompleted;
        
        /// <remarks/>
        public event UpdateSoftWareAutoRequestCompletedEventHandler UpdateSoftWareAutoRequestCompleted;
        
        /// <remarks/>
        public event UpdateSoftWareRequestCompletedEventHandler UpdateSoftWareRequestCompleted;
        
        /// <remarks/>
        public event GetServerFileListRequestCompletedEventHandler GetServerFileListRequestCompleted;
        
        /// <remarks/>
        public event CommitApplyFormCompletedEventHandler CommitApplyFormCompleted;
        
        /// <remarks/>
        public event GetUpdateVehiclePicCompletedEventHandler GetUpdateVehiclePicCompleted;
        
        /// <remarks/>
        public event GetVehicleDataCompletedEventHandler GetVehicleDataCompleted;
        
        /// <remarks/>
        public event UpLoadVehicleDataCompletedEventHandler UpLoadVehicleDataCompleted;
        
        /// <remarks/>
        public event ActivityCenterCompletedEventHandler ActivityCenterCompleted;
        
        /// <remarks/>
        public event DecoderStatisticCompletedEventHandler DecoderStatisticCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SoftAuthorityServer/UpdateFileRequest", RequestNamespace="http://tempuri.org/SoftAuthorityServer", ResponseNamespace="http://tempuri.org/SoftAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserUpdataSoftwareResponseV2 UpdateFileRequest(UserUpdataSoftwareRequestV2 requestData) {
            return ((UserUpdataSoftwareResponseV2)(this.Invoke(ProtectedStrings.Get(3384), new object[] {
                        requestData})[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpdateFileRequest(UserUpdataSoftwareRequestV2 requestData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(3384), new object[] {
                        requestData}, callback, asyncState);
        }
        
        /// <remarks/>
        public UserUpdataSoftwareResponseV2 EndUpdateFileRequest(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UserUpdataSoftwareResponseV2)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateFileRequestAsync(UserUpdataSoftwareRequestV2 requestData) {
            this.UpdateFileRequestAsync(requestData, null);
        }
        
        /// <remarks/>
        public void UpdateFileRequestAsync(UserUpdataSoftwareRequestV2 requestData, object userState) {
            if ((this.UpdateFileRequestOperationCompleted == null)) {
                this.UpdateFileRequestOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateFileRequestOperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(3384), new object[] {
                        requestData}, this.UpdateFileRequestOperationCompleted, userState);
        }

        private void OnUpdateFileRequestOperationCompleted(object e) {
            if ((this.UpdateFileRequestCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.UpdateFileRequestCompleted(this, new UpdateFileRequestCompletedEventArgs(o.Results, o.Error, o.Cancelled, o.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BraviVelAuthorityServer/SendFeedBack", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("SendFeedBackResponse", Namespace="http://tempuri.org/BraviVelAuthorityServer")]
        public FeedbackV1Result SendFeedBack_V0([System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")] FeedbackV1 SendFeedBack) {
            return ((FeedbackV1Result)(this.Invoke(ProtectedStrings.Get(3422), new object[] {
                        SendFeedBack})[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSendFeedBack_V0(FeedbackV1 SendFeedBack, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(3422), new object[] {
                        SendFeedBack}, callback, asyncState);
        }
        
        /// <remarks/>
        public FeedbackV1Result EndSendFeedBack_V0(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((FeedbackV1Result)(results[0]));
        }
        
        /// <remarks/>
        public void SendFeedBack_V0Async(FeedbackV1 SendFeedBack) {
            this.SendFeedBack_V0Async(SendFeedBack, null);
        }
        
        /// <remarks/>
        public void SendFeedBack_V0Async(FeedbackV1 SendFeedBack, object userState) {
            if ((this.SendFeedBack_V0OperationCompleted == null)) {
                this.SendFeedBack_V0OperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendFeedBack_V0OperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(3422), new object[] {
                        SendFeedBack}, this.SendFeedBack_V0OperationCompleted, userState);
        }

        private void OnSendFeedBack_V0OperationCompleted(object e) {
            if ((this.SendFeedBack_V0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.SendFeedBack_V0Completed(this, new SendFeedBack_V0CompletedEventArgs(o.Results, o.Error, o.Cancelled, o.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BraviVelAuthorityServer/GetUserUpLoadInfo", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserUpLoadInfoResponse", Namespace="http://tempuri.org/BraviVelAuthorityServer")]
        public UserUploadFTPInfoV1 GetUserUpLoadInfo_V0([System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")] UserUploadFTPInfoRequestV1 GetUserUpLoadInfo) {
            return ((UserUploadFTPInfoV1)(this.Invoke(ProtectedStrings.Get(3456), new object[] {
                        GetUserUpLoadInfo})[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetUserUpLoadInfo_V0(UserUploadFTPInfoRequestV1 GetUserUpLoadInfo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(3456), new object[] {
                        GetUserUpLoadInfo}, callback, asyncState);
        }
        
        /// <remarks/>
        public UserUploadFTPInfoV1 EndGetUserUpLoadInfo_V0(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UserUploadFTPInfoV1)(results[0]));
        }
        
        /// <remarks/>
        public void GetUserUpLoadInfo_V0Async(UserUploadFTPInfoRequestV1 GetUserUpLoadInfo) {
            this.GetUserUpLoadInfo_V0Async(GetUserUpLoadInfo, null);
        }
        
        /// <remarks/>
        public void GetUserUpLoadInfo_V0Async(UserUploadFTPInfoRequestV1 GetUserUpLoadInfo, object userState) {
            if ((this.GetUserUpLoadInfo_V0OperationCompleted == null)) {
                this.GetUserUpLoadInfo_V0OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserUpLoadInfo_V0OperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(3456), new object[] {
                        GetUserUpLoadInfo}, this.GetUserUpLoadInfo_V0OperationCompleted, userState);
        }

        private void OnGetUserUpLoadInfo_V0OperationCompleted(object e) {
            if ((this.GetUserUpLoadInfo_V0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.GetUserUpLoadInfo_V0Completed(this, new GetUserUpLoadInfo_V0CompletedEventArgs(o.Results, o.Error, o.Cancelled, o.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BraviVelAuthorityServer/SendUserControl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        public void SendUserControl_V0([System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")] UserControlInfoV1 SendUserControl) {
            this.Invoke(ProtectedStrings.Get(3500), new object[] {
                        SendUserControl});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSendUserControl_V0(UserControlInfoV1 SendUserControl, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(3500), new object[] {
                        SendUserControl}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSendUserControl_V0(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void SendUserControl_V0Async(UserControlInfoV1 SendUserControl) {
            this.SendUserControl_V0Async(SendUserControl, null);
        }
        
        /// <remarks/>
        public void SendUserControl_V0Async(UserControlInfoV1 SendUserControl, object userState) {
            if ((this.SendUserControl_V0OperationCompleted == null)) {
                this.SendUserControl_V0OperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendUserControl_V0OperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(3500), new object[] {
                        SendUserControl}, this.SendUserControl_V0OperationCompleted, userState);
        }

        private void OnSendUserControl_V0OperationCompleted(object e) {
            if ((this.SendUserControl_V0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.SendUserControl_V0Completed(this, new System.ComponentModel.AsyncCompletedEventArgs(o.Error, o.Cancelled, o.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BraviVelAuthorityServer/UpdateSoftWareAutoRequest", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateSoftWareAutoRequestResponse", Namespace="http://tempuri.org/BraviVelAuthorityServer")]
        public UpdateSoftWareAutoRequestResponse UpdateSoftWareAutoRequest_V0([System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")] UserUpdataSoftwareRequestV1 UpdateSoftWareAutoRequest) {
            return ((UpdateSoftWareAutoRequestResponse)(this.Invoke(ProtectedStrings.Get(3540), new object[] {
                        UpdateSoftWareAutoRequest})[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpdateSoftWareAutoRequest_V0(UserUpdataSoftwareRequestV1 UpdateSoftWareAutoRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(3540), new object[] {
                        UpdateSoftWareAutoRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public UpdateSoftWareAutoRequestResponse EndUpdateSoftWareAutoRequest_V0(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UpdateSoftWareAutoRequestResponse)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateSoftWareAutoRequest_V0Async(UserUpdataSoftwareRequestV1 UpdateSoftWareAutoRequest) {
            this.UpdateSoftWareAutoRequest_V0Async(UpdateSoftWareAutoRequest, null);
        }
        
        /// <remarks/>
        public void UpdateSoftWareAutoRequest_V0Async(UserUpdataSoftwareRequestV1 UpdateSoftWareAutoRequest, object userState) {
            if ((this.UpdateSoftWareAutoRequest_V0OperationCompleted == null)) {
                this.UpdateSoftWareAutoRequest_V0OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateSoftWareAutoRequest_V0OperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(3540), new object[] {
                        UpdateSoftWareAutoRequest}, this.UpdateSoftWareAutoRequest_V0OperationCompleted, userState);
        }

        private void OnUpdateSoftWareAutoRequest_V0OperationCompleted(object e) {
            if ((this.UpdateSoftWareAutoRequest_V0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.UpdateSoftWareAutoRequest_V0Completed(this, new UpdateSoftWareAutoRequest_V0CompletedEventArgs(o.Results, o.Error, o.Cancelled, o.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BraviVelAuthorityServer/UpdateSoftWareRequest", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateSoftWareRequestResponse", Namespace="http://tempuri.org/BraviVelAuthorityServer")]
        public UpdateSoftWareRequestResponse UpdateSoftWareRequest_V0([System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")] UserUpdataSoftwareRequestV1 UpdateSoftWareRequest) {
            return ((UpdateSoftWareRequestResponse)(this.Invoke(ProtectedStrings.Get(3600), new object[] {
                        UpdateSoftWareRequest})[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpdateSoftWareRequest_V0(UserUpdataSoftwareRequestV1 UpdateSoftWareRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(3600), new object[] {
                        UpdateSoftWareRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public UpdateSoftWareRequestResponse EndUpdateSoftWareRequest_V0(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UpdateSoftWareRequestResponse)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateSoftWareRequest_V0Async(UserUpdataSoftwareRequestV1 UpdateSoftWareRequest) {
            this.UpdateSoftWareRequest_V0Async(UpdateSoftWareRequest, null);
        }
        
        /// <remarks/>
        public void UpdateSoftWareRequest_V0Async(UserUpdataSoftwareRequestV1 UpdateSoftWareRequest, object userState) {
            if ((this.UpdateSoftWareRequest_V0OperationCompleted == null)) {
                this.UpdateSoftWareRequest_V0OperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateSoftWareRequest_V0OperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(3600), new object[] {
                        UpdateSoftWareRequest}, this.UpdateSoftWareRequest_V0OperationCompleted, userState);
        }

        private void OnUpdateSoftWareRequest_V0OperationCompleted(object e) {
            if ((this.UpdateSoftWareRequest_V0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.UpdateSoftWareRequest_V0Completed(this, new UpdateSoftWareRequest_V0CompletedEventArgs(o.Results, o.Error, o.Cancelled, o.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BraviVelAuthorityServer/GetServerFileListRequest", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetServerFileListRequestResponse", Namespace="http://tempuri.org/BraviVelAuthorityServer")]
        public GetServerFileListRequestResponse GetServerFileListRequest_V0([System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")] UserUpdataSoftwareRequestV1 GetServerFileListRequest) {
            return ((GetServerFileListRequestResponse)(this.Invoke(ProtectedStrings.Get(3652), new object[] {
                        GetServerFileListRequest})[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetServerFileListRequest_V0(UserUpdataSoftwareRequestV1 GetServerFileListRequest, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(3652), new object[] {
                        GetServerFileListRequest}, callback, asyncState);
        }
        
        /// <remarks/>
        public GetServerFileListRequestResponse EndGetServerFileListRequest_V0(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetServerFileListRequestResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetServerFileListRequest_V0Async(UserUpdataSoftwareRequestV1 GetServerFileListRequest) {
            this.GetServerFileListRequest_V0Async(GetServerFileListRequest, null);
        }
        
        /// <remarks/>
        public void GetServerFileListRequest_V0Async(UserUpdataSoftwareRequestV1 GetServerFileListRequest, object userState) {
            if ((this.GetServerFileListRequest_V0OperationCompleted == null)) {
                this.GetServerFileListRequest_V0OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetServerFileListRequest_V0OperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(3652), new object[] {
                        GetServerFileListRequest}, this.GetServerFileListRequest_V0OperationCompleted, userState);
        }

        private void OnGetServerFileListRequest_V0OperationCompleted(object e) {
            if ((this.GetServerFileListRequest_V0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.GetServerFileListRequest_V0Completed(this, new GetServerFileListRequest_V0CompletedEventArgs(o.Results, o.Error, o.Cancelled, o.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BraviVelAuthorityServer/CommitApplyForm", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("CommitApplyFormResponse", Namespace="http://tempuri.org/BraviVelAuthorityServer")]
        public CommitApplyFormResponse CommitApplyForm_V0([System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")] ApplyFormV1 CommitApplyForm) {
            return ((CommitApplyFormResponse)(this.Invoke(ProtectedStrings.Get(3710), new object[] {
                        CommitApplyForm})[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCommitApplyForm_V0(ApplyFormV1 CommitApplyForm, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(3710), new object[] {
                        CommitApplyForm}, callback, asyncState);
        }
        
        /// <remarks/>
        public CommitApplyFormResponse EndCommitApplyForm_V0(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CommitApplyFormResponse)(results[0]));
        }
        
        /// <remarks/>
        public void CommitApplyForm_V0Async(ApplyFormV1 CommitApplyForm) {
            this.CommitApplyForm_V0Async(CommitApplyForm, null);
        }
        
        /// <remarks/>
        public void CommitApplyForm_V0Async(ApplyFormV1 CommitApplyForm, object userState) {
            if ((this.CommitApplyForm_V0OperationCompleted == null)) {
                this.CommitApplyForm_V0OperationCompleted = new System.Threading.SendOrPostCallback(this.OnCommitApplyForm_V0OperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(3710), new object[] {
                        CommitApplyForm}, this.CommitApplyForm_V0OperationCompleted, userState);
        }

        private void OnCommitApplyForm_V0OperationCompleted(object e) {
            if ((this.CommitApplyForm_V0Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.CommitApplyForm_V0Completed(this, new CommitApplyForm_V0CompletedEventArgs(o.Results, o.Error, o.Cancelled, o.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SoftAuthorityServer/SendFeedBack", RequestNamespace="http://tempuri.org/SoftAuthorityServer", ResponseNamespace="http://tempuri.org/SoftAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SendFeedBack(FeedbackV2 feedBack) {
            return ((string)(this.Invoke(ProtectedStrings.Get(1416), new object[] {
                        feedBack})[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSendFeedBack(FeedbackV2 feedBack, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(1416), new object[] {
                        feedBack}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndSendFeedBack(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void SendFeedBackAsync(FeedbackV2 feedBack) {
            this.SendFeedBackAsync(feedBack, null);
        }
        
        /// <remarks/>
        public void SendFeedBackAsync(FeedbackV2 feedBack, object userState) {
            if ((this.SendFeedBackOperationCompleted == null)) {
                this.SendFeedBackOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendFeedBackOperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(1416), new object[] {
                        feedBack}, this.SendFeedBackOperationCompleted, userState);
        }

        private void OnSendFeedBackOperationCompleted(object e) {
            if ((this.SendFeedBackCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.SendFeedBackCompleted(this, new SendFeedBackCompletedEventArgs(o.Results, o.Error, o.Cancelled, o.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SoftAuthorityServer/GetUserUpLoadInfo", RequestNamespace="http://tempuri.org/SoftAuthorityServer", ResponseNamespace="http://tempuri.org/SoftAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserUploadFTPInfoV2 GetUserUpLoadInfo(UserUploadFTPInfoRequestV2 requestData) {
            return ((UserUploadFTPInfoV2)(this.Invoke(ProtectedStrings.Get(1444), new object[] {
                        requestData})[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetUserUpLoadInfo(UserUploadFTPInfoRequestV2 requestData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(1444), new object[] {
                        requestData}, callback, asyncState);
        }
        
        /// <remarks/>
        public UserUploadFTPInfoV2 EndGetUserUpLoadInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UserUploadFTPInfoV2)(results[0]));
        }
        
        /// <remarks/>
        public void GetUserUpLoadInfoAsync(UserUploadFTPInfoRequestV2 requestData) {
            this.GetUserUpLoadInfoAsync(requestData, null);
        }
        
        /// <remarks/>
        public void GetUserUpLoadInfoAsync(UserUploadFTPInfoRequestV2 requestData, object userState) {
            if ((this.GetUserUpLoadInfoOperationCompleted == null)) {
                this.GetUserUpLoadInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserUpLoadInfoOperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(1444), new object[] {
                        requestData}, this.GetUserUpLoadInfoOperationCompleted, userState);
        }

        private void OnGetUserUpLoadInfoOperationCompleted(object e) {
            if ((this.GetUserUpLoadInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.GetUserUpLoadInfoCompleted(this, new GetUserUpLoadInfoCompletedEventArgs(o.Results, o.Error, o.Cancelled, o.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SoftAuthorityServer/SendUserControl", RequestNamespace="http://tempuri.org/SoftAuthorityServer", ResponseNamespace="http://tempuri.org/SoftAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SendUserControl(UserControlInfoV2 info) {
            return ((bool)(this.Invoke(ProtectedStrings.Get(1482), new object[] {
                        info})[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSendUserControl(UserControlInfoV2 info, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(1482), new object[] {
                        info}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndSendUserControl(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void SendUserControlAsync(UserControlInfoV2 info) {
            this.SendUserControlAsync(info, null);
        }
        
        /// <remarks/>
        public void SendUserControlAsync(UserControlInfoV2 info, object userState) {
            if ((this.SendUserControlOperationCompleted == null)) {
                this.SendUserControlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendUserControlOperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(1482), new object[] {
                        info}, this.SendUserControlOperationCompleted, userState);
        }

        private void OnSendUserControlOperationCompleted(object e) {
            if ((this.SendUserControlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.SendUserControlCompleted(this, new SendUserControlCompletedEventArgs(o.Results, o.Error, o.Cancelled, o.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SoftAuthorityServer/UpdateSoftWareAutoRequest", RequestNamespace="http://tempuri.org/SoftAuthorityServer", ResponseNamespace="http://tempuri.org/SoftAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserUpdataSoftwareResponseV2 UpdateSoftWareAutoRequest(UserUpdataSoftwareRequestV2 requestData) {
            return ((UserUpdataSoftwareResponseV2)(this.Invoke(ProtectedStrings.Get(1516), new object[] {
                        requestData})[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpdateSoftWareAutoRequest(UserUpdataSoftwareRequestV2 requestData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(1516), new object[] {
                        requestData}, callback, asyncState);
        }
        
        /// <remarks/>
        public UserUpdataSoftwareResponseV2 EndUpdateSoftWareAutoRequest(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UserUpdataSoftwareResponseV2)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateSoftWareAutoRequestAsync(UserUpdataSoftwareRequestV2 requestData) {
            this.UpdateSoftWareAutoRequestAsync(requestData, null);
        }
        
        /// <remarks/>
        public void UpdateSoftWareAutoRequestAsync(UserUpdataSoftwareRequestV2 requestData, object userState) {
            if ((this.UpdateSoftWareAutoRequestOperationCompleted == null)) {
                this.UpdateSoftWareAutoRequestOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateSoftWareAutoRequestOperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(1516), new object[] {
                        requestData}, this.UpdateSoftWareAutoRequestOperationCompleted, userState);
        }

        private void OnUpdateSoftWareAutoRequestOperationCompleted(object e) {
            if ((this.UpdateSoftWareAutoRequestCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.UpdateSoftWareAutoRequestCompleted(this, new UpdateSoftWareAutoRequestCompletedEventArgs(o.Results, o.Error, o.Cancelled, o.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SoftAuthorityServer/UpdateSoftWareRequest", RequestNamespace="http://tempuri.org/SoftAuthorityServer", ResponseNamespace="http://tempuri.org/SoftAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserUpdataSoftwareResponseV2 UpdateSoftWareRequest(UserUpdataSoftwareRequestV2 requestData) {
            return ((UserUpdataSoftwareResponseV2)(this.Invoke(ProtectedStrings.Get(1570), new object[] {
                        requestData})[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpdateSoftWareRequest(UserUpdataSoftwareRequestV2 requestData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(1570), new object[] {
                        requestData}, callback, asyncState);
        }
        
        /// <remarks/>
        public UserUpdataSoftwareResponseV2 EndUpdateSoftWareRequest(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UserUpdataSoftwareResponseV2)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateSoftWareRequestAsync(UserUpdataSoftwareRequestV2 requestData) {
            this.UpdateSoftWareRequestAsync(requestData, null);
        }
        
        /// <remarks/>
        public void UpdateSoftWareRequestAsync(UserUpdataSoftwareRequestV2 requestData, object userState) {
            if ((this.UpdateSoftWareRequestOperationCompleted == null)) {
                this.UpdateSoftWareRequestOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateSoftWareRequestOperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(1570), new object[] {
                        requestData}, this.UpdateSoftWareRequestOperationCompleted, userState);
        }

        private void OnUpdateSoftWareRequestOperationCompleted(object e) {
            if ((this.UpdateSoftWareRequestCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.UpdateSoftWareRequestCompleted(this, new UpdateSoftWareRequestCompletedEventArgs(o.Results, o.Error, o.Cancelled, o.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SoftAuthorityServer/GetServerFileListRequest", RequestNamespace="http://tempuri.org/SoftAuthorityServer", ResponseNamespace="http://tempuri.org/SoftAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserUpdataSoftwareResponseV2 GetServerFileListRequest(UserUpdataSoftwareRequestV2 requestData) {
            return ((UserUpdataSoftwareResponseV2)(this.Invoke(ProtectedStrings.Get(1616), new object[] {
                        requestData})[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetServerFileListRequest(UserUpdataSoftwareRequestV2 requestData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(1616), new object[] {
                        requestData}, callback, asyncState);
        }
        
        /// <remarks/>
        public UserUpdataSoftwareResponseV2 EndGetServerFileListRequest(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UserUpdataSoftwareResponseV2)(results[0]));
        }
        
        /// <remarks/>
        public void GetServerFileListRequestAsync(UserUpdataSoftwareRequestV2 requestData) {
            this.GetServerFileListRequestAsync(requestData, null);
        }
        
        /// <remarks/>
        public void GetServerFileListRequestAsync(UserUpdataSoftwareRequestV2 requestData, object userState) {
            if ((this.GetServerFileListRequestOperationCompleted == null)) {
                this.GetServerFileListRequestOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetServerFileListRequestOperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(1616), new object[] {
                        requestData}, this.GetServerFileListRequestOperationCompleted, userState);
        }

        private void OnGetServerFileListRequestOperationCompleted(object e) {
            if ((this.GetServerFileListRequestCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.GetServerFileListRequestCompleted(this, new GetServerFileListRequestCompletedEventArgs(o.Results, o.Error, o.Cancelled, o.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SoftAuthorityServer/CommitApplyForm", RequestNamespace="http://tempuri.org/SoftAuthorityServer", ResponseNamespace="http://tempuri.org/SoftAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CommitApplyForm(ApplyFormV2 apply) {
            return ((string)(this.Invoke(ProtectedStrings.Get(1668), new object[] {
                        apply})[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCommitApplyForm(ApplyFormV2 apply, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(1668), new object[] {
                        apply}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndCommitApplyForm(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CommitApplyFormAsync(ApplyFormV2 apply) {
            this.CommitApplyFormAsync(apply, null);
        }
        
        /// <remarks/>
        public void CommitApplyFormAsync(ApplyFormV2 apply, object userState) {
            if ((this.CommitApplyFormOperationCompleted == null)) {
                this.CommitApplyFormOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCommitApplyFormOperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(1668), new object[] {
                        apply}, this.CommitApplyFormOperationCompleted, userState);
        }

        private void OnCommitApplyFormOperationCompleted(object e) {
            if ((this.CommitApplyFormCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.CommitApplyFormCompleted(this, new CommitApplyFormCompletedEventArgs(o.Results, o.Error, o.Cancelled, o.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SoftAuthorityServer/GetUpdateVehiclePic", RequestNamespace="http://tempuri.org/SoftAuthorityServer", ResponseNamespace="http://tempuri.org/SoftAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateVehicleLibResponse GetUpdateVehiclePic() {
            return ((UpdateVehicleLibResponse)(this.Invoke(ProtectedStrings.Get(3750), new object[0])[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetUpdateVehiclePic(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(3750), new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public UpdateVehicleLibResponse EndGetUpdateVehiclePic(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UpdateVehicleLibResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetUpdateVehiclePicAsync() {
            this.GetUpdateVehiclePicAsync(null);
        }
        
        /// <remarks/>
        public void GetUpdateVehiclePicAsync(object userState) {
            if ((this.GetUpdateVehiclePicOperationCompleted == null)) {
                this.GetUpdateVehiclePicOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUpdateVehiclePicOperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(3750), new object[0], this.GetUpdateVehiclePicOperationCompleted, userState);
        }

        private void OnGetUpdateVehiclePicOperationCompleted(object e) {
            if ((this.GetUpdateVehiclePicCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.GetUpdateVehiclePicCompleted(this, new GetUpdateVehiclePicCompletedEventArgs(o.Results, o.Error, o.Cancelled, o.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SoftAuthorityServer/GetVehicleData", RequestNamespace="http://tempuri.org/SoftAuthorityServer", ResponseNamespace="http://tempuri.org/SoftAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UpdateVehicleLibResponse GetVehicleData() {
            return ((UpdateVehicleLibResponse)(this.Invoke(ProtectedStrings.Get(3792), new object[0])[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetVehicleData(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(3792), new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public UpdateVehicleLibResponse EndGetVehicleData(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UpdateVehicleLibResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetVehicleDataAsync() {
            this.GetVehicleDataAsync(null);
        }
        
        /// <remarks/>
        public void GetVehicleDataAsync(object userState) {
            if ((this.GetVehicleDataOperationCompleted == null)) {
                this.GetVehicleDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetVehicleDataOperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(3792), new object[0], this.GetVehicleDataOperationCompleted, userState);
        }

        private void OnGetVehicleDataOperationCompleted(object e) {
            if ((this.GetVehicleDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.GetVehicleDataCompleted(this, new GetVehicleDataCompletedEventArgs(o.Results, o.Error, o.Cancelled, o.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SoftAuthorityServer/UpLoadVehicleData", RequestNamespace="http://tempuri.org/SoftAuthorityServer", ResponseNamespace="http://tempuri.org/SoftAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpLoadVehicleData(NPEV[] listNpev) {
            return ((string)(this.Invoke(ProtectedStrings.Get(3824), new object[] {
                        listNpev})[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUpLoadVehicleData(NPEV[] listNpev, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(3824), new object[] {
                        listNpev}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndUpLoadVehicleData(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpLoadVehicleDataAsync(NPEV[] listNpev) {
            this.UpLoadVehicleDataAsync(listNpev, null);
        }
        
        /// <remarks/>
        public void UpLoadVehicleDataAsync(NPEV[] listNpev, object userState) {
            if ((this.UpLoadVehicleDataOperationCompleted == null)) {
                this.UpLoadVehicleDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpLoadVehicleDataOperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(3824), new object[] {
                        listNpev}, this.UpLoadVehicleDataOperationCompleted, userState);
        }

        private void OnUpLoadVehicleDataOperationCompleted(object e) {
            if ((this.UpLoadVehicleDataCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.UpLoadVehicleDataCompleted(this, new UpLoadVehicleDataCompletedEventArgs(o.Results, o.Error, o.Cancelled, o.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SoftAuthorityServer/ActivityCenter", RequestNamespace="http://tempuri.org/SoftAuthorityServer", ResponseNamespace="http://tempuri.org/SoftAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ActivityResponseV2 ActivityCenter(ActivityReqestV2 req) {
            return ((ActivityResponseV2)(this.Invoke(ProtectedStrings.Get(1702), new object[] {
                        req})[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginActivityCenter(ActivityReqestV2 req, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(1702), new object[] {
                        req}, callback, asyncState);
        }
        
        /// <remarks/>
        public ActivityResponseV2 EndActivityCenter(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ActivityResponseV2)(results[0]));
        }
        
        /// <remarks/>
        public void ActivityCenterAsync(ActivityReqestV2 req) {
            this.ActivityCenterAsync(req, null);
        }
        
        /// <remarks/>
        public void ActivityCenterAsync(ActivityReqestV2 req, object userState) {
            if ((this.ActivityCenterOperationCompleted == null)) {
                this.ActivityCenterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnActivityCenterOperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(1702), new object[] {
                        req}, this.ActivityCenterOperationCompleted, userState);
        }

        private void OnActivityCenterOperationCompleted(object e) {
            if ((this.ActivityCenterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.ActivityCenterCompleted(this, new ActivityCenterCompletedEventArgs(o.Results, o.Error, o.Cancelled, o.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SoftAuthorityServer/DecoderStatistic", RequestNamespace="http://tempuri.org/SoftAuthorityServer", ResponseNamespace="http://tempuri.org/SoftAuthorityServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DecoderStatistic(DecoderStatisticModel data) {
            return ((bool)(this.Invoke(ProtectedStrings.Get(3862), new object[] {
                        data})[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDecoderStatistic(DecoderStatisticModel data, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke(ProtectedStrings.Get(3862), new object[] {
                        data}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndDecoderStatistic(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void DecoderStatisticAsync(DecoderStatisticModel data) {
            this.DecoderStatisticAsync(data, null);
        }
        
        /// <remarks/>
        public void DecoderStatisticAsync(DecoderStatisticModel data, object userState) {
            if ((this.DecoderStatisticOperationCompleted == null)) {
                this.DecoderStatisticOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDecoderStatisticOperationCompleted);
            }
            this.InvokeAsync(ProtectedStrings.Get(3862), new object[] {
                        data}, this.DecoderStatisticOperationCompleted, userState);
        }
        
        private void OnDecoderStatisticOperationCompleted(object e) {
            if ((this.DecoderStatisticCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs o = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(e));
                this.DecoderStatisticCompleted(this, new DecoderStatisticCompletedEventArgs(o.Results, o.Error, o.Cancelled, o.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}

#pragma warning restore 1591
