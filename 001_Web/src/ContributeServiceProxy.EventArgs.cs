using System;
using System.ComponentModel;
using System.Data;

[System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThrough]
[DesignerCategory("code")]
public class IsAllowContributeCompletedEventArgs : AsyncCompletedEventArgs
{
    private object[] results;

    internal IsAllowContributeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
        : base(exception, cancelled, userState)
    {
        this.results = results;
    }

    public bool Result
    {
        get
        {
            this.RaiseExceptionIfNecessary();
            return (bool)this.results[0];
        }
    }
}

[System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThrough]
[DesignerCategory("code")]
public class GetSiteContributeClassCompletedEventArgs : AsyncCompletedEventArgs
{
    private object[] results;

    internal GetSiteContributeClassCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
        : base(exception, cancelled, userState)
    {
        this.results = results;
    }

    public DataSet Result
    {
        get
        {
            this.RaiseExceptionIfNecessary();
            return (DataSet)this.results[0];
        }
    }
}
