namespace web.Module {
    
    
    public partial class scrollPicLink {
        
        /// <summary>
        /// ScrollPicLinkDataList control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.DataList ScrollPicLinkDataList;
        
        /// <summary>
        /// PicLinkHyperlink control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.HyperLink PicLinkHyperlink;
        
        /// <summary>
        /// itemParameters control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.TextBox itemParameters;
    }
}
