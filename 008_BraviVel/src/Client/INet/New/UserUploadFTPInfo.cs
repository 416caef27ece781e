using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace BraviVel.Client.INet.New
{
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("wsdl", "4.6.1055.0")]
	[XmlType(Namespace="http://tempuri.org/SoftAuthorityServer")]
	[Serializable]
	public class UserUploadFTPInfo
	{
		private string ftpIpField;
		private int ftpPortField;
		private string ftpUserField;
		private string ftpPassField;
		private string ftpDirField;
		private int userUploadFileSizeField;
		private string temp1Field;
		private string temp2Field;

		public string FTPIP
		{
			get { return ftpIpField; }
			set { ftpIpField = value; }
		}

		public int FTPPort
		{
			get { return ftpPortField; }
			set { ftpPortField = value; }
		}

		public string FtpUser
		{
			get { return ftpUserField; }
			set { ftpUserField = value; }
		}

		public string FtpPass
		{
			get { return ftpPassField; }
			set { ftpPassField = value; }
		}

		public string FTPDir
		{
			get { return ftpDirField; }
			set { ftpDirField = value; }
		}

		public int UserUploadFileSize
		{
			get { return userUploadFileSizeField; }
			set { userUploadFileSizeField = value; }
		}

		public string Temp1
		{
			get { return temp1Field; }
			set { temp1Field = value; }
		}

		public string Temp2
		{
			get { return temp2Field; }
			set { temp2Field = value; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public UserUploadFTPInfo()
		{
		}
	}
}
