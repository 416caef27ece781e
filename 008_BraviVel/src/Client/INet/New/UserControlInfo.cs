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
	public class UserControlInfo
	{
		private string deviceIdField;
		private string softVersionField;
		private UserControlType controlTypeField;
		private DateTime happenTimeField;
		private string str1Field;
		private string str2Field;
		private string str3Field;
		private string str4Field;
		private string str5Field;
		private string str6Field;
		private string companyField;
		private string softNameField;
		private int softIdField;

		public string DeviceId
		{
			get { return deviceIdField; }
			set { deviceIdField = value; }
		}

		public string SoftVersion
		{
			get { return softVersionField; }
			set { softVersionField = value; }
		}

		public UserControlType ControlType
		{
			get { return controlTypeField; }
			set { controlTypeField = value; }
		}

		public DateTime HappenTime
		{
			get { return happenTimeField; }
			set { happenTimeField = value; }
		}

		public string str1
		{
			get { return str1Field; }
			set { str1Field = value; }
		}

		public string str2
		{
			get { return str2Field; }
			set { str2Field = value; }
		}

		public string str3
		{
			get { return str3Field; }
			set { str3Field = value; }
		}

		public string str4
		{
			get { return str4Field; }
			set { str4Field = value; }
		}

		public string str5
		{
			get { return str5Field; }
			set { str5Field = value; }
		}

		public string str6
		{
			get { return str6Field; }
			set { str6Field = value; }
		}

		public string Company
		{
			get { return companyField; }
			set { companyField = value; }
		}

		public string SoftName
		{
			get { return softNameField; }
			set { softNameField = value; }
		}

		public int SoftId
		{
			get { return softIdField; }
			set { softIdField = value; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public UserControlInfo()
		{
		}
	}
}
