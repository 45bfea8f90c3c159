/*
 * Builds a printable layout of leave-permission entries inside resultPanel. RenderLeaveRows takes
 * up to the last five rows of the DataSet's first table and turns each into a 600px table with a
 * heading row, a label row and a value row, each table followed by a line break. It then always
 * calls BuildHeaderTable, even when there are no rows. BuildHeaderTable appends a signature block,
 * keeps the finished panel in session state and writes a script that opens the browser's print
 * dialog.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Drawing;


public partial class Transactions_TA_UI_Transactions_LeavePermissionModify : Base.BasePage
{
    private void RenderLeaveRows(DataSet dsReportVo)
    {
        DataSet ds = dsReportVo;
        // Keeps only the last five rows. With 8 rows, start is 3 and rows 3 to 7 are rendered;
        // with 3 rows, start is 0 and all of them are rendered.
        int start = ds.Tables[0].Rows.Count > 5 ? ds.Tables[0].Rows.Count - 5 : 0;
        for (int i = start; i < ds.Tables[0].Rows.Count; i++)
        {
            Table tbltop = new Table();            
            tbltop.CellPadding = 5;
            tbltop.CellSpacing = 0;
            tbltop.Width = Unit.Pixel(600);
            tbltop.Height = Unit.Pixel(80);
            // Only the table for row index 0 gets the outBorder class. With more than five rows,
            // start is above zero, so every rendered table gets outNoBorder instead.
            if (i == 0)
            {
                tbltop.Attributes.Add("class", "outBorder");
            }
            else
            {
                tbltop.Attributes.Add("class", "outNoBorder");
            }


            // Pass j = 1 adds the heading row and pass j = 2 adds both the label row and the value
            // row, so each table ends up with three rows.
            for (int j = 1; j <= 2; j++)
            {
                TableRow tblrow1 = new TableRow();
                if (j == 1)
                {
                    TableCell leaveTypeCell = new TableCell();
                    // The heading text comes from the Period member whose value is the row index
                    // plus one, so row 0 uses the member with value 1. If no member has that
                    // value, Enum.GetName returns null and the heading is just " Application".
                    leaveTypeCell.Text = System.Enum.GetName(typeof(Period), i + 1) + " Application";
                    leaveTypeCell.Attributes.Add("class", "outTabLabel");
                    leaveTypeCell.Font.Size = 10;
                    leaveTypeCell.Font.Bold = true;
                    // Spanning five columns stretches the heading across the five label and value
                    // cells added in the next pass.
                    leaveTypeCell.ColumnSpan = 5;
                    tblrow1.Cells.Add(leaveTypeCell);
                    tbltop.Rows.Add(tblrow1);
                }
                else
                {
                    #region outTabLabel
                    TableCell lblCell = new TableCell();
                    lblCell.Attributes.Add("class", "outTabLabel");
                    lblCell.Font.Size = 10;
                    TableCell lblCell1 = new TableCell();
                    lblCell1.Font.Size = 10;
                    lblCell1.Attributes.Add("class", "outTabValue");
                    TableCell lblCell2 = new TableCell();
                    lblCell2.Font.Size = 10;
                    lblCell2.Attributes.Add("class", "outTabLabel");
                    TableCell lblCell3 = new TableCell();
                    lblCell3.Font.Size = 10;
                    lblCell3.Attributes.Add("class", "outTabLabel");
                    TableCell lblCell4 = new TableCell();
                    lblCell4.Font.Size = 10;
                    lblCell4.Attributes.Add("class", "outTabLabel");
                    lblCell.Text = "Date";
                    lblCell1.Text = "Type of Permission";
                    lblCell2.Text = "From Hrs";
                    lblCell3.Text = "To Hrs";
                    lblCell4.Text = "Total Hrs";
                    tblrow1.Cells.Add(lblCell);
                    tblrow1.Cells.Add(lblCell1);
                    tblrow1.Cells.Add(lblCell2);
                    tblrow1.Cells.Add(lblCell3);
                    tblrow1.Cells.Add(lblCell4);
                    tbltop.Rows.Add(tblrow1);
                    #endregion
                    #region outTabValue
                    // Builds the value row in the same order as the labels above it, so each value
                    // sits under its caption.
                    TableRow tblrow2 = new TableRow();
                    lblCell4.Font.Size = 10;
                    TableCell lblCellv = new TableCell();
                    lblCellv.Font.Size = 10;
                    lblCellv.Attributes.Add("class", "outTabLabel");
                    TableCell lblCell1v = new TableCell();
                    lblCell1v.Font.Size = 10;
                    lblCell1v.Attributes.Add("class", "outTabValue");
                    TableCell lblCell2v = new TableCell();
                    lblCell2v.Font.Size = 10;
                    lblCell2v.Attributes.Add("class", "outTabLabel");
                    TableCell lblCell3v = new TableCell();
                    lblCell3v.Font.Size = 10;
                    lblCell3v.Attributes.Add("class", "outTabLabel");
                    TableCell lblCell4v = new TableCell();
                    lblCell4v.Font.Size = 10;
                    lblCell4v.Attributes.Add("class", "outTabLabel");
                    // These column names must exist in the first table, or the row indexer throws.
                    // Convert.ToString turns DBNull values into empty cells.
                    lblCellv.Text = Convert.ToString(ds.Tables[0].Rows[i]["LeaveDate"]);
                    lblCell1v.Text = Convert.ToString(ds.Tables[0].Rows[i]["LeaveName"]);
                    lblCell2v.Text = Convert.ToString(ds.Tables[0].Rows[i]["StartTime"]);
                    lblCell3v.Text = Convert.ToString(ds.Tables[0].Rows[i]["EndTime"]);
                    lblCell4v.Text = Convert.ToString(ds.Tables[0].Rows[i]["LeaveHours"]);
                    tblrow2.Cells.Add(lblCellv);
                    tblrow2.Cells.Add(lblCell1v);
                    tblrow2.Cells.Add(lblCell2v);
                    tblrow2.Cells.Add(lblCell3v);
                    tblrow2.Cells.Add(lblCell4v);
                    tbltop.Rows.Add(tblrow2);
                    #endregion
                }

            }

            // Each entry goes into the panel as its own table, so the tables appear in row order,
            // oldest of the kept rows first.
            resultPanel.Controls.Add(tbltop);
            resultPanel.Controls.Add(new LiteralControl("<br />"));
            
        }
        // Runs after the loop, so the signature block always comes last in the panel.
        BuildHeaderTable(); 
    }

    private void BuildHeaderTable()
    {
        // Two rows are built here: one with the four captions and one with four empty 80pt cells
        // left blank for handwritten signatures, dates and stamps.
        Table tblsig = new Table();
        tblsig.Width = Unit.Pixel(600);
        tblsig.CellPadding = 5;
        tblsig.CellSpacing = 0;
        TableHeaderRow tblHeaderPUB2 = new TableHeaderRow();
        tblHeaderPUB2.Attributes.Add("class", "outTabLabel");
        tblHeaderPUB2.Font.Size = 10;
        TableCell tblCellPUB = new TableCell();
        tblCellPUB.Attributes.Add("class", "outTabLabel");
        tblCellPUB.Font.Size = 10;
        TableCell tblCellNature2 = new TableCell();
        tblCellNature2.Attributes.Add("class", "outTabLabel");
        tblCellNature2.Font.Size = 10;
        TableCell tblCellDate = new TableCell();
        tblCellDate.Attributes.Add("class", "outTabLabel");
        tblCellDate.Font.Size = 10;
        TableCell tblCellDays = new TableCell();
        tblCellDays.Attributes.Add("class", "outTabLabel");
        tblCellDays.Font.Size = 10;
        tblCellPUB.Text = "Applicant's Signature";
        tblCellNature2.Text = "Date";
        tblCellDate.Text = "Stamp";
        tblCellDays.Text = "Reporting/Reviewing/ Attending Officer";
        tblHeaderPUB2.Cells.Add(tblCellPUB);
        tblHeaderPUB2.Cells.Add(tblCellNature2);
        tblHeaderPUB2.Cells.Add(tblCellDate);
        tblHeaderPUB2.Cells.Add(tblCellDays);
        tblsig.Rows.Add(tblHeaderPUB2);
        TableHeaderRow tblHeaderPUB214 = new TableHeaderRow();
        // The inline style and the Height property both set a height on this row. The cells below
        // are also 80pt tall, which keeps the blank space large enough to write in.
        tblHeaderPUB214.Style.Add("height", "40pt");
        tblHeaderPUB214.Height = Unit.Point(80);
        TableCell tblCellPUB3 = new TableCell();
        tblCellPUB3.Attributes.Add("class", "outTabValue");
        tblCellPUB3.Height = Unit.Point(80);
        TableCell tblCellNature3 = new TableCell();
        tblCellNature3.Attributes.Add("class", "outTabValue");
        tblCellNature3.Height = Unit.Point(80);
        TableCell tblCellDate3 = new TableCell();
        tblCellDate3.Attributes.Add("class", "outTabValue");
        tblCellDate3.Height = Unit.Point(80);
        TableCell tblCellDays3 = new TableCell();
        tblCellDays3.Attributes.Add("class", "outTabValue");
        tblCellDays3.Height = Unit.Point(80);
        tblHeaderPUB214.Cells.Add(tblCellPUB3);
        tblHeaderPUB214.Cells.Add(tblCellNature3);
        tblHeaderPUB214.Cells.Add(tblCellDate3);
        tblHeaderPUB214.Cells.Add(tblCellDays3);
        tblsig.Rows.Add(tblHeaderPUB214);
        resultPanel.Controls.Add(tblsig);
        // Stores the populated panel control itself in session under "PanelCoffJust", so it can be
        // read on a later request.
        Session["PanelCoffJust"] = resultPanel;
        // Writing the script straight to the response makes the browser open its print dialog as
        // soon as the script runs.
        string popUp2 = "<script type='text/javascript'>" + "window.print();" + "</script>";
        Response.Write(popUp2);
    }
}
