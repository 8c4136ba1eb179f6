using System.CodeDom.Compiler;

namespace webssoreference
{
    [GeneratedCode("wsdl", "2.0.50727.42")]
    public delegate void checkTicketCompletedEventHandler(object sender, checkTicketCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.42")]
    public delegate void encodeCompletedEventHandler(object sender, encodeCompletedEventArgs e);
}
