using System;
using System.ComponentModel;

namespace webreference
{
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    public class decodeCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal decodeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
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

    [System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    public class getDepartmentsCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getDepartmentsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (object[])this.results[0];
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    public class getEmployeesCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getEmployeesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (object[])this.results[0];
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThrough]
    [DesignerCategory("code")]
    public class getUsersCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal getUsersCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public User[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (User[])this.results[0];
            }
        }
    }
}
