namespace ProtectApp {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    public delegate void GetServerFileListRequestCompletedEventHandler(object sender, GetServerFileListRequestCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    public delegate void GetUserUpLoadInfoCompletedEventHandler(object sender, GetUserUpLoadInfoCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    public delegate void SendFeedBackCompletedEventHandler(object sender, SendFeedBackCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    public delegate void SendUserControlCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    public delegate void UpdateSoftWareRequestCompletedEventHandler(object sender, UpdateSoftWareRequestCompletedEventArgs e);
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    public enum UserControlType {
        
        SoftStart,
        
        SoftUpdate,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/BraviVelAuthorityServer")]
    public enum VerifyUpdateState {
        
        SoftNoUpdate,
        
        SoftHasUpdate,
    }
}
