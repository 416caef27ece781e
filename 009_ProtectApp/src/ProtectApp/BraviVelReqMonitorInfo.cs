#pragma warning disable 1591

namespace ProtectApp {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")]
    public class UpdateFileDetail {
        
        private string versionField;
        
        private string fileNameField;
        
        private long lengthField;
        
        private bool necessaryField;
        
        /// <remarks/>
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        /// <remarks/>
        public long Length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
        
        /// <remarks/>
        public bool Necessary {
            get {
                return this.necessaryField;
            }
            set {
                this.necessaryField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")]
    public class UpdateFilesDetailCollection {
        
        private UpdateFileDetail[] systemFileDetailListField;
        
        private string versionField;
        
        private string systemNameField;
        
        /// <remarks/>
        public UpdateFileDetail[] SystemFileDetailList {
            get {
                return this.systemFileDetailListField;
            }
            set {
                this.systemFileDetailListField = value;
            }
        }
        
        /// <remarks/>
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public string SystemName {
            get {
                return this.systemNameField;
            }
            set {
                this.systemNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")]
    public class UserUpdataSoftwareResponse {
        
        private UpdateFilesDetailCollection updateFileCollectionField;
        
        private string versionField;
        
        private VerifyUpdateState verifyStateField;
        
        private string ftpIpField;
        
        private int ftpPortField;
        
        private string ftpNameField;
        
        private string dirNameField;
        
        private string ftpUserField;
        
        private string ftpPassField;
        
        /// <remarks/>
        public UpdateFilesDetailCollection UpdateFileCollection {
            get {
                return this.updateFileCollectionField;
            }
            set {
                this.updateFileCollectionField = value;
            }
        }
        
        /// <remarks/>
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public VerifyUpdateState VerifyState {
            get {
                return this.verifyStateField;
            }
            set {
                this.verifyStateField = value;
            }
        }
        
        /// <remarks/>
        public string FtpIp {
            get {
                return this.ftpIpField;
            }
            set {
                this.ftpIpField = value;
            }
        }
        
        /// <remarks/>
        public int FtpPort {
            get {
                return this.ftpPortField;
            }
            set {
                this.ftpPortField = value;
            }
        }
        
        /// <remarks/>
        public string FtpName {
            get {
                return this.ftpNameField;
            }
            set {
                this.ftpNameField = value;
            }
        }
        
        /// <remarks/>
        public string DirName {
            get {
                return this.dirNameField;
            }
            set {
                this.dirNameField = value;
            }
        }
        
        /// <remarks/>
        public string FtpUser {
            get {
                return this.ftpUserField;
            }
            set {
                this.ftpUserField = value;
            }
        }
        
        /// <remarks/>
        public string FtpPass {
            get {
                return this.ftpPassField;
            }
            set {
                this.ftpPassField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")]
    public class UserUpdataSoftwareRequest {
        
        private string req1Field;
        
        private string req2Field;
        
        private string deviceSerialField;
        
        private string clientIPField;
        
        private string locationField;
        
        private string versionField;
        
        /// <remarks/>
        public string Req1 {
            get {
                return this.req1Field;
            }
            set {
                this.req1Field = value;
            }
        }
        
        /// <remarks/>
        public string Req2 {
            get {
                return this.req2Field;
            }
            set {
                this.req2Field = value;
            }
        }
        
        /// <remarks/>
        public string DeviceSerial {
            get {
                return this.deviceSerialField;
            }
            set {
                this.deviceSerialField = value;
            }
        }
        
        /// <remarks/>
        public string ClientIP {
            get {
                return this.clientIPField;
            }
            set {
                this.clientIPField = value;
            }
        }
        
        /// <remarks/>
        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        /// <remarks/>
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")]
    public class UserControlInfo {
        
        private string deviceIdField;
        
        private string softVersionField;
        
        private UserControlType controlTypeField;
        
        private System.DateTime happenTimeField;
        
        private string str1Field;
        
        private string str2Field;
        
        private string str3Field;
        
        private string str4Field;
        
        private string str5Field;
        
        private string str6Field;
        
        /// <remarks/>
        public string DeviceId {
            get {
                return this.deviceIdField;
            }
            set {
                this.deviceIdField = value;
            }
        }
        
        /// <remarks/>
        public string SoftVersion {
            get {
                return this.softVersionField;
            }
            set {
                this.softVersionField = value;
            }
        }
        
        /// <remarks/>
        public UserControlType ControlType {
            get {
                return this.controlTypeField;
            }
            set {
                this.controlTypeField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime HappenTime {
            get {
                return this.happenTimeField;
            }
            set {
                this.happenTimeField = value;
            }
        }
        
        /// <remarks/>
        public string str1 {
            get {
                return this.str1Field;
            }
            set {
                this.str1Field = value;
            }
        }
        
        /// <remarks/>
        public string str2 {
            get {
                return this.str2Field;
            }
            set {
                this.str2Field = value;
            }
        }
        
        /// <remarks/>
        public string str3 {
            get {
                return this.str3Field;
            }
            set {
                this.str3Field = value;
            }
        }
        
        /// <remarks/>
        public string str4 {
            get {
                return this.str4Field;
            }
            set {
                this.str4Field = value;
            }
        }
        
        /// <remarks/>
        public string str5 {
            get {
                return this.str5Field;
            }
            set {
                this.str5Field = value;
            }
        }
        
        /// <remarks/>
        public string str6 {
            get {
                return this.str6Field;
            }
            set {
                this.str6Field = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")]
    public class UserUploadFTPInfo {
        
        private int _ftpPortField;
        
        private string fTPIPField;
        
        private int fTPPortField;
        
        private string ftpUserField;
        
        private string ftpPassField;
        
        private string fTPDirField;
        
        private int userUploadFileSizeField;
        
        private string temp1Field;
        
        private string temp2Field;
        
        /// <remarks/>
        public int _ftpPort {
            get {
                return this._ftpPortField;
            }
            set {
                this._ftpPortField = value;
            }
        }
        
        /// <remarks/>
        public string FTPIP {
            get {
                return this.fTPIPField;
            }
            set {
                this.fTPIPField = value;
            }
        }
        
        /// <remarks/>
        public int FTPPort {
            get {
                return this.fTPPortField;
            }
            set {
                this.fTPPortField = value;
            }
        }
        
        /// <remarks/>
        public string FtpUser {
            get {
                return this.ftpUserField;
            }
            set {
                this.ftpUserField = value;
            }
        }
        
        /// <remarks/>
        public string FtpPass {
            get {
                return this.ftpPassField;
            }
            set {
                this.ftpPassField = value;
            }
        }
        
        /// <remarks/>
        public string FTPDir {
            get {
                return this.fTPDirField;
            }
            set {
                this.fTPDirField = value;
            }
        }
        
        /// <remarks/>
        public int UserUploadFileSize {
            get {
                return this.userUploadFileSizeField;
            }
            set {
                this.userUploadFileSizeField = value;
            }
        }
        
        /// <remarks/>
        public string Temp1 {
            get {
                return this.temp1Field;
            }
            set {
                this.temp1Field = value;
            }
        }
        
        /// <remarks/>
        public string Temp2 {
            get {
                return this.temp2Field;
            }
            set {
                this.temp2Field = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")]
    public class UserUploadFTPInfoRequest {
        
        private string macth1Field;
        
        private string macth2Field;
        
        private string temp1Field;
        
        private string temp2Field;
        
        /// <remarks/>
        public string Macth1 {
            get {
                return this.macth1Field;
            }
            set {
                this.macth1Field = value;
            }
        }
        
        /// <remarks/>
        public string Macth2 {
            get {
                return this.macth2Field;
            }
            set {
                this.macth2Field = value;
            }
        }
        
        /// <remarks/>
        public string Temp1 {
            get {
                return this.temp1Field;
            }
            set {
                this.temp1Field = value;
            }
        }
        
        /// <remarks/>
        public string Temp2 {
            get {
                return this.temp2Field;
            }
            set {
                this.temp2Field = value;
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SendFeedBackCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal SendFeedBackCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetUserUpLoadInfoCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal GetUserUpLoadInfoCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public UserUploadFTPInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UserUploadFTPInfo)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UpdateSoftWareRequestCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal UpdateSoftWareRequestCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public UserUpdataSoftwareResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UserUpdataSoftwareResponse)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetServerFileListRequestCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal GetServerFileListRequestCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public UserUpdataSoftwareResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UserUpdataSoftwareResponse)(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
