// Controls of web/Masters/TA_UI_MasterLeavePolicyModify.aspx that the class uses.
public partial class Master_TA_UI_MasterLeavePolicyModify
{
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.Label lbl_HeaderLeavePolicy;
    protected global::System.Web.UI.WebControls.Label lbl_IndicatesMandatoryFields;
    protected global::System.Web.UI.WebControls.Label lbl_PolicyName;
    protected global::System.Web.UI.WebControls.Label lblEmpCategory;
    protected global::System.Web.UI.WebControls.Label lblEmpType;
    protected global::System.Web.UI.WebControls.Label lblGender;
    protected global::System.Web.UI.WebControls.Label lblReligion;
    protected global::System.Web.UI.WebControls.Label lblSelectedCategory;
    protected global::System.Web.UI.WebControls.Label lblSelectedType;
    protected global::System.Web.UI.WebControls.Label lblSelectedGender;
    protected global::System.Web.UI.WebControls.Label lblSelectedReligion;
    protected global::System.Web.UI.WebControls.Label lbl_LeaveConfi;
    protected global::System.Web.UI.WebControls.Label lbl_MaxPermissionHoursPerMonth;
    protected global::System.Web.UI.WebControls.Label lbl_MaxNoOfInstancesPerMonth;
    protected global::System.Web.UI.WebControls.Label lbl_MaxPermissionHoursPerInstance;
    protected global::System.Web.UI.WebControls.Label lblValidsDays;
    protected global::System.Web.UI.WebControls.Label lblHalfDayComoff;
    protected global::System.Web.UI.WebControls.Label lblFullDayComoff;
    protected global::System.Web.UI.WebControls.TextBox txt_PolicyName;
    protected global::System.Web.UI.WebControls.TextBox txt_MaxHrsMonth;
    protected global::System.Web.UI.WebControls.TextBox txt_MaxInstances;
    protected global::System.Web.UI.WebControls.TextBox txt_MaxHrsInstance;
    protected global::System.Web.UI.WebControls.TextBox txtValidsDays;
    protected global::System.Web.UI.WebControls.TextBox txtHalfDayComoff;
    protected global::System.Web.UI.WebControls.TextBox txtFullDayComoff;
    protected global::System.Web.UI.WebControls.LinkButton btn_View;
    protected global::System.Web.UI.WebControls.LinkButton btn_save;
    protected global::System.Web.UI.WebControls.LinkButton btn_cancel;
    protected global::System.Web.UI.WebControls.Panel PH_DynmCtrl;
    protected global::System.Web.UI.WebControls.CheckBox chkPermission;
    protected global::System.Web.UI.WebControls.CheckBox chkBeforeLeave;
    protected global::System.Web.UI.WebControls.CheckBox chkAfterLeave;
    protected global::System.Web.UI.WebControls.CheckBox chkOverTimeType;
    protected global::System.Web.UI.WebControls.RadioButton rbt_HourWise;
    protected global::System.Web.UI.WebControls.RadioButton rbt_DayWise;
    protected global::System.Web.UI.WebControls.HiddenField txt_MaxHrsInstanceHdn;
    protected global::System.Web.UI.WebControls.HiddenField hdnLeaveCount;
    protected global::System.Web.UI.WebControls.HiddenField hdfOTHourType;
    protected global::System.Web.UI.WebControls.HiddenField hdfOTDayType;
    protected global::System.Web.UI.WebControls.HiddenField hdfFilter;
}
