/*
 * Builds a one-day leave and permission report and can email it. Page_Load reads the filters from
 * the query string and session and runs LoadDailyReport on every request, postbacks included.
 * LoadDailyReport fetches planned and unplanned leave and permission rows and binds them to four
 * grids, whose RowDataBound handlers reformat dates and add a caption row. It also walks the
 * organisation parent levels to choose a display name and the default To/CC addresses. SendMail
 * renders the four bound grid containers to HTML and sends them, so it depends on LoadDailyReport
 * having already run in the same request.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using System.Resources;
using System.Configuration;
using System.IO;
public class Reports_TA_UI_LeavePermissionDailyReportGrid : System.Web.UI.Page
{
    protected Label lblShiftReport;
    protected SiteMapPath site;
    protected HtmlGenericControl conHeader;
    protected Label lblSelectEmployee;
    protected HtmlGenericControl iframePopup;
    protected Label lblFilter;
    protected Label lblApprovalTO;
    protected TextBox txtApprovalTO;
    protected Button btnApprovalTO;
    protected HtmlGenericControl divToMail;
    protected Label lblApprovalCC;
    protected TextBox txtApprovalCC;
    protected Button btnApprovalCC;
    protected LinkButton btnSendMail;
    protected LinkButton btn_Back;
    protected GridView grv_DailyLeave;
    protected HtmlGenericControl divLeave;
    protected GridView grv_Permission;
    protected HtmlGenericControl divPermission;
    protected GridView grdUnPlannedLeave;
    protected HtmlGenericControl divLeaveUnPlanned;
    protected GridView grdUnplannedPermission;
    protected HtmlGenericControl divPermissionUnPlanned;

    /// <summary>
    /// Helper objects are created fresh with each page instance; rptEmp supplies all four report
    /// data sets plus the minimum level and the header lookup.
    /// </summary>
    HeaderInformation hdrTable = new HeaderInformation();
    GetReports rptEmp = new GetReports();
    LeaveSettingsEventData_Angler objLeaveSettingsEventData = new LeaveSettingsEventData_Angler();

    cls_Common objCommon = new cls_Common();
    string Level = string.Empty;
    string employeeName = string.Empty;
    string empName = string.Empty;
    string empId = string.Empty;
    string ParentLevelid = string.Empty;
    /// <summary>
    /// dtHdr and rptHeader are assigned at the end of LoadDailyReport from the header-label table
    /// and the organisation header copy.
    /// </summary>
    public System.Data.DataTable dtHdr, dtSource, rptHeader, rptHeaderLabels;
    /// <summary>
    /// Assigned at the end of LoadDailyReport to the four copied result tables after their Link
    /// column has been filled, so they differ from what the grids were bound to.
    /// </summary>
    public System.Data.DataTable dtDailyReportLeave, dtDailyReportPermission, dtDailyReportPermissionUnplanned, dtDailyReportUnplanned;
    int NoOfDays;
    int EmployeeCategory = 0; int EmployeeType = 0;
    string dtFrom, dtTo;
    /// <summary>
    /// Set by LoadDailyReport from the organisation parent-level row count; it picks the department
    /// branch (exactly 4) or the company branch (anything else).
    /// </summary>
    int intOrgCount = 0;
    /// <summary>
    /// Filled during LoadDailyReport and later read by SendMail for the mail subject, which works
    /// only because Page_Load runs LoadDailyReport on the postback before the send handler fires.
    /// </summary>
    string strOrgName = string.Empty;
    string UserGroupName;
    string GradeLevel;
    string ReportName;

    

    /// <summary>
    /// Runs on every request, so the query-string filters and report data are re-read on postbacks
    /// too.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        objCommon.menu("LeaveReports", "112");
        Level = Request.QueryString["Level"];
        employeeName = Request.QueryString["EmpName"];
        empId = Request.QueryString["empid"];
        dtFrom = Request.QueryString["dtFrom"];
        dtTo = Request.QueryString["dtTo"];
        // Convert.ToInt32 turns a missing parameter (null) into 0, but a non-numeric value throws
        // a FormatException.
        EmployeeCategory = Convert.ToInt32(Request.QueryString["EmpCategory"]);
        EmployeeType = Convert.ToInt32(Request.QueryString["EmpType"]);
        ParentLevelid = Request.QueryString["ParentLevelId"];
        UserGroupName = Request.QueryString["UserGroupName"];
        GradeLevel = Request.QueryString["GradeLevel"];
        ReportName = Request.QueryString["ReportName"];
        // Convert.ToString turns a missing session value into an empty string instead of throwing.
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // The copy is taken only on the first request because LoadDailyReport clears
        // Session["parentLevelId"]; later postbacks read the level from this preserved copy.
        if (!IsPostBack)
        {
            Session["TempparentLevelId"] = Session["parentLevelId"];
        }

        // Rebinding here on postbacks keeps the grids filled and strOrgName set before SendMail
        // renders them.
        LoadDailyReport();
    }
    protected void btn_Back_Click(object sender, EventArgs e)
    {
        // Returns to the filter page; no state is cleared here.
        Response.Redirect("TA_UI_LeavePermissionDailyReport.aspx");
    }
    /// <summary>
    /// Builds the header label row, chooses the manager filter, and runs the four report queries.
    /// It then resolves the organisation level for the mail defaults and the header lookup. Finally
    /// it binds the grids and exposes the tables through the public fields.
    /// </summary>
    public void LoadDailyReport()
    {
        string Results = "";


        System.Data.DataTable dtHdrLabels = new System.Data.DataTable();
        dtHdrLabels = hdrTable.CreateHeader();
        dtHdrLabels.TableName = "Header";

        // The row is added first and edited afterwards; because the table holds this same DataRow
        // instance, the later FromDate and ToDate assignments still reach the stored row.
        System.Data.DataRow dr = dtHdrLabels.NewRow();
        dr["Link"] = 1;
        dr["Hdr1"] = "";
        dr["Hdr2"] = "";
        dr["Address1"] = "";
        dr["Address2"] = "";
        dr["ReportName"] = "Leave and Permission Details Report";
        // This dtYear value is only a placeholder; FromDate is always overwritten below, either
        // with the formatted dtFrom or with an empty string.
        dr["FromDate"] = Convert.ToString(Request.QueryString["dtYear"]);
        dr["ToDate"] = "";
        dtHdrLabels.Rows.Add(dr);


        if (!string.IsNullOrEmpty(dtFrom))
        {
            // DateTime.Parse follows the server culture and throws on text it cannot read;
            // "dd-MMM-yyyy" gives a two-digit day, an abbreviated month name and a four-digit
            // year.
            DateTime dtNewFrom = DateTime.Parse(dtFrom);
            dr["FromDate"] = dtNewFrom.ToString("dd-MMM-yyyy");
        }
        else
            dr["FromDate"] = "";

        dr["ToDate"] = "";
        
        DataSet ds = new DataSet();
        int OrgID = 0;

        string fullDate = string.Empty;
        string year = string.Empty;
        string morgid = string.Empty;
        ///////////////DB Retrival
        DataSet dsDailyReportLeave = new DataSet();
        DataSet dsDailyReportUnPlanLeave = new DataSet();
        DataSet dsDailyReportPermission = new DataSet();
        DataSet dsDailyReportUnplanPermission = new DataSet();
        short parentlevelId;

        // The manager filter defaults to 0, which is also kept when ReportsBasedOn is absent from
        // the session.
        string strMangerEmpID = "0";
        if (Session["ReportsBasedOn"] != null)
        {
            
            // Only the exact text "False" selects 0; any other value, including "false", passes
            // the logged-in employee's EmpAutoID as the manager filter.
            if (Session["ReportsBasedOn"].ToString() == "False")
            {
                strMangerEmpID = "0";
            }
            else
            {
                strMangerEmpID = Session["EmpAutoID"].ToString();
            }
        }

        // The four queries differ only in method (leave or permission) and in the "P"/"U" flag
        // that feeds the planned and unplanned grids. Missing ReportingTo or SanctioningAuthority
        // values convert to 0. A missing UserGroupName throws on ToString, and a TempparentLevelId
        // above 32767 overflows Convert.ToInt16.
        dsDailyReportLeave = rptEmp.SelectLeavePermissionDailyReport_Leaves_Angler(dtFrom, Level, "P", Convert.ToInt64(strMangerEmpID), Convert.ToInt64(Session["ddlReportingTo"]), Convert.ToInt64(Session["ddlSanctioningAuthority"]), (int)Convert.ToInt16(Session["TempparentLevelId"]),Session["UserGroupName"].ToString());
        dsDailyReportUnPlanLeave = rptEmp.SelectLeavePermissionDailyReport_Leaves_Angler(dtFrom, Level, "U", Convert.ToInt64(strMangerEmpID), Convert.ToInt64(Session["ddlReportingTo"]), Convert.ToInt64(Session["ddlSanctioningAuthority"]), (int)Convert.ToInt16(Session["TempparentLevelId"]), Session["UserGroupName"].ToString());
        dsDailyReportPermission = rptEmp.SelectLeavePermissionDailyReport_Permission_Angler(dtFrom, Level, "P", Convert.ToInt64(strMangerEmpID), Convert.ToInt64(Session["ddlReportingTo"]), Convert.ToInt64(Session["ddlSanctioningAuthority"]), (int)Convert.ToInt16(Session["TempparentLevelId"]), Session["UserGroupName"].ToString());
        dsDailyReportUnplanPermission = rptEmp.SelectLeavePermissionDailyReport_Permission_Angler(dtFrom, Level, "U", Convert.ToInt64(strMangerEmpID), Convert.ToInt64(Session["ddlReportingTo"]), Convert.ToInt64(Session["ddlSanctioningAuthority"]), (int)Convert.ToInt16(Session["TempparentLevelId"]), Session["UserGroupName"].ToString());

        parentlevelId = Convert.ToInt16(Request.QueryString["ParentLevelId"]); // Session is set to null at the end of constructor - so taking from request
        Session["parentLevelId"] = null;


        // A zero level means none was chosen. The lowest level ID from getMinLevel is used
        // instead, and the value stays 0 if that query returns no rows or a null minID.
        if (parentlevelId == 0)
        {
            DataSet dsMinLevel = new DataSet();
            dsMinLevel = rptEmp.getMinLevel();
            if (dsMinLevel.Tables[0].Rows.Count > 0)
            {
                if (dsMinLevel.Tables[0].Rows[0]["minID"] != DBNull.Value)
                {
                    parentlevelId = Convert.ToInt16(dsMinLevel.Tables[0].Rows[0]["minID"]);
                }
            }
        }
        int orgid = 0;
        org_levelsEventData objOrgParents = new org_levelsEventData();
        // The parent chain is loaded for the resolved level, and its row count then decides which
        // mail configuration applies.
        objOrgParents.GetOrgParentLevels_FromID(Convert.ToInt32(parentlevelId));
        DataSet dsRecords = new DataSet();
        dsRecords = objOrgParents.GetOrgParentLevels();
        if (dsRecords.Tables[0] != null)
        {
            if (dsRecords.Tables[0].Rows.Count > 0)
            {
                intOrgCount = dsRecords.Tables[0].Rows.Count; // To get Org Levels Count
            }
        }
        // With exactly four parent levels, row index 3 is used for the name and the department
        // mail IDs; for example, 4 rows read Rows[3], while 3 or 5 rows fall to the company branch
        // and read Rows[0].
        if (intOrgCount == 4)
        {
            strOrgName = dsRecords.Tables[0].Rows[3]["LevelName"].ToString();

            DataSet dsDeptLvl = new DataSet();

            dsDeptLvl = objLeaveSettingsEventData.GetDepartmentMailIds(Convert.ToInt32(dsRecords.Tables[0].Rows[3]["LevelID"]));
            // Only the first row of the department mail table is read, so at least one row is
            // expected here.
            string ToMail = dsDeptLvl.Tables[0].Rows[0]["ToMailIds"].ToString();
            string CCMail = dsDeptLvl.Tables[0].Rows[0]["CCMailIds"].ToString();
            // Defaults are written only on the first request, so addresses typed by the user
            // survive the postback that sends the mail instead of being reset to the stored
            // values.
            if (!IsPostBack)
            {
                if (ToMail != string.Empty)
                {
                    txtApprovalTO.Text = ToMail;
                }
                if (CCMail != string.Empty)
                {
                    txtApprovalCC.Text = CCMail;
                }
            }
        }
        else
        {
            // The company branch reads Rows[0] and needs at least one parent-level row.
            strOrgName = dsRecords.Tables[0].Rows[0]["LevelName"].ToString();  // To Get Company Level 
            DataSet dsComp = new DataSet();
            dsComp = objLeaveSettingsEventData.GetLeaveSettingsByComId(Convert.ToInt32(dsRecords.Tables[0].Rows[0]["LevelID"]));
            // The company settings use the DailyReport-specific To and CC columns, with the first
            // row again assumed present.
            string ToMail = dsComp.Tables[0].Rows[0]["ToMail_DailyReport"].ToString();
            string CCMail = dsComp.Tables[0].Rows[0]["CCMail_DailyReport"].ToString();
            if (!IsPostBack)
            {
                if (ToMail != string.Empty)
                {
                    txtApprovalTO.Text = ToMail;
                }
                if (CCMail != string.Empty)
                {
                    txtApprovalCC.Text = CCMail;
                }
            }
        }

        

        // orgid comes from the first parent-level row, the same row used in the company branch,
        // and stays 0 when there are none.
        if (dsRecords.Tables[0].Rows.Count > 0)
        {
            orgid = Convert.ToInt16(dsRecords.Tables[0].Rows[0]["levelID"]);
        }

        DataSet dsRptHeader = new DataSet(); //get all org and parentorg fixed values like address phone etc
        dsRptHeader = rptEmp.getHeader1_Angler(orgid);
        System.Data.DataTable dtRptHeader = new System.Data.DataTable();
        // When the header query returns no rows, rptHeader ends up as an empty table with no
        // columns.
        if (dsRptHeader.Tables[0].Rows.Count > 0)
        {
            dtRptHeader = dsRptHeader.Tables[0].Copy();
        }



        Session["parentLevelId"] = null;
        
        System.Data.DataTable tblDailyLeave = new System.Data.DataTable();
        System.Data.DataTable tblUnPlanLeave = new System.Data.DataTable();
        System.Data.DataTable tblDailyPermission = new System.Data.DataTable();
        System.Data.DataTable tblUnPlanPermission = new System.Data.DataTable();

        // "Table" is the default name of the first table filled into a DataSet. Copy detaches the
        // data, and the RowDataBound handlers run during each DataBind call.
        tblDailyLeave = dsDailyReportLeave.Tables["Table"].Copy();
        // The grids are bound before the Link column is added below, so that column is not in the
        // data they render.
        grv_DailyLeave.DataSource = tblDailyLeave;
        grv_DailyLeave.DataBind();

        tblUnPlanLeave = dsDailyReportUnPlanLeave.Tables["Table"].Copy();
        grdUnPlannedLeave.DataSource = tblUnPlanLeave;
        grdUnPlannedLeave.DataBind();

        tblDailyPermission = dsDailyReportPermission.Tables["Table"].Copy();
        grv_Permission.DataSource = tblDailyPermission;
        grv_Permission.DataBind();

        tblUnPlanPermission = dsDailyReportUnplanPermission.Tables["Table"].Copy();
        grdUnplannedPermission.DataSource = tblUnPlanPermission;
        grdUnplannedPermission.DataBind();

        // Four separate DataColumn objects are needed because one column instance can belong to
        // only one table; adding the same instance to a second table throws.
        DataColumn colLink = new DataColumn("Link", System.Type.GetType("System.Int32"));
        DataColumn colUnPlanLink = new DataColumn("Link", System.Type.GetType("System.Int32"));
        DataColumn colDailyPermissionLink = new DataColumn("Link", System.Type.GetType("System.Int32"));
        DataColumn colUnPlanPermissionLink = new DataColumn("Link", System.Type.GetType("System.Int32"));

        tblDailyLeave.Columns.Add(colLink);

        // Every data row gets Link = 1, the same value set on the header-label row, so all these
        // tables carry one shared key value.
        for (int idx = 0; idx < tblDailyLeave.Rows.Count; idx++)
        {
            tblDailyLeave.Rows[idx]["Link"] = 1;

        }

        tblUnPlanLeave.Columns.Add(colUnPlanLink);

        for (int idx = 0; idx < tblUnPlanLeave.Rows.Count; idx++)
        {
            tblUnPlanLeave.Rows[idx]["Link"] = 1;

        }

        tblDailyPermission.Columns.Add(colDailyPermissionLink);

        for (int idx = 0; idx < tblDailyPermission.Rows.Count; idx++)
        {
            tblDailyPermission.Rows[idx]["Link"] = 1;

        }

        tblUnPlanPermission.Columns.Add(colUnPlanPermissionLink);

        for (int idx = 0; idx < tblUnPlanPermission.Rows.Count; idx++)
        {
            tblUnPlanPermission.Rows[idx]["Link"] = 1;

        }

        // The public fields now point at the Link-extended tables, while the grids keep the data
        // from the earlier bind.
        dtDailyReportLeave = tblDailyLeave;
        dtDailyReportPermission = tblDailyPermission;
        dtDailyReportPermissionUnplanned = tblUnPlanPermission;
        dtDailyReportUnplanned = tblUnPlanLeave;

        dtHdr = dtHdrLabels;
        rptHeader = dtRptHeader;
        
    }
    /// <summary>
    /// For data rows, it reparses the From and To label text and rewrites it using the session date
    /// format; an empty label text throws when parsed. For the header row, it inserts a bold
    /// centred "UnPlanned Leave" caption spanning 9 columns.
    /// </summary>
    protected void grdUnPlannedLeave_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblFromDate = (Label)e.Row.Cells[3].FindControl("lblFrom");
            lblFromDate.Text = Convert.ToDateTime(lblFromDate.Text.ToString()).ToString(Session["MDateFormat"].ToString());
            Label lblToDate = (Label)e.Row.Cells[4].FindControl("lblTo");
            lblToDate.Text = Convert.ToDateTime(lblToDate.Text.ToString()).ToString(Session["MDateFormat"].ToString());
        }
        if (e.Row.RowType == DataControlRowType.Header)
        {
            GridView HeaderGrid = (GridView)sender;
            // The caption row is built by hand and is not part of the data source.
            GridViewRow HeaderGridRow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Insert);

            TableCell HeaderCell = new TableCell();
            HeaderCell.Text = "UnPlanned Leave";
            HeaderCell.Font.Bold = true;
            HeaderCell.ColumnSpan = 9;
            HeaderCell.HorizontalAlign = HorizontalAlign.Center;
            HeaderGridRow.Cells.Add(HeaderCell);
            // Controls[0] is the grid's inner table. Inserting at index 0 while the header row is
            // bound places the caption above the column headings.
            HeaderGrid.Controls[0].Controls.AddAt(0, HeaderGridRow);

        }

    }
    /// <summary>
    /// Handles the planned-leave grid the same way as the unplanned-leave handler, with the caption
    /// "Leave" spanning 9 columns.
    /// </summary>
    protected void grv_DailyLeave_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblFromDate = (Label)e.Row.Cells[3].FindControl("lblFrom");
            lblFromDate.Text = Convert.ToDateTime(lblFromDate.Text.ToString()).ToString(Session["MDateFormat"].ToString());
            Label lblToDate = (Label)e.Row.Cells[4].FindControl("lblTo");
            lblToDate.Text = Convert.ToDateTime(lblToDate.Text.ToString()).ToString(Session["MDateFormat"].ToString());
        }
        if (e.Row.RowType == DataControlRowType.Header)
        {
            GridView HeaderGrid = (GridView)sender;
            GridViewRow HeaderGridRow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Insert);

            TableCell HeaderCell = new TableCell();
            HeaderCell.Text = "Leave";
            HeaderCell.Font.Bold = true;
            HeaderCell.ColumnSpan = 9;
            HeaderCell.HorizontalAlign = HorizontalAlign.Center;
            HeaderGridRow.Cells.Add(HeaderCell);
            HeaderGrid.Controls[0].Controls.AddAt(0, HeaderGridRow);

        }

    }

    /// <summary>
    /// Data rows reformat the permission date with MDateFormat and the From and To times with
    /// MTimeFormat, both read from session. The header gets an "UnPlanned Permission" caption
    /// spanning 8 columns.
    /// </summary>
    protected void grdUnplannedPermission_RowDataBound(object sender, GridViewRowEventArgs e)
    {
 
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblDate = (Label)e.Row.Cells[3].FindControl("lblPermissionDate");
            lblDate.Text = Convert.ToDateTime(lblDate.Text.ToString()).ToString(Session["MDateFormat"].ToString());
            // FindControl on a cell searches the row's naming container, so lblFrom is found even
            // though it is looked up through Cells[3].
            Label lblFromTime = (Label)e.Row.Cells[3].FindControl("lblFrom");
            lblFromTime.Text = DateTime.Parse(lblFromTime.Text).ToString(Session["MTimeFormat"].ToString());
            Label lblToTime = (Label)e.Row.Cells[4].FindControl("lblTo");
            lblToTime.Text = DateTime.Parse(lblToTime.Text).ToString(Session["MTimeFormat"].ToString());

        }
        if (e.Row.RowType == DataControlRowType.Header)
        {
            GridView HeaderGrid = (GridView)sender;
            GridViewRow HeaderGridRow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Insert);

            TableCell HeaderCell = new TableCell();
            HeaderCell.Text = "UnPlanned Permission";
            HeaderCell.Font.Bold = true;
            HeaderCell.ColumnSpan = 8;
            HeaderCell.HorizontalAlign = HorizontalAlign.Center;
            HeaderGridRow.Cells.Add(HeaderCell);
            HeaderGrid.Controls[0].Controls.AddAt(0, HeaderGridRow);

        }
    }

    /// <summary>
    /// Handles the planned-permission grid like the unplanned one, with the caption "Permission"
    /// spanning 8 columns.
    /// </summary>
    protected void grv_Permission_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblDate = (Label)e.Row.Cells[3].FindControl("lblPermissionDate");
            lblDate.Text = Convert.ToDateTime(lblDate.Text.ToString()).ToString(Session["MDateFormat"].ToString());
            Label lblFromTime = (Label)e.Row.Cells[3].FindControl("lblFrom");
            lblFromTime.Text = DateTime.Parse(lblFromTime.Text).ToString(Session["MTimeFormat"].ToString());
            Label lblToTime = (Label)e.Row.Cells[4].FindControl("lblTo");
            lblToTime.Text = DateTime.Parse(lblToTime.Text).ToString(Session["MTimeFormat"].ToString());
        }
        if (e.Row.RowType == DataControlRowType.Header)
        {
            GridView HeaderGrid = (GridView)sender;
            GridViewRow HeaderGridRow = new GridViewRow(0, 0, DataControlRowType.Header, DataControlRowState.Insert);

            TableCell HeaderCell = new TableCell();
            HeaderCell.Text = "Permission";
            HeaderCell.Font.Bold = true;
            HeaderCell.ColumnSpan = 8;
            HeaderCell.HorizontalAlign = HorizontalAlign.Center;
            HeaderGridRow.Cells.Add(HeaderCell);
            HeaderGrid.Controls[0].Controls.AddAt(0, HeaderGridRow);

        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Sending runs after Page_Load has already rebound the grids and set strOrgName in this
        // same request.
        SendMail();
    }
    /// <summary>
    /// Picks the sender, splits the To/CC text boxes into addresses, and renders the four grid
    /// containers into one HTML body. It then sends through the configured SMTP host and shows an
    /// alert. If both boxes are empty, it only shows an alert saying no address is configured.
    /// </summary>
    public void SendMail()
    {

        string strToMailId = string.Empty;
        if (this.ViewState["CustEmail"] != null)
        {
            strToMailId = this.ViewState["CustEmail"].ToString();
        }
        // Create the mail message
        System.Net.Mail.MailMessage MailMsg;
        MailMsg = new System.Net.Mail.MailMessage();

        System.Net.Mail.MailAddress addrFrom = new  System.Net.Mail.MailAddress(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
        // A non-empty login email becomes the sender; otherwise the FromId app setting is used.
        // MailAddress throws if either is not a valid address.
        if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != "") 
        {
            addrFrom = new System.Net.Mail.MailAddress(Convert.ToString(Session["loginEmailId"]));
        }
        else 
        {
            addrFrom = new  System.Net.Mail.MailAddress(System.Configuration.ConfigurationManager.AppSettings.Get("FromId"));
        }
        string strParentEmailIds = "";
        string strOrgEmailIds = "";
        strParentEmailIds = txtApprovalTO.Text;
        strOrgEmailIds = txtApprovalCC.Text;


        // At least one of To or CC must be non-empty before a message is built; either one alone
        // is enough.
        if ((strParentEmailIds != "") || (strOrgEmailIds != ""))
        {
            MailMsg.From = addrFrom;
            if (strParentEmailIds != "")
            {
                // Each entry must parse as a MailAddress, and one malformed entry throws before
                // anything is sent.
                string[] componentsTo = SplitCCTo(strParentEmailIds);
                System.Net.Mail.MailAddressCollection toCol = MailMsg.To;

                for (int i = 0; i < componentsTo.Length; i++)
                {
                    System.Net.Mail.MailAddress to = new  System.Net.Mail.MailAddress(componentsTo[i]);
                    toCol.Add(to);
                }
            }

            if (strOrgEmailIds != "")
            {
                string[] componentsCC = SplitCCTo(strOrgEmailIds);
                System.Net.Mail.MailAddressCollection ccCol = MailMsg.CC;

                for (int i = 0; i < componentsCC.Length; i++)
                {
                    System.Net.Mail.MailAddress cc = new  System.Net.Mail.MailAddress(componentsCC[i]);
                    ccCol.Add(cc);
                }
            }
            // The subject and body reparse dtFrom from the query string, so a missing or
            // unreadable dtFrom throws here.
            MailMsg.Subject = "TimeCheck | Leave & Permission | Daily Report - " + strOrgName + " | " + DateTime.Parse(Request.QueryString["dtFrom"]).ToString("dd-MMM-yyyy");
            MailMsg.Body = "TimeCheck | Leave & Permission | Daily Report| " + DateTime.Parse(Request.QueryString["dtFrom"]).ToString("dd-MMM-yyyy");


            string Msg = "<font face='arial' size='2'><b>Dear All,</b><br><br>Kindly find the attached Leave / Permission report for " + DateTime.Parse(Request.QueryString["dtFrom"]).ToString("dd-MMM-yyyy");
          
            Msg += "<br><br><b>Best Regards,<br>" + Convert.ToString(Session["user"]) + "</b></font>";


            string filename = "LeavePermissionDetails_"+Convert.ToString(Request.QueryString["dtFrom"])+".pdf";

            System.Data.DataTable dtret = new System.Data.DataTable();
            this.EnableViewState = false;
            System.IO.StringWriter tw = new System.IO.StringWriter();
            HtmlTextWriter hw = new HtmlTextWriter(tw);
            // Rendering a server control outside its form normally fails a check; the empty
            // VerifyRenderingInServerForm override below lets these divs render to a string.
            divLeave.RenderControl(hw);

            System.IO.StringWriter twPermission = new System.IO.StringWriter();
            HtmlTextWriter hwPermission = new HtmlTextWriter(twPermission);
            divPermission.RenderControl(hwPermission);

            System.IO.StringWriter twLeaveUnPlanned = new System.IO.StringWriter();
            HtmlTextWriter hwLeaveUnPlanned = new HtmlTextWriter(twLeaveUnPlanned);
            divLeaveUnPlanned.RenderControl(hwLeaveUnPlanned);

            System.IO.StringWriter twPermissionUnPlanned = new System.IO.StringWriter();
            HtmlTextWriter hwPermissionUnPlanned = new HtmlTextWriter(twPermissionUnPlanned);
            divPermissionUnPlanned.RenderControl(hwPermissionUnPlanned);
            





            string NewBody = "";

            // Each rendered block gets inline border styles on every td and th, and a border
            // colour added to any table style text that matches the given string exactly. Inline
            // styles stay in the message body, where the page stylesheet is absent. Blocks are
            // joined in the order leave, permission, unplanned leave, unplanned permission.
            string HTMLContent = NewBody + tw.ToString().Replace("<td", "<td style='boder-color:black; border-style:solid; border-collapse:collapse' ").Replace("width:800px;border-collapse:collapse;font-family: Arial; font-size: 11px", "width:800px;border-collapse:collapse;font-family: Arial; font-size: 11px; border-color:black").Replace("<th", "<th style='boder-color:black; border-style:solid; border-collapse:collapse' ")
                        + twPermission.ToString().Replace("<td", "<td style='boder-color:black; border-style:solid; border-collapse:collapse' ").Replace("width:800px;border-collapse:collapse;font-family: Arial; font-size: 11px", "width:800px;border-collapse:collapse;font-family: Arial; font-size: 11px; border-color:black").Replace("<th", "<th style='boder-color:black; border-style:solid; border-collapse:collapse' ")
                        + twLeaveUnPlanned.ToString().Replace("<td", "<td style='boder-color:black; border-style:solid; border-collapse:collapse' ").Replace("width:800px;border-collapse:collapse;font-family: Arial; font-size: 11px", "width:800px;border-collapse:collapse;font-family: Arial; font-size: 11px; border-color:black").Replace("<th", "<th style='boder-color:black; border-style:solid; border-collapse:collapse' ")
                        + twPermissionUnPlanned.ToString().Replace("<td", "<td style='boder-color:black; border-style:solid; border-collapse:collapse' ").Replace("width:800px;border-collapse:collapse;font-family: Arial; font-size: 11px", "width:800px;border-collapse:collapse;font-family: Arial; font-size: 11px; border-color:black").Replace("<th", "<th style='boder-color:black; border-style:solid; border-collapse:collapse' ");
            // A closing "Best Regards" table with the session user name is appended after the four
            // report blocks.
            HTMLContent = HTMLContent + "<br><table style='width:800px;border-collapse:collapse;font-family: Arial; font-size: 11px; border-color:black'><tr><td style='width:800px;border-collapse:collapse;font-family: Arial; border-color:black'><b>Best Regards,</b></td><tr><td style='width:800px;border-collapse:collapse;font-family: Arial; border-color:black'><b>" + Convert.ToString(Session["user"]) + "</b></td></tr></table>";

            // This replaces the short text body assigned earlier, so only the rendered HTML is
            // sent.
            MailMsg.Body = HTMLContent;
    
            // Msg is always non-empty by this point, so IsBodyHtml is set to true, which the
            // rendered table markup needs in order to display as tables.
            if (string.IsNullOrEmpty(Msg))
            {
                MailMsg.IsBodyHtml = false;
            }
            else
            {
                MailMsg.IsBodyHtml = true;
            }

            // The host comes from the SMTPClientHost setting, and the process's default
            // credentials are used; a send failure throws, so no success alert is registered.
            System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient();
            smtp.Host = System.Configuration.ConfigurationManager.AppSettings.Get("SMTPClientHost");
            smtp.UseDefaultCredentials = true;
            smtp.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;

            //Send the mail
            smtp.Send(MailMsg);

            string strScript = "<script language='javascript'>";
            strScript += "alert('Email Sent Successfully');";
            strScript += "</script>";
            // The alert runs when the page reloads after the postback; the success and failure
            // paths register scripts under different keys.
            Page.RegisterStartupScript("msg", strScript);

        }
        else
        {
            string strScript = "<script language='javascript'>";
            strScript += "alert('There is no Email id configured for the selected level');";
            strScript += "</script>";
            Page.RegisterStartupScript("Display Message", strScript);
        }
    }
    /// <summary>
    /// The empty body suppresses the server-form check so that SendMail can call RenderControl on
    /// the grid containers.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }

    //To Split the E-Mail Addresses.

    private string[] SplitCCTo(string CCTo)
    {
        // Splits on ';', trims each part and drops empty ones; for example, " first ; ; second "
        // yields ["first", "second"], and an all-separator string yields an empty array.
        string testCompoundString = CCTo;
        string[] components = testCompoundString.Split(';').Select(s => s.Trim()).Where(s => s != "").ToArray();
        return components;
    }
    /// <summary>
    /// Builds a standalone HTML page with the given title and a bordered table. It has one header
    /// cell per column name and one row per data row, with each value written through ToString so
    /// DBNull appears as an empty cell. Values are appended as raw text.
    /// </summary>
    public string buildPage(string strPageTitle, System.Data.DataTable myDT)
    {
        System.Text.StringBuilder htmlHolder = new System.Text.StringBuilder();

        htmlHolder.Append("<html>");
        htmlHolder.Append("<head>");
        htmlHolder.Append("<title>");
        htmlHolder.Append(strPageTitle);
        htmlHolder.Append("</title>");
        htmlHolder.Append("<style type='text/css'>");
        htmlHolder.Append(".Header {color: #FFFFFF; font-family: Arial;font-size: x-small;font-weight: bold;}");
        htmlHolder.Append(".rows {font-family: Arial; font-size: x-small;background-color:#FFE3B9}");
        htmlHolder.Append(".rowsNew {font-family: Arial; font-size: x-small;background-color:#FFEED5}");
        htmlHolder.Append("</style>");
        htmlHolder.Append("</head>");
        htmlHolder.Append("<body>");
        htmlHolder.Append("<table border='1' cellpadding='2' style='border-collapse: collapse' bordercolor='#666666' width='700'>");

        //table header
        htmlHolder.Append("  <tr bgcolor='#003466'>");
        // Header cells follow the table's column order, which is the same order used for the data
        // cells below.
        foreach (DataColumn myColumn in myDT.Columns)
        {
            htmlHolder.Append("<td><span class='Header'>" + myColumn.ColumnName.ToString() + "</span></td>");
        }
        htmlHolder.Append("  </tr>");

        //Table Data
        int rowCount = 0;
        int rCnt = 0;

        foreach (DataRow myRow in myDT.Rows)
        {
            rowCount = 0;
            if (rCnt % 2 == 00)
            {
                htmlHolder.Append("  <tr>");
            }
            else
            {
                htmlHolder.Append("  <tr>");
            }
            foreach (DataColumn myColumn in myDT.Columns)
            {
                // Each cell is looked up by column name, so the row cells line up one-to-one with
                // the header cells.
                htmlHolder.Append("<td><font face='Arial' size='2'>" + myRow[myColumn.ColumnName].ToString() + "</font></td>");
            }

            htmlHolder.Append("  </tr>");
            rCnt = rCnt + 1;
        }

        htmlHolder.Append("</table>");
        htmlHolder.Append("</body>");
        htmlHolder.Append("</html>");

        return htmlHolder.ToString();

    }

}
