namespace DataAccess.Model {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void transFundsCompletedEventHandler(object sender, transFundsCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void searchAllFundsBySequenceCompletedEventHandler(object sender, searchAllFundsBySequenceCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void searchDetailFundsBySequenceCompletedEventHandler(object sender, searchDetailFundsBySequenceCompletedEventArgs e);
}
