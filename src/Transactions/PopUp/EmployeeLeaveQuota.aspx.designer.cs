public partial class Transactions_PopUp_EmployeeLeaveQuota {
    
    /// <summary>
    /// stylebootstrap control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlLink stylebootstrap;
    /// <summary>
    /// stylefontawesome control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefontawesome;
    /// <summary>
    /// styleAdminLTE control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlLink styleAdminLTE;
    /// <summary>
    /// stylecustom control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlLink stylecustom;
    /// <summary>
    /// stylefonts control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlLink stylefonts;
    /// <summary>
    /// lblbalance control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblbalance;
    /// <summary>
    /// grvLeaveQuota control.
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView grvLeaveQuota;
    /// <summary>
    /// lblLOPLeave control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblLOPLeave;
    /// <summary>
    /// grvLOPLeave control.
    /// </summary>
    protected global::System.Web.UI.WebControls.GridView grvLOPLeave;
    /// <summary>
    /// lblOtherDetails control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblOtherDetails;
    /// <summary>
    /// lblRestrictedHoliday control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblRestrictedHoliday;
    /// <summary>
    /// lblRestrictedHolidayData control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblRestrictedHolidayData;
    /// <summary>
    /// lblCompOff control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblCompOff;
    /// <summary>
    /// lblCompensationOffData control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblCompensationOffData;
    /// <summary>
    /// lblLeave control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblLeave;
    /// <summary>
    /// aspnetForm control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlForm aspnetForm;
    /// <summary>
    /// htmlEmpLeavePop control.
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl htmlEmpLeavePop;
}
