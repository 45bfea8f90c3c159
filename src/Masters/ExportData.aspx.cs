/*
 * Builds an Excel 97-2003 workbook of SMS log entries with NPOI and sends it to the browser as a
 * file download. ExportExcel fetches the log rows through SMSNotification into dsSMSLogDetails,
 * writes a title row, a styled header row and one bordered row per entry, then serialises the
 * workbook to memory and writes those bytes as the response body.
 */
using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using System.IO;
using System.Resources;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
public partial class Masters_ExportData : System.Web.UI.Page
{
    cls_Common objCommon = new cls_Common();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    SMSNotification objsms = new SMSNotification();
    DataSet ds_Checkuser = new DataSet();
    DataSet ds_Templates = new DataSet();
    private ResourceManager rm;
    private CultureInfo ci;
    private string source_Language;
    private string gstrUserGroupName = String.Empty;
    private int EmployeeID = 0;
    private string strFromdate;
    private string gstrDateFormat;
    private string strTodate;
    private string strScript = String.Empty;
    DataSet dsSMSLogDetails = new DataSet();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["SMSLog"] == "SMSLogDetails")
        {
        }
    }

    protected void ExportExcel(int parentId, string TemplateName, string receivers, string fromdate, string todate, int status, string userGroup, string grade)
    {
        // The filters are passed straight through; Convert.ToInt16 throws OverflowException if
        // status lies outside -32768 to 32767.
        dsSMSLogDetails = objsms.SelectLogDetails(parentId, Convert.ToString(TemplateName), Convert.ToString(receivers), Convert.ToString(fromdate), Convert.ToString(todate), Convert.ToInt16(status), userGroup, grade);

        DataTable dt = new DataTable();
        HSSFWorkbook hssfworkbook = new HSSFWorkbook();
        NPOI.SS.UserModel.ISheet sheet = hssfworkbook.CreateSheet("SMS Log Details");
        int rowIndex = 0;
        NPOI.SS.UserModel.IRow row = sheet.CreateRow(rowIndex);

        // The title and header styles share this one bold maroon 10-point font, so changing it
        // changes both rows.
        HSSFFont headerFont = (HSSFFont)hssfworkbook.CreateFont();
        headerFont.Boldweight = (short)NPOI.SS.UserModel.FontBoldWeight.Bold;
        headerFont.Color = NPOI.HSSF.Util.HSSFColor.Maroon.Index;
        headerFont.FontHeightInPoints = 10;

        HSSFCellStyle headerCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
        headerCellStyle.SetFont(headerFont);
        headerCellStyle.FillForegroundColor = NPOI.SS.UserModel.IndexedColors.White.Index;
        headerCellStyle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;

        //Setting Border to Cell  
        headerCellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
        headerCellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
        headerCellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
        headerCellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;

        // The title style is centred but has no border or fill. Because the title cell is not
        // merged, the centring applies only within column A.
        HSSFCellStyle titleStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
        titleStyle.SetFont(headerFont);
        titleStyle.Alignment = HorizontalAlignment.Center;

        HSSFCellStyle cellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
        //Setting Border to Cell  
        cellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
        cellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
        cellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
        cellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;

        //Header  

        row.CreateCell(0).SetCellValue("SMS Log Details");
        // The title goes in row 0, the column headers in row 1, and data starts at row 2.
        row.GetCell(0).CellStyle = titleStyle;

        rowIndex++;
        row = sheet.CreateRow(rowIndex);

        row.CreateCell(0).SetCellValue("Sl.No");
        row.CreateCell(1).SetCellValue("Template Name");
        row.CreateCell(2).SetCellValue("Message");
        row.CreateCell(3).SetCellValue("Triggered Time");
        row.CreateCell(4).SetCellValue("Receivers");
        row.CreateCell(5).SetCellValue("Status");


        // The bound 5 matches the six header cells; adding a column means updating this loop, the
        // data loop and the headers together.
        for (int i = 0; i <= 5; i++)
        {
            row.GetCell(i).CellStyle = headerCellStyle;
        }

        rowIndex++;
        int serNo = 0;
        // Only the first table of the result is read. With zero rows the sheet holds just the
        // title and header. Each column is looked up by name, so a missing column throws, while
        // DBNull values become empty strings through Convert.ToString.
        foreach (DataRow dr_row in dsSMSLogDetails.Tables[0].Rows)
        {
            row = sheet.CreateRow(rowIndex);
            serNo = serNo + 1;

            // The serial number is stored as a number and counts from 1, independent of any
            // ordering or ID in the data.
            row.CreateCell(0).SetCellValue(serNo);
            row.CreateCell(1).SetCellValue(Convert.ToString(dr_row["TemplateName"]));
            row.CreateCell(2).SetCellValue(Convert.ToString(dr_row["Message"]));
            row.CreateCell(3).SetCellValue(Convert.ToString(dr_row["TriggeredTimings"]));
            row.CreateCell(4).SetCellValue(Convert.ToString(dr_row["Receivers"]));
            row.CreateCell(5).SetCellValue(Convert.ToString(dr_row["Status"]));

            for (int i = 0; i <= 5; i++)
            {
                row.GetCell(i).CellStyle = cellStyle;
                // Auto-sizing runs for every column on every data row, so export time grows with
                // the row count; the final widths fit all rows written so far.
                sheet.AutoSizeColumn(i);
            }
            rowIndex++;
        }


        using (MemoryStream exportData = new MemoryStream())
        {
            hssfworkbook.Write(exportData);
            // {0:d} uses the current culture's short date pattern. Slashes are replaced because
            // they cannot appear in a file name; other separators such as dots are left unchanged.
            string saveAsFileName = string.Format("SMSLogDetails-{0:d}.xls", DateTime.Now).Replace("/", "-");
            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", saveAsFileName));
            // Clear discards any buffered page output but keeps the headers set above, so the
            // workbook bytes become the only body.
            Response.Clear();

            Response.BinaryWrite(exportData.ToArray());
            // End stops further page processing, so no page markup is appended after the file.
            Response.End();
        }



    }



}
