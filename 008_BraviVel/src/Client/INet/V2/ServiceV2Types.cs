namespace BraviVel.Client.INet.V2 {
    using System.ComponentModel;

    // Generated types of ServiceV2 that the repo lacks (wsdl-style): the completed-event delegates, the enums, the
    // update text, and the message types of the *_V0 operations (nothing calls those operations, so they carry no members).

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void UpdateFileRequestCompletedEventHandler(object sender, UpdateFileRequestCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void SendFeedBack_V0CompletedEventHandler(object sender, SendFeedBack_V0CompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void GetUserUpLoadInfo_V0CompletedEventHandler(object sender, GetUserUpLoadInfo_V0CompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void SendUserControl_V0CompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void UpdateSoftWareAutoRequest_V0CompletedEventHandler(object sender, UpdateSoftWareAutoRequest_V0CompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void UpdateSoftWareRequest_V0CompletedEventHandler(object sender, UpdateSoftWareRequest_V0CompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void GetServerFileListRequest_V0CompletedEventHandler(object sender, GetServerFileListRequest_V0CompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void CommitApplyForm_V0CompletedEventHandler(object sender, CommitApplyForm_V0CompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void SendFeedBackCompletedEventHandler(object sender, SendFeedBackCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void GetUserUpLoadInfoCompletedEventHandler(object sender, GetUserUpLoadInfoCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void SendUserControlCompletedEventHandler(object sender, SendUserControlCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void UpdateSoftWareAutoRequestCompletedEventHandler(object sender, UpdateSoftWareAutoRequestCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void UpdateSoftWareRequestCompletedEventHandler(object sender, UpdateSoftWareRequestCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void GetServerFileListRequestCompletedEventHandler(object sender, GetServerFileListRequestCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void CommitApplyFormCompletedEventHandler(object sender, CommitApplyFormCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void GetUpdateVehiclePicCompletedEventHandler(object sender, GetUpdateVehiclePicCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void GetVehicleDataCompletedEventHandler(object sender, GetVehicleDataCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void UpLoadVehicleDataCompletedEventHandler(object sender, UpLoadVehicleDataCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void ActivityCenterCompletedEventHandler(object sender, ActivityCenterCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    public delegate void DecoderStatisticCompletedEventHandler(object sender, DecoderStatisticCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DecoderStatisticCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal DecoderStatisticCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    /// <summary>MsgAlert: the server stops the update and says why in UpdateResponseMsg.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/SoftAuthorityServer")]
    public enum VerifyUpdateState {
        SoftNoUpdate,
        SoftHasUpdate,
        MsgAlert,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="VerifyUpdateState", Namespace="http://tempuri.org/BraviVelAuthorityServer")]
    public enum VerifyUpdateState1 {
        SoftNoUpdate,
        SoftHasUpdate,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UserControlType", Namespace="http://tempuri.org/SoftAuthorityServer")]
    public enum UserControlType1 {
        SoftStart,
        SoftUpdate,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/SoftAuthorityServer")]
    public class UpdateContent {
        private string updateDetailsField;

        public string UpdateDetails {
            get {
                return this.updateDetailsField;
            }
            set {
                this.updateDetailsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")]
    public class FeedbackV1 {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")]
    public class FeedbackV1Result {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")]
    public class UserUploadFTPInfoRequestV1 {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")]
    public class UserUploadFTPInfoV1 {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")]
    public class UserControlInfoV1 {
    }
}
