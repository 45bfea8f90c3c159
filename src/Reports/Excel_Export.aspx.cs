/*
 * Streams a DataSet kept in session to the browser as an HTML table that Excel opens as a .xls
 * download. Page_Load reads the subtotal flag, sheet name and report kind from the query string
 * and the data from session, then hands everything to ExportToExcel. ExportToExcel writes a styled
 * head with Excel worksheet XML, one header cell per column of the first table through
 * GenerateHeaders, every data row, and optionally total rows through SubTotal. The second table,
 * when present, supplies header labels and totals from the Day-numbered columns of its first row,
 * whose values are '#'-separated. The response is ended once the markup is written.
 */
#region NameSpaces....
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BusinessAccessLayer;

#endregion

public partial class Reports_Excel_Export : System.Web.UI.Page
{
    bool isSubTotalRequired_global = false;
    string globalsheetName = "";
    string requestReport = "";
    /// <summary>
    /// Starts empty so that, with no session entry, an empty DataSet still reaches ExportToExcel
    /// and yields a table with no columns or rows.
    /// </summary>
    DataSet ds = new DataSet();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["isSubTotalRequired"] != null)
        {
            // Convert.ToBoolean accepts only "true" or "false" in any case and throws
            // FormatException on any other non-null value.
            isSubTotalRequired_global = Convert.ToBoolean(Request.QueryString["isSubTotalRequired"]);
        }

        if (Request.QueryString["sheetName"] != null)
        {
            globalsheetName = Convert.ToString(Request.QueryString["sheetName"]);
        }


        if (Request.QueryString["requestReport"] != null)
        {
            requestReport = Convert.ToString(Request.QueryString["requestReport"]);
        }

        // Table 0 of this DataSet holds the exported rows; table 1, if present, holds the day
        // labels and '#'-separated totals read by GenerateHeaders and SubTotal.
        if (Session["Export_ExcelData"] != null)
        {
            ds = (DataSet)Session["Export_ExcelData"];
        }
        if (ds != null)
        {
            ExportToExcel(ds, isSubTotalRequired_global, globalsheetName, requestReport);
        }
    }
    /// <summary>
    /// Output is written straight to Response in order: head, header row, data rows, totals,
    /// closing tags. GenerateHeaders and SubTotal append to that same stream, so they must run at
    /// exactly these points.
    /// </summary>
    public void ExportToExcel(DataSet dsEmp, bool isSubTotalRequired, string sheetName, string requestReport)
    {
        string itshtml = "";
        itshtml = "<HTML xmlns:x='urn:schemas-microsoft-com:office:excel'>";
        itshtml = itshtml + "<HEAD><style>  <!--table";
        // Sets the printed page header and landscape orientation used when the sheet is printed
        // from Excel.
        itshtml = itshtml + "  @page {mso-header-data:'&CMultiplication Table\\000ADate\\: &D\\000APage &P';mso-page-orientation:landscape;}";
        // Keeps line breaks inside one cell instead of splitting text across rows.
        itshtml = itshtml + "br{mso-data-placement:same-cell;}";
        // xl67 to xl69 style header cells (centred or left-aligned); xl80 styles the total rows
        // built by SubTotal.
        itshtml = itshtml + ".xl67{mso-style-parent:style0;text-align:center;white-space:normal;mso-pattern:auto none;background:#9BC2E6;color:#F2F2F2;font-size:10.0pt;font-weight:700;font-family:Arial Unicode MS;mso-font-charset:134;border:.5pt solid windowtext;}";
        itshtml = itshtml + ".xl68{mso-style-parent:style0;text-align:left;white-space:normal;mso-pattern:auto none;background:#9BC2E6;color:#F2F2F2;font-size:10.0pt;font-weight:700;font-family:Arial Unicode MS;mso-font-charset:134;border:.5pt solid windowtext;}";
        itshtml = itshtml + ".xl69{mso-style-parent:style0;text-align:center;white-space:normal;mso-pattern:auto none;background:#9BC2E6;color:#F2F2F2;font-size:10.0pt;font-weight:700;font-family:Arial Unicode MS;mso-font-charset:134;border:.5pt solid windowtext;}";
        itshtml = itshtml + ".xl72{ mso - style - parent:style0; text - align:center; white - space:normal; mso - font - charset:134; border: .5pt solid windowtext; }";

        itshtml = itshtml + ".xl80{ mso - style - parent:style0; text - align:center; white - space:normal; mso - pattern:auto none; background:#AEAAAA;color:#F2F2F2;font-size:10.0pt;font-weight:700;font-family:Arial;mso-font-charset:134;border:.5pt solid windowtext;}";
        itshtml = itshtml + "--></style>";
        // Excel reads this conditional XML block to name the worksheet; other HTML readers ignore
        // it as a comment.
        itshtml = itshtml + "<!--[if gte mso 9]><xml><x:ExcelWorkbook><x:ExcelWorksheets><x:ExcelWorksheet>";
        itshtml = itshtml + "<x:Name>" + HttpUtility.HtmlEncode(sheetName) + "</x:Name><x:WorksheetOptions><x:Print><x:ValidPrinterInfo/>";
        itshtml = itshtml + "</x:Print></x:WorksheetOptions></x:ExcelWorksheet></x:ExcelWorksheets></x:ExcelWorkbook>";
        itshtml = itshtml + "</xml><![endif]--></HEAD><body><table><tr>";

        if (dsEmp.Tables.Count > 0)
        {
            dsEmp.Tables[0].TableName = "Sheet 1";
        }
        // Empty defaults let the loops below run zero times when the DataSet lacks a first or
        // second table.
        DataTable dt = new DataTable();
        if (dsEmp.Tables.Count > 0)
        {
            dt = dsEmp.Tables[0];
        }
        DataTable dt1 = new DataTable();
        if (dsEmp.Tables.Count > 1)
        {
            dt1 = dsEmp.Tables[1];
        }
        dt.TableName = "Sheet 1";

        // Spaces are stripped from the file name, so "Muster Roll" becomes "MusterRoll.xls"; an
        // empty sheet name gives ".xls".
        string attachment = "attachment; filename=" + sheetName.Replace(" ", "") + ".xls";


        // Discards anything already buffered so only the spreadsheet markup is sent.
        Response.ClearContent();
        Response.AddHeader("content-disposition", attachment);
        Response.ContentType = "application/vnd.ms-excel";
        Response.Write(itshtml);

        // Counts the Day labels consumed; it is threaded through GenerateHeaders so the nth
        // non-fixed column gets the label of Day n.
        int increment = 1;
        foreach (DataColumn dc in dt.Columns)
        {
            increment = GenerateHeaders(dt1, increment, dc, requestReport);
        }
        Response.Write("</tr><tr>");
        foreach (DataRow dr in dt.Rows)
        {
            for (int row = 0; row < dt.Columns.Count; row++)
            {
                // Columns 1 to 3 are written as they are; every other column, column 0 included,
                // has '#' turned into spaces, so "A#B" becomes "A B".
                switch (row)
                {
                    case 1:
                    case 2:
                        {
                            Response.Write("<td>" + HttpUtility.HtmlEncode(dr[row].ToString()) + "</td>");
                            break;
                        }
                    case 3:
                        {
                            Response.Write("<td>" + HttpUtility.HtmlEncode(dr[row].ToString()) + "</td>");
                            break;
                        }
                    default:
                        {
                            Response.Write("<td>" + HttpUtility.HtmlEncode(dr[row].ToString().Replace("#", " ")) + "</td>");
                            break;
                        }
                }  //switch
            }
            Response.Write("</tr>");
        }

        if (isSubTotalRequired)
        {
            SubTotal(isSubTotalRequired, dt1, requestReport);
        }
        Response.Write("</BODY></HTML>");
        // Ends the request so the page's own markup is not appended after the spreadsheet.
        Response.End();
    }

    /// <summary>
    /// For MusterRollSummary, builds three rows (Present, Absent, Leave) from table 1's first row.
    /// Each non-"id" column adds one cell per row, taken from parts 1, 2 and 3 of that Day's
    /// '#'-split value. For example, Day1 "x#20#3#2" and Day2 "y#19#4#2" give a Present row of 20,
    /// 19. Table 1 needs a row and each value at least four parts, or indexing throws. Other
    /// reports write nothing.
    /// </summary>
    private void SubTotal(bool isSubTotalRequired, DataTable dt1, string requestReport)
    {
        int counter = 1;
        string itsTdHtml = string.Empty;
        string[] colData;
        switch (requestReport)
        {
            case "MusterRollSummary":
                foreach (DataColumn dc in dt1.Columns)
                {
                    if (dc.ColumnName != "id")
                    {

                        // The counter advances only for non-"id" columns, so the "id" column uses
                        // up no Day number; the value is read by Day name, not from dc.
                        colData = Convert.ToString(dt1.Rows[0]["Day" + counter]).Split('#');

                        if (counter == 1)
                        {
                            itsTdHtml += "<tr>";
                            // The label spans four columns so the totals begin under the first
                            // column after the fixed ones.
                            itsTdHtml += "<td class='xl80' colspan='4' style='text-align:right;height:15.00pt;border-right:.5pt solid windowtext;border-bottom:.5pt solid windowtext;' x:str>Total Present</td>";
                            // The marker after the first total cell marks where later columns'
                            // cells are inserted.
                            itsTdHtml = itsTdHtml + "<td class='xl80' x:num>" + HttpUtility.HtmlEncode(colData[1]) + "</td>cell1";
                            itsTdHtml += "</tr>";
                            itsTdHtml += "<tr>";
                            itsTdHtml += "<td class='xl80'  colspan='4' style='text-align:right;height:15.00pt;border-right:.5pt solid windowtext;border-bottom:.5pt solid windowtext;' x:str>Total Absent</td>";

                            itsTdHtml = itsTdHtml + "<td class='xl80' x:num>" + HttpUtility.HtmlEncode(colData[2]) + "</td>cell2";

                            itsTdHtml += "</tr>";
                            itsTdHtml += "<tr>";
                            itsTdHtml += "<td class='xl80'  colspan='4' style='text-align:right;height:15.00pt;border-right:.5pt solid windowtext;border-bottom:.5pt solid windowtext;' x:str>Total Leave</td>";

                            itsTdHtml = itsTdHtml + "<td class='xl80' x:num>" + HttpUtility.HtmlEncode(colData[3]) + "</td>cell3";

                            itsTdHtml += "</tr>";


                        }
                        else
                        {
                            // Each replacement puts the new cell before the marker and keeps the
                            // marker last, so cells stay in Day order.
                            if (itsTdHtml.Contains("cell1"))
                            {
                                itsTdHtml = itsTdHtml.Replace("cell1", "<td class='xl80'>" + HttpUtility.HtmlEncode(colData[1]) + "</td>cell1");
                            }
                            if (itsTdHtml.Contains("cell2"))
                            {
                                itsTdHtml = itsTdHtml.Replace("cell2", "<td class='xl80'>" + HttpUtility.HtmlEncode(colData[2]) + "</td>cell2");
                            }
                            if (itsTdHtml.Contains("cell3"))
                            {
                                itsTdHtml = itsTdHtml.Replace("cell3", "<td class='xl80'>" + HttpUtility.HtmlEncode(colData[3]) + "</td>cell3");
                            }

                        }//else
                        counter = counter + 1;
                    }//if
                }
                break;
            default:
                break;
        }
        // The markers are stripped only after all columns are processed, leaving pure cells.
        Response.Write(itsTdHtml.Replace("cell1", "").Replace("cell2", "").Replace("cell3", ""));
    }
    /// <summary>
    /// Writes one header cell for column dc and returns the possibly advanced Day counter. The four
    /// fixed column names get set labels. Any other column takes the label from Day{increment} in
    /// table 1's first row while increment is at most 31, then advances. Past 31, or when table 1
    /// has no rows, the column's own name is used.
    /// </summary>
    private int GenerateHeaders(DataTable dt1, int increment, DataColumn dc, string requestReport)
    {
        switch (requestReport)
        {
            case "MusterRollSummary":
                switch (dc.ColumnName)
                {
                    case "SlNo":
                        {
                            Response.Write("<td class='xl67'> Sl.No.</td>");
                            break;
                        }
                    case "Name":
                        {
                            Response.Write("<td class='xl68'> Employee Name</td>");
                            break;
                        }
                    case "Employee_Code_Id":
                        {
                            Response.Write("<td class='xl67'> Employee ID</td>");
                            break;
                        }
                    case "Designation":
                        {
                            Response.Write("<td class='xl67'> Designation</td>");
                            break;
                        }
                    default:
                        // For example, with columns SlNo, Name, Employee_Code_Id, Designation, A
                        // and B, A is labelled from Day1 and B from Day2, and 3 is returned.
                        if (dt1.Rows.Count > 0 && increment <= 31)
                        {
                            // Only the part before the first '#' is shown as the header; the later
                            // parts feed SubTotal.
                            string[] columnValue = Convert.ToString(dt1.Rows[0]["Day" + increment]).Split('#');
                            Response.Write("<td class='xl69' >" + HttpUtility.HtmlEncode(columnValue[0]) + "</td>");
                            increment = increment + 1;
                        }
                        else
                        {
                            Response.Write("<td class='xl69' >" + HttpUtility.HtmlEncode(dc.ColumnName) + "</td>");
                        }
                        break;

                }
                break;
            default:
                switch (dc.ColumnName)
                {
                    case "SlNo":
                        {
                            Response.Write("<td> Sl.No.</td>");
                            break;
                        }
                    case "Name":
                        {
                            Response.Write("<td> Employee Name</td>");
                            break;
                        }
                    case "Employee_Code_Id":
                        {
                            Response.Write("<td> Employee ID</td>");
                            break;
                        }
                    case "Designation":
                        {
                            Response.Write("<td> Designation</td>");
                            break;
                        }
                    default:
                        if (dt1.Rows.Count > 0 && increment <= 31)
                        {
                            // Unlike MusterRollSummary, other reports show the whole Day value,
                            // '#' included, with no style class.
                            Response.Write("<td>" + HttpUtility.HtmlEncode(Convert.ToString(dt1.Rows[0]["Day" + increment])) + "</td>");
                            increment = increment + 1;
                        }
                        else
                        {
                            Response.Write("<td>" + HttpUtility.HtmlEncode(dc.ColumnName) + "</td>");
                        }
                        break;

                }
                break;
        }
        return increment;
    }
}
