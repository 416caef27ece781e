namespace BraviVel.Client.INet.V2 {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public class UpdateFileRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        internal UpdateFileRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public UserUpdataSoftwareResponseV2 Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UserUpdataSoftwareResponseV2)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/SoftAuthorityServer")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UpdateFileDetail {
        
        private string md5HashField;
        
        private string sha1HashField;
        
        private string versionField;
        
        private string fileNameField;
        
        private long lengthField;
        
        private bool necessaryField;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public string Md5Hash {
            get {
                return this.md5HashField;
            }
            set {
                this.md5HashField = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public string Sha1Hash {
            get {
                return this.sha1HashField;
            }
            set {
                this.sha1HashField = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public long Length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public bool Necessary {
            get {
                return this.necessaryField;
            }
            set {
                this.necessaryField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/SoftAuthorityServer")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UpdateFilesDetailCollection {
        
        private UpdateFileDetail[] systemFileDetailListField;
        
        private string versionField;
        
        private string systemNameField;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public UpdateFileDetail[] SystemFileDetailList {
            get {
                return this.systemFileDetailListField;
            }
            set {
                this.systemFileDetailListField = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public string SystemName {
            get {
                return this.systemNameField;
            }
            set {
                this.systemNameField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/SoftAuthorityServer")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UserUpdataSoftwareResponseV2 {
        
        private UpdateFilesDetailCollection updateFileCollectionField;
        
        private string[] deleteFileCollectionField;
        
        private string versionField;
        
        private VerifyUpdateState verifyStateField;
        
        private string ftpIpField;
        
        private int ftpPortField;
        
        private string ftpNameField;
        
        private string dirNameField;
        
        private string ftpUserField;
        
        private string ftpPassField;
        
        private bool isNeedDeleteField;
        
        private string str1Field;
        
        private string str2Field;
        
        private string updateResponseMsgField;
        
        private UpdateContent updateItemsField;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public UpdateFilesDetailCollection UpdateFileCollection {
            get {
                return this.updateFileCollectionField;
            }
            set {
                this.updateFileCollectionField = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public string[] DeleteFileCollection {
            get {
                return this.deleteFileCollectionField;
            }
            set {
                this.deleteFileCollectionField = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public VerifyUpdateState VerifyState {
            get {
                return this.verifyStateField;
            }
            set {
                this.verifyStateField = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public string FtpIp {
            get {
                return this.ftpIpField;
            }
            set {
                this.ftpIpField = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public int FtpPort {
            get {
                return this.ftpPortField;
            }
            set {
                this.ftpPortField = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public string FtpName {
            get {
                return this.ftpNameField;
            }
            set {
                this.ftpNameField = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public string DirName {
            get {
                return this.dirNameField;
            }
            set {
                this.dirNameField = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public string FtpUser {
            get {
                return this.ftpUserField;
            }
            set {
                this.ftpUserField = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public string FtpPass {
            get {
                return this.ftpPassField;
            }
            set {
                this.ftpPassField = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public bool IsNeedDelete {
            get {
                return this.isNeedDeleteField;
            }
            set {
                this.isNeedDeleteField = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public string Str1 {
            get {
                return this.str1Field;
            }
            set {
                this.str1Field = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public string Str2 {
            get {
                return this.str2Field;
            }
            set {
                this.str2Field = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public string UpdateResponseMsg {
            get {
                return this.updateResponseMsgField;
            }
            set {
                this.updateResponseMsgField = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
        public UpdateContent UpdateItems {
            get {
                return this.updateItemsField;
            }
            set {
                this.updateItemsField = value;
            }
        }
    }
}
