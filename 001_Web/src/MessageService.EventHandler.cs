using System.CodeDom.Compiler;
using System.ComponentModel;

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void sendMessageCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
