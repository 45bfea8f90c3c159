/*
 * Runs a popup page where the user searches employees under an organisation level, ticks them
 * across grid pages, and collects their email addresses into a ';'-separated recipient box, which
 * is then copied into the TO or CC field of the parent window. Go reads the level from session,
 * queries employees and caches the result set. Paging and the check boxes keep the ticked employee
 * codes from pages not currently shown in Session["EmployeeIds"] as a comma-separated list. Add
 * turns the cached rows matching those ticks, or every row when the header box is ticked, into
 * addresses, and OK validates each address before writing the list to the parent and hiding the
 * modal. Go initialises Session["EmployeeIds"], which the paging, check-all and Add handlers
 * dereference.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.OleDb;
using System.Net.Mail;
using System.Data.Sql;
using System.Configuration.Provider;
using System.Web.UI.WebControls.Expressions;
using AjaxControlToolkit;
using System.Windows;
using System.Collections.Generic;

public class Transactions_GetEmailIds : Base.BasePage
{
    protected HtmlLink stylebootstrap;
    protected HtmlLink stylefontawesome;
    protected HtmlLink styleAdminLTE;
    protected HtmlLink stylecustom;
    protected HtmlLink stylefonts;
    protected HtmlLink styleselect2;
    protected HtmlLink styleGrid;
    protected HtmlLink styleAutocomp;
    protected ScriptManager scViewShiftallocation;
    protected Label lblError;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lblEmployeeName;
    protected TextBox txtEmployeeName;
    protected AutoCompleteExtender acEmployeeName;
    protected Label lblEmployeeCode;
    protected TextBox txtEmployeeCode;
    protected AutoCompleteExtender acEmployeeId;
    protected UserControls_TA_uc_OrgLevelFilter_Updated TA_uc_OrgLevel_Filter1;
    protected PlaceHolder PlaceHolder1;
    protected LinkButton btn_Go;
    protected GridView grv_Employee;
    protected HtmlGenericControl Grid;
    protected LinkButton btnAddCC;
    protected TextBox txtAddCC;
    protected LinkButton btn_Ok;
    protected System.Web.UI.WebControls.Button btn_Back;
    protected HtmlForm aspnetForm;
    protected HtmlGenericControl Tran_htmlGetEmail;

    /// <summary>
    /// These helpers supply the level-node lookup, the employee email query and the group level
    /// rights used by the handlers below.
    /// </summary>
    Rpt_Common rptcommon = new Rpt_Common();
    EmployeeEventData objEmployeeEventData = new EmployeeEventData();
    userRightsEventData objClass = new userRightsEventData();

    /// <summary>
    /// rm is rebuilt on every request from the session language, first in loadcss and again in
    /// Page_Load, and it supplies every localised label and alert text.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// A new page instance is created for each request, so these flags start fresh on every
    /// postback. Page_Load sets gblnCheckRecordExists to true, and EmployeeDataBind clears it or
    /// sets gblnCheckLevel for btn_Go_Click to read.
    /// </summary>
    int gintLevelID = 0; bool gblnCheckRecordExists; bool gblnCheckLevel;

    protected override void Page_Load(object sender, EventArgs e)
    {
        this.Session.LCID = 1033;
        base.Page_Load(sender,e);
        loadcss();
        // A missing language is treated as an expired session: the script alerts and hides the
        // parent's modal, and the early return skips label loading and all later setup.
        if (Session["Session_ActiveLanguage"] == null)
        {
            string script = "<script language='javascript' type='text/javascript'>";
            script += "alert('Session Expired...');parent.$('#myModal').modal('hide');";
            script += " </script>";
            RegisterStartupScript("closeScript1", script);
            return;
        }
        else
        {
            string strCurLang = Session["Session_ActiveLanguage"].ToString();
            rm = new System.Resources.ResourceManager(strCurLang, Assembly.Load("App_GlobalResources"));
            aspnetForm.Attributes.CssStyle.Add("Direction", rm.GetString("Direction", ci));
            ci = Thread.CurrentThread.CurrentCulture;
            LoadStrings(ci);

            // First-load setup only; on postbacks the level rights and button text are kept from
            // this first request through session and view state.
            if (!IsPostBack)
            {
                // The page needs a MailType query value, because ToString on a missing value
                // throws. The value is JavaScript-encoded before it is passed to the client
                // function GetEmailList.
                string MailType = Request.QueryString["MailType"].ToString();
                string script = "<script language='javascript' type='text/javascript'>";
                script += "GetEmailList('" + HttpUtility.JavaScriptStringEncode(MailType.ToString()) + "');";
                script += " </script>";
                RegisterStartupScript("setScript", script);

                // Any MailType other than "CC" is treated as TO, both here and in btn_Ok_Click.
                if (Request.QueryString["MailType"] == "CC")
                {
                    btnAddCC.Text = "&nbsp;&nbsp;Add CC";
                }
                else
                {
                    btnAddCC.Text = "&nbsp;&nbsp;Add TO";
                }
                Session["SelectAllStatus"] = null;

                DataSet ds = new DataSet();
                ds = objClass.SelectLevelRights(Convert.ToInt32(Session["userGroup_Id"]));
                // Defaults to "0" and is overwritten only when the user group's first rights row
                // has a non-null LevelId; getNodes later receives this value.
                Session["LevelRights"] = "0";

                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            if (ds.Tables[0].Rows[0]["LevelId"] != DBNull.Value)
                            {
                                string LevelRights = Convert.ToString(ds.Tables[0].Rows[0]["LevelId"]);
                                Session["LevelRights"] = LevelRights;
                            }
                        }
                    }
                }
            }
            // Reset on every request so that only a bind which finds no rows, or no level, can
            // make it false.
            gblnCheckRecordExists = true;
            // The back button closes the window purely on the client; returning false stops the
            // postback.
            btn_Back.Attributes.Add("onclick", "window.close();return false;");
            
        }
    }

    protected void btn_Go_Click(object sender, EventArgs e)
    {
        // A new search drops all ticks held from earlier pages. The value in
        // Session["parentLevelId"] at click time becomes the level that every later bind and Add
        // uses.
        Session["EmployeeIds"] = string.Empty;
        Session["currentSession"] = Session["parentLevelId"];
        Session["parentLevelId"] = null;
        Session["SelectAllStatus"] = null;
        grv_Employee.PageIndex = 0;
        EmployeeDataBind();
        // When no level was chosen, EmployeeDataBind has already shown its own alert, so nothing
        // more is done. When rows exist, OK is shown. Otherwise the grid is hidden and a
        // no-records alert is written.
        if (gblnCheckLevel)
        {
           
        }
        else if (gblnCheckRecordExists)
        {
            btn_Ok.Visible = true;
        }
        else
        {
            Grid.Visible = false;
            string script = "<script language='javascript'>";
            script += "alert('" + rm.GetString("DeletionRecordAlert", ci) + "');";
            script += "</script>";
            Response.Write(script);
        }
    }


    /// <summary>
    /// Sets the page direction from the "Direction" resource and points each stylesheet link at its
    /// right-to-left variant only when the language resource is "Resources.Resource_AR". It runs
    /// before the session check in Page_Load.
    /// </summary>
    private void loadcss()
    {
        # region "Theme"
        string cultureName = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(cultureName, Assembly.Load("App_GlobalResources"));
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;

        Tran_htmlGetEmail.Attributes.Add("dir", rm.GetString("Direction", ci));

        if (cultureName == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styleselect2.Href = "../plugins/select2/select2.min-rtl.css";
            styleGrid.Href = "../bootstrap/css/GridView-rtl.css";
            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew-rtl.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            styleGrid.Href = "../bootstrap/css/GridView.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styleselect2.Href = "../plugins/select2/select2.min-rtl.css";
            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew.css";
        }
        # endregion
    }



    /// <summary>
    /// An employee row whose email label is empty gets a disabled check box with a tooltip, so it
    /// cannot be ticked on its own; the check-all handler also skips such rows.
    /// </summary>
    protected void grv_Employee_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chkChecked = (CheckBox)e.Row.Cells[0].FindControl("deletethis");
            string EmailId = Convert.ToString(((Label)e.Row.Cells[0].FindControl("lbl_EmailId")).Text);
            if (EmailId == string.Empty)
            {
                chkChecked.Enabled = false;
                chkChecked.ToolTip = "No Email Id for this Employee";
            }
            else
            {
                chkChecked.Enabled = true;
                chkChecked.ToolTip = string.Empty;
            }
        }
    }


    /// <summary>
    /// Loads employees for the level in Session["currentSession"], filtered by the name and code
    /// text boxes. On success it caches the row count and the DataSet in session for the checking
    /// and Add handlers. Session["GradeLevel"] must be set, because it is dereferenced here.
    /// </summary>
    public void EmployeeDataBind()
    {
        DataSet dsEmployees = new DataSet();
        string strNodes = string.Empty;

        gintLevelID = Convert.ToInt32(Session["currentSession"]);

        if (gintLevelID != 0)
        {
            strNodes = rptcommon.getNodes(gintLevelID, Convert.ToString(Session["LevelRights"]));
            lblError.Text = string.Empty;
        }
        else
        {
            // With no level chosen, the grid is rebound and hidden, an alert is written, and
            // gblnCheckLevel tells btn_Go_Click that the alert has already been shown.
            grv_Employee.DataSourceID = string.Empty;
            grv_Employee.DataBind();
            Grid.Visible = false;
            string script = "<script language='javascript'>";
            script += "alert('" + rm.GetString("Alert_SelectOrganizationlevel1", ci) + "');";
            script += "</script>";
            Response.Write(script);
            gblnCheckLevel = true;
            gblnCheckRecordExists = false;
            return;
        }

        // The role argument is always the fixed "SuperAdmin"; node filtering comes from strNodes,
        // which is built from the level and the rights in Session["LevelRights"].
        dsEmployees = objEmployeeEventData.SelectEmployeeEmailId(strNodes,txtEmployeeName.Text,txtEmployeeCode.Text,"SuperAdmin",Session["GradeLevel"].ToString());
        if (dsEmployees.Tables.Count > 0)
        {
            if (dsEmployees.Tables[0].Rows.Count > 0)
            {
                grv_Employee.DataSource = dsEmployees;
                grv_Employee.DataBind();
                // TotalEmployees is the full result count across all pages;
                // grv_Check_CheckedChanged compares the ticks on the current page against it.
                Session["TotalEmployees"] = dsEmployees.Tables[0].Rows.Count;
                Session["dsEmployees"] = dsEmployees;
                Grid.Visible = true;
            }
            else
            {
                Session["dsEmployees"] = null;
                btn_Ok.Visible = false;
                gblnCheckRecordExists = false;
            }
        }
        else
        {
            gblnCheckRecordExists = false;
        }

        // Rebinding recreates the header row, so the header check box is restored here from the
        // saved select-all state.
        if (Session["SelectAllStatus"] != null)
        {
            CheckBox chkGrid = new CheckBox();
            chkGrid = (CheckBox)grv_Employee.HeaderRow.Cells[0].FindControl("checkall");
            chkGrid.Checked = Convert.ToBoolean(Session["SelectAllStatus"]);
        }
    }


    /// <summary>
    /// Handles the header check box. Ticking it adds the codes of every result row not on the
    /// current page to the held list and ticks the current page's rows. Unticking it empties the
    /// held list and unticks the rows.
    /// </summary>
    protected void grv_CheckAll_CheckedChanged(object sender, EventArgs e)
    {
        CheckBox chkGrid = new CheckBox();
        chkGrid = (CheckBox)grv_Employee.HeaderRow.Cells[0].FindControl("checkall");
        Session["SelectAllStatus"] = chkGrid.Checked;

        string strEmpIds = string.Empty;
        // The ids from other pages include employees without an email address; btnAddCC_Click
        // later skips their empty addresses.
        if (chkGrid.Checked == true)
        {
            strEmpIds = GetEmployeeIdsInOtherPagesOfGrid();
            if (Session["EmployeeIds"].ToString() == string.Empty)
            {
                Session["EmployeeIds"] = strEmpIds;
            }
            else
            {
                if (strEmpIds != string.Empty)
                {
                    Session["EmployeeIds"] = Session["EmployeeIds"] + "," + strEmpIds;
                }
            }
        }
        else
        {
            Session["EmployeeIds"] = string.Empty;
        }

        // Only rows with an email address follow the header box, matching the check boxes disabled
        // in RowDataBound.
        foreach (GridViewRow dr in grv_Employee.Rows)
        {
            string EmailId = Convert.ToString(((Label)dr.Cells[0].FindControl("lbl_EmailId")).Text);
            if (EmailId != string.Empty)
            {
                chkGrid = (CheckBox)dr.Cells[0].FindControl("deletethis");
                chkGrid.Checked = ((CheckBox)sender).Checked;
 
            }
        }
    }


    /// <summary>
    /// Handles a single row's check box and decides whether the header box should now appear
    /// ticked. Any single change clears the saved select-all state, so paging no longer restores it
    /// from session.
    /// </summary>
    protected void grv_Check_CheckedChanged(object sender, EventArgs e)
    {
        string strEmpIds = string.Empty;
        int gintCheckedcnt = 0;
        int j = grv_Employee.PageSize;
        int gintpagecount = grv_Employee.PageCount;
        bool blnCheckList = false;
        Session["SelectAllStatus"] = null;
        CheckBox chkGrid = new CheckBox();
        CheckBox chkGrid1 = new CheckBox();
        chkGrid1 = (CheckBox)grv_Employee.HeaderRow.Cells[0].FindControl("checkall");
        

        // Unticking any row always unticks the header box, and the held list is left unchanged.
        if (((CheckBox)sender).Checked == false)
        {
            chkGrid1.Checked = false;
        }
        else
        {
            // Counts ticks on the current page only; ticks on other pages are known only through
            // Session["EmployeeIds"].
            foreach (GridViewRow dr in grv_Employee.Rows)
            {
                chkGrid = (CheckBox)dr.Cells[0].FindControl("deletethis");
                if (chkGrid.Checked == true)
                    gintCheckedcnt++;
            }

            // When every result fits on this page and all are ticked, the header box is ticked
            // directly.
            if (Convert.ToInt32(Session["TotalEmployees"].ToString()) == gintCheckedcnt)
            {
                chkGrid1.Checked = true;
            }
            else if (gintCheckedcnt > 0 && Convert.ToInt32(Session["TotalEmployees"].ToString()) > gintCheckedcnt && Convert.ToInt32(Session["TotalEmployees"].ToString()) > j)
            {
                // With several pages, the header is ticked only if this page is fully ticked and
                // the held list equals every other page's codes. Both lists are sorted and
                // compared element by element, so order does not matter but the lengths must match
                // exactly.
                if (gintCheckedcnt == j)
                {
                    if (Session["EmployeeIds"] != null || Session["EmployeeIds"].ToString() != string.Empty)
                    {
                        strEmpIds = GetEmployeeIdsInOtherPagesOfGrid();
                        char[] splitchar = { ',' };
                        string[] arrEmployeeIds = Session["EmployeeIds"].ToString().Split(splitchar);
                        string[] arrEmpIds = strEmpIds.Split(splitchar);
                        Array.Sort(arrEmployeeIds);
                        Array.Sort(arrEmpIds);
                        if (arrEmployeeIds.Length == arrEmpIds.Length)
                        {
                            for (int i = 0; i < arrEmpIds.Length; i++)
                            {
                                if (arrEmployeeIds[i] != arrEmpIds[i])
                                {
                                    blnCheckList = false;
                                    break;
                                }
                                blnCheckList = true;
                            }
                        }
                        if (blnCheckList == true)
                        {
                            chkGrid1.Checked = true;
                        }
                    }
                }
                else if (grv_Employee.PageIndex == gintpagecount - 1)
                {
                    // Rows expected on the last page. For example, 23 employees with a page size
                    // of 10 give 3 pages, and 23 - 10 * 2 = 3, so all 3 rows there must be ticked
                    // before the comparison runs.
                    int Totalrecords = Convert.ToInt32(Session["TotalEmployees"].ToString()) - (j * (gintpagecount - 1));
                    if (gintCheckedcnt == Totalrecords)
                    {
                        if (Session["EmployeeIds"] != null || Session["EmployeeIds"].ToString() != string.Empty)
                        {
                            strEmpIds = GetEmployeeIdsInOtherPagesOfGrid();
                            char[] splitchar = { ',' };
                            string[] arrEmployeeIds = Session["EmployeeIds"].ToString().Split(splitchar);
                            string[] arrEmpIds = strEmpIds.Split(splitchar);
                            Array.Sort(arrEmployeeIds);
                            Array.Sort(arrEmpIds);
                            if (arrEmployeeIds.Length == arrEmpIds.Length)
                            {
                                for (int i = 0; i < arrEmpIds.Length; i++)
                                {
                                    if (arrEmployeeIds[i] != arrEmpIds[i])
                                    {
                                        blnCheckList = false;
                                        break;
                                    }
                                    blnCheckList = true;
                                }
                            }
                            if (blnCheckList == true)
                            {
                                chkGrid1.Checked = true;
                            }
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Re-runs the employee query with the current level, rights and filter text, then returns a
    /// comma-separated list of Employee_Code_Id values for rows not shown on the grid's current
    /// page. It returns an empty string when every row is on this page. The text boxes are read as
    /// they are on this postback.
    /// </summary>
    protected string GetEmployeeIdsInOtherPagesOfGrid()
    {
        Rpt_Common rptcommon = new Rpt_Common();
        DataSet dsEmployees = new DataSet();
        string strNodes = string.Empty;
        string EmpId = string.Empty;
        string strEmployeIds = string.Empty;

        // This also updates the gintLevelID field shared with EmployeeDataBind.
        gintLevelID = Convert.ToInt32(Session["currentSession"]);

        if (gintLevelID != 0)
            strNodes = rptcommon.getNodes(gintLevelID, Convert.ToString(Session["LevelRights"]));

        dsEmployees = objEmployeeEventData.SelectEmployeeEmailId(strNodes,txtEmployeeName.Text,txtEmployeeCode.Text, "SuperAdmin", Session["GradeLevel"].ToString());
        

        // Each result row is matched against the rendered rows by the lbl_EmpId label text, so the
        // cost grows with result count times page size.
        foreach (DataRow dr in dsEmployees.Tables[0].Rows)
        {
            bool blnOnCurrentPage = false;
            foreach (GridViewRow drows in grv_Employee.Rows)
            {
                EmpId = ((Label)drows.FindControl("lbl_EmpId")).Text.ToString();
                if (EmpId == dr["Employee_Code_Id"].ToString())
                {
                    blnOnCurrentPage = true;
                    break;
                }
            }

            if (blnOnCurrentPage)
                continue;

            if (strEmployeIds == string.Empty)
            {
                strEmployeIds = dr["Employee_Code_Id"].ToString();
            }
            else
            {
                strEmployeIds = strEmployeIds + "," + dr["Employee_Code_Id"].ToString();
            }
        }
        return strEmployeIds;
    }


    /// <summary>
    /// Before the grid moves to a new page, the codes ticked on the page being left are appended to
    /// the held list. After rebinding, the codes that belong to the new page are moved back onto
    /// its check boxes. Collecting must happen before EmployeeDataBind, because rebinding replaces
    /// grv_Employee.Rows.
    /// </summary>
    protected void grv_Employee_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        CheckBox chkGrid = new CheckBox();
        string strEmpIds = string.Empty;
        grv_Employee.EnableViewState = true;
        // Rows are read from the old page here, because PageIndex has not been changed yet.
        foreach (GridViewRow dr in grv_Employee.Rows)
        {
            chkGrid = (CheckBox)dr.Cells[0].FindControl("deletethis");
            if (chkGrid.Checked == true)
            {
                if (strEmpIds == string.Empty)
                {
                    strEmpIds = ((Label)dr.FindControl("lbl_EmpId")).Text.ToString();
                }
                else
                {
                    strEmpIds = strEmpIds + "," + ((Label)dr.FindControl("lbl_EmpId")).Text.ToString();
                }
            }
        }
        // Codes are appended without checking for duplicates; CheckEmployeeId_CheckBox removes
        // only the first match of each code on the new page.
        if (Session["EmployeeIds"].ToString() == string.Empty)
        {
            Session["EmployeeIds"] = strEmpIds;
        }
        else
        {
            if (strEmpIds != string.Empty)
            {
                Session["EmployeeIds"] = Session["EmployeeIds"] + "," + strEmpIds;
            }
        }

        CheckBox chkGrid1 = new CheckBox();
        chkGrid1 = (CheckBox)grv_Employee.HeaderRow.Cells[0].FindControl("checkall");

        // Sets the header box on the old header row; EmployeeDataBind sets it again on the rebuilt
        // header from the same session value.
        if (Session["SelectAllStatus"] != null)
        {
            chkGrid1.Checked = Convert.ToBoolean(Session["SelectAllStatus"]);
        }

        grv_Employee.PageIndex = e.NewPageIndex;
        EmployeeDataBind();

        // Must run after the rebind so that it ticks the new page's rows and takes their codes out
        // of the held list.
        CheckEmployeeId_CheckBox();
    }


    /// <summary>
    /// Ticks each row on the current page whose code appears in Session["EmployeeIds"] and removes
    /// that code from the list. This keeps the list limited to ticked codes on pages not currently
    /// shown. Session["EmployeeIds"] must be a string, because its Length is read.
    /// </summary>
    public void CheckEmployeeId_CheckBox()
    {
        CheckBox chkGrid = new CheckBox();
        string strEmpIds = string.Empty;
        strEmpIds = (string)Session["EmployeeIds"];
        int Len = strEmpIds.Length;
        char[] splitchar = { ',' };
        // arrEmpIds is split once and not updated as codes are removed; only the string strEmpIds
        // and Len track the removals.
        string[] arrEmpIds = strEmpIds.Split(splitchar);
        foreach (GridViewRow dr in grv_Employee.Rows)
        {
            string EmpId = ((Label)dr.FindControl("lbl_EmpId")).Text.ToString();
            for (int i = 0; i < arrEmpIds.Length; i++)
            {
                string Empid1 = arrEmpIds[i];
                if (Empid1 == EmpId)
                {
                    chkGrid = (CheckBox)dr.Cells[0].FindControl("deletethis");
                    chkGrid.Checked = true;
                    int intIndexValue = EmpId.Length;
                    // Removes the code together with one comma. In "5,7,9", code "7" matches ",7,"
                    // at index 1, and Remove(1, 2) leaves "5,9". In "7,9" it matches "7," at index
                    // 0, leaving "9". In "5,7" the match ",7" ends at Len 3, and Substring(0, 1)
                    // leaves "5".
                    if (Len > intIndexValue)
                    {
                        // Only a whole comma-bounded code is matched, so code "7" does not match
                        // inside "17".
                        int indexvalue = strEmpIds.IndexOf("," + Empid1 + ",");
                        if (indexvalue != -1)
                        {
                            strEmpIds = strEmpIds.Remove(indexvalue, intIndexValue + 1);
                        }
                        else if (strEmpIds.IndexOf(Empid1 + ",") != -1 && strEmpIds.IndexOf(Empid1 + ",") == 0)
                        {
                            strEmpIds = strEmpIds.Remove(0, intIndexValue + 1);
                        }
                        else if (strEmpIds.IndexOf("," + Empid1) != -1 && strEmpIds.IndexOf("," + Empid1) + intIndexValue + 1 == Len)
                        {
                            strEmpIds = strEmpIds.Substring(0, Len - (intIndexValue + 1));
                        }
                    }
                    else
                    {
                        // The list is no longer than this code, so it can only be the code itself,
                        // and replacing it leaves an empty list.
                        strEmpIds = strEmpIds.Replace(EmpId, "");
                    }
                    // Len and the session value are refreshed after each removal, so the next
                    // row's position checks use the shortened list.
                    Len = strEmpIds.Length;
                    Session["EmployeeIds"] = strEmpIds;
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Fills the field labels and button captions from the session language's resources. The button
    /// captions are prefixed with two non-breaking spaces.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeCode.Text = rm.GetString("email_EmployeeId", ci);
        btn_Go.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Go", ci);
        btn_Ok.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Ok", ci);
        btn_Back.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
    }

    /// <summary>
    /// Adds addresses to the recipient box. The existing text is kept, and empty addresses and
    /// exact repeats are skipped. It does nothing unless the grid is visible, and it uses the
    /// DataSet cached by the last successful bind.
    /// </summary>
    protected void btnAddCC_Click(object sender, EventArgs e)
    {
        if (Grid.Visible)
        {
            Rpt_Common rptcommon = new Rpt_Common();
            CheckBox chkGrid = new CheckBox();
            CheckBox chkGrid1 = new CheckBox();
            DataSet ds = new DataSet();
            int Id = 0, mailcnt = 0;
            string strempid = string.Empty;
            string free = string.Empty;
            string nodes = string.Empty;
            string Recipients = string.Empty;
            // Existing text, including anything typed by hand, is kept as the starting list.
            Recipients = txtAddCC.Text;
            string Empids = Session["EmployeeIds"].ToString();
            char[] Spliteemails = { ',' };
            string[] Empidarr = Empids.Split(Spliteemails);
            gintLevelID = Convert.ToInt32(Session["currentSession"]);
            if (gintLevelID != 0)
                nodes = rptcommon.getNodes(gintLevelID, Convert.ToString(Session["LevelRights"]));

            // If no DataSet is cached, ds stays an empty new DataSet, and reading its first table
            // fails.
            if (Session["dsEmployees"] != null)
            {
                ds = (DataSet)Session["dsEmployees"];
            }
            int rwcount = ds.Tables[0].Rows.Count;
            chkGrid1 = (CheckBox)grv_Employee.HeaderRow.Cells[0].FindControl("checkall");
            // A ticked header box means the whole result, across all pages, is selected, so every
            // cached row is used instead of the individual ticks.
            if (chkGrid1.Checked == true)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    Id = Convert.ToInt32(dr["Employee_Id"].ToString());
                    strempid = dr["Employee_Code_Id"].ToString();
                    string EmpName = dr["Employee Name"].ToString();
                    string EmailId = dr["EmailId"].ToString();
                    if (EmailId != string.Empty)
                    {
                        if (Recipients == string.Empty)
                        {
                            Recipients = EmailId;
                        }
                        else
                        {
                            // An address is skipped when it exactly matches a ';'-separated entry
                            // already in the text, so an address repeated across the current page
                            // and the held list is added only once.
                            if (Array.IndexOf(Recipients.Split(';'), EmailId) < 0)
                            {
                                Recipients = Recipients + ";" + EmailId;   
                            }
                        }
                    }                            
                }
            }
            else
            {
                // Without select-all, the current page's ticked rows are used first. Their codes
                // are looked up in the cached rows to find each address.
                foreach (GridViewRow dr in grv_Employee.Rows)
                {
                    chkGrid = (CheckBox)dr.Cells[0].FindControl("deletethis");
                    if (chkGrid.Checked == true)
                    {
                        string EmpId = ((Label)dr.FindControl("lbl_EmpId")).Text.ToString();
                        for (int i = 0; i < rwcount; i++)
                        {
                            if (ds.Tables[0].Rows[i]["Employee_Code_Id"].ToString() == EmpId)
                            {
                                Id = Convert.ToInt32(ds.Tables[0].Rows[i]["Employee_Id"].ToString());
                                strempid = ds.Tables[0].Rows[i]["Employee_Code_Id"].ToString();
                                
                                string EmpName = ds.Tables[0].Rows[i]["Employee Name"].ToString();
                                string EmailId = ds.Tables[0].Rows[i]["EmailId"].ToString();
                                if (EmailId != string.Empty)
                                {
                                    if (Recipients == string.Empty)
                                    {
                                        Recipients = EmailId;
                                    }
                                    else
                                    {
                                        if (Array.IndexOf(Recipients.Split(';'), EmailId) < 0)
                                        {
                                            Recipients = Recipients + ";" + EmailId;
                                        }
                                    }
                                }                                
                            }
                        }
                    }
                }

                //Based on EmployeeIds
                for (int x = 0; x < Empidarr.Length; x++)
                {
                    // Next, the held codes from other pages are resolved against the cached rows.
                    // Codes not in the cache, such as the empty string from an empty list, match
                    // nothing.
                    free = Empidarr[x];
                    for (int m = 0; m < rwcount; m++)
                    {
                        if (ds.Tables[0].Rows[m]["Employee_Code_Id"].ToString() == free)
                        {
                            Id = Convert.ToInt32(ds.Tables[0].Rows[m]["Employee_Id"].ToString());
                            strempid = ds.Tables[0].Rows[m]["Employee_Code_Id"].ToString();
                            string EmpName = ds.Tables[0].Rows[m]["Employee Name"].ToString();
                            string EmailId = ds.Tables[0].Rows[m]["EmailId"].ToString();
                            if (EmailId != string.Empty)
                            {
                                if (Recipients == string.Empty)
                                {
                                    Recipients = EmailId;
                                }
                                else
                                {
                                    if (Array.IndexOf(Recipients.Split(';'), EmailId) < 0)
                                    {
                                        Recipients = Recipients + ";" + EmailId;
                                    }
                                }
                            }                            
                        }
                    }
                }
            }

            txtAddCC.Text = Recipients;
        }
    }


    /// <summary>
    /// Validates the recipient box and copies it to the parent window. Each ';'-separated piece is
    /// tested against the address pattern. Empty pieces are dropped, and the first non-empty piece
    /// that fails stops the handler with an alert, so nothing is sent to the parent.
    /// </summary>
    protected void btn_Ok_Click(object sender, EventArgs e)
    {
        string[] Splitemails;
        if (txtAddCC.Text != string.Empty)
        {
            string strEmail = string.Empty;
            Splitemails = txtAddCC.Text.Split(';');
            foreach (string email in Splitemails)
            {
                if (!Regex.IsMatch(email, @"^((?>[a-zA-Z\d!#$%&'*+\-/=?^_`{|}~]+\x20*|'((?=[\x01-\x7f])[^'\\]|\\[\x01-\x7f])*'\x20*)*(?<angle><))?((?!\.)(?>\.?[a-zA-Z\d!#$%&'*+\-/=?^_`{|}~]+)+|'((?=[\x01-\x7f])[^'\\]|\\[\x01-\x7f])*')@(((?!-)[a-zA-Z\d\-]+(?<!-)\.)+[a-zA-Z]{2,}|\[(((?(?<!\[)\.)(25[0-5]|2[0-4]\d|[01]?\d?\d)){4}|[a-zA-Z\d\-]*[a-zA-Z\d]:((?=[\x01-\x7f])[^\\\[\]]|\\[\x01-\x7f])+)\])(?(angle)>)$"))
                {
                    // Both outcomes skip empty pieces, so a trailing ';' never triggers the
                    // invalid-address alert.
                    if (email != string.Empty)
                    {
                        string script = "<script language='javascript' type='text/javascript'>";
                        script += "alert('" + rm.GetString("Alert_InvalidEmail", ci) + " -  " + HttpUtility.JavaScriptStringEncode(email) + "');";
                        script += " </script>";
                        RegisterStartupScript("Incorrect", script);
                        return;
                    }
                }
                else
                {
                    if (email != string.Empty)
                    {
                        if (strEmail == string.Empty)
                        {
                            strEmail = email;
                        }
                        else
                        {
                            strEmail = strEmail + ";" + email;
                        }
                    }
                }
            }
            txtAddCC.Text = strEmail;
        }
        
        string reloadScript = "<script language=\"javascript\">";
        // The cleaned text is JavaScript-encoded and written into the parent's CC or TO text box
        // by its client id. An empty box clears that field.
        if (Request.QueryString["MailType"] == "CC")
        {
            reloadScript = reloadScript + "{window.top.parent.document.getElementById('ctl00_BodyContentPH_txtApprovalCC').value='" + HttpUtility.JavaScriptStringEncode(txtAddCC.Text) + "';}";
        }
        else
        {
            reloadScript = reloadScript + "{window.top.parent.document.getElementById('ctl00_BodyContentPH_txtApprovalTO').value='" + HttpUtility.JavaScriptStringEncode(txtAddCC.Text) + "';}";
        }
        // The parent's modal is hidden only after the value has been written, and only when every
        // address passed the check.
        reloadScript += "parent.$('#myModal').modal('hide');";
        reloadScript += "</script>";
        Response.Write(reloadScript);
    }
}
