using System.CodeDom.Compiler;

namespace webssoreferenceNew
{
    [GeneratedCode("wsdl", "2.0.50727.42")]
    public delegate void checkTicketCompletedEventHandler(object sender, checkTicketCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.42")]
    public delegate void testCompletedEventHandler(object sender, testCompletedEventArgs e);
}
