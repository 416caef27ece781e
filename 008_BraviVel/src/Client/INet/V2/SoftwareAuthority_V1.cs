namespace BraviVel.Client.INet.V2 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/SoftAuthorityServer")]
    [System.SerializableAttribute()]
    public class UserUpdataSoftwareRequestV2 {
        
        private string versionExField;

        private string req1Field;

        private string req2Field;

        private string deviceSerialField;

        private string clientIPField;

        private string locationField;

        private string versionField;

        private int softIdField;
        
        private string str1Field;
        
        private string str2Field;

        public string VersionEx {
            get {
                return this.versionExField;
            }
            set {
                this.versionExField = value;
            }
        }

        public string Req1 {
            get {
                return this.req1Field;
            }
            set {
                this.req1Field = value;
            }
        }
        
        public string Req2 {
            get {
                return this.req2Field;
            }
            set {
                this.req2Field = value;
            }
        }
        
        public string DeviceSerial {
            get {
                return this.deviceSerialField;
            }
            set {
                this.deviceSerialField = value;
            }
        }
        
        public string ClientIP {
            get {
                return this.clientIPField;
            }
            set {
                this.clientIPField = value;
            }
        }
        
        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public int SoftId {
            get {
                return this.softIdField;
            }
            set {
                this.softIdField = value;
            }
        }

        public string Str1 {
            get {
                return this.str1Field;
            }
            set {
                this.str1Field = value;
            }
        }

        public string Str2 {
            get {
                return this.str2Field;
            }
            set {
                this.str2Field = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/SoftAuthorityServer")]
    [System.SerializableAttribute()]
    public class DecoderStatisticModel {
        
        private System.DateTime statisticTimeField;
        
        private string deviceIdField;
        
        private string ipField;
        
        private string locationField;
        
        private string decoderVersionField;
        
        private string statisticData1Field;
        
        private string statisticData2Field;
        
        private int softIdField;
        
        private string propBackAriesField;
        
        private string propBackTaurusField;

        private string propBackGeminiField;

        private string propBackCancerField;
        
        public System.DateTime StatisticTime {
            get {
                return this.statisticTimeField;
            }
            set {
                this.statisticTimeField = value;
            }
        }
        
        public string DeviceId {
            get {
                return this.deviceIdField;
            }
            set {
                this.deviceIdField = value;
            }
        }
        
        public string Ip {
            get {
                return this.ipField;
            }
            set {
                this.ipField = value;
            }
        }
        
        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        public string DecoderVersion {
            get {
                return this.decoderVersionField;
            }
            set {
                this.decoderVersionField = value;
            }
        }
        
        public string StatisticData1 {
            get {
                return this.statisticData1Field;
            }
            set {
                this.statisticData1Field = value;
            }
        }
        
        public string StatisticData2 {
            get {
                return this.statisticData2Field;
            }
            set {
                this.statisticData2Field = value;
            }
        }
        
        public int SoftId {
            get {
                return this.softIdField;
            }
            set {
                this.softIdField = value;
            }
        }

        public string PropBackAries {
            get {
                return this.propBackAriesField;
            }
            set {
                this.propBackAriesField = value;
            }
        }

        public string PropBackTaurus {
            get {
                return this.propBackTaurusField;
            }
            set {
                this.propBackTaurusField = value;
            }
        }

        public string PropBackGemini {
            get {
                return this.propBackGeminiField;
            }
            set {
                this.propBackGeminiField = value;
            }
        }

        public string PropBackCancer {
            get {
                return this.propBackCancerField;
            }
            set {
                this.propBackCancerField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/SoftAuthorityServer")]
    [System.SerializableAttribute()]
    public class ActivityResponseV2 {
        
        private string activityTitleField;

        private string activityDateTimeField;

        private string webSiteUrlField;

        private bool isActivityStartField;

        private string str1Field;

        private string str2Field;

        private string str3Field;

        private string str4Field;

        private string str5Field;

        private string str6Field;

        private string str7Field;
        
        private string str8Field;

        public string ActivityTitle {
            get {
                return this.activityTitleField;
            }
            set {
                this.activityTitleField = value;
            }
        }

        public string ActivityDateTime {
            get {
                return this.activityDateTimeField;
            }
            set {
                this.activityDateTimeField = value;
            }
        }
        
        public string WebSiteUrl {
            get {
                return this.webSiteUrlField;
            }
            set {
                this.webSiteUrlField = value;
            }
        }
        
        public bool IsActivityStart {
            get {
                return this.isActivityStartField;
            }
            set {
                this.isActivityStartField = value;
            }
        }
        
        public string str1 {
            get {
                return this.str1Field;
            }
            set {
                this.str1Field = value;
            }
        }
        
        public string str2 {
            get {
                return this.str2Field;
            }
            set {
                this.str2Field = value;
            }
        }
        
        public string str3 {
            get {
                return this.str3Field;
            }
            set {
                this.str3Field = value;
            }
        }
        
        public string str4 {
            get {
                return this.str4Field;
            }
            set {
                this.str4Field = value;
            }
        }
        
        public string str5 {
            get {
                return this.str5Field;
            }
            set {
                this.str5Field = value;
            }
        }
        
        public string str6 {
            get {
                return this.str6Field;
            }
            set {
                this.str6Field = value;
            }
        }
        
        public string str7 {
            get {
                return this.str7Field;
            }
            set {
                this.str7Field = value;
            }
        }

        public string str8 {
            get {
                return this.str8Field;
            }
            set {
                this.str8Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/SoftAuthorityServer")]
    [System.SerializableAttribute()]
    public class ActivityReqestV2 {
        
        private int softIdField;

        private string req1Field;

        private string req2Field;
        
        private int softNameField;
        
        private string deviceIdField;

        private string localIpField;

        private string str1Field;

        private string str2Field;

        private string str3Field;

        private string str4Field;

        private string str5Field;
        
        private string str6Field;

        public int SoftId {
            get {
                return this.softIdField;
            }
            set {
                this.softIdField = value;
            }
        }
        
        public string Req1 {
            get {
                return this.req1Field;
            }
            set {
                this.req1Field = value;
            }
        }
        
        public string Req2 {
            get {
                return this.req2Field;
            }
            set {
                this.req2Field = value;
            }
        }
        
        public int SoftName {
            get {
                return this.softNameField;
            }
            set {
                this.softNameField = value;
            }
        }
        
        public string DeviceId {
            get {
                return this.deviceIdField;
            }
            set {
                this.deviceIdField = value;
            }
        }
        
        public string LocalIp {
            get {
                return this.localIpField;
            }
            set {
                this.localIpField = value;
            }
        }

        public string str1 {
            get {
                return this.str1Field;
            }
            set {
                this.str1Field = value;
            }
        }

        public string str2 {
            get {
                return this.str2Field;
            }
            set {
                this.str2Field = value;
            }
        }

        public string str3 {
            get {
                return this.str3Field;
            }
            set {
                this.str3Field = value;
            }
        }

        public string str4 {
            get {
                return this.str4Field;
            }
            set {
                this.str4Field = value;
            }
        }
        public string str5 {
            get {
                return this.str5Field;
            }
            set {
                this.str5Field = value;
            }
        }
        public string str6 {
            get {
                return this.str6Field;
            }
            set {
                this.str6Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/SoftAuthorityServer")]
    [System.SerializableAttribute()]
    public class NPEV {
        
        private string cxidField;
        
        private string ckidField;
        
        private string shijiaoField;
        
        private string propertyField;
        
        private string feedBackField;
        
        public string CXID {
            get {
                return this.cxidField;
            }
            set {
                this.cxidField = value;
            }
        }
        
        public string CKID {
            get {
                return this.ckidField;
            }
            set {
                this.ckidField = value;
            }
        }
        
        public string SHIJIAO {
            get {
                return this.shijiaoField;
            }
            set {
                this.shijiaoField = value;
            }
        }
        
        public string PROPERTY {
            get {
                return this.propertyField;
            }
            set {
                this.propertyField = value;
            }
        }
        
        public string FeedBack {
            get {
                return this.feedBackField;
            }
            set {
                this.feedBackField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/SoftAuthorityServer")]
    [System.SerializableAttribute()]
    public class UpdateVehiclePicInfo {
        
        private string fileNameField;
        
        private long fileLengthField;
        
        private string md5Field;
        
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        public long FileLength {
            get {
                return this.fileLengthField;
            }
            set {
                this.fileLengthField = value;
            }
        }
        
        public string MD5 {
            get {
                return this.md5Field;
            }
            set {
                this.md5Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/SoftAuthorityServer")]
    [System.SerializableAttribute()]
    public class UpdateVehicleLibResponse {
        private UpdateVehiclePicInfo[] vehiclePicListField;

        public UpdateVehiclePicInfo[] VehiclePicList {
            get {
                return vehiclePicListField;
            }
            set {
                vehiclePicListField = value;
            }
        }
    }
}
