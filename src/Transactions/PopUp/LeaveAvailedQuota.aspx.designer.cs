using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class Transactions_PopUp_LeaveAvailedQuota
{
    protected HtmlLink stylebootstrap;
    protected HtmlLink stylefontawesome;
    protected HtmlLink styleAdminLTE;
    protected HtmlLink stylecustom;
    protected HtmlLink stylefonts;
    protected HtmlLink styleselect2;
    protected HtmlLink styleAutocomp;
    protected GridView grv_LeaveAvailed;
    protected Label lblLeave;
    protected HtmlForm form1;
    protected HtmlGenericControl htmlLeaveQuota;
}
