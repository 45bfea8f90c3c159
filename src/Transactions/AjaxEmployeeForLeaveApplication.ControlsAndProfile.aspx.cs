#pragma warning disable 1591

/// <summary>
/// Transactions_AjaxEmployeeForLeaveApplication class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class Transactions_AjaxEmployeeForLeaveApplication : Base.BasePage, System.Web.SessionState.IRequiresSessionState {
    
    /// <summary>
    /// form1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    /// <summary>
    /// Profile property.
    /// </summary>
    /// <remarks>
    /// Auto-generated property.
    /// </remarks>
    protected new System.Web.Profile.DefaultProfile Profile {
        get {
            // The cast only holds while the site uses the default profile type; a custom profile
            // class would make it throw.
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance property.
    /// </summary>
    /// <remarks>
    /// Auto-generated property.
    /// </remarks>
    protected new global::ASP.global_asax ApplicationInstance {
        get {
            // The cast assumes the application is compiled with a Global.asax, which generates the
            // ASP.global_asax type.
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}

#pragma warning restore 1591
