/*
 * Drives the payroll report filter page. Page_Load checks page access, builds a resource manager
 * from the session language, localizes labels and alert scripts, and applies view rights. On the
 * first request it also fills the category, type, designation and duration lists. Individual users
 * get the employee filters hidden. When View is clicked, btn_View_Click turns the selected filters
 * and session values into a query string and writes a script that opens the report viewer in a
 * popup window. The individual-user flag and resource manager are per-request fields that
 * Page_Load sets before any click handler reads them.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;

public partial class Reports_TA_UI_Report_PayRoll : Base.BasePage
{
    #region Declaration

    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
  HeaderInformation hdrTable = new HeaderInformation();
   GetReports rptEmp=new GetReports();
   Rpt_Common rptcommon = new Rpt_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    /// <summary>
    /// Recomputed on every request in Page_Load, so btn_View_Click, which runs after Page_Load on a
    /// postback, sees the current value; 1 or more marks an individual user.
    /// </summary>
    int intIndividualUser = 0;
    cls_Common objClassCommon = new cls_Common();
    /// <summary>
    /// Created in Page_Load before LoadStrings and the alert script need it; its base name comes
    /// from the session's active language.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;

    #endregion

    #region Events

    /// <summary>
    /// To write code for Page Load event fuction
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!Page.IsPostBack)
        {
            CheckPages(0);
            objClassCommon.menu("ExportReport", "71");
        }
        
        string lang_ = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the session language string, looked up in App_GlobalResources;
        // an empty session value leaves nothing sensible to look up.
        rm = new ResourceManager(lang_, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        //Function call for Page Load
        LoadStrings(ci);
        // Localized alert texts are passed to client functions on every request; the fixed key
        // keeps the script from being registered twice on one page.
        string label = "";
        label += "<script language='javascript'>";
        label += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        label += "SetAlertMessages('" + rm.GetString("Alert_SelectDuration", ci) + "');";
        label += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", label);
        // Runs on every request, including postbacks, so a user with no rights row is redirected
        // before any click handler runs.
        UserRights();

        if (!Page.IsPostBack)
        {
            //function call for binding Category and Type
            BindingEmployeeCategoryandType();

            //To fill Duration
            filldurationDetails();

            FillDesignation();

            // Subscribed only on the first request, so the extra tooltip pass runs only for that
            // render.
            ddlDesignation.PreRender += new EventHandler(LB_PreRender);

            if (Session["parentLevelId"] != null || Convert.ToInt16(Session["parentLevelId"]) != 0)
            {
                Session["parentLevelId"] = null;
            }
       
        }

        // Individual users see only their own data: the organization placeholder and the employee
        // and card filters are removed, and btn_View_Click uses the session employee code instead.
        intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
        if (intIndividualUser >= 1)
        {
            PlaceHolderPayRoll.Controls.Clear();
            divEmployeeDetails.Visible = false;
            lblEmpSwipe.Visible = false;
            txtSwipeCard.Visible = false;
        }


    }
   
    private void FillDesignation()
    {
        DataSet ds = new DataSet();
        ds = objEmployee.select_CommonDesignation();
        if (ds != null)
        {
          
            // Binding only happens when rows exist; otherwise the list keeps whatever items it
            // already has, which LoadStrings relies on for its first item.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlDesignation.DataSource = ds;
                ddlDesignation.DataTextField = "TitleName";
                ddlDesignation.DataValueField = "TitleId";
                ddlDesignation.DataBind();
            }
            ds.Dispose();

            // Each option's text is copied into a title attribute so long names show as a tooltip.
            foreach (ListItem li in ddlDesignation.Items)
            {
                li.Attributes.Add("title", li.Text);
            }

        }
    }

    /// <summary>
    /// To bind Category and Type in DropDownDropDownList
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        DataSet ds = new DataSet();
        ds = objEmployee.SelectCategoryDetailsEmployee("");
        if (ds != null)
        {
          
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = ds;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            ds.Dispose();

            foreach (ListItem li in ddlEmpCatagory.Items)
            {
                li.Attributes.Add("title", li.Text);
            }

        }
       
       // Type binding is independent of the category result, so an empty category set does not
       // stop the type list from filling.
       DataSet DS1 = new DataSet();
        DS1 = objEmployee.SelectTypeDetailsEmployee("");
        if (DS1 != null)
        {
          
           
            if (DS1.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = DS1;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            DS1.Dispose();

            foreach (ListItem li in ddlEmpType.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
         
            
        }

    }

    /// <summary>
    /// To Fill Duration
    /// </summary>
    private void filldurationDetails()
    {
        DataSet dsLogFrom = new DataSet();
        dsLogFrom = rptEmp.SelectPayrollDurtaion();
        // Stays 0 when no durations exist, so the inserted "-Select-" item is selected.
        int DefaultValueId = 0;
        if (dsLogFrom.Tables.Count > 0)
        {
            if (dsLogFrom.Tables[0].Rows.Count > 0)
            {
                
                    ddlDuration.DataSource = dsLogFrom;
                    ddlDuration.DataValueField = "MonthClosure_Id";
                    ddlDuration.DataTextField = "Duration";
                    ddlDuration.DataBind();
                    // The row count becomes the default index after "-Select-" is inserted at 0.
                    // With 3 rows the items are "-Select-", r1, r2, r3, and index 3 selects r3,
                    // the last bound duration.
                    DefaultValueId = Convert.ToInt32(dsLogFrom.Tables[0].Rows.Count);
              
            }
        }
        // Inserted after binding so it is always the first item; btn_View_Click maps this text to
        // an empty duration id.
        ddlDuration.Items.Insert(0, "-Select-");
        ddlDuration.SelectedIndex = DefaultValueId;
        foreach (ListItem li in ddlDuration.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }

    /// <summary>
    /// To load the resource strings
    /// </summary>
    /// <param name="ci"></param>
    private void LoadStrings(CultureInfo ci)
    {
        lblFilter.Text = rm.GetString("lblFilter", ci);
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lblPayrollReport.Text = "Payroll Report";
    
    this.lblEmployeeName.Text = this.rm.GetString("email_EmployeeName", ci);
    this.lblEmployeeId.Text = this.rm.GetString("email_EmployeeId", ci);
    this.lblEmpCategory.Text = this.rm.GetString("Master_Category", ci);
    this.lblEmpType.Text = this.rm.GetString("Master_Type", ci);
    this.lblDuration.Text = this.rm.GetString("Report_Duration", ci);
    this.lblEmpSwipe.Text = this.rm.GetString("TerminalDataType_Card_No", ci);
   
    // Assumes each list already has a first item. On the first request this runs before the
    // binding calls, so it relabels items declared in the markup.
    this.ddlEmpCatagory.Items[0].Text = this.rm.GetString("Select", ci);
       
    this.ddlEmpType.Items[0].Text = this.rm.GetString("Select", ci);
    this.lblDesignation.Text = this.rm.GetString("EmployeeMaster_Designation", ci);
        this.lblGender.Text = this.rm.GetString("EmployeeMaster_Gender", ci);
        // ddlGender needs at least three items: both, male, female, in that order.
        this.ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci);
        this.ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        this.ddlGender.Items[2].Text = this.rm.GetString("rbtn_EmployeeMaster_Female", ci);
        this.ddlDesignation.Items[0].Text = rm.GetString("ExportData_All", ci);
        lbl_Mandatory.Text = this.rm.GetString("IndicatesMandatoryFields", ci);
    }

    /// <summary>
    /// To set the User Rights
    /// </summary>
    private void UserRights()
    {
        // Reads view rights for module 71 and the user's group; the same module number is passed
        // to the menu call on first load.
        ds_Checkuser = objCheckUser.checkRights(71, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A null viewPrv is treated like 1, so a missing value still shows the View button.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
            {
                btn_View.Visible = true;
            }
            else
            {
                btn_View.Visible = false;
            }
        }
        else
        {
            // No rights row at all sends the user to the landing page; Response.Redirect ends the
            // current response.
            Response.Redirect("ReportsLandingPage.aspx");
        }
    }

    private void LB_PreRender(object sender, EventArgs e)
    {
        // Re-adds the tooltips just before rendering, since ListItem attributes are not kept in
        // view state.
        foreach (ListItem li in ddlDesignation.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }

    /// <summary>
    /// To Click the View Button
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        string DurationValueId;
        int EmployeeCategory = 0;
        int EmployeeType = 0;
        // The placeholder item's value equals its text, so choosing it yields an empty
        // MonthClosureId in the viewer URL.
        if (Convert.ToString(ddlDuration.SelectedValue) == "-Select-")
        {
            DurationValueId = "";
        }
        else
        {
            DurationValueId = Convert.ToString(ddlDuration.SelectedValue);
        }

        try
        {
            if (Page.IsValid)
            {
                DataTable dtcontrols = new DataTable();
                dtcontrols = hdrTable.CreateHeader();
                dtcontrols.TableName = "Header";
                DataRow drcontrols = dtcontrols.NewRow();
                drcontrols["Link"] = 1;
                drcontrols["Hdr1"] = "Example Industries";
                drcontrols["Hdr2"] = "EXAMPLE";
                drcontrols["Address1"] = "HeadOffice";
                drcontrols["Address2"] = "Sample City";
                drcontrols["ReportName"] = "Total Days Report";
                // A value of 0 means "all" and is passed on unchanged; a non-numeric selected
                // value would throw and end up in the catch below.
                if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
                {
                    EmployeeCategory = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
                }
                else
                {
                    EmployeeCategory = 0;
                }
                if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
                {
                    EmployeeType = Convert.ToInt32(ddlEmpType.SelectedValue);
                }
                else
                {
                    EmployeeType = 0;
                }
                int empId = 0;
                string empName = string.Empty;
                string getEmpName = string.Empty;
                string employeeNodes = string.Empty;
                string empCode=string.Empty;

                if (intIndividualUser >= 1)
                {
                    empName = string.Empty;
                    empId = 0;
                    employeeNodes = string.Empty;
                    // For individual users the name and level filters are cleared, and only the
                    // session employee code narrows the report.
                    empCode = Session["EmployeeCodeId"].ToString();
                }
                else
                {
                    empName = txtEmployeeName.Text.ToString();
                    empCode = txtEmployeeId.Text.Trim().ToString();
                    // Quotes are doubled and spaces become '%' for the viewer's name matching; for
                    // example "a b" becomes "a%b".
                    getEmpName = txtEmployeeName.Text.Replace("'", "''");
                    getEmpName = getEmpName.Replace(' ', '%');
                    // Builds the level list from the session's parent level and level rights; this
                    // value goes into the URL without URL encoding.
                    employeeNodes = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                }

                String swipeCardNo = "";
                swipeCardNo = txtSwipeCard.Text.ToString().Trim().Replace("'","''");

                StringBuilder q = new StringBuilder();
                q.Append("<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>");
                q.Append("<meta http-equiv='X-UA-Compatible' content='IE=edge' />");
                q.Append("<script language='javascript'>");
                // The viewer reads every filter from this query string. Duration, designation and
                // gender come straight from the lists, and the session values must be present,
                // because Session["GradeLevel"].ToString() throws when it is null.
                q.Append("window.open('TA_UI_Report_ReportViewer.aspx?ReportName=MonthClosure&dtFrom=&dtTo=&empid=" + HttpUtility.UrlEncode(empCode)
                    + "&shft=0&EmpName=" + HttpUtility.UrlEncode(getEmpName) + "&Level=" + employeeNodes + "&EmpCategory=" + EmployeeCategory + "&EmpType=" + EmployeeType +
                    "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]) +
                    "&UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + "&GradeLevel=" + Session["GradeLevel"].ToString() + "&MonthClosureId=" + DurationValueId + "&SwipeCard=" + HttpUtility.UrlEncode(swipeCardNo) + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + ddlGender.SelectedValue + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');");
                q.Append("</script>");
                // The script is written into the response before the page markup, so the popup
                // opens as soon as the browser parses the postback response.
                Response.Write(q);
              
            }

        }
        catch (Exception ex)
        {

            // Failures are only traced; the user sees no message and no window opens.
            System.Diagnostics.Trace.TraceError(ex.ToString());
        }

    }

    #endregion
}
