using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Web.Services.Protocols;
namespace BraviVel.Client.INet.V2
{
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/BraviVelAuthorityServer")]
    public class ApplyFormData
    {
        private string fieldProvince;
        private string fieldCity;
        private string fieldDistrict;
        private string fieldBureau;
        /// <summary>
        /// 用户真实姓名
        /// </summary>
        private string fieldUserName;
        /// <summary>
        /// 联系电话
        /// </summary>
        private string fieldTel;
        /// <summary>
        /// 电子邮箱
        /// </summary>
        private string fieldMail;

        /// <summary>
        /// 申请使用理由说明
        /// </summary>
        private string fieldApplyDescribe;

        /// <summary>
        /// 申请使用时间
        /// </summary>
        private string fieldApplyTime;
        /// <summary>
        /// 申请软件版本
        /// </summary>
        private string fieldVersion;
        private string fieldstr1;
        private string fieldstr2;
        private string fieldstr3;
        private string fieldstr4;
        private string fieldstr5;
        private string fieldstr6;
        private string fieldstr7;
        private string fieldstr8;

        public string Province
        {
            get
            {
                return this.fieldProvince;
            }
            set
            {
                this.fieldProvince = value;
            }
        }

        public string City
        {
            get
            {
                return this.fieldCity;
            }
            set
            {
                this.fieldCity = value;
            }
        }

        public string District
        {
            get
            {
                return this.fieldDistrict;
            }
            set
            {
                this.fieldDistrict = value;
            }
        }

        public string Bureau
        {
            get
            {
                return this.fieldBureau;
            }
            set
            {
                this.fieldBureau = value;
            }
        }

        public string UserName
        {
            get
            {
                return this.fieldUserName;
            }
            set
            {
                this.fieldUserName = value;
            }
        }

        public string Tel
        {
            get
            {
                return this.fieldTel;
            }
            set
            {
                this.fieldTel = value;
            }
        }

        public string Mail
        {
            get
            {
                return this.fieldMail;
            }
            set
            {
                this.fieldMail = value;
            }
        }

        public string ApplyDescribe
        {
            get
            {
                return this.fieldApplyDescribe;
            }
            set
            {
                this.fieldApplyDescribe = value;
            }
        }

        public string ApplyTime
        {
            get
            {
                return this.fieldApplyTime;
            }
            set
            {
                this.fieldApplyTime = value;
            }
        }

        public string Version
        {
            get
            {
                return this.fieldVersion;
            }
            set
            {
                this.fieldVersion = value;
            }
        }

        public string str1
        {
            get
            {
                return this.fieldstr1;
            }
            set
            {
                this.fieldstr1 = value;
            }
        }

        public string str2
        {
            get
            {
                return this.fieldstr2;
            }
            set
            {
                this.fieldstr2 = value;
            }
        }

        public string str3
        {
            get
            {
                return this.fieldstr3;
            }
            set
            {
                this.fieldstr3 = value;
            }
        }

        public string str4
        {
            get
            {
                return this.fieldstr4;
            }
            set
            {
                this.fieldstr4 = value;
            }
        }

        public string str5
        {
            get
            {
                return this.fieldstr5;
            }
            set
            {
                this.fieldstr5 = value;
            }
        }

        public string str6
        {
            get
            {
                return this.fieldstr6;
            }
            set
            {
                this.fieldstr6 = value;
            }
        }

        public string str7
        {
            get
            {
                return this.fieldstr7;
            }
            set
            {
                this.fieldstr7 = value;
            }
        }

        public string str8
        {
            get
            {
                return this.fieldstr8;
            }
            set
            {
                this.fieldstr8 = value;
            }
        }
    }
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/BraviVelAuthorityServer")]
    public class ApplyFormV1
    {
        private ApplyFormData fieldapply;

        public ApplyFormData apply
        {
            get
            {
                return this.fieldapply;
            }
            set
            {
                this.fieldapply = value;
            }
        }
    }
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/BraviVelAuthorityServer")]
    public class GetServerFileListRequestResponse
    {
        private UserUpdataSoftwareResponseData fieldGetServerFileListRequestResult;

        public UserUpdataSoftwareResponseData GetServerFileListRequestResult
        {
            get
            {
                return this.fieldGetServerFileListRequestResult;
            }
            set
            {
                this.fieldGetServerFileListRequestResult = value;
            }
        }
    }

    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/BraviVelAuthorityServer")]
    public class UserUpdataSoftwareResponseData
    {

        private UpdateFilesDetailCollection1 fieldUpdateFileCollection;

        private string[] fieldDeleteFileCollection;

        private string fieldVersion;

        private VerifyUpdateState1 fieldVerifyState;

        private string fieldFtpIp;

        private int fieldFtpPort;

        private string fieldFtpName;

        private string fieldDirName;

        private string fieldFtpUser;

        private string fieldFtpPass;

        private bool fieldIsNeedDelete;

        private string fieldstr1;

        private string fieldstr2;

        private string fieldUpdateResponseInfo;

        public UpdateFilesDetailCollection1 UpdateFileCollection
        {
            get
            {
                return this.fieldUpdateFileCollection;
            }
            set
            {
                this.fieldUpdateFileCollection = value;
            }
        }

        public string[] DeleteFileCollection
        {
            get
            {
                return this.fieldDeleteFileCollection;
            }
            set
            {
                this.fieldDeleteFileCollection = value;
            }
        }

        public string Version
        {
            get
            {
                return this.fieldVersion;
            }
            set
            {
                this.fieldVersion = value;
            }
        }

        public VerifyUpdateState1 VerifyState
        {
            get
            {
                return this.fieldVerifyState;
            }
            set
            {
                this.fieldVerifyState = value;
            }
        }

        public string FtpIp
        {
            get
            {
                return this.fieldFtpIp;
            }
            set
            {
                this.fieldFtpIp = value;
            }
        }

        public int FtpPort
        {
            get
            {
                return this.fieldFtpPort;
            }
            set
            {
                this.fieldFtpPort = value;
            }
        }

        public string FtpName
        {
            get
            {
                return this.fieldFtpName;
            }
            set
            {
                this.fieldFtpName = value;
            }
        }

        public string DirName
        {
            get
            {
                return this.fieldDirName;
            }
            set
            {
                this.fieldDirName = value;
            }
        }

        public string FtpUser
        {
            get
            {
                return this.fieldFtpUser;
            }
            set
            {
                this.fieldFtpUser = value;
            }
        }

        public string FtpPass
        {
            get
            {
                return this.fieldFtpPass;
            }
            set
            {
                this.fieldFtpPass = value;
            }
        }

        public bool IsNeedDelete
        {
            get
            {
                return this.fieldIsNeedDelete;
            }
            set
            {
                this.fieldIsNeedDelete = value;
            }
        }

        public string Str1
        {
            get
            {
                return this.fieldstr1;
            }
            set
            {
                this.fieldstr1 = value;
            }
        }

        public string Str2
        {
            get
            {
                return this.fieldstr2;
            }
            set
            {
                this.fieldstr2 = value;
            }
        }

        public string UpdateResponseInfo
        {
            get
            {
                return this.fieldUpdateResponseInfo;
            }
            set
            {
                this.fieldUpdateResponseInfo = value;
            }
        }
    }
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "UpdateFilesDetailCollection", Namespace = "http://tempuri.org/BraviVelAuthorityServer")]
    public class UpdateFilesDetailCollection1
    {
        private UpdateFileDetail1[] fieldSystemFileDetailList;

        private string fieldVersion;

        private string fieldSystemName;

        public UpdateFileDetail1[] SystemFileDetailList
        {
            get
            {
                return this.fieldSystemFileDetailList;
            }
            set
            {
                this.fieldSystemFileDetailList = value;
            }
        }

        public string Version
        {
            get
            {
                return this.fieldVersion;
            }
            set
            {
                this.fieldVersion = value;
            }
        }

        public string SystemName
        {
            get
            {
                return this.fieldSystemName;
            }
            set
            {
                this.fieldSystemName = value;
            }
        }
    }

    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UpdateFileDetail", Namespace = "http://tempuri.org/BraviVelAuthorityServer")]
    public class UpdateFileDetail1
    {
        /// <summary>
        /// 文件唯一标记
        /// </summary>
        private string fieldVersion;
        /// <summary>
        /// 文件相对路径
        /// </summary>
        private string fieldFileName;
        private long fieldLength;
        private bool fieldNecessary;

        public string Version
        {
            get
            {
                return this.fieldVersion;
            }
            set
            {
                this.fieldVersion = value;
            }
        }

        public string FileName
        {
            get
            {
                return this.fieldFileName;
            }
            set
            {
                this.fieldFileName = value;
            }
        }

        public long Length
        {
            get
            {
                return this.fieldLength;
            }
            set
            {
                this.fieldLength = value;
            }
        }

        public bool Necessary
        {
            get
            {
                return this.fieldNecessary;
            }
            set
            {
                this.fieldNecessary = value;
            }
        }
    }
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/BraviVelAuthorityServer")]
    public class UpdateSoftWareRequestResponse
    {
        private UserUpdataSoftwareResponseData fieldUpdateSoftWareRequestResult;

        public UserUpdataSoftwareResponseData UpdateSoftWareRequestResult
        {
            get
            {
                return this.fieldUpdateSoftWareRequestResult;
            }
            set
            {
                this.fieldUpdateSoftWareRequestResult = value;
            }
        }
    }
    [DesignerCategory("code")]
    [Serializable()]
    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/BraviVelAuthorityServer")]
    public class UpdateSoftWareAutoRequestResponse
    {

        private UserUpdataSoftwareResponseData fieldUpdateSoftWareAutoRequestResult;

        public UserUpdataSoftwareResponseData UpdateSoftWareAutoRequestResult
        {
            get
            {
                return this.fieldUpdateSoftWareAutoRequestResult;
            }
            set
            {
                this.fieldUpdateSoftWareAutoRequestResult = value;
            }
        }
    }
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/BraviVelAuthorityServer")]
    public class UserUpdataSoftwareRequestData
    {

        private string fieldReq1;

        private string fieldReq2;

        private string fieldDeviceSerial;

        private string fieldClientIP;

        private string fieldLocation;

        private string fieldVersion;

        private string fieldVersionEx;

        private string fieldStr1;

        private string fieldStr2;

        public string Req1
        {
            get
            {
                return this.fieldReq1;
            }
            set
            {
                this.fieldReq1 = value;
            }
        }

        public string Req2
        {
            get
            {
                return this.fieldReq2;
            }
            set
            {
                this.fieldReq2 = value;
            }
        }

        public string DeviceSerial
        {
            get
            {
                return this.fieldDeviceSerial;
            }
            set
            {
                this.fieldDeviceSerial = value;
            }
        }

        public string ClientIP
        {
            get
            {
                return this.fieldClientIP;
            }
            set
            {
                this.fieldClientIP = value;
            }
        }

        public string Location
        {
            get
            {
                return this.fieldLocation;
            }
            set
            {
                this.fieldLocation = value;
            }
        }

        public string Version
        {
            get
            {
                return this.fieldVersion;
            }
            set
            {
                this.fieldVersion = value;
            }
        }

        public string VersionEx
        {
            get
            {
                return this.fieldVersionEx;
            }
            set
            {
                this.fieldVersionEx = value;
            }
        }

        public string Str1
        {
            get
            {
                return this.fieldStr1;
            }
            set
            {
                this.fieldStr1 = value;
            }
        }

        public string Str2
        {
            get
            {
                return this.fieldStr2;
            }
            set
            {
                this.fieldStr2 = value;
            }
        }
    }
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.3081.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/BraviVelAuthorityServer")]
    public class UserUpdataSoftwareRequestV1
    {
        private UserUpdataSoftwareRequestData fieldrequestData;

        public UserUpdataSoftwareRequestData requestData
        {
            get
            {
                return this.fieldrequestData;
            }
            set
            {
                this.fieldrequestData = value;
            }
        }
    }
}
