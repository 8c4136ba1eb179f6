using System.CodeDom.Compiler;

namespace webreferenceNew
{
    [GeneratedCode("wsdl", "2.0.50727.42")]
    public delegate void beginSyncCompletedEventHandler(object sender, beginSyncCompletedEventArgs e);
}
