public partial class Transactions_TA_UI_Transactions_BonusLeaveList
{
    protected global::System.Web.UI.WebControls.Label lbl_HeaderBonusLeave, lbl_BonusLeaveAllocation, lbl_BonusLeaveApproval;
}
