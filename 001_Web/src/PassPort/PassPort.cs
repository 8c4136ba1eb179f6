using System.CodeDom.Compiler;
using System.ComponentModel;

namespace PassPort
{
    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void addAccountCompletedEventHandler(object sender, addAccountCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void addAccountsCompletedEventHandler(object sender, addAccountsCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void checkTicketCompletedEventHandler(object sender, checkTicketCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void clientLoginCompletedEventHandler(object sender, clientLoginCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void invalidateCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void isServiceContainsCompletedEventHandler(object sender, isServiceContainsCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void modifyAccountCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void modifyAccountPasswordCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void modifyAccountsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void oldAddAccountsCompletedEventHandler(object sender, oldAddAccountsCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void queryAccountCompletedEventHandler(object sender, queryAccountCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void queryAccountsCompletedEventHandler(object sender, queryAccountsCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void queryExistsAccountUsernamesCompletedEventHandler(object sender, queryExistsAccountUsernamesCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void queryServiceCompletedEventHandler(object sender, queryServiceCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void removeAccountCompletedEventHandler(object sender, removeAccountCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void removeAccountsCompletedEventHandler(object sender, removeAccountsCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void removeServiceCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void removeServicesCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void sayHelloCompletedEventHandler(object sender, sayHelloCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void searchAccountsCompletedEventHandler(object sender, searchAccountsCompletedEventArgs e);
}
