/*
 * Builds an .xls workbook from a report data set held in session and sends it to the browser as a
 * file download. Page_Load passes that data set, together with the date range and report name from
 * the query string, to ExportExcel on the first request. ExportExcel picks a layout by report name
 * and uses NPOI to write title, header and data rows into one workbook. Some layouts add
 * per-employee subtotal rows or a second Legends sheet. Row cursors, serial counters, the previous
 * employee id and the minute totals are method locals shared by the switch sections. The finished
 * workbook is serialised to memory and written to the response under the file name the chosen
 * section stored in saveAsFileName.
 */
using System;
using System.IO;

using System.Data;
using NPOI;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.SS;
using NPOI.XSSF;
using NPOI.XSSF.UserModel;
public partial class ExportReportData : System.Web.UI.Page
{

    /// <summary>
    /// Helper whose getHeader supplies the optional title line placed above each report title.
    /// </summary>
    GetReports rptEmp = new GetReports();
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Left empty; all work happens in Page_Load.
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Runs the export on the first request only. The data set must already be in
    /// Session["ExportReportData"]. FromDate, Todate and ReportName come from the query string; the
    /// dates are only printed in the title.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // On a postback nothing is exported and the page renders normally.
        if (!IsPostBack)
            ExportExcel((DataSet)Session["ExportReportData"], Convert.ToString(Request.QueryString["FromDate"]),
                        Convert.ToString(Request.QueryString["Todate"]), Convert.ToString(Request.QueryString["ReportName"]));
    }
    /// <summary>
    /// Builds one .xls workbook for the report named by reportName and streams it as a download.
    /// Every case follows the same layout: an optional company or level title row, a report title
    /// row, one blank row, the column header row, then data rows from table 0 of dsEmp. Rows must
    /// arrive grouped by employee, because serial numbers and subtotals only react when the
    /// employee id differs from the previous row's.
    /// </summary>
    protected void ExportExcel(DataSet dsEmp, string frmDate, string toDate, string reportName)
    {
        // Stays an empty table unless the level lookup below replaces it, so the layouts can test
        // Rows.Count without a null check. A lookup that returns rows adds one extra title row
        // above each report title, which moves every later row down by one.
        DataTable dtbHeader = new DataTable();
        // Row cursor for the main report sheet. Each case advances it by hand after every row it
        // creates.
        int rowIndex = 0;
        // Separate row cursor for the Legends sheet, so legend rows start at the top of that sheet
        // whatever the main sheet's position.
        int rowIndex1 = 0;

        // A level id of 0, or no id in session, skips the title lookup. dtbHeader then stays empty
        // and every case starts straight with its report title on row 0.
        if (Convert.ToInt16(Session["parentLevelId"]) != 0)
        {
            // Only the first column of the first returned row is ever read, as title text. Further
            // rows or columns in this table are ignored by all the layouts.
            dtbHeader = rptEmp.getHeader(Convert.ToInt16(Session["parentLevelId"]));
        }
        // One in-memory workbook serves the whole request. The chosen section adds its report
        // sheet, and for two layouts a Legends sheet, and the workbook bytes are only produced
        // after the switch has finished.
        HSSFWorkbook hssfworkbook = new HSSFWorkbook();
        // These row and style variables are declared once for the method and assigned inside each
        // switch section before use. C# gives all sections of one switch a single shared scope, so
        // declaring the same name again in another section would not compile.
        ISheet hssfsheet;
        IRow headerRow;
        HSSFFont hssfFontheader;
        // In most layouts headerCellStyle styles the column header row, titleCellStyle the merged
        // title rows and bordercellStyle the data cells. The overtime layout assigns these names
        // to different looks, so check the section before reusing a style name there.
        HSSFCellStyle headerCellStyle;
        HSSFCellStyle titleCellStyle;
        HSSFCellStyle bordercellStyle;

        // Only the monthly attendance and leave layouts create this second sheet. Excel lists
        // sheets in creation order, so it appears after the report sheet.
        ISheet hssfsheetLegend;
        // Row handle for the Legends sheet. It is used with rowIndex1 the same way headerRow is
        // used with rowIndex on the main sheet.
        IRow headerRowLegend;
        // Only the less-hours layout uses this, to hold its sheet name before CreateSheet is
        // called.
        string strLocationBranch = string.Empty;
        // Serial counter for cases that pre-increment it. The first employee gets 1.
        int intSlno = 0;
        // Serial counter for cases that print it and then increment it. It starts at 1, so a value
        // above 1 means at least one employee group has already been written.
        int intSlno1 = 1;
        // Employee id of the previous data row. Empty means no row has been written yet.
        string strEmpCode_Id = string.Empty;
        // Scratch TimeSpan reused by every subtotal block. Each minute total is turned into a
        // TimeSpan and then printed as whole hours and remaining minutes.
        TimeSpan time;
        // strLatemins, strAddnlHrsMins and StrDefaultWorkHrs hold the per-row HH:MM text for late
        // entry, early exit and defined work hours in the monthly layout. Each is rebuilt from k
        // on every row, so no value carries over from one row to the next.
        string strLatemins;
        string strAddnlHrsMins;
        string StrDefaultWorkHrs;
        // Scratch text. The monthly layout keeps each row's supposed work hours here in HH:MM form
        // before writing them to column 18.
        string str;
        HSSFCellStyle boldHeader;
        HSSFFont boldfontHeader;
        // In the monthly and raw-data layouts this becomes the centred bold maroon title style.
        // The overtime layout uses it for plain bordered data cells instead.
        HSSFCellStyle cellstylesubhead;

        // Per-employee running totals in minutes. Each is written to a subtotal row and reset to
        // zero when the employee changes. The Leave case reuses EarlyOutMins as a day count.
        double BREAKHOURSMINS = 0.00;
        double LUNCHHOURSMINS = 0.00;
        double HrsWork = 0.00;
        double TotalLateMins = 0.00;
        double EarlyOutMins = 0.00;
        // OTHoursMins, OTHoursMins1 and OTHoursMins2 sum NORMOTMIN, OFFOTMIN and HOLOTMIN in that
        // order. They feed the WD-OT, WO-OT and H-OT subtotal columns 15, 16 and 17 of the monthly
        // layout.
        double OTHoursMins = 0.00;
        double OTHoursMins1 = 0.00;
        double OTHoursMins2 = 0.00;
        // SupposedWorkHrs and DefaultWorkHrs sum TOTSUPWORKHRS and TOTDEFWORKHRS for the SWH and
        // DWH subtotal columns. A row whose value is DBNull adds nothing to them.
        double SupposedWorkHrs = 0.00;
        double DefaultWorkHrs = 0.00;
        // Scratch whole-minute value, split into hours and minutes for a single cell.
        long k = 0;
        // Session setting for clock display. Exactly "HH:mm" gives 24-hour times, and any other
        // value, including none, gives 12-hour times with AM/PM. For example, 14:05 is shown as
        // "14:05" or "02:05 PM".
        string fileformat = Convert.ToString(Session["ITimeFormat"]);
        // Late-entry minutes and day count for the current employee in the LateEntry case. The
        // Early Exit case reuses the day count.
        double lateBySubTotal = 0;
        // Counts data rows, not distinct dates. Two records for one employee on the same date are
        // therefore reported as two days.
        int noOfdaysSubTotal = 0;




        // Normalises the setting into a .NET custom format string for the DateTime.ToString calls
        // below.
        if (fileformat == "HH:mm")
        {
            // HH is the 24-hour hour and mm the minute, both zero-padded, so a morning time of
            // 9:05 prints as "09:05" and an evening one as "21:05".
            fileformat = "HH:mm";
        }
        else
        {
            // hh is the 12-hour hour with a leading zero, and tt is the AM or PM designator of the
            // current culture. For example, 00:30 prints as "12:30 AM" and 13:00 as "01:00 PM".
            fileformat = "hh:mm tt";
        }
        // C# string switches match exactly and case-sensitively, so "absentees" or a name with a
        // trailing space does not match "Absentees". A null report name also falls through to
        // default, because no section is labelled for null.
        switch (reportName)
        {
            // Absentees: ten columns, one row per absence record, and no totals. Each run of rows
            // with the same Employee Id shares one serial number.
            case "Absentees":
                // string.Format with no placeholders returns the literal unchanged. This name is
                // read after the switch and placed in the Content-Disposition header as the
                // download file name.
                saveAsFileName = string.Format("Absentees.xls");
                // Every style and font below is created once per export and shared by all rows.
                // Creating them per cell would grow the workbook's style table, which the .xls
                // format caps.
                hssfsheet = hssfworkbook.CreateSheet("Absent Report");
                // Row 0 is created before it is known whether a level title exists. Without one,
                // the report title below is written into this same row, so no empty row is left at
                // the top.
                headerRow = hssfsheet.CreateRow(rowIndex);
                // Bold (weight 700), maroon from the legacy palette, 10 point. This single font
                // backs both the header style and the title style of this layout.
                hssfFontheader = (HSSFFont)hssfworkbook.CreateFont();
                hssfFontheader.Boldweight = 700;
                hssfFontheader.Color = HSSFColor.Maroon.Index;
                hssfFontheader.FontHeightInPoints = 10;
                headerCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                headerCellStyle.SetFont(hssfFontheader);
                // A solid white fill makes the header cells opaque, so the sheet's on-screen
                // gridlines do not show through the headings.
                headerCellStyle.FillForegroundColor = HSSFColor.White.Index;
                headerCellStyle.FillPattern = FillPattern.SolidForeground;
                headerCellStyle.BorderTop = BorderStyle.Thin;
                headerCellStyle.BorderBottom = BorderStyle.Thin;
                headerCellStyle.BorderLeft = BorderStyle.Thin;
                headerCellStyle.BorderRight = BorderStyle.Thin;
                // Uses the same font as the headers but has no border. Centre alignment on the
                // first cell of a merged range centres the text across the whole merged width.
                titleCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                titleCellStyle.SetFont(hssfFontheader);
                titleCellStyle.Alignment = HorizontalAlignment.Center;
                // Thin borders on all four sides with the default font. This layout applies it to
                // every data cell so the table reads as a grid.
                bordercellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                bordercellStyle.BorderTop = BorderStyle.Thin;
                bordercellStyle.BorderBottom = BorderStyle.Thin;
                bordercellStyle.BorderLeft = BorderStyle.Thin;
                bordercellStyle.BorderRight = BorderStyle.Thin;



                // Title row from the header table, merged across columns 0 to 9 so it spans the
                // report's ten columns. Only the first column of its first row is used.
                if (dtbHeader.Rows.Count > 0)
                {
                    headerRow.CreateCell(0).SetCellValue(Convert.ToString(dtbHeader.Rows[0][0]));
                    // CellRangeAddress takes first row, last row, first column and last column, so
                    // this merges one row over ten cells. Excel shows only the top-left cell's
                    // value and style for a merged range.
                    hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 9));
                    headerRow.GetCell(0).CellStyle = titleCellStyle;
                    rowIndex = rowIndex + 1;
                    // The cursor moves before the next CreateRow, so the report title lands on the
                    // row below instead of replacing the level title just written.
                    headerRow = hssfsheet.CreateRow(rowIndex);
                }

                // Dates are inserted as received, without parsing or validation. A missing
                // query-string value arrives as null, and concatenating null adds nothing, so the
                // title simply shows a gap where that date would be.
                headerRow.CreateCell(0).SetCellValue("Absent Report From - " + Convert.ToString(frmDate) + " -  To - " + Convert.ToString(toDate));
                headerRow.GetCell(0).CellStyle = titleCellStyle;
                hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 9));
                rowIndex = rowIndex + 1;
                // This row is left empty as a spacer between the title and the column headers.
                headerRow = hssfsheet.CreateRow(rowIndex);
                // With a level title the header row ends up on row 3, and without one on row 2.
                // The order is level title, report title, blank spacer, then headers.
                rowIndex = rowIndex + 1;
                headerRow = hssfsheet.CreateRow(rowIndex);
                // Header texts are fixed, and their positions 0 to 9 must match the cell indexes
                // each data row writes below. Moving one means moving both.
                headerRow.CreateCell(0).SetCellValue("Sl.No");
                headerRow.CreateCell(1).SetCellValue("Employee ID");
                headerRow.CreateCell(2).SetCellValue("Employee Name");
                headerRow.CreateCell(3).SetCellValue("Designation");
                headerRow.CreateCell(4).SetCellValue("Level Name");
                headerRow.CreateCell(5).SetCellValue("Gender");
                headerRow.CreateCell(6).SetCellValue("Shift Name");
                headerRow.CreateCell(7).SetCellValue("Date");
                headerRow.CreateCell(8).SetCellValue("First Session");
                headerRow.CreateCell(9).SetCellValue("Second Session");
                // Column widths are fitted here, before any data is written, so they follow the
                // header text only.
                for (int j = 0; j <= 9; j++)
                {
                    // The header style is applied before AutoSizeColumn, so the width is measured
                    // with the bold header font rather than the default font.
                    headerRow.GetCell(j).CellStyle = headerCellStyle;
                    hssfsheet.AutoSizeColumn(j);
                }

                // Data starts directly after the header row: row 4 when a level title is present,
                // row 3 when it is not.
                rowIndex = rowIndex + 1;

                // Absentees: one row per absence record. The serial number appears only on an
                // employee's first row.
                foreach (DataRow dr in dsEmp.Tables[0].Rows)
                {
                    // Each absence record gets its own row at the cursor. This layout writes
                    // nothing else between records, so rows follow the table order exactly.
                    headerRow = hssfsheet.CreateRow(rowIndex);


                    // A new serial number starts whenever the id differs from the previous row's.
                    // If one employee's rows are not adjacent, that employee gets two numbers.
                    if (strEmpCode_Id == string.Empty || strEmpCode_Id != Convert.ToString(dr["Employee Id"]))
                    {

                        // The serial is written as a numeric cell here. The layouts that use
                        // intSlno1 write their serial as text through Convert.ToString, so those
                        // columns hold strings instead.
                        intSlno = intSlno + 1;
                        headerRow.CreateCell(0).SetCellValue(intSlno);
                    }
                    else
                    {
                        // Repeat rows still get an empty text cell in column 0. Without it,
                        // GetCell(0) further down would return null and assigning its style would
                        // throw.
                        headerRow.CreateCell(0).SetCellValue("");
                    }
                    // Columns are looked up by name, such as "Employee Id". If the data table has
                    // no column of that name, the DataRow indexer throws ArgumentException and the
                    // export stops with an error instead of a file.
                    headerRow.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee Id"]));
                    headerRow.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee Name"]));
                    headerRow.CreateCell(3).SetCellValue(Convert.ToString(dr["Designation"]));
                    headerRow.CreateCell(4).SetCellValue(Convert.ToString(dr["Level Name"]));
                    headerRow.CreateCell(5).SetCellValue(Convert.ToString(dr["Gender"]));
                    // The Shift Name column is filled from Shift_ShortName, so it shows the short
                    // name, not a full shift name.
                    headerRow.CreateCell(6).SetCellValue(Convert.ToString(dr["Shift_ShortName"]));
                    // Copied through Convert.ToString. If the column holds DateTime values, they
                    // print in the current culture's full date-and-time form rather than as a date
                    // alone.
                    headerRow.CreateCell(7).SetCellValue(Convert.ToString(dr["Date"]));
                    headerRow.CreateCell(8).SetCellValue(Convert.ToString(dr["First Session"]));
                    headerRow.CreateCell(9).SetCellValue(Convert.ToString(dr["Second Session"]));
                    // Saved after all cells are written, so the next record is compared with this
                    // one. For ids A, A, B the serial cells read 1, blank, 2.
                    strEmpCode_Id = Convert.ToString(dr["Employee Id"]);



                    // Each GetCell here must find a cell created above. If a column were skipped
                    // in the row, GetCell would return null and the style assignment would throw
                    // NullReferenceException.
                    ICell cellA1 = headerRow.GetCell(0);
                    ICell cellA = headerRow.GetCell(1);
                    ICell cellB = headerRow.GetCell(2);
                    ICell cellC = headerRow.GetCell(3);
                    ICell cellD = headerRow.GetCell(4);
                    ICell cellE = headerRow.GetCell(5);
                    ICell cellF = headerRow.GetCell(6);
                    ICell cellG = headerRow.GetCell(7);
                    ICell cellH = headerRow.GetCell(8);
                    ICell cellI = headerRow.GetCell(9);

                    // One shared bordered style is applied to every data cell. The chained
                    // assignments hand on the same object each time.
                    ICellStyle cellStyle = bordercellStyle;


                    cellI.CellStyle = cellStyle;
                    cellH.CellStyle = cellStyle = cellStyle;
                    cellG.CellStyle = cellStyle = cellStyle;
                    cellF.CellStyle = cellStyle = cellStyle;
                    cellE.CellStyle = cellStyle = cellStyle;
                    cellD.CellStyle = cellStyle = cellStyle;
                    cellC.CellStyle = cellStyle = cellStyle;
                    cellB.CellStyle = cellStyle = cellStyle;
                    cellA.CellStyle = cellStyle = cellStyle;


                    cellA1.CellStyle = cellStyle;



                    // The cursor moves once per record, and the next iteration creates its row at
                    // the new index.
                    rowIndex = rowIndex + 1;



                }



                // Nothing follows the loop in this layout: there is no closing total row and no
                // Legends sheet.
                break;

            // Both report names produce the same monthly layout and file name.
            case "MonthlyAttendance":
            // Monthly attendance: 22 columns with one row per employee day, a "Total Hours:" row
            // after each employee, and a Legends sheet that spells out the short headings.
            case "AttendanceSummary":

                // Totals are reset here because they are method locals shared with other cases.
                BREAKHOURSMINS = 0.00;
                LUNCHHOURSMINS = 0.00;
                HrsWork = 0.00;
                TotalLateMins = 0.00;
                EarlyOutMins = 0.00;
                OTHoursMins = 0.00;
                OTHoursMins1 = 0.00;
                OTHoursMins2 = 0.00;
                SupposedWorkHrs = 0.00;
                DefaultWorkHrs = 0.00;


                saveAsFileName = string.Format("MonthlyAttendance.xls");
                // The sheet name "Monthly Attendance Report" has 25 characters, within Excel's
                // 31-character limit for sheet names.
                hssfsheet = hssfworkbook.CreateSheet("Monthly Attendance Report");
                // Gridlines print and the page is centred vertically only for this sheet and its
                // Legends sheet.
                hssfsheet.IsPrintGridlines = true;
                hssfsheet.VerticallyCenter = true;
                headerRow = hssfsheet.CreateRow(rowIndex);
                // Bold maroon with no point size set, so it uses the workbook's default size,
                // unlike the 10-point heading fonts of the other layouts.
                hssfFontheader = (HSSFFont)hssfworkbook.CreateFont();
                hssfFontheader.Boldweight = 700;
                hssfFontheader.Color = HSSFColor.Maroon.Index;
                // Column header style: the maroon bold font with thin borders but no fill, so the
                // sheet grid still shows behind the headings on screen.
                headerCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                headerCellStyle.BorderTop = BorderStyle.Thin;
                headerCellStyle.BorderBottom = BorderStyle.Thin;
                headerCellStyle.BorderLeft = BorderStyle.Thin;
                headerCellStyle.BorderRight = BorderStyle.Thin;

                headerCellStyle.SetFont(hssfFontheader);
                boldHeader = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                boldHeader.SetFont(hssfFontheader);
                // Centred bold maroon style, shared by the level title and the report title of
                // this layout.
                cellstylesubhead = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                cellstylesubhead.SetFont(hssfFontheader);
                cellstylesubhead.Alignment = HorizontalAlignment.Center;
                // Black bold 10-point font. In this layout it reaches cells only through
                // bordercellStyle1 on the subtotal rows.
                boldfontHeader = (HSSFFont)hssfworkbook.CreateFont();
                boldfontHeader.Boldweight = 700;
                boldfontHeader.Color = HSSFColor.Black.Index;
                boldfontHeader.FontHeightInPoints = 10;
                // Plain bordered style. It is applied to all 22 cells of every ordinary data row.
                bordercellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                bordercellStyle.BorderTop = BorderStyle.Thin;
                bordercellStyle.BorderBottom = BorderStyle.Thin;
                bordercellStyle.BorderLeft = BorderStyle.Thin;
                bordercellStyle.BorderRight = BorderStyle.Thin;

                // Bold black bordered style, used only for the "Total Hours:" subtotal rows.
                HSSFCellStyle bordercellStyle1 = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                bordercellStyle1.SetFont(boldfontHeader);

                bordercellStyle1.BorderTop = BorderStyle.Thin;
                bordercellStyle1.BorderBottom = BorderStyle.Thin;
                bordercellStyle1.BorderLeft = BorderStyle.Thin;
                bordercellStyle1.BorderRight = BorderStyle.Thin;

                //For header in each excel sheet
                if (dtbHeader.Rows.Count > 0)
                {
                    headerRow.CreateCell(0).SetCellValue(Convert.ToString(dtbHeader.Rows[0][0]));
                    // Merged across columns 0 to 21 to match the 22 column headers below.
                    hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 21));
                    headerRow.GetCell(0).CellStyle = cellstylesubhead;
                    rowIndex = rowIndex + 1;
                    headerRow = hssfsheet.CreateRow(rowIndex);
                }

                // The report title is always written: on row 1 when a level title exists,
                // otherwise on row 0.
                headerRow.CreateCell(0).SetCellValue("Monthly Attendance report From - " + Convert.ToString(frmDate) + " To - " + Convert.ToString(toDate));
                headerRow.GetCell(0).CellStyle = cellstylesubhead;
                hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 21));
                rowIndex = rowIndex + 1;
                // Spacer row: it is created but given no cells, so it prints as an empty line
                // between the title and the headings.
                headerRow = hssfsheet.CreateRow(rowIndex);
                rowIndex = rowIndex + 1;
                headerRow = hssfsheet.CreateRow(rowIndex);


                //For Column headers
                headerRow.CreateCell(0).SetCellValue("Sl.No");
                // The Level column is filled from BRANCHNAME in the data loop, not from a
                // level-name column.
                headerRow.CreateCell(1).SetCellValue("Level");
                headerRow.CreateCell(2).SetCellValue("Employee Id");
                headerRow.CreateCell(3).SetCellValue("Employee Name");
                headerRow.CreateCell(4).SetCellValue("Designation");
                // Short headings G, SSN, TBH, TLH, HW, SWH and DWH are spelled out on the Legends
                // sheet built after the data.
                headerRow.CreateCell(5).SetCellValue("G");
                headerRow.CreateCell(6).SetCellValue("Date");
                headerRow.CreateCell(7).SetCellValue("SSN");
                headerRow.CreateCell(8).SetCellValue("In Time");
                headerRow.CreateCell(9).SetCellValue("Out Time");
                headerRow.CreateCell(10).SetCellValue("TBH");
                headerRow.CreateCell(11).SetCellValue("TLH");
                headerRow.CreateCell(12).SetCellValue("HW");
                // Late Entry Hrs, Early Exit Hrs and the three OT columns show HH:MM text per row.
                // Their subtotals come from separate whole-minute columns, not from this text.
                headerRow.CreateCell(13).SetCellValue("Late Entry Hrs");
                headerRow.CreateCell(14).SetCellValue("Early Exit Hrs");
                headerRow.CreateCell(15).SetCellValue("WD-OT Hours");
                headerRow.CreateCell(16).SetCellValue("WO-OT Hours");
                headerRow.CreateCell(17).SetCellValue("H-OT Hours");
                headerRow.CreateCell(18).SetCellValue("SWH");
                headerRow.CreateCell(19).SetCellValue("DWH");
                headerRow.CreateCell(20).SetCellValue("First Session");
                headerRow.CreateCell(21).SetCellValue("Second Session");

                // The 22 headings are styled and then measured, so the widths follow the heading
                // text rather than the data written later.
                for (int j = 0; j <= 21; j++)
                {
                    headerRow.GetCell(j).CellStyle = headerCellStyle;
                    hssfsheet.AutoSizeColumn(j);
                }





                // Data starts on the row after the headers. The first subtotal row only appears
                // when the second employee's first row arrives.
                rowIndex = rowIndex + 1;
                // Any exception in the rows or the legend is written into the response as text.
                // The request then ends there, without streaming the workbook.
                try
                {
                    // k is the whole-minute scratch value used to build the HH:MM cells. It starts
                    // at zero before the first row.
                    k = 0;

                    // Each employee's rows are followed by one "Total Hours:" row. That row is
                    // written when the next employee's first row arrives, and after the loop for
                    // the last employee.
                    foreach (DataRow dr in dsEmp.Tables[0].Rows)
                    {

                        // A row starts a new employee when no id has been seen yet or when
                        // EMPLOYEE_ID differs from the previous row's. For ids A, A, B, the total
                        // row for A is written just before B's first row.
                        if (strEmpCode_Id == string.Empty || strEmpCode_Id != Convert.ToString(dr["EMPLOYEE_ID"]))
                        {
                            // Skipped for the very first employee, since no earlier group exists
                            // to total.
                            if (intSlno1 > 1)
                            {

                                // The total row takes the current cursor position, directly under
                                // the previous employee's last data row.
                                headerRow = hssfsheet.CreateRow(rowIndex);

                                // The label sits in the Out Time column so the ten totals line up
                                // under columns 10 to 19. Columns 0 to 8 of this row get no cells
                                // at all.
                                headerRow.CreateCell(9).SetCellValue("Total Hours:");
                                headerRow.GetCell(9).CellStyle = bordercellStyle1;


                                // Totals print whole hours, not hours within a day. For example,
                                // 1530 minutes gives TotalHours 25.5 and Minutes 30, shown as
                                // "25:30" rather than wrapping at 24.
                                time = TimeSpan.FromMinutes(BREAKHOURSMINS);
                                headerRow.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                                headerRow.GetCell(10).CellStyle = bordercellStyle1;
                                // Each total is cleared right after printing so the next employee
                                // starts from zero.
                                BREAKHOURSMINS = 0.00;


                                // Lunch total, for example 45 and 60 minutes over two days, gives
                                // 105 minutes and prints "01:45".
                                time = TimeSpan.FromMinutes(LUNCHHOURSMINS);
                                headerRow.CreateCell(11).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                                headerRow.GetCell(11).CellStyle = bordercellStyle1;
                                LUNCHHOURSMINS = 0.00;

                                // Hours-worked total, for example five days of 480 minutes, gives
                                // 2400 minutes and prints "40:00".
                                time = TimeSpan.FromMinutes(HrsWork);
                                headerRow.CreateCell(12).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                                headerRow.GetCell(12).CellStyle = bordercellStyle1;
                                HrsWork = 0.00;

                                // The late total is the raw sum of LATEINMIN, so 20 and 50 minutes
                                // give 70 and print "01:10", even though each row showed its own
                                // HH:MM.
                                time = TimeSpan.FromMinutes(TotalLateMins);
                                headerRow.CreateCell(13).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                                headerRow.GetCell(13).CellStyle = bordercellStyle1;
                                TotalLateMins = 0.00;

                                time = TimeSpan.FromMinutes(EarlyOutMins);
                                headerRow.CreateCell(14).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                                headerRow.GetCell(14).CellStyle = bordercellStyle1;
                                EarlyOutMins = 0.00;

                                time = TimeSpan.FromMinutes(OTHoursMins);
                                headerRow.CreateCell(15).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                                headerRow.GetCell(15).CellStyle = bordercellStyle1;
                                OTHoursMins = 0.00;

                                // Column 16 carries the weekly-off OT total built from OFFOTMIN.
                                time = TimeSpan.FromMinutes(OTHoursMins1);
                                headerRow.CreateCell(16).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                                headerRow.GetCell(16).CellStyle = bordercellStyle1;
                                OTHoursMins1 = 0.00;

                                // Column 17 carries the holiday OT total built from HOLOTMIN.
                                time = TimeSpan.FromMinutes(OTHoursMins2);
                                headerRow.CreateCell(17).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                                headerRow.GetCell(17).CellStyle = bordercellStyle1;
                                OTHoursMins2 = 0.00;

                                time = TimeSpan.FromMinutes(SupposedWorkHrs);
                                headerRow.CreateCell(18).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                                headerRow.GetCell(18).CellStyle = bordercellStyle1;
                                SupposedWorkHrs = 0.00;

                                time = TimeSpan.FromMinutes(DefaultWorkHrs);
                                headerRow.CreateCell(19).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                                headerRow.GetCell(19).CellStyle = bordercellStyle1;
                                DefaultWorkHrs = 0.00;

                                rowIndex = rowIndex + 1;
                            }


                            // The subtotal, if any, has taken the previous row index, so the new
                            // employee's first row is created after it.
                            headerRow = hssfsheet.CreateRow(rowIndex);


                            // Printed as text, then incremented. With three employees the cells
                            // read "1", "2" and "3" and intSlno1 ends at 4. Because the counter is
                            // above 1 from the second employee on, the intSlno1 > 1 test lets
                            // those employees write a total row first.
                            headerRow.CreateCell(0).SetCellValue(Convert.ToString(intSlno1));
                            intSlno1 = intSlno1 + 1;
                        }
                        else
                        {
                            // Same employee as the previous row, so the row is created here
                            // without a serial number.
                            headerRow = hssfsheet.CreateRow(rowIndex);
                            headerRow.CreateCell(0).SetCellValue(string.Empty);
                        }
                        // Columns 1 to 7 are copied as text with no checks. DATE goes to column 6
                        // and SHIFT_SHORTNAME to column 7 under the SSN heading.
                        headerRow.CreateCell(1).SetCellValue(Convert.ToString(dr["BRANCHNAME"]));
                        headerRow.CreateCell(2).SetCellValue(Convert.ToString(dr["EMPLOYEE_ID"]));
                        headerRow.CreateCell(3).SetCellValue(Convert.ToString(dr["EMPNAME"]));
                        headerRow.CreateCell(4).SetCellValue(Convert.ToString(dr["DESIGNATION"]));
                        headerRow.CreateCell(5).SetCellValue(Convert.ToString(dr["GENDER"]));
                        headerRow.CreateCell(6).SetCellValue(Convert.ToString(dr["DATE"]));
                        headerRow.CreateCell(7).SetCellValue(Convert.ToString(dr["SHIFT_SHORTNAME"]));

                        // An empty or "00:00" in-time is shown blank. Anything else must parse as
                        // a date/time, or Convert.ToDateTime throws and the catch above handles
                        // it.
                        if (Convert.ToString(dr["INTIME"]) == string.Empty || Convert.ToString(dr["INTIME"]) == "00:00")
                            headerRow.CreateCell(8).SetCellValue(Convert.ToString(""));
                        else
                        {
                            // The in-time is parsed and then reformatted with fileformat, so
                            // "9:05" prints as "09:05" or "09:05 AM". Only the time part is
                            // printed, even if the value also carries a date.
                            headerRow.CreateCell(8).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["INTIME"])).ToString(fileformat));
                        }

                        if (Convert.ToString(dr["OUTTIME"]) == string.Empty || Convert.ToString(dr["OUTTIME"]) == "00:00")
                            headerRow.CreateCell(9).SetCellValue(Convert.ToString(""));
                        else
                        {
                            // Out time follows the same rules as in time: blank for empty or
                            // "00:00", otherwise parsed and reformatted.
                            headerRow.CreateCell(9).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["OUTTIME"])).ToString(fileformat));
                        }


                        // Only an empty value or exactly "00:00" is blanked, so other zero forms
                        // such as "0:00" still print as given.
                        if (Convert.ToString(dr["BREAKHOURS"]) == string.Empty || Convert.ToString(dr["BREAKHOURS"]) == "00:00")
                            headerRow.CreateCell(10).SetCellValue(Convert.ToString(""));
                        else
                        {
                            // No parsing happens here. The break text is copied unchanged, unlike
                            // the in and out times.
                            headerRow.CreateCell(10).SetCellValue(Convert.ToString(dr["BREAKHOURS"]));
                        }


                        // Null break minutes are left out of the total. The display column above
                        // is tested separately, so the cell and the total can disagree.
                        if (dr["BREAKHOURSMINS"] != DBNull.Value)
                        {
                            BREAKHOURSMINS = BREAKHOURSMINS + Convert.ToDouble(dr["BREAKHOURSMINS"]);
                        }
                        // Lunch hours follow the break-hours rules: blank for empty or "00:00",
                        // otherwise the raw text. LUNCHHOURSMINS is summed separately just below.
                        if (Convert.ToString(dr["LUNCHHOURS"]) == string.Empty || Convert.ToString(dr["LUNCHHOURS"]) == "00:00")
                            headerRow.CreateCell(11).SetCellValue(Convert.ToString(""));
                        else
                        {
                            headerRow.CreateCell(11).SetCellValue(Convert.ToString(dr["LUNCHHOURS"]));
                        }


                        if (dr["LUNCHHOURSMINS"] != DBNull.Value)
                        {
                            LUNCHHOURSMINS = LUNCHHOURSMINS + Convert.ToDouble(dr["LUNCHHOURSMINS"]);
                        }

                        // Hours-worked text is blank for empty or "00:00" and otherwise copied
                        // unchanged into column 12.
                        if (Convert.ToString(dr["HRSWORK"]) == string.Empty || Convert.ToString(dr["HRSWORK"]) == "00:00")
                            headerRow.CreateCell(12).SetCellValue(Convert.ToString(""));
                        else
                        {
                            headerRow.CreateCell(12).SetCellValue(Convert.ToString(dr["HRSWORK"]));
                        }

                        // Total hours worked comes from TOTALMINSWORKED, not from the HRSWORK
                        // display text.
                        if (dr["TOTALMINSWORKED"] != DBNull.Value)
                        {
                            HrsWork = HrsWork + Convert.ToDouble(dr["TOTALMINSWORKED"]);
                        }

                        // LATEINMIN is not tested for DBNull. A null here makes the conversion
                        // throw.
                        k = Convert.ToInt64(dr["LATEINMIN"]);
                        // The same LATEINMIN value is converted again to double for the total. A
                        // fractional minute therefore counts in full in the total, while the cell
                        // shows k, which Convert.ToInt64 has already rounded.
                        TotalLateMins = TotalLateMins + Convert.ToDouble(dr["LATEINMIN"]);



                        // Builds HH:MM from whole minutes, padding one-digit parts with a zero.
                        // For example, 75 gives "01:15" and 605 gives "10:05". Three-digit hour
                        // values stay unpadded, so 6000 gives "100:00".
                        strLatemins = (Convert.ToString(k / 60).Length == 1 ? "0" + Convert.ToString(k / 60) : Convert.ToString(k / 60)) + ':' + (Convert.ToString(k % 60).Length == 1 ? "0" + Convert.ToString(k % 60) : Convert.ToString(k % 60));

                        k = 0;
                        // No lateness is shown as a blank cell, not "00:00".
                        if (strLatemins == "00:00")
                            headerRow.CreateCell(13).SetCellValue(Convert.ToString(""));
                        else
                        {
                            headerRow.CreateCell(13).SetCellValue(Convert.ToString(strLatemins));
                        }

                        // Early-exit minutes have no DBNull test either. They are shown as HH:MM
                        // in column 14 and added to EarlyOutMins for the total row.
                        k = Convert.ToInt64(dr["EARLYOUTMIN"]);
                        EarlyOutMins = EarlyOutMins + Convert.ToDouble(dr["EARLYOUTMIN"]);
                        // This is the same HH:MM build as the late column: 45 gives "00:45" and
                        // 130 gives "02:10".
                        strAddnlHrsMins = (Convert.ToString(k / 60).Length == 1 ? "0" + Convert.ToString(k / 60) : Convert.ToString(k / 60)) + ':' + (Convert.ToString(k % 60).Length == 1 ? "0" + Convert.ToString(k % 60) : Convert.ToString(k % 60));

                        k = 0;
                        // Zero early-exit minutes produce "00:00", which is written as a blank
                        // cell.
                        if (strAddnlHrsMins == "00:00")
                            headerRow.CreateCell(14).SetCellValue(Convert.ToString(""));
                        else
                        {
                            headerRow.CreateCell(14).SetCellValue(Convert.ToString(strAddnlHrsMins));
                        }

                        // Only an exact "00:00" is blanked here. An empty string is written as
                        // empty text anyway, and the minute column below is summed regardless.
                        if (Convert.ToString(dr["NORMOT"]) == "00:00")
                        {
                            headerRow.CreateCell(15).SetCellValue(Convert.ToString(""));
                        }
                        else
                        {
                            // The NORMOT text is copied unchanged into the WD-OT Hours column.
                            headerRow.CreateCell(15).SetCellValue(Convert.ToString(dr["NORMOT"]));
                        }

                        // NORMOTMIN, OFFOTMIN and HOLOTMIN are summed without a DBNull test, so
                        // they must be present on every row.
                        OTHoursMins = OTHoursMins + Convert.ToDouble(dr["NORMOTMIN"]);

                        // The weekly-off OT display uses the same exact "00:00" test as NORMOT.
                        if (Convert.ToString(dr["OFFOT"]) == "00:00")
                        {
                            headerRow.CreateCell(16).SetCellValue(Convert.ToString(""));
                        }
                        else
                        {
                            headerRow.CreateCell(16).SetCellValue(Convert.ToString(dr["OFFOT"]));
                        }

                        // Weekly-off OT minutes go into OTHoursMins1, which feeds column 16 of the
                        // total row.
                        OTHoursMins1 = OTHoursMins1 + Convert.ToDouble(dr["OFFOTMIN"]);

                        // Holiday OT display. HOLOTMIN is summed into OTHoursMins2 just below.
                        if (Convert.ToString(dr["HOLOT"]) == "00:00")
                        {
                            headerRow.CreateCell(17).SetCellValue(Convert.ToString(""));
                        }
                        else
                        {
                            headerRow.CreateCell(17).SetCellValue(Convert.ToString(dr["HOLOT"]));
                        }

                        OTHoursMins2 = OTHoursMins2 + Convert.ToDouble(dr["HOLOTMIN"]);

                        // Unlike the lateness columns, a null supposed-hours value is shown as
                        // "00:00", not blank.
                        if (dr["TOTSUPWORKHRS"] != DBNull.Value)
                        {
                            SupposedWorkHrs = SupposedWorkHrs + Convert.ToDouble(dr["TOTSUPWORKHRS"]);
                            // Convert.ToInt64 rounds a fractional minute count to the nearest
                            // whole number, and a half goes to the even neighbour. So 90.5 shows
                            // as "01:30", while the total above keeps 90.5.
                            k = Convert.ToInt64(dr["TOTSUPWORKHRS"]);
                            // HH:MM build: 480 gives "08:00" and 45 gives "00:45". Three-digit
                            // hours stay unpadded.
                            str = (Convert.ToString(k / 60).Length == 1 ? "0" + Convert.ToString(k / 60) : Convert.ToString(k / 60)) + ':' + (Convert.ToString(k % 60).Length == 1 ? "0" + Convert.ToString(k % 60) : Convert.ToString(k % 60));

                            k = 0;

                        }
                        else
                        {
                            str = "00:00";
                        }
                        headerRow.CreateCell(18).SetCellValue(Convert.ToString(str));

                        // Defined work hours follow the supposed-hours rules: summed when present
                        // and shown as "00:00" when null.
                        if (dr["TOTDEFWORKHRS"] != DBNull.Value)
                        {
                            DefaultWorkHrs = DefaultWorkHrs + Convert.ToDouble(dr["TOTDEFWORKHRS"]);

                            // Rounded to whole minutes for display, the same way as TOTSUPWORKHRS.
                            k = Convert.ToInt64(dr["TOTDEFWORKHRS"]);
                            StrDefaultWorkHrs = (Convert.ToString(k / 60).Length == 1 ? "0" + Convert.ToString(k / 60) : Convert.ToString(k / 60)) + ':' + (Convert.ToString(k % 60).Length == 1 ? "0" + Convert.ToString(k % 60) : Convert.ToString(k % 60));

                            k = 0;

                        }
                        else
                        {
                            StrDefaultWorkHrs = "00:00";
                        }
                        headerRow.CreateCell(19).SetCellValue(Convert.ToString(StrDefaultWorkHrs));

                        // The session columns are copied as text with no checks or reformatting.
                        headerRow.CreateCell(20).SetCellValue(Convert.ToString(dr["FIRSTSESSION"]));

                        headerRow.CreateCell(21).SetCellValue(Convert.ToString(dr["SECONDSESSION"]));

                        // Saved only after all cells are written, because the next row compares
                        // against it to detect a new employee.
                        strEmpCode_Id = Convert.ToString(dr["EMPLOYEE_ID"]);



                        // All 22 cells were created above on every branch, so none of these
                        // GetCell calls returns null.
                        ICell cellA1 = headerRow.GetCell(0);
                        ICell cellA = headerRow.GetCell(1);
                        ICell cellB = headerRow.GetCell(2);
                        ICell cellC = headerRow.GetCell(3);
                        ICell cellD = headerRow.GetCell(4);
                        ICell cellE = headerRow.GetCell(5);
                        ICell cellF = headerRow.GetCell(6);
                        ICell cellG = headerRow.GetCell(7);
                        ICell cellH = headerRow.GetCell(8);
                        ICell cellI = headerRow.GetCell(9);
                        ICell cellA11 = headerRow.GetCell(10);
                        ICell cellA21 = headerRow.GetCell(11);
                        ICell cellA31 = headerRow.GetCell(12);
                        ICell cellA41 = headerRow.GetCell(13);
                        ICell cellA51 = headerRow.GetCell(14);
                        ICell cellA61 = headerRow.GetCell(15);
                        ICell cellA71 = headerRow.GetCell(16);
                        ICell cellA81 = headerRow.GetCell(17);
                        ICell cellA91 = headerRow.GetCell(18);
                        ICell cellA101 = headerRow.GetCell(19);
                        ICell cellA111 = headerRow.GetCell(20);
                        ICell cellA121 = headerRow.GetCell(21);
                        // All 22 data cells share the one bordered style.
                        ICellStyle cellStyle = bordercellStyle;
                        cellA101.CellStyle = cellStyle;
                        cellA91.CellStyle = cellStyle = cellStyle;
                        cellA81.CellStyle = cellStyle = cellStyle;
                        cellA71.CellStyle = cellStyle = cellStyle;
                        cellA61.CellStyle = cellStyle = cellStyle;
                        cellA51.CellStyle = cellStyle = cellStyle;
                        cellA41.CellStyle = cellStyle = cellStyle;
                        cellA31.CellStyle = cellStyle = cellStyle;
                        cellA21.CellStyle = cellStyle = cellStyle;
                        cellA11.CellStyle = cellStyle = cellStyle;
                        cellI.CellStyle = cellStyle = cellStyle;
                        cellH.CellStyle = cellStyle = cellStyle;
                        cellG.CellStyle = cellStyle = cellStyle;
                        cellF.CellStyle = cellStyle = cellStyle;
                        cellE.CellStyle = cellStyle = cellStyle;
                        cellD.CellStyle = cellStyle = cellStyle;
                        cellC.CellStyle = cellStyle = cellStyle;
                        cellB.CellStyle = cellStyle = cellStyle;
                        cellA.CellStyle = cellStyle = cellStyle;
                        cellA111.CellStyle = cellStyle = cellStyle;
                        cellA121.CellStyle = cellStyle = cellStyle;
                        cellA1.CellStyle = cellStyle;



                        // One data row per record. The subtotal branch at the top of the next
                        // iteration may insert one total row before the next data row.
                        rowIndex = rowIndex + 1;


                    }
                    // Total row for the last employee, which the in-loop check never reaches. It
                    // is written even when the table has no rows, and then shows all zeros.
                    headerRow = hssfsheet.CreateRow(rowIndex);
                    // Final totals row for the last employee, styled with bordercellStyle1 like
                    // the totals written inside the loop.
                    headerRow.CreateCell(9).SetCellValue("Total Hours:");
                    headerRow.GetCell(9).CellStyle = bordercellStyle1;

                    // The last employee's totals print exactly as in the loop. For example, 90
                    // break minutes print "01:30".
                    time = TimeSpan.FromMinutes(BREAKHOURSMINS);
                    headerRow.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                    headerRow.GetCell(10).CellStyle = bordercellStyle1;
                    BREAKHOURSMINS = 0.00;


                    time = TimeSpan.FromMinutes(LUNCHHOURSMINS);
                    headerRow.CreateCell(11).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                    headerRow.GetCell(11).CellStyle = bordercellStyle1;
                    LUNCHHOURSMINS = 0.00;

                    time = TimeSpan.FromMinutes(HrsWork);
                    headerRow.CreateCell(12).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                    headerRow.GetCell(12).CellStyle = bordercellStyle1;
                    HrsWork = 0.00;

                    time = TimeSpan.FromMinutes(TotalLateMins);
                    headerRow.CreateCell(13).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                    headerRow.GetCell(13).CellStyle = bordercellStyle1;
                    TotalLateMins = 0.00;

                    time = TimeSpan.FromMinutes(EarlyOutMins);
                    headerRow.CreateCell(14).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                    headerRow.GetCell(14).CellStyle = bordercellStyle1;
                    EarlyOutMins = 0.00;

                    time = TimeSpan.FromMinutes(OTHoursMins);
                    headerRow.CreateCell(15).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                    headerRow.GetCell(15).CellStyle = bordercellStyle1;
                    OTHoursMins = 0.00;

                    time = TimeSpan.FromMinutes(OTHoursMins1);
                    headerRow.CreateCell(16).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                    headerRow.GetCell(16).CellStyle = bordercellStyle1;
                    OTHoursMins1 = 0.00;

                    time = TimeSpan.FromMinutes(OTHoursMins2);
                    headerRow.CreateCell(17).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                    headerRow.GetCell(17).CellStyle = bordercellStyle1;
                    OTHoursMins2 = 0.00;

                    time = TimeSpan.FromMinutes(SupposedWorkHrs);
                    headerRow.CreateCell(18).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                    headerRow.GetCell(18).CellStyle = bordercellStyle1;
                    SupposedWorkHrs = 0.00;

                    time = TimeSpan.FromMinutes(DefaultWorkHrs);
                    headerRow.CreateCell(19).SetCellValue(string.Format("{0:00}:{1:00}", (int)time.TotalHours, time.Minutes));
                    headerRow.GetCell(19).CellStyle = bordercellStyle1;
                    DefaultWorkHrs = 0.00;

                    // The cursor moves past the final totals row, and nothing more is written on
                    // the report sheet after this.
                    rowIndex = rowIndex + 1;



                    //add new sheet for legends
                    hssfsheetLegend = hssfworkbook.CreateSheet("Legends");
                    // Same print settings as the report sheet: gridlines print and the content is
                    // centred vertically on the page.
                    hssfsheetLegend.IsPrintGridlines = true;
                    hssfsheetLegend.VerticallyCenter = true;
                    headerRowLegend = hssfsheetLegend.CreateRow(rowIndex1);
                    // Column 0 holds an empty cell, so every legend text starts in column 1, one
                    // column in from the sheet edge.
                    headerRowLegend.CreateCell(0).SetCellValue("");
                    headerRowLegend.CreateCell(1).SetCellValue("G : Gender");
                    // The merge gives each legend line five columns of width, so long texts show
                    // in full without auto-sizing.
                    hssfsheetLegend.AddMergedRegion(new CellRangeAddress(rowIndex1, rowIndex1, 1, 5));
                    // Only the first cell of the merged range is styled. The other merged columns
                    // have no cells of their own.
                    headerRowLegend.GetCell(1).CellStyle = headerCellStyle;
                    // The legend cursor moves once per line. Twelve lines are written, on rows 0
                    // to 11.
                    rowIndex1 = rowIndex1 + 1;

                    headerRowLegend = hssfsheetLegend.CreateRow(rowIndex1);
                    headerRowLegend.CreateCell(0).SetCellValue("");
                    headerRowLegend.CreateCell(1).SetCellValue("SSN : Shift Short Name");
                    hssfsheetLegend.AddMergedRegion(new CellRangeAddress(rowIndex1, rowIndex1, 1, 5));
                    headerRowLegend.GetCell(1).CellStyle = headerCellStyle;
                    rowIndex1 = rowIndex1 + 1;

                    headerRowLegend = hssfsheetLegend.CreateRow(rowIndex1);
                    headerRowLegend.CreateCell(0).SetCellValue("");
                    headerRowLegend.CreateCell(1).SetCellValue("TBH : Total Break Hours");
                    hssfsheetLegend.AddMergedRegion(new CellRangeAddress(rowIndex1, rowIndex1, 1, 5));
                    headerRowLegend.GetCell(1).CellStyle = headerCellStyle;
                    rowIndex1 = rowIndex1 + 1;
                    headerRowLegend = hssfsheetLegend.CreateRow(rowIndex1);
                    headerRowLegend.CreateCell(0).SetCellValue("");
                    headerRowLegend.CreateCell(1).SetCellValue("TLH : Total Lunch Hours");
                    hssfsheetLegend.AddMergedRegion(new CellRangeAddress(rowIndex1, rowIndex1, 1, 5));
                    headerRowLegend.GetCell(1).CellStyle = headerCellStyle;
                    rowIndex1 = rowIndex1 + 1;
                    headerRowLegend = hssfsheetLegend.CreateRow(rowIndex1);
                    headerRowLegend.CreateCell(0).SetCellValue("");
                    // HW has two legend lines: this one names the heading and the next gives its
                    // formula.
                    headerRowLegend.CreateCell(1).SetCellValue("HW : Hours Worked");
                    hssfsheetLegend.AddMergedRegion(new CellRangeAddress(rowIndex1, rowIndex1, 1, 5));
                    headerRowLegend.GetCell(1).CellStyle = headerCellStyle;
                    rowIndex1 = rowIndex1 + 1;
                    headerRowLegend = hssfsheetLegend.CreateRow(rowIndex1);
                    headerRowLegend.CreateCell(0).SetCellValue("");
                    // States how HW relates to the other columns: (Out Time - In Time) - (TBH +
                    // TLH). For example, 09:00 to 18:00 with 0:30 break and 1:00 lunch gives 7:30.
                    headerRowLegend.CreateCell(1).SetCellValue("HW : (Out Time-In Time)-(TBH+TLH)");
                    hssfsheetLegend.AddMergedRegion(new CellRangeAddress(rowIndex1, rowIndex1, 1, 5));
                    headerRowLegend.GetCell(1).CellStyle = headerCellStyle;
                    rowIndex1 = rowIndex1 + 1;
                    headerRowLegend = hssfsheetLegend.CreateRow(rowIndex1);
                    headerRowLegend.CreateCell(0).SetCellValue("");
                    // The three OT legends match the headings in columns 15, 16 and 17 of the
                    // report sheet.
                    headerRowLegend.CreateCell(1).SetCellValue("WD-OT Hours : Weekday OT Hours");
                    hssfsheetLegend.AddMergedRegion(new CellRangeAddress(rowIndex1, rowIndex1, 1, 5));
                    headerRowLegend.GetCell(1).CellStyle = headerCellStyle;
                    rowIndex1 = rowIndex1 + 1;
                    headerRowLegend = hssfsheetLegend.CreateRow(rowIndex1);
                    headerRowLegend.CreateCell(0).SetCellValue("");
                    headerRowLegend.CreateCell(1).SetCellValue("WO-OT Hours : Weekly Off OT Hours");
                    hssfsheetLegend.AddMergedRegion(new CellRangeAddress(rowIndex1, rowIndex1, 1, 5));
                    headerRowLegend.GetCell(1).CellStyle = headerCellStyle;
                    rowIndex1 = rowIndex1 + 1;
                    headerRowLegend = hssfsheetLegend.CreateRow(rowIndex1);
                    headerRowLegend.CreateCell(0).SetCellValue("");
                    headerRowLegend.CreateCell(1).SetCellValue("H-OT Hours : Holiday OT Hours");
                    hssfsheetLegend.AddMergedRegion(new CellRangeAddress(rowIndex1, rowIndex1, 1, 5));
                    headerRowLegend.GetCell(1).CellStyle = headerCellStyle;
                    rowIndex1 = rowIndex1 + 1;
                    headerRowLegend = hssfsheetLegend.CreateRow(rowIndex1);
                    headerRowLegend.CreateCell(0).SetCellValue("");
                    headerRowLegend.CreateCell(1).SetCellValue("SWH : Supposed Work Hours");
                    hssfsheetLegend.AddMergedRegion(new CellRangeAddress(rowIndex1, rowIndex1, 1, 5));
                    headerRowLegend.GetCell(1).CellStyle = headerCellStyle;
                    rowIndex1 = rowIndex1 + 1;
                    headerRowLegend = hssfsheetLegend.CreateRow(rowIndex1);
                    headerRowLegend.CreateCell(0).SetCellValue("");
                    headerRowLegend.CreateCell(1).SetCellValue("DWH : Defined Work Hours");
                    hssfsheetLegend.AddMergedRegion(new CellRangeAddress(rowIndex1, rowIndex1, 1, 5));
                    headerRowLegend.GetCell(1).CellStyle = headerCellStyle;
                    rowIndex1 = rowIndex1 + 1;
                    headerRowLegend = hssfsheetLegend.CreateRow(rowIndex1);
                    headerRowLegend.CreateCell(0).SetCellValue("");
                    // Rows marked with # came from manual entry, per this legend.
                    headerRowLegend.CreateCell(1).SetCellValue("# : Manual Entry");
                    hssfsheetLegend.AddMergedRegion(new CellRangeAddress(rowIndex1, rowIndex1, 1, 5));
                    headerRowLegend.GetCell(1).CellStyle = headerCellStyle;
                    // After the last legend line, rowIndex1 is 12, one past rows 0 to 11.
                    rowIndex1 = rowIndex1 + 1;


                }
                catch (Exception ex)
                {
                    // Response.Write(object) writes the exception's ToString text, which includes
                    // its type, message and stack trace.
                    Response.Write(ex);
                    Response.End();
                }
                // This break runs only when the try block finished without an exception. The catch
                // path ends the request before reaching it.
                break;
            // Late Entry: employees are keyed by CardNo. Each group ends with a "Sub Total" row
            // giving summed late time and the number of late rows.
            case "LateEntry":
                // Late entry: twelve columns keyed by CardNo, one serial per run of equal CardNo
                // values, and a "Sub Total" row per employee.
                saveAsFileName = string.Format("LateEntry.xls");
                hssfsheet = hssfworkbook.CreateSheet("Late Entry Report");
                headerRow = hssfsheet.CreateRow(rowIndex);
                // Bold maroon 10-point font, shared by the header and title styles of this layout.
                hssfFontheader = (HSSFFont)hssfworkbook.CreateFont();
                hssfFontheader.Boldweight = 700;
                hssfFontheader.Color = HSSFColor.Maroon.Index;
                hssfFontheader.FontHeightInPoints = 10;
                // Header style: solid white fill and thin borders around the bold maroon text.
                headerCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                headerCellStyle.SetFont(hssfFontheader);
                headerCellStyle.FillForegroundColor = HSSFColor.White.Index;
                headerCellStyle.FillPattern = FillPattern.SolidForeground;
                headerCellStyle.BorderTop = BorderStyle.Thin;
                headerCellStyle.BorderBottom = BorderStyle.Thin;
                headerCellStyle.BorderLeft = BorderStyle.Thin;
                headerCellStyle.BorderRight = BorderStyle.Thin;
                // Centred title style without borders, applied to both merged title rows.
                titleCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                titleCellStyle.SetFont(hssfFontheader);
                titleCellStyle.Alignment = HorizontalAlignment.Center;



                // Bordered style for every data cell and for the three cells of the final subtotal
                // row.
                bordercellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                bordercellStyle.BorderTop = BorderStyle.Thin;
                bordercellStyle.BorderBottom = BorderStyle.Thin;
                bordercellStyle.BorderLeft = BorderStyle.Thin;
                bordercellStyle.BorderRight = BorderStyle.Thin;




                // Title rows are merged over columns 0 to 11, the full twelve-column width of this
                // report.
                if (dtbHeader.Rows.Count > 0)
                {
                    headerRow.CreateCell(0).SetCellValue(Convert.ToString(dtbHeader.Rows[0][0]));
                    hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 11));
                    headerRow.GetCell(0).CellStyle = titleCellStyle;
                    rowIndex = rowIndex + 1;
                    headerRow = hssfsheet.CreateRow(rowIndex);
                }

                headerRow.CreateCell(0).SetCellValue("Late Entry Report From - " + Convert.ToString(frmDate) + " -  To - " + Convert.ToString(toDate));
                headerRow.GetCell(0).CellStyle = titleCellStyle;
                hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 11));
                rowIndex = rowIndex + 1;
                // Spacer row with no cells, between the report title and the headings.
                headerRow = hssfsheet.CreateRow(rowIndex);
                rowIndex = rowIndex + 1;
                headerRow = hssfsheet.CreateRow(rowIndex);
                // In the loop, the Employee ID column is filled from CardNo and the Level column
                // from "Level Name".
                headerRow.CreateCell(0).SetCellValue("Sl.No");
                headerRow.CreateCell(1).SetCellValue("Employee ID");
                headerRow.CreateCell(2).SetCellValue("Employee Name");
                headerRow.CreateCell(3).SetCellValue("Level");
                headerRow.CreateCell(4).SetCellValue("Designation");
                headerRow.CreateCell(5).SetCellValue("Gender");
                headerRow.CreateCell(6).SetCellValue("Date");
                headerRow.CreateCell(7).SetCellValue("Shift Short Name");
                headerRow.CreateCell(8).SetCellValue("Shift Start Time");
                headerRow.CreateCell(9).SetCellValue("Actual In Time");
                headerRow.CreateCell(10).SetCellValue("Late by Hrs");
                headerRow.CreateCell(11).SetCellValue("Reason");
                // Each of the twelve headings is styled and then auto-sized, so its width is
                // measured with the bold font.
                for (int j = 0; j <= 11; j++)
                {

                    headerRow.GetCell(j).CellStyle = headerCellStyle;
                    hssfsheet.AutoSizeColumn(j);
                }

                rowIndex = rowIndex + 1;

                // Rows are processed in table order. An employee's subtotal appears when the next
                // employee's first row is reached, or after the loop for the last employee.
                foreach (DataRow dr in dsEmp.Tables[0].Rows)
                {
                    // No subtotal before the first data row, since no employee has been seen yet.
                    if (strEmpCode_Id != string.Empty)
                    {
                        // An employee change is detected by comparing CardNo text exactly, so text
                        // values "007" and "7" count as different employees.
                        if (strEmpCode_Id != Convert.ToString(dr["CardNo"]))
                        {

                            // The subtotal row goes at the cursor, directly below the previous
                            // employee's last data row.
                            headerRow = hssfsheet.CreateRow(rowIndex);

                            // The label sits in the Actual In Time column so the late total falls
                            // under "Late by Hrs". Columns 0 to 8 of this row get no cells.
                            headerRow.CreateCell(9).SetCellValue("Sub Total");
                            // Only the formatted HH:MM below reaches the sheet.
                            time = TimeSpan.FromMinutes(lateBySubTotal);
                            str = time.ToString();

                            // Day count is the number of rows for the employee. For example, 3
                            // rows with 20, 45 and 10 minutes give "01:15 ( 3 Days )".
                            headerRow.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}",
                                                                      (int)time.TotalHours,
                                                                      time.Minutes)
                                                                  + " ( " + noOfdaysSubTotal + " Days )");

                            // The Reason column of the subtotal is an empty text cell.
                            headerRow.CreateCell(11).SetCellValue("");

                            // Both counters restart at zero so the new employee's first row,
                            // written below, begins a fresh total.
                            lateBySubTotal = 0;
                            noOfdaysSubTotal = 0;
                            // The cursor moves past the subtotal before the data row is created.
                            rowIndex = rowIndex + 1;
                        }
                    }
                    // Created after any subtotal, so the cursor has already moved past it.
                    headerRow = hssfsheet.CreateRow(rowIndex);

                    // A new CardNo gets the next serial as a numeric cell. Repeat rows get an
                    // empty text cell so column 0 can still be styled.
                    if (strEmpCode_Id == string.Empty || strEmpCode_Id != Convert.ToString(dr["CardNo"]))
                    {

                        intSlno = intSlno + 1;
                        headerRow.CreateCell(0).SetCellValue(intSlno);
                    }
                    else
                    {
                        headerRow.CreateCell(0).SetCellValue("");
                    }
                    // CardNo fills the Employee ID column and is also the grouping key compared
                    // above.
                    headerRow.CreateCell(1).SetCellValue(Convert.ToString(dr["CardNo"]));
                    headerRow.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee Name"]));
                    headerRow.CreateCell(3).SetCellValue(Convert.ToString(dr["Level Name"]));
                    headerRow.CreateCell(4).SetCellValue(Convert.ToString(dr["Designation"]));
                    headerRow.CreateCell(5).SetCellValue(Convert.ToString(dr["Gender"]));
                    headerRow.CreateCell(6).SetCellValue(Convert.ToString(dr["Date"]));
                    headerRow.CreateCell(7).SetCellValue(Convert.ToString(dr["shift_shortName"]));
                    // An empty start time is written as-is. Any other value must parse as a
                    // date/time.
                    if (Convert.ToString(dr["Shift_StartTime"]) == string.Empty)
                        headerRow.CreateCell(8).SetCellValue(Convert.ToString(dr["Shift_StartTime"]));
                    else
                    {
                        // The shift start is parsed and reformatted, so "18:30:00" prints as
                        // "18:30" or "06:30 PM" depending on the session clock format.
                        headerRow.CreateCell(8).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["Shift_StartTime"])).ToString(fileformat));
                    }
                    if (Convert.ToString(dr["InTime"]) == string.Empty)
                        headerRow.CreateCell(9).SetCellValue(Convert.ToString(dr["InTime"]));
                    else
                    {
                        // Actual in-time follows the same rule: empty text is copied, anything
                        // else is parsed, and text that cannot be parsed throws FormatException.
                        headerRow.CreateCell(9).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["InTime"])).ToString(fileformat));
                    }
                    // LateBy is displayed as given. The subtotal uses the numeric LateInMins
                    // column instead.
                    headerRow.CreateCell(10).SetCellValue(Convert.ToString(dr["LateBy"]));
                    headerRow.CreateCell(11).SetCellValue(Convert.ToString(dr["Reason"]));

                    // LateInMins must be numeric on every row; DBNull would make the conversion
                    // throw, and this case has no catch.
                    lateBySubTotal = lateBySubTotal + Convert.ToDouble(dr["LateInMins"]);
                    // One day is counted per row whatever its LateInMins value, so a row with 0
                    // late minutes still adds a day.
                    noOfdaysSubTotal = noOfdaysSubTotal + 1;
                    // Stored as the key for the next row's employee-change test.
                    strEmpCode_Id = Convert.ToString(dr["CardNo"]);




                    // Twelve cells, 0 to 11, were all created above, so none of these calls
                    // returns null.
                    ICell cellA1 = headerRow.GetCell(0);
                    ICell cellA = headerRow.GetCell(1);
                    ICell cellB = headerRow.GetCell(2);
                    ICell cellC = headerRow.GetCell(3);
                    ICell cellD = headerRow.GetCell(4);
                    ICell cellE = headerRow.GetCell(5);
                    ICell cellF = headerRow.GetCell(6);
                    ICell cellG = headerRow.GetCell(7);
                    ICell cellH = headerRow.GetCell(8);
                    ICell cellI = headerRow.GetCell(9);
                    ICell cellA11 = headerRow.GetCell(10);

                    ICell cellA111 = headerRow.GetCell(11);
                    ICellStyle cellStyle = bordercellStyle;


                    cellA111.CellStyle = cellStyle;
                    cellA11.CellStyle = cellStyle = cellStyle;
                    cellI.CellStyle = cellStyle = cellStyle;
                    cellH.CellStyle = cellStyle = cellStyle;
                    cellG.CellStyle = cellStyle = cellStyle;
                    cellF.CellStyle = cellStyle = cellStyle;
                    cellE.CellStyle = cellStyle = cellStyle;
                    cellD.CellStyle = cellStyle = cellStyle;
                    cellC.CellStyle = cellStyle = cellStyle;
                    cellB.CellStyle = cellStyle = cellStyle;
                    cellA.CellStyle = cellStyle = cellStyle;


                    cellA1.CellStyle = cellStyle;



                    // The cursor moves once per record.
                    rowIndex = rowIndex + 1;

                }

                // Subtotal for the last employee. Unlike the in-loop subtotal, it gets bordered
                // cells.
                headerRow = hssfsheet.CreateRow(rowIndex);
                // The final label goes in column 9, like the subtotals written inside the loop.
                headerRow.CreateCell(9).SetCellValue("Sub Total");
                headerRow.GetCell(9).CellStyle = bordercellStyle;
                // With an empty table this reads "00:00 ( 0 Days )", because both counters are
                // still zero.
                time = TimeSpan.FromMinutes(lateBySubTotal);
                headerRow.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}",
                                                                 (int)time.TotalHours,
                                                                 time.Minutes)
                                                                 + " ( " + noOfdaysSubTotal + " Days )");
                // This final row applies the bordered style to all three of its cells.
                headerRow.GetCell(10).CellStyle = bordercellStyle;
                headerRow.CreateCell(11).SetCellValue("");
                headerRow.GetCell(11).CellStyle = bordercellStyle;

                // The counters are cleared after the last subtotal has been written.
                lateBySubTotal = 0;
                noOfdaysSubTotal = 0;

                rowIndex = rowIndex + 1;
                break;

            // Both names produce the same detailed leave layout.
            case "Leave":
            // Leave: thirteen columns keyed by Employee_Id, a day-count subtotal per employee, and
            // a three-line Legends sheet. The file name is only assigned after both sheets are
            // built.
            case "Leave_Angler":


                hssfsheet = hssfworkbook.CreateSheet("Leave Report Detailed");
                headerRow = hssfsheet.CreateRow(rowIndex);
                // Bold maroon 10-point font for the headings, the titles and the in-loop
                // subtotals.
                hssfFontheader = (HSSFFont)hssfworkbook.CreateFont();
                hssfFontheader.Boldweight = 700;
                hssfFontheader.Color = HSSFColor.Maroon.Index;
                hssfFontheader.FontHeightInPoints = 10;
                // Header style with a white fill and borders. It is also used for the bold in-loop
                // subtotal cells.
                headerCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                headerCellStyle.SetFont(hssfFontheader);
                headerCellStyle.FillForegroundColor = HSSFColor.White.Index;
                headerCellStyle.FillPattern = FillPattern.SolidForeground;
                headerCellStyle.BorderTop = BorderStyle.Thin;
                headerCellStyle.BorderBottom = BorderStyle.Thin;
                headerCellStyle.BorderLeft = BorderStyle.Thin;
                headerCellStyle.BorderRight = BorderStyle.Thin;
                // Centred title style for both title rows, which are merged over 13 columns.
                titleCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                titleCellStyle.SetFont(hssfFontheader);
                titleCellStyle.Alignment = HorizontalAlignment.Center;
                boldfontHeader = (HSSFFont)hssfworkbook.CreateFont();
                boldfontHeader.Boldweight = 700;
                boldfontHeader.Color = HSSFColor.Black.Index;
                boldfontHeader.FontHeightInPoints = 10;
                cellstylesubhead = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                cellstylesubhead.SetFont(boldfontHeader);
                boldHeader = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                boldHeader.SetFont(hssfFontheader);

                // Bordered style for the data cells, the final subtotal row and the three legend
                // lines.
                bordercellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                bordercellStyle.BorderTop = BorderStyle.Thin;
                bordercellStyle.BorderBottom = BorderStyle.Thin;
                bordercellStyle.BorderLeft = BorderStyle.Thin;
                bordercellStyle.BorderRight = BorderStyle.Thin;

                // Title rows span columns 0 to 12, the thirteen columns of this layout.
                if (dtbHeader.Rows.Count > 0)
                {
                    headerRow.CreateCell(0).SetCellValue(Convert.ToString(dtbHeader.Rows[0][0]));
                    hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 12));
                    headerRow.GetCell(0).CellStyle = titleCellStyle;
                    rowIndex = rowIndex + 1;
                    headerRow = hssfsheet.CreateRow(rowIndex);
                }

                headerRow.CreateCell(0).SetCellValue("Leave Report From - " + Convert.ToString(frmDate) + " To - " + Convert.ToString(toDate));
                headerRow.GetCell(0).CellStyle = titleCellStyle;
                hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 12));
                rowIndex = rowIndex + 1;
                headerRow = hssfsheet.CreateRow(rowIndex);
                rowIndex = rowIndex + 1;
                // The header row sits two rows below the report title, with the spacer row between
                // them.
                headerRow = hssfsheet.CreateRow(rowIndex);
                // Column 9, "No. Of Days", is where each subtotal prints its day count, under the
                // label in column 8.
                headerRow.CreateCell(0).SetCellValue("Sl.No");
                headerRow.CreateCell(1).SetCellValue("Employee Id");
                headerRow.CreateCell(2).SetCellValue("Employee Name");
                headerRow.CreateCell(3).SetCellValue("Designation");
                headerRow.CreateCell(4).SetCellValue("Gender");
                headerRow.CreateCell(5).SetCellValue("From Date");
                headerRow.CreateCell(6).SetCellValue("To Date");
                headerRow.CreateCell(7).SetCellValue("From Session");
                headerRow.CreateCell(8).SetCellValue("To Session");
                headerRow.CreateCell(9).SetCellValue("No. Of Days");
                headerRow.CreateCell(10).SetCellValue("Leave Type");
                headerRow.CreateCell(11).SetCellValue("Status");
                headerRow.CreateCell(12).SetCellValue("Reason");
                // The thirteen headings are styled and then auto-sized.
                for (int j = 0; j <= 12; j++)
                {
                    headerRow.GetCell(j).CellStyle = headerCellStyle;
                    hssfsheet.AutoSizeColumn(j);
                }

                rowIndex = rowIndex + 1;

                // Each employee's rows must be adjacent. Each run of equal Employee_Id values gets
                // one serial number and one subtotal.
                foreach (DataRow dr in dsEmp.Tables[0].Rows)
                {
                    // For a new employee this row is replaced below, because CreateRow at the same
                    // index discards the row just made.
                    headerRow = hssfsheet.CreateRow(rowIndex);


                    // A new employee is detected when no id has been seen yet or when Employee_Id
                    // differs from the previous row's.
                    if (strEmpCode_Id == string.Empty || strEmpCode_Id != Convert.ToString(dr["Employee_Id"]))
                    {
                        // Leave subtotals are day counts. EarlyOutMins is reused to hold the sum
                        // of NumberOfDays, not minutes.
                        if (intSlno1 > 1)
                        {
                            // The subtotal takes the cursor row and replaces the empty row created
                            // at the top of this iteration.
                            headerRow = hssfsheet.CreateRow(rowIndex);
                            // The label sits in the To Session column so the day total lands under
                            // No. Of Days.
                            headerRow.CreateCell(8).SetCellValue("Sub Total :");
                            // Subtotals written inside the loop use the bold bordered header
                            // style. The one written after the loop uses the plain bordered style.
                            headerRow.GetCell(8).CellStyle = headerCellStyle;
                            // Printed as a plain number. For example, leaves of 1, 0.5 and 2 days
                            // show "3.5".
                            headerRow.CreateCell(9).SetCellValue(Convert.ToString(EarlyOutMins));
                            headerRow.GetCell(9).CellStyle = headerCellStyle;
                            // The day total restarts for the new employee.
                            EarlyOutMins = 0.00;
                            // The cursor moves past the subtotal row.
                            rowIndex = rowIndex + 1;
                        }

                        // The new employee's first data row, created at the advanced cursor.
                        headerRow = hssfsheet.CreateRow(rowIndex);
                        // The serial is written as text, then incremented, so the first employee
                        // gets "1" and the second "2".
                        headerRow.CreateCell(0).SetCellValue(Convert.ToString(intSlno1));
                        intSlno1 = intSlno1 + 1;
                    }
                    else
                    {
                        // Repeat rows keep the row created at the top of the loop and get an empty
                        // serial cell.
                        headerRow.CreateCell(0).SetCellValue(string.Empty);
                    }
                    headerRow.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee_Id"]));
                    headerRow.CreateCell(2).SetCellValue(Convert.ToString(dr["empname"]));
                    // The Designation column is filled from Titlename.
                    headerRow.CreateCell(3).SetCellValue(Convert.ToString(dr["Titlename"]));
                    headerRow.CreateCell(4).SetCellValue(Convert.ToString(dr["Gender"]));
                    // From and to dates are copied as text. If they hold DateTime values, they
                    // print in the current culture's date-and-time form.
                    headerRow.CreateCell(5).SetCellValue(Convert.ToString(dr["fromDate"]));
                    headerRow.CreateCell(6).SetCellValue(Convert.ToString(dr["toDate"]));
                    // Leave sessions are copied as text without checks.
                    headerRow.CreateCell(7).SetCellValue(Convert.ToString(dr["Leave_SessionFrom"]));
                    headerRow.CreateCell(8).SetCellValue(Convert.ToString(dr["Leave_SessionTo"]));
                    // "display" is shown in the No. Of Days column, while the subtotal sums the
                    // numeric NumberOfDays column.
                    headerRow.CreateCell(9).SetCellValue(Convert.ToString(dr["display"]));
                    headerRow.CreateCell(10).SetCellValue(Convert.ToString(dr["leavetype"]));
                    headerRow.CreateCell(11).SetCellValue(Convert.ToString(dr["Status"]));
                    headerRow.CreateCell(12).SetCellValue(Convert.ToString(dr["Reason"]));

                    EarlyOutMins = EarlyOutMins + Convert.ToDouble(dr["NumberOfDays"]);

                    strEmpCode_Id = Convert.ToString(dr["Employee_Id"]);


                    // Thirteen cells are created on every branch, so none of these calls returns
                    // null.
                    ICell cellA1 = headerRow.GetCell(0);
                    ICell cellA = headerRow.GetCell(1);
                    ICell cellB = headerRow.GetCell(2);
                    ICell cellC = headerRow.GetCell(3);
                    ICell cellD = headerRow.GetCell(4);
                    ICell cellE = headerRow.GetCell(5);
                    ICell cellF = headerRow.GetCell(6);
                    ICell cellG = headerRow.GetCell(7);
                    ICell cellH = headerRow.GetCell(8);
                    ICell cellI = headerRow.GetCell(9);
                    ICell cellA11 = headerRow.GetCell(10);
                    ICell cellA21 = headerRow.GetCell(11);
                    ICell cellA31 = headerRow.GetCell(12);


                    ICellStyle cellStyle = bordercellStyle;
                    cellA31.CellStyle = cellStyle;
                    cellA21.CellStyle = cellStyle = cellStyle;
                    cellA11.CellStyle = cellStyle = cellStyle;
                    cellI.CellStyle = cellStyle = cellStyle;
                    cellH.CellStyle = cellStyle = cellStyle;
                    cellG.CellStyle = cellStyle = cellStyle;
                    cellF.CellStyle = cellStyle = cellStyle;
                    cellE.CellStyle = cellStyle = cellStyle;
                    cellD.CellStyle = cellStyle = cellStyle;
                    cellC.CellStyle = cellStyle = cellStyle;
                    cellB.CellStyle = cellStyle = cellStyle;
                    cellA.CellStyle = cellStyle = cellStyle;


                    cellA1.CellStyle = cellStyle;






                    rowIndex = rowIndex + 1;

                }


                // Last employee's subtotal. It is written even with no data rows, and then shows
                // 0.
                headerRow = hssfsheet.CreateRow(rowIndex);
                // The final label also goes in column 8, under To Session.
                headerRow.CreateCell(8).SetCellValue("Sub Total :");
                headerRow.GetCell(8).CellStyle = bordercellStyle;
                // Convert.ToString(double) uses the current culture, so 3.5 prints as "3.5" or
                // "3,5" depending on the server's regional settings.
                headerRow.CreateCell(9).SetCellValue(Convert.ToString(EarlyOutMins));
                headerRow.GetCell(9).CellStyle = bordercellStyle;
                EarlyOutMins = 0.00;
                //add new sheet for legends
                hssfsheetLegend = hssfworkbook.CreateSheet("Legends");
                hssfsheetLegend.IsPrintGridlines = true;
                hssfsheetLegend.VerticallyCenter = true;
                // rowIndex1 is still 0 here, so these legends start on the first row of their
                // sheet.
                headerRowLegend = hssfsheetLegend.CreateRow(rowIndex1);
                headerRowLegend.CreateCell(0).SetCellValue("");
                // The doubled backslash in the source prints as a single backslash.
                headerRowLegend.CreateCell(1).SetCellValue("B- Before Weekly off \\ Holiday");
                hssfsheetLegend.AddMergedRegion(new CellRangeAddress(rowIndex1, rowIndex1, 1, 5));
                // These legends use the plain bordered style, not the bold maroon header style of
                // the monthly legend.
                headerRowLegend.GetCell(1).CellStyle = bordercellStyle;
                rowIndex1 = rowIndex1 + 1;
                headerRowLegend = hssfsheetLegend.CreateRow(rowIndex1);
                headerRowLegend.CreateCell(0).SetCellValue("");
                // Second legend line, on row 1.
                headerRowLegend.CreateCell(1).SetCellValue("A- After Weekly off \\ Holiday");
                hssfsheetLegend.AddMergedRegion(new CellRangeAddress(rowIndex1, rowIndex1, 1, 5));
                headerRowLegend.GetCell(1).CellStyle = bordercellStyle;
                rowIndex1 = rowIndex1 + 1;
                headerRowLegend = hssfsheetLegend.CreateRow(rowIndex1);
                headerRowLegend.CreateCell(0).SetCellValue("");
                // Third legend line, on row 2. After it, rowIndex1 is 3.
                headerRowLegend.CreateCell(1).SetCellValue("I-Intervening Weekly off \\ Holiday");
                hssfsheetLegend.AddMergedRegion(new CellRangeAddress(rowIndex1, rowIndex1, 1, 5));
                headerRowLegend.GetCell(1).CellStyle = bordercellStyle;
                rowIndex1 = rowIndex1 + 1;


                // Assigned after both sheets exist. saveAsFileName is only read when the response
                // headers are set after the switch.
                saveAsFileName = string.Format("Leave.xls");

                break;
            // Punctuality: one row per record with actual and allocated shift in-times. It has no
            // subtotals.
            case "Punctuality":
                // Punctuality: nine columns with one row per record and no totals. Gridlines print
                // and the content is centred vertically on the page.
                hssfsheet = hssfworkbook.CreateSheet("Punctuality report");

                hssfsheet.IsPrintGridlines = true;
                hssfsheet.VerticallyCenter = true;

                headerRow = hssfsheet.CreateRow(rowIndex);
                // Bold maroon 10-point font for the headings and titles.
                hssfFontheader = (HSSFFont)hssfworkbook.CreateFont();
                hssfFontheader.Boldweight = 700;
                hssfFontheader.Color = HSSFColor.Maroon.Index;
                hssfFontheader.FontHeightInPoints = 10;
                // Header style with a solid white fill and thin borders.
                headerCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                headerCellStyle.SetFont(hssfFontheader);
                headerCellStyle.FillForegroundColor = HSSFColor.White.Index;
                headerCellStyle.FillPattern = FillPattern.SolidForeground;
                headerCellStyle.BorderTop = BorderStyle.Thin;
                headerCellStyle.BorderBottom = BorderStyle.Thin;
                headerCellStyle.BorderLeft = BorderStyle.Thin;
                headerCellStyle.BorderRight = BorderStyle.Thin;
                // Centred title style for both merged title rows.
                titleCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                titleCellStyle.SetFont(hssfFontheader);
                titleCellStyle.Alignment = HorizontalAlignment.Center;
                bordercellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                bordercellStyle.SetFont(hssfFontheader);

                // Plain bordered style, applied to every data cell of this layout.
                bordercellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                bordercellStyle.BorderTop = BorderStyle.Thin;
                bordercellStyle.BorderBottom = BorderStyle.Thin;
                bordercellStyle.BorderLeft = BorderStyle.Thin;
                bordercellStyle.BorderRight = BorderStyle.Thin;

                // Title rows span columns 0 to 8, the nine columns below.
                if (dtbHeader.Rows.Count > 0)
                {
                    headerRow.CreateCell(0).SetCellValue(Convert.ToString(dtbHeader.Rows[0][0]));
                    hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 8));
                    headerRow.GetCell(0).CellStyle = titleCellStyle;
                    rowIndex = rowIndex + 1;
                    headerRow = hssfsheet.CreateRow(rowIndex);
                }

                headerRow.CreateCell(0).SetCellValue("Punctuality report From - " + Convert.ToString(frmDate) + " - To - " + Convert.ToString(toDate));
                headerRow.GetCell(0).CellStyle = titleCellStyle;
                hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 8));
                rowIndex = rowIndex + 1;
                headerRow = hssfsheet.CreateRow(rowIndex);
                rowIndex = rowIndex + 1;
                headerRow = hssfsheet.CreateRow(rowIndex);
                // Column 7 shows the actual in-time and column 8 the allocated shift in-time, both
                // formatted with the session clock format.
                headerRow.CreateCell(0).SetCellValue("Sl.No");
                headerRow.CreateCell(1).SetCellValue("Employee Id");
                headerRow.CreateCell(2).SetCellValue("Employee Name");
                headerRow.CreateCell(3).SetCellValue("Level Name");
                headerRow.CreateCell(4).SetCellValue("Gender");
                headerRow.CreateCell(5).SetCellValue("Shift Shortname");
                headerRow.CreateCell(6).SetCellValue("Date");
                headerRow.CreateCell(7).SetCellValue("Actual InTime");
                headerRow.CreateCell(8).SetCellValue("Allocated Shift InTime");

                // Here each column is auto-sized before its header style is applied, so widths are
                // measured with the default font rather than the bold header font.
                for (int j = 0; j <= 8; j++)
                {
                    hssfsheet.AutoSizeColumn(j);
                    headerRow.GetCell(j).CellStyle = headerCellStyle;
                }
                rowIndex = rowIndex + 1;

                // Employee_Code_Id is the grouping key, so an employee's rows must be adjacent to
                // share one serial number.
                foreach (DataRow dr in dsEmp.Tables[0].Rows)
                {
                    headerRow = hssfsheet.CreateRow(rowIndex);
                    // Fixed height in twentieths of a point, i.e. 15 pt for each data row.
                    headerRow.Height = 300;

                    if (strEmpCode_Id == string.Empty || strEmpCode_Id != Convert.ToString(dr["Employee_Code_Id"]))
                    {

                        intSlno = intSlno + 1;
                        // Numeric serial cell: the first employee gets 1, the next 2.
                        headerRow.CreateCell(0).SetCellValue(intSlno);
                    }
                    else
                    {
                        headerRow.CreateCell(0).SetCellValue("");
                    }
                    headerRow.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee_Code_Id"]));
                    // The Employee Name column shows Employee_FirstName only.
                    headerRow.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee_FirstName"]));
                    headerRow.CreateCell(3).SetCellValue(Convert.ToString(dr["Level Name"]));
                    headerRow.CreateCell(4).SetCellValue(Convert.ToString(dr["Gender"]));
                    headerRow.CreateCell(5).SetCellValue(Convert.ToString(dr["Shift_Shortname"]));
                    headerRow.CreateCell(6).SetCellValue(Convert.ToString(dr["Date"]));
                    // Actual in-time: empty text is copied as it is, and anything else is parsed
                    // and formatted with the session clock format.
                    if (Convert.ToString(dr["InTime"]) == string.Empty)
                        headerRow.CreateCell(7).SetCellValue(Convert.ToString(dr["InTime"]));
                    else
                    {
                        headerRow.CreateCell(7).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["InTime"])).ToString(fileformat));
                    }
                    // The allocated in-time comes from ShiftIn and follows the same rule. Text
                    // that cannot be parsed throws FormatException.
                    if (Convert.ToString(dr["ShiftIn"]) == string.Empty)
                        headerRow.CreateCell(8).SetCellValue(Convert.ToString(dr["ShiftIn"]));
                    else
                    {
                        headerRow.CreateCell(8).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["ShiftIn"])).ToString(fileformat));
                    }
                    // Stored as the key for the next row's serial test.
                    strEmpCode_Id = Convert.ToString(dr["Employee_Code_Id"]);



                    // Nine cells, 0 to 8, were created above, so none of these calls returns null.
                    ICell cellA1 = headerRow.GetCell(0);
                    ICell cellA = headerRow.GetCell(1);
                    ICell cellB = headerRow.GetCell(2);
                    ICell cellC = headerRow.GetCell(3);
                    ICell cellD = headerRow.GetCell(4);
                    ICell cellE = headerRow.GetCell(5);
                    ICell cellF = headerRow.GetCell(6);
                    ICell cellG = headerRow.GetCell(7);
                    ICell cellH = headerRow.GetCell(8);


                    ICellStyle cellStyle = bordercellStyle;
                    cellH.CellStyle = cellStyle;
                    cellG.CellStyle = cellStyle = cellStyle;
                    cellF.CellStyle = cellStyle = cellStyle;
                    cellE.CellStyle = cellStyle = cellStyle;
                    cellD.CellStyle = cellStyle = cellStyle;
                    cellC.CellStyle = cellStyle = cellStyle;
                    cellB.CellStyle = cellStyle = cellStyle;
                    cellA.CellStyle = cellStyle = cellStyle;


                    cellA1.CellStyle = cellStyle;



                    // The cursor moves once per record.
                    rowIndex = rowIndex + 1;


                }

                // Punctuality.xls becomes the download name for this layout.
                saveAsFileName = string.Format("Punctuality.xls");
                break;
            // Early Exit: per employee, a "Sub Total" row gives summed EarlyOutMins and the row
            // count. EarlyOutMins and noOfdaysSubTotal are reused as those totals.
            case "EarlyExit":
                // Early exit: twelve columns keyed by Employee_Code_Id, with a "Sub Total" row
                // after each employee's run of rows.
                hssfsheet = hssfworkbook.CreateSheet("Early Exit Report");
                headerRow = hssfsheet.CreateRow(rowIndex);
                // Bold maroon 10-point font for the headings and titles.
                hssfFontheader = (HSSFFont)hssfworkbook.CreateFont();
                hssfFontheader.Boldweight = 700;
                hssfFontheader.Color = HSSFColor.Maroon.Index;
                hssfFontheader.FontHeightInPoints = 10;
                // Header style with a solid white fill and thin borders.
                headerCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                headerCellStyle.SetFont(hssfFontheader);
                headerCellStyle.FillForegroundColor = HSSFColor.White.Index;
                headerCellStyle.FillPattern = FillPattern.SolidForeground;
                headerCellStyle.BorderTop = BorderStyle.Thin;
                headerCellStyle.BorderBottom = BorderStyle.Thin;
                headerCellStyle.BorderLeft = BorderStyle.Thin;
                headerCellStyle.BorderRight = BorderStyle.Thin;

                // Centred title style for both merged title rows.
                titleCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                titleCellStyle.SetFont(hssfFontheader);
                titleCellStyle.Alignment = HorizontalAlignment.Center;



                // Bordered style for the data cells and the final subtotal row.
                bordercellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                bordercellStyle.BorderTop = BorderStyle.Thin;
                bordercellStyle.BorderBottom = BorderStyle.Thin;
                bordercellStyle.BorderLeft = BorderStyle.Thin;
                bordercellStyle.BorderRight = BorderStyle.Thin;

                // Title rows are merged over columns 0 to 11, the twelve columns below.
                if (dtbHeader.Rows.Count > 0)
                {
                    headerRow.CreateCell(0).SetCellValue(Convert.ToString(dtbHeader.Rows[0][0]));
                    hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 11));
                    headerRow.GetCell(0).CellStyle = titleCellStyle;
                    rowIndex = rowIndex + 1;
                    headerRow = hssfsheet.CreateRow(rowIndex);
                }

                headerRow.CreateCell(0).SetCellValue("Early Exit Report From - " + Convert.ToString(frmDate) + " -  To - " + Convert.ToString(toDate));
                headerRow.GetCell(0).CellStyle = titleCellStyle;
                hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 11));
                rowIndex = rowIndex + 1;
                headerRow = hssfsheet.CreateRow(rowIndex);
                rowIndex = rowIndex + 1;
                headerRow = hssfsheet.CreateRow(rowIndex);
                // Column 8 holds the scheduled shift out-time and column 9 the actual out-time.
                // "Early by" shows the EarlyOut text as given.
                headerRow.CreateCell(0).SetCellValue("Sl.No");
                headerRow.CreateCell(1).SetCellValue("Employee ID");
                headerRow.CreateCell(2).SetCellValue("Employee Name");
                headerRow.CreateCell(3).SetCellValue("Level");
                headerRow.CreateCell(4).SetCellValue("Designation");
                headerRow.CreateCell(5).SetCellValue("Gender");
                headerRow.CreateCell(6).SetCellValue("Date");
                headerRow.CreateCell(7).SetCellValue("Shift Short Name");
                headerRow.CreateCell(8).SetCellValue("Shift Out Time");
                headerRow.CreateCell(9).SetCellValue("Actual Shift Out Time");
                headerRow.CreateCell(10).SetCellValue("Early by");
                headerRow.CreateCell(11).SetCellValue("Reason");
                // The twelve headings are styled and then auto-sized.
                for (int j = 0; j <= 11; j++)
                {
                    headerRow.GetCell(j).CellStyle = headerCellStyle;
                    hssfsheet.AutoSizeColumn(j);
                }


                rowIndex = rowIndex + 1;
                // An employee's rows must be adjacent, or that employee gets more than one serial
                // number and more than one subtotal.
                foreach (DataRow dr in dsEmp.Tables[0].Rows)
                {
                    // No subtotal is written before the first row has been seen. After that, a
                    // change in Employee_Code_Id writes one.
                    if (strEmpCode_Id != string.Empty)
                    {
                        if (strEmpCode_Id != Convert.ToString(dr["Employee_Code_Id"]))
                        {

                            // The subtotal row goes directly below the previous employee's last
                            // data row.
                            headerRow = hssfsheet.CreateRow(rowIndex);

                            // The label sits under "Actual Shift Out Time". Columns 0 to 8 of this
                            // row get no cells, and these subtotal cells get no style.
                            headerRow.CreateCell(9).SetCellValue("Sub Total");
                            // For example, 130 minutes over 4 rows print "02:10 ( 4 Days )".
                            time = TimeSpan.FromMinutes(EarlyOutMins);
                            headerRow.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}",
                                                                      (int)time.TotalHours,
                                                                      time.Minutes)
                                                                  + " ( " + noOfdaysSubTotal + " Days )");

                            headerRow.CreateCell(11).SetCellValue("");

                            // Minutes and day count restart for the new employee.
                            EarlyOutMins = 0;
                            noOfdaysSubTotal = 0;
                            rowIndex = rowIndex + 1;
                        }
                    }
                    // The data row is created at the cursor, after any subtotal.
                    headerRow = hssfsheet.CreateRow(rowIndex);

                    if (strEmpCode_Id == string.Empty || strEmpCode_Id != Convert.ToString(dr["Employee_Code_Id"]))
                    {

                        intSlno = intSlno + 1;
                        // Numeric serial, incremented before it is printed, so the first employee
                        // gets 1.
                        headerRow.CreateCell(0).SetCellValue(intSlno);
                    }
                    else
                    {
                        headerRow.CreateCell(0).SetCellValue("");
                    }

                    // The Level column comes from LevelName and the Designation column from
                    // TitleName.
                    headerRow.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee_Code_Id"]));
                    headerRow.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee_FirstName"]));
                    headerRow.CreateCell(3).SetCellValue(Convert.ToString(dr["LevelName"]));
                    headerRow.CreateCell(4).SetCellValue(Convert.ToString(dr["TitleName"]));
                    headerRow.CreateCell(5).SetCellValue(Convert.ToString(dr["Gender"]));
                    headerRow.CreateCell(6).SetCellValue(Convert.ToString(dr["Date"]));
                    headerRow.CreateCell(7).SetCellValue(Convert.ToString(dr["shift_shortName"]));
                    if (Convert.ToString(dr["shiftOut"]) == string.Empty)
                        headerRow.CreateCell(8).SetCellValue(Convert.ToString(dr["shiftOut"]));
                    else
                    {
                        // The shift out-time is parsed and reformatted. Text that cannot be parsed
                        // throws FormatException, and this section has no catch around it.
                        headerRow.CreateCell(8).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["shiftOut"])).ToString(fileformat));
                    }
                    if (Convert.ToString(dr["OutTime"]) == string.Empty)
                        headerRow.CreateCell(9).SetCellValue(Convert.ToString(dr["OutTime"]));
                    else
                    {
                        // The actual out-time follows the same rule as the shift out-time.
                        headerRow.CreateCell(9).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["OutTime"])).ToString(fileformat));
                    }
                    // EarlyOut is display text. The subtotal uses the numeric EarlyOutMins column.
                    headerRow.CreateCell(10).SetCellValue(Convert.ToString(dr["EarlyOut"]));
                    headerRow.CreateCell(11).SetCellValue(Convert.ToString(dr["Reason"]));


                    // EarlyOutMins must be numeric on every row.
                    EarlyOutMins = EarlyOutMins + Convert.ToDouble(dr["EarlyOutMins"]);
                    // One day is counted per row, whatever its EarlyOutMins value.
                    noOfdaysSubTotal = noOfdaysSubTotal + 1;
                    strEmpCode_Id = Convert.ToString(dr["Employee_Code_Id"]);



                    // Twelve cells, 0 to 11, were all created above.
                    ICell cellA1 = headerRow.GetCell(0);
                    ICell cellA = headerRow.GetCell(1);
                    ICell cellB = headerRow.GetCell(2);
                    ICell cellC = headerRow.GetCell(3);
                    ICell cellD = headerRow.GetCell(4);
                    ICell cellE = headerRow.GetCell(5);
                    ICell cellF = headerRow.GetCell(6);
                    ICell cellG = headerRow.GetCell(7);
                    ICell cellH = headerRow.GetCell(8);
                    ICell cellI = headerRow.GetCell(9);
                    ICell cellA11 = headerRow.GetCell(10);

                    ICell cellA111 = headerRow.GetCell(11);


                    ICellStyle cellStyle = bordercellStyle;
                    cellA111.CellStyle = cellStyle;
                    cellA11.CellStyle = cellStyle = cellStyle;
                    cellI.CellStyle = cellStyle = cellStyle;
                    cellH.CellStyle = cellStyle = cellStyle;
                    cellG.CellStyle = cellStyle = cellStyle;
                    cellF.CellStyle = cellStyle = cellStyle;
                    cellE.CellStyle = cellStyle = cellStyle;
                    cellD.CellStyle = cellStyle = cellStyle;
                    cellC.CellStyle = cellStyle = cellStyle;
                    cellB.CellStyle = cellStyle = cellStyle;
                    cellA.CellStyle = cellStyle = cellStyle;


                    cellA1.CellStyle = cellStyle;




                    // The cursor moves once per record.
                    rowIndex = rowIndex + 1;

                }


                // Subtotal for the last employee, written even if no rows were exported.
                headerRow = hssfsheet.CreateRow(rowIndex);
                // The final label also goes in column 9, now with the bordered style.
                headerRow.CreateCell(9).SetCellValue("Sub Total");
                headerRow.GetCell(9).CellStyle = bordercellStyle;
                time = TimeSpan.FromMinutes(EarlyOutMins);
                str = time.ToString();
                // Same format as the in-loop subtotal. For example, 25 minutes from one row print
                // "00:25 ( 1 Days )".
                headerRow.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}",
                                                          (int)time.TotalHours,
                                                          time.Minutes)
                                                          + " ( " + noOfdaysSubTotal + " Days )");
                headerRow.GetCell(10).CellStyle = bordercellStyle;
                headerRow.CreateCell(11).SetCellValue("");
                headerRow.GetCell(11).CellStyle = bordercellStyle;

                // The counters are cleared after the last subtotal.
                EarlyOutMins = 0;
                noOfdaysSubTotal = 0;
                rowIndex = rowIndex + 1;
                // EarlyExit.xls becomes the download name.
                saveAsFileName = string.Format("EarlyExit.xls");
                break;
            // Both names produce the same on-duty layout. It has no subtotals.
            case "OnDutyEntry":
            case "OnDuty":
                // On-duty layout: eleven columns keyed by Onduty_Employee_Id, with one serial per
                // run of equal ids and no totals.
                hssfsheet = hssfworkbook.CreateSheet("OnDuty Entry Report");
                headerRow = hssfsheet.CreateRow(rowIndex);
                // Bold maroon 10-point font for the headings and titles.
                hssfFontheader = (HSSFFont)hssfworkbook.CreateFont();
                hssfFontheader.Boldweight = 700;
                hssfFontheader.Color = HSSFColor.Maroon.Index;
                hssfFontheader.FontHeightInPoints = 10;
                // Header style with a solid white fill and thin borders.
                headerCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                headerCellStyle.SetFont(hssfFontheader);
                headerCellStyle.FillForegroundColor = HSSFColor.White.Index;
                headerCellStyle.FillPattern = FillPattern.SolidForeground;
                headerCellStyle.BorderTop = BorderStyle.Thin;
                headerCellStyle.BorderBottom = BorderStyle.Thin;
                headerCellStyle.BorderLeft = BorderStyle.Thin;
                headerCellStyle.BorderRight = BorderStyle.Thin;

                // Centred title style for both merged title rows.
                titleCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                titleCellStyle.SetFont(hssfFontheader);
                titleCellStyle.Alignment = HorizontalAlignment.Center;



                // Bordered style for every data cell.
                bordercellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                bordercellStyle.BorderTop = BorderStyle.Thin;
                bordercellStyle.BorderBottom = BorderStyle.Thin;
                bordercellStyle.BorderLeft = BorderStyle.Thin;
                bordercellStyle.BorderRight = BorderStyle.Thin;
                // Title rows are merged over columns 0 to 10, the eleven columns below.
                if (dtbHeader.Rows.Count > 0)
                {
                    headerRow.CreateCell(0).SetCellValue(Convert.ToString(dtbHeader.Rows[0][0]));
                    hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 10));
                    headerRow.GetCell(0).CellStyle = titleCellStyle;
                    rowIndex = rowIndex + 1;
                    headerRow = hssfsheet.CreateRow(rowIndex);
                }

                headerRow.CreateCell(0).SetCellValue("OnDuty Entry Report From - " + Convert.ToString(frmDate) + " To - " + Convert.ToString(toDate));
                headerRow.GetCell(0).CellStyle = titleCellStyle;
                hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 10));
                rowIndex = rowIndex + 1;
                headerRow = hssfsheet.CreateRow(rowIndex);
                rowIndex = rowIndex + 1;
                headerRow = hssfsheet.CreateRow(rowIndex);
                // From and To dates are copied as text, while From and To times are parsed and
                // reformatted with the session clock format.
                headerRow.CreateCell(0).SetCellValue("Sl.No");
                headerRow.CreateCell(1).SetCellValue("Employee Id");
                headerRow.CreateCell(2).SetCellValue("Employee Name");
                headerRow.CreateCell(3).SetCellValue("Level");
                headerRow.CreateCell(4).SetCellValue("Gender");
                headerRow.CreateCell(5).SetCellValue("From Date");
                headerRow.CreateCell(6).SetCellValue("From Time");
                headerRow.CreateCell(7).SetCellValue("To Date");
                headerRow.CreateCell(8).SetCellValue("To Time");
                headerRow.CreateCell(9).SetCellValue("Reason");
                headerRow.CreateCell(10).SetCellValue("Status");
                // The eleven headings are styled and then auto-sized.
                for (int j = 0; j <= 10; j++)
                {
                    headerRow.GetCell(j).CellStyle = headerCellStyle;
                    hssfsheet.AutoSizeColumn(j);
                }



                rowIndex = rowIndex + 1;

                foreach (DataRow dr in dsEmp.Tables[0].Rows)
                {
                    headerRow = hssfsheet.CreateRow(rowIndex);


                    // A new serial starts when Onduty_Employee_Id differs from the previous row's,
                    // or on the first row.
                    if (strEmpCode_Id == string.Empty || strEmpCode_Id != Convert.ToString(dr["Onduty_Employee_Id"]))
                    {

                        // This case prints intSlno1 before incrementing it, so numbering also
                        // starts at 1.
                        headerRow.CreateCell(0).SetCellValue(Convert.ToString(intSlno1));
                        intSlno1 = intSlno1 + 1;
                    }
                    else
                    {
                        headerRow.CreateCell(0).SetCellValue(string.Empty);
                    }
                    headerRow.CreateCell(1).SetCellValue(Convert.ToString(dr["Onduty_Employee_Id"]));
                    headerRow.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee_Name"]));
                    // The Level column is filled from the column named "name".
                    headerRow.CreateCell(3).SetCellValue(Convert.ToString(dr["name"]));
                    headerRow.CreateCell(4).SetCellValue(Convert.ToString(dr["Gender"]));
                    headerRow.CreateCell(5).SetCellValue(Convert.ToString(dr["Onduty_FromDate"]));

                    if (Convert.ToString(dr["Onduty_FromTime"]) == string.Empty)
                        headerRow.CreateCell(6).SetCellValue(Convert.ToString(dr["Onduty_FromTime"]));
                    else
                    {
                        // The from-time is parsed and reformatted. Text that cannot be parsed
                        // throws FormatException.
                        headerRow.CreateCell(6).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["Onduty_FromTime"])).ToString(fileformat));
                    }
                    headerRow.CreateCell(7).SetCellValue(Convert.ToString(dr["Onduty_ToDate"]));
                    if (Convert.ToString(dr["Onduty_ToTime"]) == string.Empty)
                        headerRow.CreateCell(8).SetCellValue(Convert.ToString(dr["Onduty_ToTime"]));
                    else
                    {
                        // The to-time follows the same rule as the from-time.
                        headerRow.CreateCell(8).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["Onduty_ToTime"])).ToString(fileformat));
                    }

                    // Reason and status are copied as text without checks.
                    headerRow.CreateCell(9).SetCellValue(Convert.ToString(dr["Onduty_Reason"]));
                    headerRow.CreateCell(10).SetCellValue(Convert.ToString(dr["Onduty_Status"]));


                    strEmpCode_Id = Convert.ToString(dr["Onduty_Employee_Id"]);



                    // Eleven cells, 0 to 10, were created on every branch.
                    ICell cellA1 = headerRow.GetCell(0);
                    ICell cellA = headerRow.GetCell(1);
                    ICell cellB = headerRow.GetCell(2);
                    ICell cellC = headerRow.GetCell(3);
                    ICell cellD = headerRow.GetCell(4);
                    ICell cellE = headerRow.GetCell(5);
                    ICell cellF = headerRow.GetCell(6);
                    ICell cellG = headerRow.GetCell(7);
                    ICell cellH = headerRow.GetCell(8);
                    ICell cellI = headerRow.GetCell(9);
                    ICell cellA11 = headerRow.GetCell(10);


                    ICellStyle cellStyle = bordercellStyle;
                    cellA11.CellStyle = cellStyle;
                    cellI.CellStyle = cellStyle = cellStyle;
                    cellH.CellStyle = cellStyle = cellStyle;
                    cellG.CellStyle = cellStyle = cellStyle;
                    cellF.CellStyle = cellStyle = cellStyle;
                    cellE.CellStyle = cellStyle = cellStyle;
                    cellD.CellStyle = cellStyle = cellStyle;
                    cellC.CellStyle = cellStyle = cellStyle;
                    cellB.CellStyle = cellStyle = cellStyle;
                    cellA.CellStyle = cellStyle = cellStyle;


                    cellA1.CellStyle = cellStyle;





                    rowIndex = rowIndex + 1;


                }

                // OnDutyEntry.xls is used for both report names.
                saveAsFileName = string.Format("OnDutyEntry.xls");
                break;
            // Less Hours Worked: values come straight from the data with no totals. The sheet name
            // is taken from strLocationBranch.
            case "LessHoursWorked":
                strLocationBranch = "";
                // Excel limits sheet names to 31 characters, and this one has 26.
                strLocationBranch = "Less Hours Worked Detailed";
                hssfsheet = hssfworkbook.CreateSheet(strLocationBranch);


                headerRow = hssfsheet.CreateRow(rowIndex);
                // Bold maroon 10-point font for the headings and titles.
                hssfFontheader = (HSSFFont)hssfworkbook.CreateFont();
                hssfFontheader.Boldweight = 700;
                hssfFontheader.Color = HSSFColor.Maroon.Index;
                hssfFontheader.FontHeightInPoints = 10;
                // Header style with a solid white fill and thin borders.
                headerCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                headerCellStyle.SetFont(hssfFontheader);
                headerCellStyle.FillForegroundColor = HSSFColor.White.Index;
                headerCellStyle.FillPattern = FillPattern.SolidForeground;
                headerCellStyle.BorderTop = BorderStyle.Thin;
                headerCellStyle.BorderBottom = BorderStyle.Thin;
                headerCellStyle.BorderLeft = BorderStyle.Thin;
                headerCellStyle.BorderRight = BorderStyle.Thin;

                // Centred title style for both merged title rows.
                titleCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                titleCellStyle.SetFont(hssfFontheader);
                titleCellStyle.Alignment = HorizontalAlignment.Center;

                boldHeader = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                boldHeader.SetFont(hssfFontheader);


                // Bordered style for every data cell.
                bordercellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                bordercellStyle.BorderTop = BorderStyle.Thin;
                bordercellStyle.BorderBottom = BorderStyle.Thin;
                bordercellStyle.BorderLeft = BorderStyle.Thin;
                bordercellStyle.BorderRight = BorderStyle.Thin;

                // Title rows are merged over columns 0 to 11, the twelve columns below.
                if (dtbHeader.Rows.Count > 0)
                {
                    headerRow.CreateCell(0).SetCellValue(Convert.ToString(dtbHeader.Rows[0][0]));
                    hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 11));
                    headerRow.GetCell(0).CellStyle = titleCellStyle;
                    rowIndex = rowIndex + 1;
                    headerRow = hssfsheet.CreateRow(rowIndex);
                }

                headerRow.CreateCell(0).SetCellValue("Less Hours Worked Report From - " + Convert.ToString(frmDate) + " To - " + Convert.ToString(toDate));
                headerRow.GetCell(0).CellStyle = titleCellStyle;
                hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 11));


                rowIndex = rowIndex + 1;
                headerRow = hssfsheet.CreateRow(rowIndex);
                rowIndex = rowIndex + 1;
                headerRow = hssfsheet.CreateRow(rowIndex);
                // The twelve headings run from Sl.No to Total LessHours. The last three are filled
                // as text straight from the data.
                headerRow.CreateCell(0).SetCellValue("Sl.No");
                headerRow.CreateCell(1).SetCellValue("Employee Id");
                headerRow.CreateCell(2).SetCellValue("Employee Name");
                headerRow.CreateCell(3).SetCellValue("Level");
                headerRow.CreateCell(4).SetCellValue("Designation");
                headerRow.CreateCell(5).SetCellValue("Gender");
                headerRow.CreateCell(6).SetCellValue("Date");
                headerRow.CreateCell(7).SetCellValue("InTime");
                headerRow.CreateCell(8).SetCellValue("OutTime");
                headerRow.CreateCell(9).SetCellValue("Hours Worked");
                headerRow.CreateCell(10).SetCellValue("Defined Work Hours");
                headerRow.CreateCell(11).SetCellValue("Total LessHours");
                // The twelve headings are styled and then auto-sized.
                for (int j = 0; j <= 11; j++)
                {
                    headerRow.GetCell(j).CellStyle = headerCellStyle;
                    hssfsheet.AutoSizeColumn(j);
                }

                rowIndex = rowIndex + 1;
                foreach (DataRow dr in dsEmp.Tables[0].Rows)
                {
                    headerRow = hssfsheet.CreateRow(rowIndex);

                    // A new serial starts when Employee_Id differs from the previous row's, or on
                    // the first row.
                    if (strEmpCode_Id == string.Empty || strEmpCode_Id != Convert.ToString(dr["Employee_Id"]))
                    {

                        // The serial is written as text, then incremented, so the first employee
                        // gets "1".
                        headerRow.CreateCell(0).SetCellValue(Convert.ToString(intSlno1));
                        intSlno1 = intSlno1 + 1;
                    }
                    else
                    {
                        headerRow.CreateCell(0).SetCellValue(string.Empty);
                    }
                    headerRow.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee_Id"]));
                    headerRow.CreateCell(2).SetCellValue(Convert.ToString(dr["empName"]));
                    // The Level column is filled from BranchName.
                    headerRow.CreateCell(3).SetCellValue(Convert.ToString(dr["BranchName"]));
                    headerRow.CreateCell(4).SetCellValue(Convert.ToString(dr["Designation"]));
                    headerRow.CreateCell(5).SetCellValue(Convert.ToString(dr["Gender"]));
                    headerRow.CreateCell(6).SetCellValue(Convert.ToString(dr["Date"]));
                    if (Convert.ToString(dr["InTime"]) == string.Empty)
                        headerRow.CreateCell(7).SetCellValue(Convert.ToString(dr["InTime"]));
                    else
                    {
                        // In-time: empty text is copied, and anything else is parsed and formatted
                        // with the session clock format.
                        headerRow.CreateCell(7).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["InTime"])).ToString(fileformat));
                    }
                    if (Convert.ToString(dr["OutTime"]) == string.Empty)
                        headerRow.CreateCell(8).SetCellValue(Convert.ToString(dr["OutTime"]));
                    else
                    {
                        // Out-time follows the same rule, and text that cannot be parsed throws
                        // FormatException.
                        headerRow.CreateCell(8).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["OutTime"])).ToString(fileformat));
                    }
                    // Hours Worked, Defined Work Hours and Total LessHours come from HrsWork,
                    // shift_TotalWorkingHours and TotalLessHrs, copied as text without
                    // reformatting.
                    headerRow.CreateCell(9).SetCellValue(Convert.ToString(dr["HrsWork"]));
                    headerRow.CreateCell(10).SetCellValue(Convert.ToString(dr["shift_TotalWorkingHours"]));
                    headerRow.CreateCell(11).SetCellValue(Convert.ToString(dr["TotalLessHrs"]));

                    // The column name's case differs from the read above. DataRow lookup by name
                    // falls back to a case-insensitive match, so both refer to the same column.
                    strEmpCode_Id = Convert.ToString(dr["Employee_id"]);





                    // Twelve cells, 0 to 11, were created on every branch.
                    ICell cellA1 = headerRow.GetCell(0);
                    ICell cellA = headerRow.GetCell(1);
                    ICell cellB = headerRow.GetCell(2);
                    ICell cellC = headerRow.GetCell(3);
                    ICell cellD = headerRow.GetCell(4);
                    ICell cellE = headerRow.GetCell(5);
                    ICell cellF = headerRow.GetCell(6);
                    ICell cellG = headerRow.GetCell(7);
                    ICell cellH = headerRow.GetCell(8);
                    ICell cellI = headerRow.GetCell(9);
                    ICell cellA11 = headerRow.GetCell(10);
                    ICell cellA21 = headerRow.GetCell(11);

                    ICellStyle cellStyle = bordercellStyle;
                    cellA21.CellStyle = cellStyle;
                    cellA11.CellStyle = cellStyle = cellStyle;
                    cellI.CellStyle = cellStyle = cellStyle;
                    cellH.CellStyle = cellStyle = cellStyle;
                    cellG.CellStyle = cellStyle = cellStyle;
                    cellF.CellStyle = cellStyle = cellStyle;
                    cellE.CellStyle = cellStyle = cellStyle;
                    cellD.CellStyle = cellStyle = cellStyle;
                    cellC.CellStyle = cellStyle = cellStyle;
                    cellB.CellStyle = cellStyle = cellStyle;
                    cellA.CellStyle = cellStyle = cellStyle;


                    cellA1.CellStyle = cellStyle;




                    rowIndex = rowIndex + 1;


                }

                // LessHoursWorked.xls becomes the download name.
                saveAsFileName = string.Format("LessHoursWorked.xls");
                break;
            // Overtime: per employee, two summary rows follow the data. The first holds actual and
            // modified totals per OT type. The second holds total worked OT, approved OT and
            // deducted OT. All sums are in minutes.
            case "OverTime":
                // The "modified" totals come from NormOTMins, WeekOffOTMins and HolidayOTMins. The
                // Act* totals come from the ActNormOTMins, ActWeekOffOTMins and ActHolidayOTMins
                // columns.
                double OT_NormalOTMins = 0;
                double OT_WeekOff = 0;
                double OT_Holidary = 0;
                double OT_ActNormOTHrs = 0.00;
                double OT_ActWeekOffHrs = 0.00;
                double OT_ActHolidayOTHrs = 0.00;
                // These totals are declared inside the switch block and start at zero when this
                // section runs. They are reset again after each employee's summary rows.
                double OT_ApprovedHrs = 0.00;
                double OT_RejectOTHrs = 0.00;




                // Fonts and styles belong to the workbook, not to a sheet, so creating them before
                // the sheet exists works.
                boldfontHeader = (HSSFFont)hssfworkbook.CreateFont();
                // In this case bordercellStyle is the bold maroon header style and
                // cellstylesubhead is the plain bordered data style, the reverse of the names' use
                // elsewhere.
                bordercellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                // In this layout headerCellStyle is the centred title style used on the title
                // rows.
                headerCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                cellstylesubhead = (HSSFCellStyle)hssfworkbook.CreateCellStyle();

                hssfsheet = hssfworkbook.CreateSheet("Over Time report");
                headerRow = hssfsheet.CreateRow(rowIndex);

                // Bold maroon 10-point font, shared by the header style and the title style.
                boldfontHeader.Boldweight = 700;
                boldfontHeader.Color = HSSFColor.Maroon.Index;
                boldfontHeader.FontHeightInPoints = 10;
                // Filled, bordered, bold maroon style, used for the headings and for the summary
                // rows written inside the loop.
                bordercellStyle.SetFont(boldfontHeader);
                bordercellStyle.FillForegroundColor = HSSFColor.White.Index;
                bordercellStyle.FillPattern = FillPattern.SolidForeground;
                bordercellStyle.BorderTop = BorderStyle.Thin;
                bordercellStyle.BorderBottom = BorderStyle.Thin;
                bordercellStyle.BorderLeft = BorderStyle.Thin;
                bordercellStyle.BorderRight = BorderStyle.Thin;

                // Title style: bold maroon and centred, with no border.
                headerCellStyle.SetFont(boldfontHeader);
                headerCellStyle.Alignment = HorizontalAlignment.Center;

                // Plain bordered style for the data rows and for the final summary rows after the
                // loop.
                cellstylesubhead.BorderTop = BorderStyle.Thin;
                cellstylesubhead.BorderBottom = BorderStyle.Thin;
                cellstylesubhead.BorderLeft = BorderStyle.Thin;
                cellstylesubhead.BorderRight = BorderStyle.Thin;

                // Title rows span columns 0 to 13, the fourteen columns below.
                if (dtbHeader.Rows.Count > 0)
                {
                    headerRow.CreateCell(0).SetCellValue(Convert.ToString(dtbHeader.Rows[0][0]));
                    hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 13));
                    headerRow.GetCell(0).CellStyle = headerCellStyle;
                    rowIndex = rowIndex + 1;
                    headerRow = hssfsheet.CreateRow(rowIndex);
                }

                headerRow.CreateCell(0).SetCellValue("Over Time report From - " + Convert.ToString(frmDate) + " - To - " + Convert.ToString(toDate));
                headerRow.GetCell(0).CellStyle = headerCellStyle;
                hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 13));
                rowIndex = rowIndex + 1;
                headerRow = hssfsheet.CreateRow(rowIndex);
                rowIndex = rowIndex + 1;
                headerRow = hssfsheet.CreateRow(rowIndex);
                // The headings pair each OT type as actual then modified: columns 7 and 8 for
                // weekday, 9 and 10 for weekly off, and 11 and 12 for holiday.
                headerRow.CreateCell(0).SetCellValue("Sl.No");
                headerRow.CreateCell(1).SetCellValue("Employee ID");
                headerRow.CreateCell(2).SetCellValue("Employee Name");
                headerRow.CreateCell(3).SetCellValue("Gender");
                headerRow.CreateCell(4).SetCellValue("Shift");
                headerRow.CreateCell(5).SetCellValue("Date");
                headerRow.CreateCell(6).SetCellValue("Worked Hours");
                headerRow.CreateCell(7).SetCellValue("Actual Week day OT");
                headerRow.CreateCell(8).SetCellValue("Modified Week Day OT");
                headerRow.CreateCell(9).SetCellValue("Actual Week Off OT");
                headerRow.CreateCell(10).SetCellValue("Modified Week Off Day OT");
                headerRow.CreateCell(11).SetCellValue("Actual Holiday OT");
                headerRow.CreateCell(12).SetCellValue("Modified Holiday OT");
                headerRow.CreateCell(13).SetCellValue("Status");
                // The headings get bordercellStyle, the filled bordered style in this layout,
                // before each column is auto-sized.
                for (int j = 0; j <= 13; j++)
                {
                    headerRow.GetCell(j).CellStyle = bordercellStyle;
                    hssfsheet.AutoSizeColumn(j);
                }



                rowIndex = rowIndex + 1;

                // An employee's rows must be adjacent, since the summary rows are written whenever
                // Employee_Code_Id changes.
                foreach (DataRow dr in dsEmp.Tables[0].Rows)
                {
                    // On an employee change, both summary rows for the previous employee are
                    // written before the new employee's first row.
                    if (strEmpCode_Id != string.Empty)
                    {
                        // Reached only after the first row, so no summary rows are written above
                        // the first employee.
                        if (strEmpCode_Id != Convert.ToString(dr["Employee_Code_Id"]))
                        {
                            // The first summary row sits directly under the previous employee's
                            // last data row.
                            headerRow = hssfsheet.CreateRow(rowIndex);
                            // The label sits in the Worked Hours column, and the six OT totals
                            // follow in columns 7 to 12 in heading order.
                            headerRow.CreateCell(6).SetCellValue("Sub Total");
                            headerRow.GetCell(6).CellStyle = bordercellStyle;
                            // Actual weekday OT total, summed from ActNormOTMins.
                            time = TimeSpan.FromMinutes(OT_ActNormOTHrs);
                            headerRow.CreateCell(7).SetCellValue(string.Format("{0:00}:{1:00}",
                                                                      (int)time.TotalHours,
                                                                      time.Minutes));
                            headerRow.GetCell(7).CellStyle = bordercellStyle;

                            // Modified weekday OT total, summed from NormOTMins.
                            time = TimeSpan.FromMinutes(OT_NormalOTMins);
                            headerRow.CreateCell(8).SetCellValue(string.Format("{0:00}:{1:00}",
                                                                      (int)time.TotalHours,
                                                                      time.Minutes));
                            headerRow.GetCell(8).CellStyle = bordercellStyle;

                            // Actual weekly-off OT total, summed from ActWeekOffOTMins.
                            time = TimeSpan.FromMinutes(OT_ActWeekOffHrs);
                            headerRow.CreateCell(9).SetCellValue(string.Format("{0:00}:{1:00}",
                                                                      (int)time.TotalHours,
                                                                      time.Minutes));
                            headerRow.GetCell(9).CellStyle = bordercellStyle;

                            // Modified weekly-off OT total, summed from WeekOffOTMins.
                            time = TimeSpan.FromMinutes(OT_WeekOff);
                            headerRow.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}",
                                                                      (int)time.TotalHours,
                                                                      time.Minutes));
                            headerRow.GetCell(10).CellStyle = bordercellStyle;

                            // Actual holiday OT total, summed from ActHolidayOTMins.
                            time = TimeSpan.FromMinutes(OT_ActHolidayOTHrs);
                            headerRow.CreateCell(11).SetCellValue(string.Format("{0:00}:{1:00}",
                                                                      (int)time.TotalHours,
                                                                      time.Minutes));
                            headerRow.GetCell(11).CellStyle = bordercellStyle;

                            // Modified holiday OT total, summed from HolidayOTMins.
                            time = TimeSpan.FromMinutes(OT_Holidary);
                            headerRow.CreateCell(12).SetCellValue(string.Format("{0:00}:{1:00}",
                                                                      (int)time.TotalHours,
                                                                      time.Minutes));
                            headerRow.GetCell(12).CellStyle = bordercellStyle;

                            // The Status column of the summary row is an empty bordered cell.
                            headerRow.CreateCell(13).SetCellValue("");
                            headerRow.GetCell(13).CellStyle = bordercellStyle;



                            // The second summary row goes on the next line.
                            rowIndex = rowIndex + 1;
                            headerRow = hssfsheet.CreateRow(rowIndex);
                            // Labels and values alternate across this row: worked in column 7,
                            // approved in 9 and deducted in 11, each right after its label.
                            headerRow.CreateCell(6).SetCellValue("Total OT Hours - Worked : ");
                            headerRow.GetCell(6).CellStyle = bordercellStyle;
                            // Re-fits the column to the label. That can widen it beyond what the
                            // header row needed.
                            hssfsheet.AutoSizeColumn(6);

                            // Worked OT is the sum of the three actual categories. For example, 90
                            // + 0 + 30 minutes gives "02:00".
                            time = TimeSpan.FromMinutes((OT_ActNormOTHrs + OT_ActWeekOffHrs) + OT_ActHolidayOTHrs);
                            headerRow.CreateCell(7).SetCellValue(string.Format("{0:00}:{1:00}",
                                                                      (int)time.TotalHours,
                                                                      time.Minutes));
                            headerRow.GetCell(7).CellStyle = bordercellStyle;

                            headerRow.CreateCell(8).SetCellValue("Total Approved OT Hours : ");
                            headerRow.GetCell(8).CellStyle = bordercellStyle;
                            hssfsheet.AutoSizeColumn(8);

                            // Approved total. For example, two approved rows with 60 weekday
                            // minutes and 45 weekly-off minutes give 105 minutes and print
                            // "01:45".
                            time = TimeSpan.FromMinutes(OT_ApprovedHrs);
                            headerRow.CreateCell(9).SetCellValue(string.Format("{0:00}:{1:00}",
                                                                      (int)time.TotalHours,
                                                                      time.Minutes));
                            headerRow.GetCell(9).CellStyle = bordercellStyle;

                            headerRow.CreateCell(10).SetCellValue("Total OT Hrs - Deducted : ");
                            headerRow.GetCell(10).CellStyle = bordercellStyle;
                            hssfsheet.AutoSizeColumn(10);

                            // Deducted total. For example, 45 and 30 minutes of RejectOTHours give
                            // 75 minutes and print "01:15".
                            time = TimeSpan.FromMinutes(OT_RejectOTHrs);
                            headerRow.CreateCell(11).SetCellValue(string.Format("{0:00}:{1:00}",
                                                                      (int)time.TotalHours,
                                                                      time.Minutes));
                            headerRow.GetCell(11).CellStyle = bordercellStyle;

                            // Columns 12 and 13 are empty bordered cells that close the row.
                            headerRow.CreateCell(12).SetCellValue("");
                            headerRow.GetCell(12).CellStyle = bordercellStyle;

                            headerRow.CreateCell(13).SetCellValue("");
                            headerRow.GetCell(13).CellStyle = bordercellStyle;

                            // All eight totals are cleared so the next employee starts from zero.
                            OT_NormalOTMins = 0;
                            OT_WeekOff = 0;
                            OT_Holidary = 0;
                            OT_ActNormOTHrs = 0.00;
                            OT_ActWeekOffHrs = 0.00;
                            OT_ActHolidayOTHrs = 0.00;
                            OT_ApprovedHrs = 0.00;
                            OT_RejectOTHrs = 0.00;
                            // The cursor moves past the second summary row before the new
                            // employee's data row.
                            rowIndex = rowIndex + 1;
                        }
                    }
                    // The data row is created at the cursor, after any summary rows.
                    headerRow = hssfsheet.CreateRow(rowIndex);


                    if (strEmpCode_Id == string.Empty || strEmpCode_Id != Convert.ToString(dr["Employee_Code_Id"]))
                    {

                        intSlno = intSlno + 1;
                        // Numeric serial, incremented before it is printed, so the first employee
                        // gets 1.
                        headerRow.CreateCell(0).SetCellValue(intSlno);
                    }
                    else
                    {
                        headerRow.CreateCell(0).SetCellValue("");
                    }
                    headerRow.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee_Code_Id"]));
                    headerRow.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee_FirstName"]));
                    headerRow.CreateCell(3).SetCellValue(Convert.ToString(dr["Gender"]));
                    // The Shift column comes from shiftName.
                    headerRow.CreateCell(4).SetCellValue(Convert.ToString(dr["shiftName"]));
                    headerRow.CreateCell(5).SetCellValue(Convert.ToString(dr["Date"]));
                    // Worked hours and the six OT columns are copied as display text. The totals
                    // come from separate minute columns summed below.
                    headerRow.CreateCell(6).SetCellValue(Convert.ToString(dr["HrsWork"]));
                    headerRow.CreateCell(7).SetCellValue(Convert.ToString(dr["ActHrsOT"]));
                    headerRow.CreateCell(8).SetCellValue(Convert.ToString(dr["HrsOT"]));
                    headerRow.CreateCell(9).SetCellValue(Convert.ToString(dr["ActOffOT"]));
                    headerRow.CreateCell(10).SetCellValue(Convert.ToString(dr["OffOT"]));
                    headerRow.CreateCell(11).SetCellValue(Convert.ToString(dr["ActHolOT"]));
                    headerRow.CreateCell(12).SetCellValue(Convert.ToString(dr["HolOT"]));
                    // OverTimeStatus is shown here and also decides below whether the row counts
                    // toward approved hours.
                    headerRow.CreateCell(13).SetCellValue(Convert.ToString(dr["OverTimeStatus"]));


                    strEmpCode_Id = Convert.ToString(dr["Employee_Code_Id"]);

                    // All six OT minute columns must be numeric on every row; no DBNull test is
                    // made.
                    OT_NormalOTMins += Convert.ToDouble(dr["NormOTMins"]);
                    OT_WeekOff += Convert.ToDouble(dr["WeekOffOTMins"]);
                    OT_Holidary += Convert.ToDouble(dr["HolidayOTMins"]);
                    OT_ActNormOTHrs += Convert.ToDouble(dr["ActNormOTMins"]);
                    OT_ActWeekOffHrs += Convert.ToDouble(dr["ActWeekOffOTMins"]);
                    OT_ActHolidayOTHrs += Convert.ToDouble(dr["ActHolidayOTMins"]);

                    // Only rows with status exactly "Approved" count toward approved hours.
                    if (Convert.ToString(dr["OverTimeStatus"]) == "Approved")
                    {
                        // A row adds only one category to approved hours: weekday OT if non-zero,
                        // else week-off OT if non-zero, else holiday OT. For example, a row with
                        // 60 weekday and 30 holiday minutes adds 60.
                        if (Convert.ToDouble(dr["NormOTMins"]) != 0)
                            OT_ApprovedHrs += Convert.ToDouble(dr["NormOTMins"]);
                        else if (Convert.ToDouble(dr["WeekOffOTMins"]) != 0)
                            OT_ApprovedHrs += Convert.ToDouble(dr["WeekOffOTMins"]);
                        else
                            OT_ApprovedHrs += Convert.ToDouble(dr["HolidayOTMins"]);
                    }

                    // Rejected minutes are summed for every row, whatever its status.
                    OT_RejectOTHrs += Convert.ToDouble(dr["RejectOTHours"]);



                    // Fourteen cells, 0 to 13, were created above, so none of these calls returns
                    // null.
                    ICell cellA1 = headerRow.GetCell(0);
                    ICell cellA = headerRow.GetCell(1);
                    ICell cellB = headerRow.GetCell(2);
                    ICell cellC = headerRow.GetCell(3);
                    ICell cellD = headerRow.GetCell(4);
                    ICell cellE = headerRow.GetCell(5);
                    ICell cellF = headerRow.GetCell(6);
                    ICell cellG = headerRow.GetCell(7);
                    ICell cellH = headerRow.GetCell(8);
                    ICell cellI = headerRow.GetCell(9);
                    ICell cellA11 = headerRow.GetCell(10);
                    ICell cellA21 = headerRow.GetCell(11);
                    ICell cellA31 = headerRow.GetCell(12);
                    ICell cellA32 = headerRow.GetCell(13);

                    ICellStyle cellStyle = cellstylesubhead;
                    cellA32.CellStyle = cellStyle;
                    cellA31.CellStyle = cellStyle = cellStyle;
                    cellA21.CellStyle = cellStyle = cellStyle;
                    cellA11.CellStyle = cellStyle = cellStyle;
                    cellI.CellStyle = cellStyle = cellStyle;
                    cellH.CellStyle = cellStyle = cellStyle;
                    cellG.CellStyle = cellStyle = cellStyle;
                    cellF.CellStyle = cellStyle = cellStyle;
                    cellE.CellStyle = cellStyle = cellStyle;
                    cellD.CellStyle = cellStyle = cellStyle;
                    cellC.CellStyle = cellStyle = cellStyle;
                    cellB.CellStyle = cellStyle = cellStyle;
                    cellA.CellStyle = cellStyle = cellStyle;

                    cellA1.CellStyle = cellStyle;

                    // The cursor moves once per record.
                    rowIndex = rowIndex + 1;
                }
                // Summary rows for the last employee, written even when there were no data rows.
                headerRow = hssfsheet.CreateRow(rowIndex);
                // The last employee's "Sub Total" row, placed in column 6 like the others.
                headerRow.CreateCell(6).SetCellValue("Sub Total");
                // The summary rows after the loop use the plain bordered style, while those
                // written inside the loop use the filled bold style.
                headerRow.GetCell(6).CellStyle = cellstylesubhead;
                time = TimeSpan.FromMinutes(OT_ActNormOTHrs);
                headerRow.CreateCell(7).SetCellValue(string.Format("{0:00}:{1:00}",
                                                          (int)time.TotalHours,
                                                          time.Minutes));
                headerRow.GetCell(7).CellStyle = cellstylesubhead;

                time = TimeSpan.FromMinutes(OT_NormalOTMins);
                headerRow.CreateCell(8).SetCellValue(string.Format("{0:00}:{1:00}",
                                                          (int)time.TotalHours,
                                                          time.Minutes));
                headerRow.GetCell(8).CellStyle = cellstylesubhead;

                time = TimeSpan.FromMinutes(OT_ActWeekOffHrs);
                headerRow.CreateCell(9).SetCellValue(string.Format("{0:00}:{1:00}",
                                                          (int)time.TotalHours,
                                                          time.Minutes));
                headerRow.GetCell(9).CellStyle = cellstylesubhead;

                time = TimeSpan.FromMinutes(OT_WeekOff);
                headerRow.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}",
                                                          (int)time.TotalHours,
                                                          time.Minutes));
                headerRow.GetCell(10).CellStyle = cellstylesubhead;

                time = TimeSpan.FromMinutes(OT_ActHolidayOTHrs);
                headerRow.CreateCell(11).SetCellValue(string.Format("{0:00}:{1:00}",
                                                          (int)time.TotalHours,
                                                          time.Minutes));
                headerRow.GetCell(11).CellStyle = cellstylesubhead;

                time = TimeSpan.FromMinutes(OT_Holidary);
                headerRow.CreateCell(12).SetCellValue(string.Format("{0:00}:{1:00}",
                                                          (int)time.TotalHours,
                                                          time.Minutes));
                headerRow.GetCell(12).CellStyle = cellstylesubhead;

                headerRow.CreateCell(13).SetCellValue("");
                headerRow.GetCell(13).CellStyle = cellstylesubhead;

                rowIndex = rowIndex + 1;
                headerRow = hssfsheet.CreateRow(rowIndex);
                headerRow.CreateCell(6).SetCellValue("Total OT Hours - Worked : ");
                headerRow.GetCell(6).CellStyle = cellstylesubhead;
                hssfsheet.AutoSizeColumn(6);

                // Worked OT for the last employee. For example, actual 120, 60 and 0 minutes give
                // 180 and print "03:00".
                time = TimeSpan.FromMinutes((OT_ActNormOTHrs + OT_ActWeekOffHrs) + OT_ActHolidayOTHrs);
                headerRow.CreateCell(7).SetCellValue(string.Format("{0:00}:{1:00}",
                                                          (int)time.TotalHours,
                                                          time.Minutes));
                headerRow.GetCell(7).CellStyle = cellstylesubhead;

                headerRow.CreateCell(8).SetCellValue("Total Approved OT Hours : ");
                headerRow.GetCell(8).CellStyle = cellstylesubhead;
                hssfsheet.AutoSizeColumn(8);

                time = TimeSpan.FromMinutes(OT_ApprovedHrs);
                headerRow.CreateCell(9).SetCellValue(string.Format("{0:00}:{1:00}",
                                                          (int)time.TotalHours,
                                                          time.Minutes));
                headerRow.GetCell(9).CellStyle = cellstylesubhead;

                headerRow.CreateCell(10).SetCellValue("Total OT Hrs - Deducted : ");
                headerRow.GetCell(10).CellStyle = cellstylesubhead;
                hssfsheet.AutoSizeColumn(10);

                time = TimeSpan.FromMinutes(OT_RejectOTHrs);
                headerRow.CreateCell(11).SetCellValue(string.Format("{0:00}:{1:00}",
                                                          (int)time.TotalHours,
                                                          time.Minutes));
                headerRow.GetCell(11).CellStyle = cellstylesubhead;

                headerRow.CreateCell(12).SetCellValue("");
                headerRow.GetCell(12).CellStyle = cellstylesubhead;

                headerRow.CreateCell(13).SetCellValue("");
                headerRow.GetCell(13).CellStyle = cellstylesubhead;



                // All eight totals are cleared after the last employee's summary rows.
                OT_NormalOTMins = 0;
                OT_WeekOff = 0;
                OT_Holidary = 0;
                OT_ActNormOTHrs = 0.00;
                OT_ActWeekOffHrs = 0.00;
                OT_ActHolidayOTHrs = 0.00;
                OT_ApprovedHrs = 0.00;
                OT_RejectOTHrs = 0.00;

                // OverTime.xls becomes the download name.
                saveAsFileName = string.Format("OverTime.xls");
                break;
            // Discrepancy: clock records keyed by clk_EmpId, with separate in and out dates and
            // times. It has no subtotals.
            case "Discrepancy":
                // Discrepancy: eleven columns keyed by clk_EmpId, with one serial per run of equal
                // ids and no totals.
                hssfsheet = hssfworkbook.CreateSheet("Discrepancy report");
                headerRow = hssfsheet.CreateRow(rowIndex);
                // Bold maroon 10-point font for the headings and titles.
                hssfFontheader = (HSSFFont)hssfworkbook.CreateFont();
                hssfFontheader.Boldweight = 700;
                hssfFontheader.Color = HSSFColor.Maroon.Index;
                hssfFontheader.FontHeightInPoints = 10;
                // Header style with a solid white fill and thin borders.
                headerCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                headerCellStyle.SetFont(hssfFontheader);
                headerCellStyle.FillForegroundColor = HSSFColor.White.Index;
                headerCellStyle.FillPattern = FillPattern.SolidForeground;
                headerCellStyle.BorderTop = BorderStyle.Thin;
                headerCellStyle.BorderBottom = BorderStyle.Thin;
                headerCellStyle.BorderLeft = BorderStyle.Thin;
                headerCellStyle.BorderRight = BorderStyle.Thin;

                // Centred title style for both merged title rows.
                titleCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                titleCellStyle.SetFont(hssfFontheader);
                titleCellStyle.Alignment = HorizontalAlignment.Center;



                // Bordered style for every data cell.
                bordercellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                bordercellStyle.BorderTop = BorderStyle.Thin;
                bordercellStyle.BorderBottom = BorderStyle.Thin;
                bordercellStyle.BorderLeft = BorderStyle.Thin;
                bordercellStyle.BorderRight = BorderStyle.Thin;

                // Title rows are merged over columns 0 to 10, the eleven columns below.
                if (dtbHeader.Rows.Count > 0)
                {
                    headerRow.CreateCell(0).SetCellValue(Convert.ToString(dtbHeader.Rows[0][0]));
                    hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 10));
                    headerRow.GetCell(0).CellStyle = titleCellStyle;
                    rowIndex = rowIndex + 1;
                    headerRow = hssfsheet.CreateRow(rowIndex);
                }

                headerRow.CreateCell(0).SetCellValue("Discrepancy report From - " + Convert.ToString(frmDate) + " - To - " + Convert.ToString(toDate));
                headerRow.GetCell(0).CellStyle = titleCellStyle;
                hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 10));
                rowIndex = rowIndex + 1;
                headerRow = hssfsheet.CreateRow(rowIndex);
                rowIndex = rowIndex + 1;
                headerRow = hssfsheet.CreateRow(rowIndex);
                // Dates in columns 6, 7 and 9 are copied as text, while the times in columns 8 and
                // 10 are parsed and reformatted.
                headerRow.CreateCell(0).SetCellValue("Sl.No");
                headerRow.CreateCell(1).SetCellValue("Employee ID");
                headerRow.CreateCell(2).SetCellValue("Employee Name");
                headerRow.CreateCell(3).SetCellValue("Level");
                headerRow.CreateCell(4).SetCellValue("Designation");
                headerRow.CreateCell(5).SetCellValue("Gender");
                headerRow.CreateCell(6).SetCellValue("Shift Date");
                headerRow.CreateCell(7).SetCellValue("In Date");
                headerRow.CreateCell(8).SetCellValue("In Time");
                headerRow.CreateCell(9).SetCellValue("Out Date");
                headerRow.CreateCell(10).SetCellValue("Out Time");
                // The eleven headings are styled and then auto-sized.
                for (int j = 0; j <= 10; j++)
                {
                    headerRow.GetCell(j).CellStyle = headerCellStyle;
                    hssfsheet.AutoSizeColumn(j);
                }


                rowIndex = rowIndex + 1;

                foreach (DataRow dr in dsEmp.Tables[0].Rows)
                {
                    headerRow = hssfsheet.CreateRow(rowIndex);


                    // A new serial starts when clk_EmpId differs from the previous row's, or on
                    // the first row.
                    if (strEmpCode_Id == string.Empty || strEmpCode_Id != Convert.ToString(dr["clk_EmpId"]))
                    {

                        intSlno = intSlno + 1;
                        headerRow.CreateCell(0).SetCellValue(intSlno);
                    }
                    else
                    {
                        headerRow.CreateCell(0).SetCellValue("");
                    }

                    headerRow.CreateCell(1).SetCellValue(Convert.ToString(dr["clk_EmpId"]));
                    headerRow.CreateCell(2).SetCellValue(Convert.ToString(dr["empName"]));
                    headerRow.CreateCell(3).SetCellValue(Convert.ToString(dr["Level Name"]));
                    headerRow.CreateCell(4).SetCellValue(Convert.ToString(dr["Designation"]));
                    headerRow.CreateCell(5).SetCellValue(Convert.ToString(dr["Gender"]));
                    // The Shift Date column is filled from ClockDate, copied as text.
                    headerRow.CreateCell(6).SetCellValue(Convert.ToString(dr["ClockDate"]));
                    // The In Date is copied as text, and the matching In Time is parsed just
                    // below.
                    headerRow.CreateCell(7).SetCellValue(Convert.ToString(dr["inDate"]));
                    if (Convert.ToString(dr["clk_InTime"]) == string.Empty)
                        headerRow.CreateCell(8).SetCellValue(Convert.ToString(dr["clk_InTime"]));
                    else
                    {
                        // clk_InTime is parsed and reformatted with the session clock format. Text
                        // that cannot be parsed throws FormatException.
                        headerRow.CreateCell(8).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["clk_InTime"])).ToString(fileformat));
                    }
                    // The Out Date is copied as text.
                    headerRow.CreateCell(9).SetCellValue(Convert.ToString(dr["outDate"]));
                    if (Convert.ToString(dr["clk_OutTime"]) == string.Empty)
                        headerRow.CreateCell(10).SetCellValue(Convert.ToString(dr["clk_OutTime"]));
                    else
                    {
                        // clk_OutTime follows the same rule as the in-time.
                        headerRow.CreateCell(10).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["clk_OutTime"])).ToString(fileformat));
                    }

                    strEmpCode_Id = Convert.ToString(dr["clk_EmpId"]);

                    // Eleven cells, 0 to 10, were created on every branch.
                    ICell cellA1 = headerRow.GetCell(0);
                    ICell cellA = headerRow.GetCell(1);
                    ICell cellB = headerRow.GetCell(2);
                    ICell cellC = headerRow.GetCell(3);
                    ICell cellD = headerRow.GetCell(4);
                    ICell cellE = headerRow.GetCell(5);
                    ICell cellF = headerRow.GetCell(6);
                    ICell cellG = headerRow.GetCell(7);
                    ICell cellH = headerRow.GetCell(8);
                    ICell cellI = headerRow.GetCell(9);
                    ICell cellA11 = headerRow.GetCell(10);


                    ICellStyle cellStyle = bordercellStyle;
                    cellA11.CellStyle = cellStyle;
                    cellI.CellStyle = cellStyle = cellStyle;
                    cellH.CellStyle = cellStyle = cellStyle;
                    cellG.CellStyle = cellStyle = cellStyle;
                    cellF.CellStyle = cellStyle = cellStyle;
                    cellE.CellStyle = cellStyle = cellStyle;
                    cellD.CellStyle = cellStyle = cellStyle;
                    cellC.CellStyle = cellStyle = cellStyle;
                    cellB.CellStyle = cellStyle = cellStyle;
                    cellA.CellStyle = cellStyle = cellStyle;


                    cellA1.CellStyle = cellStyle;




                    rowIndex = rowIndex + 1;

                }

                // Discrepancy.xls becomes the download name.
                saveAsFileName = string.Format("Discrepancy.xls");
                break;
            // Raw Data: one row per punch, keyed by Employee_Code_Id and shown under "Card Id".
            case "RawData":
                // The sheet name has 31 characters, exactly Excel's limit for sheet names.
                hssfsheet = hssfworkbook.CreateSheet("RawData Report Detailed Punches");
                headerRow = hssfsheet.CreateRow(rowIndex);
                // Bold maroon 10-point font for the headings and titles.
                hssfFontheader = (HSSFFont)hssfworkbook.CreateFont();
                hssfFontheader.Boldweight = 700;
                hssfFontheader.Color = HSSFColor.Maroon.Index;
                hssfFontheader.FontHeightInPoints = 10;
                // Header style with a solid white fill and thin borders.
                headerCellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                headerCellStyle.SetFont(hssfFontheader);
                headerCellStyle.FillForegroundColor = HSSFColor.White.Index;
                headerCellStyle.FillPattern = FillPattern.SolidForeground;
                headerCellStyle.BorderTop = BorderStyle.Thin;
                headerCellStyle.BorderBottom = BorderStyle.Thin;
                headerCellStyle.BorderLeft = BorderStyle.Thin;
                headerCellStyle.BorderRight = BorderStyle.Thin;
                // Centred bold maroon style for the two title rows.
                cellstylesubhead = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                cellstylesubhead.SetFont(hssfFontheader);
                cellstylesubhead.Alignment = HorizontalAlignment.Center;

                boldHeader = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                boldHeader.SetFont(hssfFontheader);
                // Bordered style for every data cell.
                bordercellStyle = (HSSFCellStyle)hssfworkbook.CreateCellStyle();
                bordercellStyle.BorderTop = BorderStyle.Thin;
                bordercellStyle.BorderBottom = BorderStyle.Thin;
                bordercellStyle.BorderLeft = BorderStyle.Thin;
                bordercellStyle.BorderRight = BorderStyle.Thin;

                if (dtbHeader.Rows.Count > 0)
                {
                    headerRow.CreateCell(0).SetCellValue(Convert.ToString(dtbHeader.Rows[0][0]));
                    // Merged only across columns 0 to 7, though nine columns (0 to 8) follow.
                    hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 7));
                    headerRow.GetCell(0).CellStyle = cellstylesubhead;
                    rowIndex = rowIndex + 1;
                    headerRow = hssfsheet.CreateRow(rowIndex);
                }

                headerRow.CreateCell(0).SetCellValue("Raw Data Detailed Report From - " + Convert.ToString(frmDate) + " To - " + Convert.ToString(toDate));
                headerRow.GetCell(0).CellStyle = cellstylesubhead;
                hssfsheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, 7));
                rowIndex = rowIndex + 1;
                headerRow = hssfsheet.CreateRow(rowIndex);
                rowIndex = rowIndex + 1;
                headerRow = hssfsheet.CreateRow(rowIndex);

                headerRow.CreateCell(0).SetCellValue("Sl.No");
                // The Card Id column is filled from Employee_Code_Id, which is also the grouping
                // key.
                headerRow.CreateCell(1).SetCellValue("Card Id");
                headerRow.CreateCell(2).SetCellValue("Employee Name");
                headerRow.CreateCell(3).SetCellValue("Punch Date");
                // The Terminal ID column is filled from Terminal_Name.
                headerRow.CreateCell(4).SetCellValue("Terminal ID");
                headerRow.CreateCell(5).SetCellValue("Punch Time");
                headerRow.CreateCell(6).SetCellValue("Punch Type (Value)");
                headerRow.CreateCell(7).SetCellValue("Status");
                headerRow.CreateCell(8).SetCellValue("Remedy");

                // The nine headings are styled and then auto-sized.
                for (int j = 0; j <= 8; j++)
                {

                    headerRow.GetCell(j).CellStyle = headerCellStyle;
                    hssfsheet.AutoSizeColumn(j);
                }

                rowIndex = rowIndex + 1;

                foreach (DataRow dr in dsEmp.Tables[0].Rows)
                {
                    headerRow = hssfsheet.CreateRow(rowIndex);

                    // A new serial starts when Employee_Code_Id differs from the previous row's,
                    // or on the first row.
                    if (strEmpCode_Id == string.Empty || strEmpCode_Id != Convert.ToString(dr["Employee_Code_Id"]))
                    {

                        // The serial is written as text, then incremented, so the first employee
                        // gets "1".
                        headerRow.CreateCell(0).SetCellValue(Convert.ToString(intSlno1));
                        intSlno1 = intSlno1 + 1;
                    }
                    else
                    {
                        headerRow.CreateCell(0).SetCellValue(string.Empty);
                    }
                    headerRow.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee_Code_Id"]));
                    headerRow.CreateCell(2).SetCellValue(Convert.ToString(dr["EmployeeName"]));
                    // PunchDate is copied as text.
                    headerRow.CreateCell(3).SetCellValue(Convert.ToString(dr["PunchDate"]));
                    headerRow.CreateCell(4).SetCellValue(Convert.ToString(dr["Terminal_Name"]));

                    if (Convert.ToString(dr["PunchTime"]) == string.Empty)
                        headerRow.CreateCell(5).SetCellValue(Convert.ToString(dr["PunchTime"]));
                    else
                    {
                        // PunchTime is parsed and reformatted with the session clock format. Text
                        // that cannot be parsed throws FormatException.
                        headerRow.CreateCell(5).SetCellValue(Convert.ToDateTime(Convert.ToString(dr["PunchTime"])).ToString(fileformat));
                    }

                    // PunchType fills "Punch Type (Value)", and on the next line Process fills the
                    // Status column.
                    headerRow.CreateCell(6).SetCellValue(Convert.ToString(dr["PunchType"]));
                    headerRow.CreateCell(7).SetCellValue(Convert.ToString(dr["Process"]));
                    // Punches whose Resolution is exactly "Processed" show a blank remedy. Any
                    // other value is shown as-is.
                    if (Convert.ToString(dr["Resolution"]) == "Processed")
                        headerRow.CreateCell(8).SetCellValue(Convert.ToString(""));
                    else
                    {
                        headerRow.CreateCell(8).SetCellValue(Convert.ToString(dr["Resolution"]));
                    }

                    strEmpCode_Id = Convert.ToString(dr["Employee_Code_Id"]);



                    // Nine cells, 0 to 8, were created on every branch.
                    ICell cellA1 = headerRow.GetCell(0);
                    ICell cellA = headerRow.GetCell(1);
                    ICell cellB = headerRow.GetCell(2);
                    ICell cellC = headerRow.GetCell(3);
                    ICell cellD = headerRow.GetCell(4);
                    ICell cellE = headerRow.GetCell(5);
                    ICell cellF = headerRow.GetCell(6);
                    ICell cellG = headerRow.GetCell(7);
                    ICell cellH = headerRow.GetCell(8);

                    ICellStyle cellStyle = bordercellStyle;
                    cellH.CellStyle = cellStyle;
                    cellG.CellStyle = cellStyle = cellStyle;
                    cellF.CellStyle = cellStyle = cellStyle;
                    cellE.CellStyle = cellStyle = cellStyle;
                    cellD.CellStyle = cellStyle = cellStyle;
                    cellC.CellStyle = cellStyle = cellStyle;
                    cellB.CellStyle = cellStyle = cellStyle;
                    cellA.CellStyle = cellStyle = cellStyle;


                    cellA1.CellStyle = cellStyle;

                    rowIndex = rowIndex + 1;


                }


                // RawData.xls becomes the download name.
                saveAsFileName = string.Format("RawData.xls");
                break;
            // An unknown report name adds no sheet and sets no file name, yet the workbook is
            // still written out.
            default:
                break;
        }




        // The whole workbook is serialised to memory first, so headers can be set before any bytes
        // go out.
        using (MemoryStream memoryStream = new MemoryStream())
        {

            // Write serialises every sheet, style and merged region of the workbook into the
            // stream in the binary .xls format.
            hssfworkbook.Write(memoryStream);
            // Legacy Excel MIME type, matching the .xls files HSSFWorkbook produces.
            Response.ContentType = "application/vnd.ms-excel";
            // The attachment disposition makes the browser offer a download named after the
            // report, not show it inline.
            Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", saveAsFileName));

            // Clear drops any page output already buffered, so the response body carries only the
            // workbook bytes written next.
            Response.Clear();

            // ToArray copies only the bytes written, not the stream's whole underlying array.
            Response.BinaryWrite(memoryStream.ToArray());
            // Ends the request here so no page markup is appended to the file. In ASP.NET this
            // raises ThreadAbortException, so nothing after it runs.
            Response.End();
        }
    }
    /// <summary>
    /// Set by each case to the download file name. It stays null when no case matches.
    /// </summary>
    private string saveAsFileName;
}
