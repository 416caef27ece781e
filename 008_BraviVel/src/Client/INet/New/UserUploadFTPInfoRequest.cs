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
	public class UserUploadFTPInfoRequest
	{
		private string macth1Field;
		private string macth2Field;
		private string temp1Field;
		private string temp2Field;

		public string Macth1
		{
			get { return macth1Field; }
			set { macth1Field = value; }
		}

		public string Macth2
		{
			get { return macth2Field; }
			set { macth2Field = value; }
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
		public UserUploadFTPInfoRequest()
		{
		}
	}
}
