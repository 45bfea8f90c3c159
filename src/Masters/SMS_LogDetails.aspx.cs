/*
 * Shows a filterable log of sent SMS messages in a grid and exports the current results as an
 * Excel workbook or a CSV file. On every request Page_Load checks the view right, localizes the
 * labels, fills the default dates and the template list on first load, and then binds the grid.
 * Button handlers run after that step. The result set is kept in Session["LogDetails"]:
 * BindGridview reads it back on postbacks, the search handler replaces it, and the export handlers
 * read it as their only data source. The slot holds either a DataSet or an empty string, so every
 * reader tests it with Convert.ToString before casting.
 */
using System;
using System.Data;
using System.IO;
using System.Web.UI;
using System.Text;
using BusinessAccessLayer;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.HSSF.Converter;
using NPOI.SS.Util;

public partial class Masters_SMS_LogDetails : Base.BasePage
{
    #region Object Instantiation

    cls_Common objCommon = new cls_Common();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Serves both the template list query and the log search query.
    /// </summary>
    SMSNotification objsms = new SMSNotification();
    DataSet ds_Checkuser = new DataSet();
    DataSet ds_Templates = new DataSet();
    #endregion

    #region Private Variables
    /// <summary>
    /// Set on every Page_Load, before any click handler runs, so the handlers' alert text can read
    /// localized strings through it.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    string source_Language;
    string strFromdate;
    string gstrDateFormat;
    string strTodate;
    string gstrUserGroupName = string.Empty;
    int EmployeeID = 0;
    string strScript = string.Empty;
    #endregion

    #region Page Init

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The active language from the session is the resource base name, looked up in the
        // App_GlobalResources assembly; LoadStrings and every export alert read through it.
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        if (!IsPostBack)
        {
            // Menu setup runs only on the first request; 245 is the same form id passed to the
            // rights check.
            objCommon.menu("Configuration", System.Convert.ToString(245));
        }
        //For getting the right to view the page.
        UserRights();
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        //For Labels Localisation
        LoadStrings(ci);

        // A missing session value becomes an empty string here, which Convert.ToInt32 rejects with
        // a FormatException.
        EmployeeID = Convert.ToInt32(Convert.ToString(Session["EmpAutoID"]));

        // Passes the session's date format to the rendered page through a hidden field.
        hdnDateTime.Value = Convert.ToString(Session["IDateFormat"]);
        if (!IsPostBack)
        {
            // The default range runs from the first day of the current month to today, both
            // written in the session's MDateFormat. This is set only on first load, so dates a
            // user types survive postbacks.
            txtFromdate.Text = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(Convert.ToString(Session["MDateFormat"]));
            // Today's short date string is parsed back into a DateTime to drop the time part
            // before it is formatted.
            txtTodate.Text = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Convert.ToString(Session["MDateFormat"]));

            // Templates are bound only once. BindGridview, later on this same first load, already
            // reads the selected template.
            BindTemplates();

        }
        // Runs on every request; on a postback it reuses the cached DataSet, and any search or
        // export handler runs after this step.
        BindGridview();
    }

    #endregion

    #region Local Languages Load

    /// <summary>
    /// For Searilizing the Local Languages
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        // Each string is looked up with the culture captured in Page_Load; a key missing from the
        // resource set returns null, which leaves the label empty.
        lbl_Header.Text = rm.GetString("SMSLogDetails", ci);
        lblTemplate.Text = rm.GetString("SMSTemplateList_TemplateName", ci);
        lblReceivers.Text = rm.GetString("Receivers", ci);
        lblFromDate.Text = rm.GetString("OnDuty_InDate", ci);
        lblToDate.Text = rm.GetString("OnDuty_OutDate", ci);
        lblStatus.Text = rm.GetString("email_Status", ci);

        // Puts two non-breaking spaces ahead of each localized caption.
        btn_Search.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Search", ci);
        btn_Clear.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Clear", ci);
        lnkbtnPdf.Text = "&nbsp;&nbsp;" + rm.GetString("PDF", ci);
        lnkbtnCSV.Text = "&nbsp;&nbsp;" + rm.GetString("CSV", ci);
        lnkbtnExcel.Text = "&nbsp;&nbsp;" + rm.GetString("Excel", ci);
    }
    #endregion  //For Searilizing the Local Languages

    #region User Rights
    /// <summary>
    /// Function to get a user rights which will be checked in page load event
    /// </summary>
    private void UserRights()
    {
        //Getting user rights by passing (FormId,UserGroup_Id,lblRightCode)
        ds_Checkuser = objCheckUser.checkRights(Convert.ToInt32(245), Convert.ToInt32(Session["userGroup_Id"]), "ViewPrv");

        // Any returned row grants the ViewPrv right for form 245. With no row, Response.Redirect
        // ends the response, so the rest of Page_Load does not run.
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // Page Enabling
        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    #endregion

    #region User Methods
    /// <summary>
    /// Function to get Templates
    /// </summary>
    private void BindTemplates()
    {
        DataSet ds_Templates = new DataSet();

        // Passes 0 to the template query. When no table or no rows come back, the dropdown gets no
        // items, and the SelectedItem read by the log queries then has nothing to return.
        ds_Templates = objsms.SelectTemplateDetails(0);
        if (ds_Templates.Tables.Count > 0)
        {
            if (ds_Templates.Tables[0].Rows.Count > 0)
            {
                ddlTemplate.DataSource = ds_Templates;
                ddlTemplate.DataTextField = "TemplateName";
                // Items show TemplateName and carry TemplateId, but the log queries pass the shown
                // name, not the id.
                ddlTemplate.DataValueField = "TemplateId";
                ddlTemplate.DataBind();
            }
        }

    }

    /// <summary>
    /// Function to bind the SMS log grid
    /// </summary>
    private void BindGridview()
    {
        DataSet ds_LogDetails = new DataSet();
        // Convert.ToString gives the type name for a cached DataSet, and an empty string for a
        // missing slot or the "" that a search stores. Only a real result set is reused.
        if (Convert.ToString(Session["LogDetails"]) != "")
        {
            ds_LogDetails = (DataSet)Session["LogDetails"];
        }
        else
        {
            // With no cache, the query uses the current filters: template name, receivers text,
            // both dates as typed and status as a short, plus level, group name and grade from the
            // session. A non-numeric status value makes Convert.ToInt16 throw.
            ds_LogDetails = objsms.SelectLogDetails(Convert.ToInt32(Session["parentLevelId"]), Convert.ToString(ddlTemplate.SelectedItem.Text), Convert.ToString(txtReceivers.Text), Convert.ToString(txtFromdate.Text), Convert.ToString(txtTodate.Text), Convert.ToInt16(ddlStatus.SelectedItem.Value), Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]));
        }

        if (ds_LogDetails.Tables.Count > 0)
        {
            // Only a result with rows is bound and cached; otherwise the grid is not rebound here
            // and the session slot is left as it was.
            if (ds_LogDetails.Tables[0].Rows.Count > 0)
            {
                grdSmslog.DataSource = ds_LogDetails;
                grdSmslog.DataBind();
                Session["LogDetails"] = ds_LogDetails;
            }
        }

    }

    #endregion  //user Methods

    #region ExportToExcel
    /// <summary>
    /// Builds an .xls workbook with NPOI's HSSF model and streams it as the response. Row 0 holds a
    /// title merged across columns 0 to 5, row 1 holds the six headers, and data starts at row 2
    /// with a 1-based serial number. The first table must have TemplateName, Message,
    /// TriggeredTimings, Receivers and Status columns.
    /// </summary>
    protected void ExportExcel(DataSet dsEmp, string exportType)
    {
        try
        {
            DataTable dt = new DataTable();

            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet sheet1 = workbook.CreateSheet("SMS Log Details");

            int iRowNo = 0;
            IRow row = sheet1.CreateRow(iRowNo);

            // One bold 10-point maroon font and three cell styles are created once and shared by
            // every cell that uses them, rather than made per cell.
            HSSFFont headerFont = (HSSFFont)workbook.CreateFont();
            headerFont.Boldweight = (short)FontBoldWeight.Bold;
            headerFont.Color = HSSFColor.Maroon.Index;
            headerFont.FontHeightInPoints = 10;

            HSSFCellStyle cellHeaderStyle = (HSSFCellStyle)workbook.CreateCellStyle();
            cellHeaderStyle.SetFont(headerFont);
            cellHeaderStyle.FillForegroundColor = HSSFColor.White.Index;
            cellHeaderStyle.FillPattern = FillPattern.SolidForeground;
            cellHeaderStyle.BorderTop = BorderStyle.Thin;
            cellHeaderStyle.BorderBottom = BorderStyle.Thin;
            cellHeaderStyle.BorderLeft = BorderStyle.Thin;
            cellHeaderStyle.BorderRight = BorderStyle.Thin;


            HSSFCellStyle cellHStyle = (HSSFCellStyle)workbook.CreateCellStyle();

            cellHStyle.SetFont(headerFont);
            cellHStyle.Alignment = HorizontalAlignment.Center;

            HSSFCellStyle cellStyle = (HSSFCellStyle)workbook.CreateCellStyle();
            cellStyle.BorderTop = BorderStyle.Thin;
            cellStyle.BorderBottom = BorderStyle.Thin;
            cellStyle.BorderLeft = BorderStyle.Thin;
            cellStyle.BorderRight = BorderStyle.Thin;



            row.CreateCell(0).SetCellValue("SMS Log Details");
            row.GetCell(0).CellStyle = cellHStyle;
            // Merges columns 0 to 5 of the title row to match the six data columns, so the
            // centered title spans the whole table.
            sheet1.AddMergedRegion(new CellRangeAddress(iRowNo, iRowNo, 0, 5));
            iRowNo = iRowNo + 1;
            row = sheet1.CreateRow(iRowNo);

            row = sheet1.CreateRow(iRowNo);

            row.CreateCell(0).SetCellValue("Sl.No");
            row.CreateCell(1).SetCellValue("Template Name");
            row.CreateCell(2).SetCellValue("Message");
            row.CreateCell(3).SetCellValue("Triggered Time");
            row.CreateCell(4).SetCellValue("Receivers");
            row.CreateCell(5).SetCellValue("Status");
          

            // The bound 5 must match the last header cell created above, because GetCell returns
            // null for a cell that was never created.
            for (int iTemp = 0; iTemp <= 5; iTemp++)
            {
                row.GetCell(iTemp).CellStyle = cellHeaderStyle;
            }


            iRowNo = iRowNo + 1;
            string sPersonName = string.Empty;

            int SINo = 0;

            foreach (DataRow dr in dsEmp.Tables[0].Rows)
            {


                row = sheet1.CreateRow(iRowNo);

                SINo = SINo + 1;
                // The serial number is written as a number and the other fields as text, so a
                // DateTime in TriggeredTimings appears in the thread culture's string form.
                row.CreateCell(0).SetCellValue(SINo);
                row.CreateCell(1).SetCellValue(Convert.ToString(dr["TemplateName"]));
                row.CreateCell(2).SetCellValue(Convert.ToString(dr["Message"]));
                row.CreateCell(3).SetCellValue(Convert.ToString(dr["TriggeredTimings"]));
                row.CreateCell(4).SetCellValue(Convert.ToString(dr["Receivers"]));
                row.CreateCell(5).SetCellValue(Convert.ToString(dr["Status"]));


                for (int iTemp = 0; iTemp <= 5; iTemp++)
                {
                    row.GetCell(iTemp).CellStyle = cellStyle;
                    // AutoSizeColumn measures what the column holds so far, so this loop measures
                    // each column again after every row.
                    sheet1.AutoSizeColumn(iTemp);
                }
                iRowNo = iRowNo + 1;
            }

            using (MemoryStream exportData = new MemoryStream())
            {
                workbook.Write(exportData);
                // {0:d} is the current culture's short date, and slashes become dashes to keep the
                // file name valid; for example, the pattern d/M/yyyy yields
                // SMSLogDetails-d-M-yyyy.xls.
                string saveAsFileName = string.Format("SMSLogDetails-{0:d}.xls", DateTime.Now).Replace("/", "-");
                Response.ContentType = "application/vnd.ms-excel";
                Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", saveAsFileName));
                // Clear empties the buffered body but keeps the headers just added, so the
                // workbook bytes become the only content.
                Response.Clear();
                // ToArray copies only the bytes written, not the stream's whole internal array.
                Response.BinaryWrite(exportData.ToArray());
                // Sent now; the page's markup is suppressed and the request completed, without a thread abort.
                Response.Flush();
                Response.SuppressContent = true;
                System.Web.HttpContext.Current.ApplicationInstance.CompleteRequest();

            }
        }
        catch (Exception ex)
        {
            throw ex;
        }



    }

    #endregion

    #region ExportToPDF
    public void ExportToPDF(DataSet ds)
    {
    }
    #endregion

    #region ExportToCSV
    /// <summary>
    /// Returns CSV text for the first table: a header line, then one line per data row, with the
    /// first two columns left out of the header.
    /// </summary>
    public StringBuilder Export(DataSet ds)
    {
        StringBuilder sb = new StringBuilder();
        StringBuilder sbLine = new StringBuilder();
        StringBuilder strA = new StringBuilder();
        int TotalColumn = ds.Tables[0].Columns.Count;
        int count = 0;

        foreach (DataColumn column in ds.Tables[0].Columns)
        {
            count = count + 1;

            // Positions 1 and 2 of this 1-based count are skipped. Every other name is padded with
            // spaces and followed by a comma unless it is the last column; for example, columns
            // A,B,C,D give " C , D ".
            if (count == 1 || count == 2)
            { }
            else
            {
                sb.Append(" ");
                sb.Append(column.ColumnName);
                sb.Append(" ");

                if (count != TotalColumn)
                {
                    sb.Append(",");
                }
            }
        }




        foreach (DataRow row in ds.Tables[0].Rows)
        {
            object[] array = row.ItemArray;

            for (int i = 0; i <= array.Length - 1; i++)
            {
                //add separator


                if (array[i].ToString().IndexOf(',') >= 0)
                {
                    // A value containing a comma is wrapped in quotes with its inner quotes
                    // doubled, so a"b,c becomes "a""b,c". This test comes before the index check,
                    // so it applies at every index.
                    strA.Append("\"");
                    strA.Append(array[i].ToString().Replace("\"", "\"\""));
                    strA.Append("\"");
                    strA.Append(",");

                }
                else
                {
                    // Other values at indices 0 and 1 are dropped, matching the two names left out
                    // of the header.
                    if (i == 0 || i == 1)
                    { }
                    else
                    {
                        strA.Append(array[i].ToString());
                        strA.Append(",");
                    }

                }
            }

            // The last character of the row text, a trailing separator, is dropped before the line
            // break is added.
            sbLine.Append(strA.ToString().Substring(0, strA.Length - 1) + Environment.NewLine);
            // Empties the row builder so the next row starts fresh.
            strA.Remove(0, strA.Length);

        }
        // Ends the header line before the row lines are appended.
        sb.Append(Environment.NewLine);
        sb.Append(sbLine.ToString());
        return sb;
    }
    #endregion

    #region Events

    #region Search
    /// <summary>
    /// Display SMS log details as per the search criteria
    /// </summary>
    protected void btn_Search_Click(object sender, EventArgs e)
    {
        DataSet ds_LogDetails = new DataSet();
        try
        {
            // Stops when any validator on the page has failed.
            if (!Page.IsValid)
                return;
            {
                {
                    // Queries again whatever is cached; Page_Load already bound the cached set,
                    // and this result replaces it in both the grid and the session.
                    ds_LogDetails = objsms.SelectLogDetails(Convert.ToInt32(Session["parentLevelId"]), Convert.ToString(ddlTemplate.SelectedItem.Text), Convert.ToString(txtReceivers.Text), Convert.ToString(txtFromdate.Text), Convert.ToString(txtTodate.Text), Convert.ToInt16(ddlStatus.SelectedItem.Value), Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]));

                    if (ds_LogDetails.Tables.Count > 0)
                    {
                        if (ds_LogDetails.Tables[0].Rows.Count > 0)
                        {
                            grdSmslog.DataSource = ds_LogDetails;
                            grdSmslog.DataBind();
                            
                            Session["LogDetails"] = ds_LogDetails;
                        }
                        else
                        {
                            // Storing "" marks the cache empty, so BindGridview queries again on
                            // the next request and the export handlers show their no-records
                            // alert.
                            grdSmslog.DataSource = "";
                            grdSmslog.DataBind();
                            Session["LogDetails"] = "";
                        }

                    }
                }
            }
        }
        catch (Exception)
        { throw; }
    }
    #endregion  //Search

    #region ExportToExcel Click
    protected void lnkbtnExcel_Click(object sender, EventArgs e)
    {

        string script = string.Empty;
        // Exports only a cached DataSet whose first table has rows; the alert is registered when
        // the slot is empty or the set has no tables.
        if (Convert.ToString(Session["LogDetails"]) != "")
        {
            DataSet ds = new DataSet();
            ds = (DataSet)Session["LogDetails"];

            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                    ExportExcel(ds, "ms-excel");
            }
            else
            {
                script = "";
                script += "<script language='javascript'>";
                // The localized message sits inside single quotes in a startup script registered
                // under the key DelAlert1; registering the same key again in one request has no
                // further effect.
                script += "alert('" + rm.GetString("Alert_Recordsarenotavailableforexport", ci) + "')";
                script += "</script>";
                Page.RegisterStartupScript("DelAlert1", script);
            }
        }
        else
        {
            script = "";
            script += "<script language='javascript'>";
            script += "alert('" + rm.GetString("Alert_Recordsarenotavailableforexport", ci) + "')";
            script += "</script>";
            Page.RegisterStartupScript("DelAlert1", script);
        }
    }

    #endregion

    #region ExportToCSV Click
    protected void lnkbtnCSV_Click(object sender, EventArgs e)
    {

        string script = string.Empty;
        if (Convert.ToString(Session["LogDetails"]) != "")
        {
            DataSet ds = new DataSet();
            ds = (DataSet)Session["LogDetails"];
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    StringBuilder sb = Export(ds);
                    // UTF-8 keeps non-English template names and messages intact.
                    byte[] data = Encoding.UTF8.GetBytes(sb.ToString());
                    // The download name is fixed, without a date.
                    string attachment = "attachment; filename=SMSLogDetails.csv";
                    Response.Clear();
                    Response.AddHeader("Content-Type", "application/Excel");
                    Response.AddHeader("Content-Disposition", attachment);
                    Response.BinaryWrite(data);
                    // Response.End sends the buffer and stops the request by aborting the thread,
                    // so no page markup follows the CSV bytes.
                    Response.End();
                }
            }
            else
            {
                script = "";
                script += "<script language='javascript'>";
                script += "alert('" + rm.GetString("Alert_Recordsarenotavailableforexport", ci) + "')";
                script += "</script>";
                Page.RegisterStartupScript("DelAlert1", script);
            }
        }
        else
        {
            script = "";
            script += "<script language='javascript'>";
            script += "alert('" + rm.GetString("Alert_Recordsarenotavailableforexport", ci) + "')";
            script += "</script>";
            Page.RegisterStartupScript("DelAlert1", script);
        }
    }
    #endregion ExportToCSV Click

    #region PDFClick
    protected void lnkbtnPdf_Click(object sender, EventArgs e)
    {

        string script = string.Empty;
        // Applies the same cache checks as the Excel and CSV exports.
        if (Convert.ToString(Session["LogDetails"]) != "")
        {
            DataSet ds = new DataSet();
            ds = (DataSet)Session["LogDetails"];
            if (ds.Tables.Count > 0)
            {

                if (ds.Tables[0].Rows.Count > 0)
                {
                    ExportToPDF(ds);
                }
            }
            else
            {
                script = "";
                script += "<script language='javascript'>";
                script += "alert('" + rm.GetString("Alert_Recordsarenotavailableforexport", ci) + "')";
                script += "</script>";
                Page.RegisterStartupScript("DelAlert1", script);
            }
        }
        else
        {
            script = "";
            script += "<script language='javascript'>";
            script += "alert('" + rm.GetString("Alert_Recordsarenotavailableforexport", ci) + "')";
            script += "</script>";
            Page.RegisterStartupScript("DelAlert1", script);
        }
    }
    #endregion PDFClick
    /// <summary>
    /// Left empty so the base check, which throws when a control renders outside a server form, is
    /// skipped.
    /// </summary>
    public override void VerifyRenderingInServerForm(System.Web.UI.Control control)
    {

    }
    #endregion  // Events

}
