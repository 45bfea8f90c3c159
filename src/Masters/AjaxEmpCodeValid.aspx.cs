/*
 * Answers AJAX validation requests with a plain-text "Success" or "Fail" body, ending the response
 * right after writing it. Page_Load picks a branch from the query string. An employee code with an
 * AutoID is checked for duplicates against that record. An employee code alone is checked
 * recursively through the organisation level tree, starting at the session's top level. An email
 * ID is checked with a tag and AutoID. The recursive check reads gstrEmpCode, so Page_Load sets it
 * before calling CheckDuplicateCodeId.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using BusinessAccessLayer;

/// <summary>
/// Implementing IRequiresSessionState makes Session readable here, which the ApplnMode and TopLevel
/// lookups need.
/// </summary>
public class Masters_AjaxEmpCodeValid : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region WebControls Declaration

    protected System.Web.UI.HtmlControls.HtmlForm form1;
    #endregion Control Declarations

    #region Declarations

    private EmployeeEventData objEmployee = new EmployeeEventData();
    private org_levelsEventData objOrgLevel = new org_levelsEventData();
    /// <summary>
    /// Employee code being tested; every recursive CheckDuplicateCodeId call reads it.
    /// </summary>
    private string gstrEmpCode;
    /// <summary>
    /// Each recursion level reassigns this field, but a running foreach keeps the rows it started
    /// with.
    /// </summary>
    private DataSet dsChildLevel = new DataSet();

    #endregion Declarations

    #region CustomProperties

    protected new DefaultProfile Profile
    {
        get { return (DefaultProfile)this.Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    #endregion CustomProperties

    #region PageLoad and Other Events

    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);
        // A missing or empty EmpCode falls through to the email branch.
        if (Request.QueryString["EmpCode"] != null && Request.QueryString["EmpCode"] != "")
        {
            if (Request.QueryString["AutoID"] != null && Request.QueryString["AutoID"] != "")
            {
                string EmpCode = Convert.ToString(Request.QueryString["EmpCode"]);
                // Convert.ToInt32 throws FormatException on a non-numeric AutoID.
                int AutoID = Convert.ToInt32(Request.QueryString["AutoID"]);
                // A result of zero means no other record holds this code.
                int result = objEmployee.CheckDuplicateEmployeeCodeupdate(EmpCode, AutoID, Convert.ToBoolean(Session["ApplnMode"]));
                if (result == 0)
                {
                    Response.Clear();
                    Response.Write("Success");
                    // Response.End aborts the request, so the tree check below runs only when
                    // AutoID is missing or empty.
                    Response.End();
                }
                else
                {
                    Response.Clear();
                    Response.Write("Fail");
                    Response.End();
                }
            }
            if (Request.QueryString["EmpCode"] != null && Request.QueryString["EmpCode"] != "")
            {
                gstrEmpCode = Convert.ToString(Request.QueryString["EmpCode"]);
                // A missing TopLevel session value converts to 0.
                int TopLevelID = Convert.ToInt32(Session["TopLevel"]);
                CheckDuplicateCodeId(TopLevelID);
                Response.Clear();
                // Reached only if no level reported a duplicate, because a Fail inside the
                // recursion already ended the response.
                Response.Write("Success");
                Response.End();
            }
        }
        else if (Request.QueryString["EmailID"] != null && Request.QueryString["EmailID"] != "")
        {
            string strEmailID = "";
            string strTag = "";
            int gintAutoID = 0;

            // A missing AutoID converts to 0.
            gintAutoID = Convert.ToInt32(Request.QueryString["AutoID"]);
            strTag = Convert.ToString(Request.QueryString["tag"]);
            strEmailID = Convert.ToString(Request.QueryString["EmailID"]);
            int EmailID = 0;
            EmailID = objEmployee.CheckDuplicateEmailID(strTag, gintAutoID, strEmailID);
            if (EmailID == 0)
            {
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
    private void CheckDuplicateCodeId(int LevelId)
    {
        int result = objEmployee.CheckDuplicateEmployeeCode(gstrEmpCode, LevelId, Convert.ToBoolean(Session["ApplnMode"]));
        // Any positive count at this level ends the response with Fail.
        if (result > 0)
        {
            Response.Clear();
            Response.Write("Fail");
            Response.End();
        }
        else
        {
            // Checks depth-first: each child id is checked in turn and recursion stops at levels
            // without children. Example: top level 1 with children 2 and 3 checks 1, then 2 and
            // its subtree, then 3.
            dsChildLevel = objOrgLevel.selectChildLevel(LevelId);
            if (dsChildLevel.Tables.Count > 0)
            {
                if (dsChildLevel.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drowChild in dsChildLevel.Tables[0].Rows)
                    {
                        CheckDuplicateCodeId(Convert.ToInt32(drowChild["id"]));
                    }
                }
            }
        }
    }

    #endregion PageLoad and Other Events
}
