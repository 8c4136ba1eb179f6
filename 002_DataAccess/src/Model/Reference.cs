namespace DataAccess.Model {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void findWareSubscriberByCustomerIdCompletedEventHandler(object sender, findWareSubscriberByCustomerIdCompletedEventArgs e);
}
