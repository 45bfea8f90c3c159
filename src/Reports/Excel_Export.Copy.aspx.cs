/*
 * Streams a DataSet held in session to the browser as an HTML table that Excel opens as a
 * worksheet. Page_Load reads the subtotal flag, sheet name and report kind from the query string
 * and the DataSet from Session["ExportToExcel"], then calls ExportToExcel only when the set has a
 * table. ExportToExcel writes a styled HTML head and lets GenerateHeaders write one header cell
 * per column of the first table, taking day captions from the second table. It then writes every
 * data row, and for the MusterRollSummary kind lets SubTotal append total rows before the response
 * ends.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
    
public partial class Reports_Excel_Export : System.Web.UI.Page
{
    /// <summary>
    /// Set from the query string in Page_Load and passed on to ExportToExcel; false when the
    /// parameter is absent.
    /// </summary>
    private bool isSubTotalRequired_global = false;
    private string globalsheetName = "";
    private string requestReport = "";
    /// <summary>
    /// Starts as an empty set, so the table-count check in Page_Load fails when the session holds
    /// nothing.
    /// </summary>
    private DataSet ds = new DataSet();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["isSubTotalRequired"] != null)
        {
            // Convert.ToBoolean accepts only text such as "true" or "False"; any other text
            // throws.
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

        if (Session["ExportToExcel"] != null)
        {
            ds = (DataSet)Session["ExportToExcel"];
        }

        // Guards ExportToExcel, which reads Tables[0] directly.
        if (ds != null && ds.Tables.Count > 0)
        {
            ExportToExcel(ds, isSubTotalRequired_global, globalsheetName, requestReport);
        }
    }

    public void ExportToExcel(DataSet dsEmp, bool isSubTotalRequired, string sheetName, string requestReport)
    {
        string style = "";
        // The Excel namespace and the x: attributes let Excel open the HTML as a worksheet; the
        // xl67, xl68, xl69 and xl80 classes defined here are the ones GenerateHeaders and SubTotal
        // put on their cells.
        style = @"<HTML xmlns:x='urn:schemas-microsoft-com:office:excel'>";
        style += @"<HEAD><style>  <!--table";
        style += @"  @page {mso-header-data:'&CMultiplication Table\000ADate\: &D\000APage &P';mso-page-orientation:landscape;}";
        style += @"br{mso-data-placement:same-cell;}";        
        style += @".xl67{mso-style-parent:style0;text-align:center;white-space:normal;mso-pattern:auto none;background:#9BC2E6;color:#F2F2F2;font-size:10.0pt;font-weight:700;font-family:Arial Unicode MS;mso-font-charset:134;border:.5pt solid windowtext;}";
        style += @".xl68{mso-style-parent:style0;text-align:left;white-space:normal;mso-pattern:auto none;background:#9BC2E6;color:#F2F2F2;font-size:10.0pt;font-weight:700;font-family:Arial Unicode MS;mso-font-charset:134;border:.5pt solid windowtext;}";
        style += @".xl69{mso-style-parent:style0;text-align:center;white-space:normal;mso-pattern:auto none;background:#9BC2E6;color:#F2F2F2;font-size:10.0pt;font-weight:700;font-family:Arial Unicode MS;mso-font-charset:134;border:.5pt solid windowtext;}";
        style += @".xl72{ mso - style - parent:style0; text - align:center; white - space:normal; mso - font - charset:134; border: .5pt solid windowtext; }";
        style += @".xl80{ mso - style - parent:style0; text - align:center; white - space:normal; mso - pattern:auto none; background:#AEAAAA;color:#F2F2F2;font-size:10.0pt;font-weight:700;font-family:Arial;mso-font-charset:134;border:.5pt solid windowtext;}";        
        style += "--></style>"; //end of the <style> tag
        style += "<!--[if gte mso 9]><xml><x:ExcelWorkbook><x:ExcelWorksheets><x:ExcelWorksheet>";
        // The worksheet name is HTML-encoded so characters like < or & in sheetName don't break
        // the XML block.
        style += "<x:Name>" + Server.HtmlEncode(sheetName) + "</x:Name><x:WorksheetOptions><x:Print><x:ValidPrinterInfo/>";
        style += "</x:Print></x:WorksheetOptions></x:ExcelWorksheet></x:ExcelWorksheets></x:ExcelWorkbook>";
        // The header row is left open here; GenerateHeaders fills its cells and the write after
        // the header loop closes it.
        style += "</xml><![endif]--></HEAD><body><table><tr>";
        dsEmp.Tables[0].TableName = "Sheet 1";
        DataTable dt1 = new DataTable();
        DataTable dt2;
         if (dsEmp.Tables.Count > 0)
             dt1 = dsEmp.Tables[0]; 
         // With a single table dt2 stays an empty table, so GenerateHeaders falls back to the
         // column names.
         dt2 = new DataTable();
         if (dsEmp.Tables.Count > 1)
             dt2 = dsEmp.Tables[1]; 
         dt1.TableName = "Sheet 1";
        // Spaces are removed and invalid file-name characters are stripped, e.g. "Muster Roll/A"
        // becomes MusterRollA.xls.
        string FileName = "attachment; filename=\"" + ToFileName(sheetName.Replace(" ","")) + ".xls\"";

        // ClearContent drops any buffered page output so the download holds only the generated
        // workbook.
        Response.ClearContent();
        Response.AddHeader("content-disposition", FileName);
        Response.ContentType = "application/vnd.ms-excel";
        Response.Write(style);

        // i is the next DayN index; GenerateHeaders returns it advanced only when it used a day
        // caption, so the captions stay in step across calls.
        int i = 1;        
       foreach (DataColumn dc in dt1.Columns)
        {
            i = GenerateHeaders(dt2,i ,dc, requestReport);
        }
        Response.Write("</tr><tr>");
        foreach (DataRow dr in dt1.Rows)
        {
            int j = 0;
            while (j < dt1.Columns.Count)
            {
                // Columns 1 to 3 are written as stored; every other column has each '#' replaced
                // by a space.
                switch (j)
                { 
                    case 1:
                    case 2:
                    case 3:
                     Response.Write(@"<td>" + dr[j].ToString() + "</td>");
                     break;
                    default:
                        Response.Write(@"<td>" + dr[j].ToString().Replace("#", " ") + "</td>");
                        break;
                }
                j++;
            }
            Response.Write("</tr>");
        }
        // Totals come after all data rows and before the closing tags.
        if (isSubTotalRequired == true)
           SubTotal(isSubTotalRequired,dt2, requestReport);

        Response.Write("</BODY></HTML>");
        // Response.End stops the request so no page markup follows the workbook.
        Response.End();
    }

    private static string ToFileName(string name)
    {
        // Every character the platform forbids in file names is removed one by one.
        foreach (char c in System.IO.Path.GetInvalidFileNameChars())
            name = name.Replace(c.ToString(), "");
        return name;
    }

    /// <summary>
    /// Builds three total rows from row 0 of the second table. For each non-id column the DayN
    /// value, with N counting those columns from 1, is split on '#', and parts 1, 2 and 3 go to the
    /// Present, Absent and Leave rows. Each row ends in a marker (cell1, cell2, cell3). Each later
    /// column replaces the marker with a new cell followed by the marker again, so the cells pile
    /// up in column order. For other report kinds nothing is built.
    /// </summary>
    private void SubTotal(bool isSubTotalRequired, DataTable dt1, string requestReport)
    {        
        int ctr1 = 1;
        string a1 = string.Empty;
        switch (requestReport)
        {
            case "MusterRollSummary":               
                foreach (DataColumn dc1 in dt1.Columns)
                {
                    if (dc1.ColumnName != "id")
                    {
                        // Needs a DayN column and at least four '#'-separated parts; fewer parts
                        // throw IndexOutOfRangeException.
                        string[] a = Convert.ToString(dt1.Rows[0]["Day" + ctr1]).Split('#');
                        if (ctr1 == 1)
                        {
                            a1 += "<tr>";
                            a1 += "<td class='xl80' colspan='4' style='text-align:right;height:15.00pt;border-right:.5pt solid windowtext;border-bottom:.5pt solid windowtext;' x:str>Total Present</td>";
                            a1 += "<td class='xl80' x:num>" + a[1] + "</td>cell1"; 
                            a1 += "</tr>";
                            a1 += "<tr>";
                            a1 += "<td class='xl80'  colspan='4' style='text-align:right;height:15.00pt;border-right:.5pt solid windowtext;border-bottom:.5pt solid windowtext;' x:str>Total Absent</td>";
                            a1 += "<td class='xl80' x:num>" + a[2] + "</td>cell2";
                            a1 += "</tr>";
                            a1 += "<tr>";
                            a1 += "<td class='xl80'  colspan='4' style='text-align:right;height:15.00pt;border-right:.5pt solid windowtext;border-bottom:.5pt solid windowtext;' x:str>Total Leave</td>";
                            a1 += "<td class='xl80' x:num>" + a[3] + "</td>cell3";
                            a1 += "</tr>";
                        }
                        else
                        {
                            // Example: after Day1 gives 10 and Day2 gives 12 as part 1, the
                            // Present row reads its label, 10, 12, then cell1.
                            if (a1.Contains("cell1")) 
                                a1 = a1.Replace("cell1", "<td class='xl80'>" + a[1] + "</td>cell1");
                            if (a1.Contains("cell2"))
                                a1 = a1.Replace("cell2", "<td class='xl80'>" + a[2] + "</td>cell2");
                            if (a1.Contains("cell3"))
                                a1 = a1.Replace("cell3", "<td class='xl80'>" + a[3] + "</td>cell3");
                        }

                        ctr1++;
                    }
                }
                break;

            default:
                break;
        }
        // The markers are stripped before writing, so only the cells remain.
        Response.Write(a1.Replace("cell1", "").Replace("cell2","").Replace("cell3",""));
    }

    /// <summary>
    /// Writes one header cell for dc and returns the DayN counter, advanced by one when a day
    /// caption was used. For MusterRollSummary the cells get the styled classes and show only part
    /// 0 of the '#'-split DayN value; for other kinds the whole value is written. Example: columns
    /// SlNo, Name, Employee_Code_Id, Designation, D1, D2 give four fixed captions, then the Day1
    /// and Day2 captions.
    /// </summary>
    private int GenerateHeaders(DataTable dt1,int increment, DataColumn dc,string requestReport)
    {
        switch (requestReport)
        {
            case "MusterRollSummary":
                switch (dc.ColumnName)
                {
                    case "SlNo":
                        Response.Write(@"<td class='xl67'> Sl.No.</td>");
                        break;
                    case "Name":
                        Response.Write(@"<td class='xl68'> Employee Name</td>");
                        break;
                    case "Employee_Code_Id":
                        Response.Write(@"<td class='xl67'> Employee ID</td>");
                        break;
                    case "Designation":
                        Response.Write(@"<td class='xl67'> Designation</td>");
                        break;
                    default:
                        // Beyond Day31, or when dt1 has no rows, the column's own name is the
                        // caption.
                        if (dt1.Rows.Count > 0 && increment <= 31)
                        {
                            String[] HeaderInfo = Convert.ToString(dt1.Rows[0]["Day" + increment]).Split('#');
                            Response.Write(@"<td class='xl69' >" + HeaderInfo[0] + "</td>");
                            increment += 1;
                        }
                        else
                            Response.Write(@"<td class='xl69' >" + dc.ColumnName + "</td>");
                        break;
                }
                break;

            default:
                switch (dc.ColumnName)
                {
                    case "SlNo":
                        Response.Write(@"<td> Sl.No.</td>");
                        break;
                    case "Name":
                        Response.Write(@"<td> Employee Name</td>");
                        break;
                    case "Employee_Code_Id":
                        Response.Write(@"<td> Employee ID</td>");
                        break;
                    case "Designation":
                        Response.Write(@"<td> Designation</td>");
                        break;
                    default:
                        if (dt1.Rows.Count > 0 && increment <= 31)
                        {
                            Response.Write(@"<td>" + dt1.Rows[0]["Day" + increment] + "</td>");
                            increment += 1;
                        }
                        else
                            Response.Write(@"<td>" + dc.ColumnName + "</td>");
                        break;
                }                
                break;
        }

        return increment;
    }
}
