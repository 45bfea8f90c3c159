/*
 * A popup page that lists the employees eligible for compensation off at the organization level in
 * the session and lets the user pick among them, with all text taken from the session's language
 * resources. Page_Load first checks the session language. If it is missing, the popup reloads its
 * opener and closes itself. If it is present, the page localizes its controls and registers the
 * alert texts for client script. butGo_Click copies the parent level into the current level and
 * calls shiftDataBind, which sets the checkLevel and gcheckParentLevelExist flags that butGo_Click
 * then reads to decide what to show. Paging rebinds through the same method.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Resources;
using System.Data;
using System.Threading;
using System.Globalization;
using System.Reflection;

public partial class Transactions_PopUp_CompensationEntry : Base.BasePage, IRequiresSessionState
{
    /// <summary>
    /// Replaced by the result of SelectEmployee on each bind.
    /// </summary>
    DataSet ds = new DataSet();
    ShiftAllocationEvendata obj = new ShiftAllocationEvendata();
    ResourceManager rm;

    CultureInfo ci;

    /// <summary>
    /// These values live only for one request. shiftDataBind sets them and butGo_Click reads them
    /// right after.
    /// </summary>
    int LevelID;
    Boolean checkLevel = false;
    Boolean gcheckParentLevelExist;
    #region "Properties"

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    #endregion
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        if (!IsPostBack)
        {
            btn_done1.Visible = false;
            // Read only on the first request. Later postbacks carry the value in the posted hidden
            // field.
            hdnTxtField.Value = Request.QueryString["Txt"].ToString();
        }
        //Display Text based on Selected Language
        if (Session["Session_ActiveLanguage"] == null)
        {
            // Without a session language no text can be looked up. The popup reloads its opener
            // and closes, and Response.End stops the rest of the page.
            String script = "<script language=\"javascript\">";
            script += "opener.focus();";
            script += "opener.location.href = opener.location;";
            script += "self.close();";
            script += "</script>";
            Response.Write(script);
            Response.End();
            return;
        }
        else
        {
            String strCurrentLang;

            strCurrentLang = Convert.ToString(Session["Session_ActiveLanguage"]);
            // The resource set is named by the language string and loaded from the
            // App_GlobalResources assembly. Lookups use the thread's current culture.
            rm = new ResourceManager(strCurrentLang, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            // The Direction resource sets the form's text direction for the language.
            aspnetForm.Attributes.CssStyle.Add("Direction", rm.GetString("Direction", ci));
            LoadStrings(ci);

            //Java Script Confirmation message for Delete,Restore,Select Any Item
            String strscript = "";
            strscript += "<script language='javascript'>";
            // The last two texts are fetched without ci, so they resolve against the current UI
            // culture.
            strscript += "SetAlertMessages_DeleteRestore('" + rm.GetString("Alert_ConfirmDelete", ci) + "','" + rm.GetString("Alert_SelectItemsToDelete", ci) + "','" + rm.GetString("Alert_ConfirmDeletePermanent", ci) + "','" + rm.GetString("Alert_Areyousuretorestore", ci) + "','" + rm.GetString("Alert_SelectItemsToRestore", ci) + "','" + rm.GetString("Alert_SelectItemToForwarded") + "','" + rm.GetString("Alert_SelectItemToApproved") + "');";
            strscript += "</script>";
            this.Page.RegisterStartupScript("SetAlertMessages", strscript);
        }

    }
    #region "Shift DataBind"
    private void LoadStrings(CultureInfo ci)
    { 
        butGo.Text = rm.GetString("btn_Go", ci);
        btn_done1.Text = rm.GetString("btn_Ok", ci);
        // Columns 1 and 2 are the employee id and name columns.
        grv_Shift.Columns[1].HeaderText = rm.GetString("email_EmployeeId", ci);
        grv_Shift.Columns[2].HeaderText = rm.GetString("email_EmployeeName", ci);
    }
    public void shiftDataBind()
    {
        LevelID = Convert.ToInt32(Session["currentSession"]);
        // Convert.ToInt32 returns 0 for a null session value, so a missing level also takes this
        // branch. In that case the grid is emptied and an alert is shown.
        if (LevelID == 0)
        {
            grv_Shift.DataSourceID = "";
            grv_Shift.DataBind();
            String strscript = "<script language='javascript'>";
            strscript = strscript + "alert('" + rm.GetString("Alert_Selectallorganizationlevels", ci) + "');";
            strscript += "</script>";
            this.Page.RegisterStartupScript("Display Message", strscript);
            // Tells butGo_Click that the alert has already been registered.
            checkLevel = true;
            btn_done1.Visible = false;
        }
        else
        {

            Rpt_Common rptCommon = new Rpt_Common();
            string result = "";
            // getNodes turns the level and the user's level rights into the node string that
            // SelectEmployee filters on.
            result = rptCommon.getNodes(LevelID, Convert.ToString(Session["LevelRights"]));

            ds = obj.SelectEmployee(Convert.ToInt32(Session["EmpAutoID"]), result, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), Convert.ToInt32(Session["currentSession"]));

            DataTable dt = new DataTable();
            // Keeps only rows whose CompOff_Eligible is true. ToTable then copies the filtered
            // view into a new table.
            ds.Tables[0].DefaultView.RowFilter = "CompOff_Eligible=True";
            dt = ds.Tables[0].DefaultView.ToTable();
            if (dt.Rows.Count > 0)
            {
                grv_Shift.DataSource = dt;
                grv_Shift.DataBind();
                grv_Shift.Visible = true;
                gcheckParentLevelExist = true;
                btn_done1.Visible = true;
            }
            else
            {
                // Nothing is hidden here. butGo_Click hides the grid and alerts, but the paging
                // path leaves the grid as it was.
                gcheckParentLevelExist = false;
            }
            lbl_Error.Text = "";
        }
    }
    #endregion

    /// <summary>
    /// Ticks the row checkbox of each employee whose id is in the comma-separated
    /// Session["EmployeeIds"]. Each matched id is blanked in the session list so later calls do not
    /// match it again. For example, "5,7,9" with row 7 found becomes "5,,9".
    /// </summary>
    public void CheckEmployeeId_CheckBox()
    {
        string a = "";
        a = (string)Session["EmployeeIds"];

        char[] delimiter = new char[] { ',' };
        string[] EmpId = a.Split(delimiter);
        foreach (GridViewRow row in grv_Shift.Rows)
        {
            string EmpID = ((Label)row.FindControl("lbl_EmpId")).Text.ToString();
            string[] EmpID1 = EmpId;
            for (int j = 0; j < EmpID1.Length; j++)//assign the array using index.
            {
                string p = EmpID1[j];

                if (p == EmpID)
                {
                    HtmlInputCheckBox chk = (HtmlInputCheckBox)row.FindControl("deletethis");
                    if (chk != null)
                    {
                        chk.Checked = true;
                        // Matching entries become empty strings and the commas stay, so the
                        // positions of the other ids are kept.
                        a = String.Join(",", Array.ConvertAll<string, string>(a.Split(delimiter), delegate(string s) { return s == EmpID ? "" : s; }));
                        Session["EmployeeIds"] = a;

                    }
                }
            }
        }
    }

    #region "Buttons"

    protected void butGo_Click(object sender, EventArgs e)
    {
        // A new search clears the remembered selection and uses the parent level as the current
        // level.
        Session["EmployeeIds"] = "";
        Session["currentSession"] = Session["parentLevelId"];
        shiftDataBind();
        // Empty on purpose: shiftDataBind has already shown the level alert and hidden the button.
        if (checkLevel == true)
        { }

        else if (gcheckParentLevelExist == true)
        {

            grv_Shift.Visible = true;
            btn_done1.Visible = true;

        }
        else
        {
            btn_done1.Visible = false;
            String strscript = "<script language='javascript'>";
            strscript = strscript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strscript += "</script>";
            this.Page.RegisterStartupScript("Display Message", strscript);
            grv_Shift.Visible = false;
        }
    }


    #endregion

    #region " Grid View Events "
    protected void grv_Shift_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Row index 0 is the first data row of the page being bound. Its radio button is
        // preselected and its value is copied to the hidden field, so a default employee is always
        // chosen.
        if (e.Row.RowIndex == 0)
        {
            HtmlInputRadioButton rdb = new HtmlInputRadioButton();
            rdb = ((HtmlInputRadioButton)e.Row.FindControl("rdbID"));
            rdb.Checked = true;
            hdnEmployeeCodeId.Value = rdb.Value;
        }
    }

    protected void grv_Shift_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The new page index must be set before rebinding, otherwise the old page is shown again.
        grv_Shift.PageIndex = e.NewPageIndex;
        shiftDataBind();
    }

    #endregion
}
