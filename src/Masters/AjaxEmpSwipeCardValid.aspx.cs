/*
 * Answers an AJAX duplicate check for an employee swipe card. It reads the card, operation type
 * and record id from the query string, gets a duplicate count from the employee data layer, and
 * replies with the bare text "Success" when the count is zero or "Fail" otherwise.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Masters_AjaxEmpSwipeCardValid : Base.BasePage,IRequiresSessionState
{
    /// <summary>
    /// Each stays null when its query parameter is missing or empty.
    /// </summary>
    private string gstrAutoId;
    private string gstrSwipeCard;
    private string gstrType;
    private EmployeeEventData objEmployee = new EmployeeEventData();

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (Request.QueryString["EmpSwipeCard"] != null && Request.QueryString["EmpSwipeCard"] != "")
        {
            gstrSwipeCard = System.Convert.ToString(Request.QueryString["EmpSwipeCard"]);
        }
        if (Request.QueryString["inType"] != null && Request.QueryString["inType"] != "")
        {
            gstrType = System.Convert.ToString(Request.QueryString["inType"]);
        }
        if (Request.QueryString["AutoID"] != null && Request.QueryString["AutoID"] != "")
        {
            gstrAutoId = System.Convert.ToString(Request.QueryString["AutoID"]);
        }

        // Any inType other than "Add" or "Modify" skips the lookup, so Count stays 0 and the reply
        // is "Success".
        int Count = 0;
        if (gstrType == "Add")
        {
            Count = objEmployee.CheckDuplicateEmployeeSwipeCardAddupdate(gstrSwipeCard, gstrAutoId, gstrType);
        }
        else if (gstrType == "Modify")
        {
            Count = objEmployee.CheckDuplicateEmployeeSwipeCardAddupdate(gstrSwipeCard, gstrAutoId, gstrType);
        }

        if (Count == 0)
        {
            // Clearing drops any buffered page output so the caller reads only this word, and End
            // stops further page processing.
            Response.Clear();
            Response.Write("Success");
            Response.End();
        }
        else
        {
            Response.Clear();
            Response.Write("Fail");
            Response.End();
        }

    }
}
