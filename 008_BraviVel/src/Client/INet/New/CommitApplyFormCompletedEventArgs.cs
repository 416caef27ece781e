using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace BraviVel.Client.INet.New
{
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("wsdl", "4.6.1055.0")]
	public class CommitApplyFormCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object[] results;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal CommitApplyFormCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
			: base(exception, cancelled, userState)
		{
			this.results = results;
		}

		public string Result
		{
			get
			{
				RaiseExceptionIfNecessary();
				return (string)results[0];
			}
		}
	}
}
