using System.CodeDom.Compiler;
using System.ComponentModel;

namespace webreferenceNew
{
    [GeneratedCode("wsdl", "2.0.50727.42")]
    public delegate void getUnitsCompletedEventHandler(object sender, getUnitsCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.42")]
    public delegate void getEmployeesCompletedEventHandler(object sender, getEmployeesCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.42")]
    public delegate void getUsersCompletedEventHandler(object sender, getUsersCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.42")]
    public delegate void getGroupsCompletedEventHandler(object sender, getGroupsCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.42")]
    public delegate void endSyncCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.42")]
    public delegate void endSyncByResultCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
}
