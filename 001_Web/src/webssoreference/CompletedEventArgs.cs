using System;
using System.ComponentModel;

namespace webssoreference
{
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    public class checkTicketCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal checkTicketCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public User Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (User)this.results[0];
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    public class encodeCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal encodeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (string)this.results[0];
            }
        }
    }
}
