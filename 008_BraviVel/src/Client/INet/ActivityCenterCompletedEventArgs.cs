using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;

namespace BraviVel.Client.INet
{
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ActivityCenterCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {

        private object[] results;
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ActivityCenterCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public ActivityResponse Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((ActivityResponse)(this.results[0]));
            }
        }
    }
}
