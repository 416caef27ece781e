namespace BraviVel.Client.INet {
    using ProtectApp;

    // Generated types of the old Service client that neither this folder nor ProtectApp holds (wsdl-style); the other
    // V1 data types, delegates and completed-event arguments are ProtectApp's.

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    public delegate void UpdateSoftWareAutoRequestCompletedEventHandler(object sender, UpdateSoftWareAutoRequestCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    public delegate void CommitApplyFormCompletedEventHandler(object sender, CommitApplyFormCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    public delegate void ActivityCenterCompletedEventHandler(object sender, ActivityCenterCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UpdateSoftWareAutoRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal UpdateSoftWareAutoRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public UserUpdataSoftwareResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UserUpdataSoftwareResponse)(this.results[0]));
            }
        }
    }
}
