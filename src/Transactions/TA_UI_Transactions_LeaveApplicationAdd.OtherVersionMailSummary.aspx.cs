/*
 * Builds a leave-application summary from employee and leave values held in ViewState.
 * RenderEmailScripts takes a template row from eventData.GetEmailScripts and replaces its <<...>>
 * placeholders with HTML-encoded ViewState values. It adds the result to contentPanel, stores
 * contentPanel in Session and writes a small form that posts to the Loan folder's
 * Emp_Mail_Conformation.aspx. BuildLeaveSummaryTable lays out the same ViewState values as a
 * server-side Table in contentPanel and then calls ConfirmationEmail. Both methods read the same
 * ViewState keys; Convert.ToString turns a missing key into an empty string rather than an error.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.Practices.EnterpriseLibrary.Data;
using BusinessAccessLayer.Common;
using DataAccessLayer.Common;
using System.DirectoryServices;
using System.Net.Mail;

public partial class Transactions_TA_UI_Transactions_LeaveApplicationAdd : Base.BasePage, System.Web.SessionState.IRequiresSessionState {

    /// <summary>
    /// Fills an HTML template with the current leave request and renders it, or registers a startup
    /// script when the lookup returns no template row. Only the first row of the result is read;
    /// any further rows are ignored.
    /// </summary>
    void RenderEmailScripts() {
        string EmpDtlText = "";
        DataTable dt = new DataTable();
        dt = eventData.GetEmailScripts(ResourceStrings.StringLookup.q0U4TIatL9g(359128));

        if (dt.Rows.Count > 0) {
            // The template text comes from the first row's column named by the lookup key.
            // Convert.ToString turns a DBNull value into an empty string, so a null template gives
            // empty output instead of an exception.
            EmpDtlText = Convert.ToString(dt.Rows[0][ResourceStrings.StringLookup.q0U4TIatL9g(256158)]);
            // Each Replace swaps every occurrence of one placeholder. Each value is HTML-encoded
            // first, so a value such as "A & <b>" is inserted as "A &amp; &lt;b&gt;" and shows
            // literally instead of as markup. Tokens are matched exactly and case-sensitively, so
            // a template token spelled any other way is left in the output unchanged.
            EmpDtlText = EmpDtlText.Replace("<<EmpName>>", HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(357872)])));
            // This placeholder is replaced with an empty string rather than a ViewState value, so
            // the template shows nothing at that spot.
            EmpDtlText = EmpDtlText.Replace("<<ApplicationDate>>", Convert.ToString(""));
            EmpDtlText = EmpDtlText.Replace("<<PayrollNo>>", HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(347332)])));
            EmpDtlText = EmpDtlText.Replace("<<EmpCode>>", HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(358158)])));
            EmpDtlText = EmpDtlText.Replace("<<Location>>", HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(358130)])));
            EmpDtlText = EmpDtlText.Replace("<<ContactAdd>>", HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(340680)])));
            EmpDtlText = EmpDtlText.Replace("<<ConatctAdd2>>", HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(359398)])));
            EmpDtlText = EmpDtlText.Replace("<<MobileNo>>", HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(359066)])));
            EmpDtlText = EmpDtlText.Replace("<<FromDate>>", HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(358996)])));
            EmpDtlText = EmpDtlText.Replace("<<ToDate>>", HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(359028)])));
            EmpDtlText = EmpDtlText.Replace("<<TotalDays>>", HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(358972)])));
            EmpDtlText = EmpDtlText.Replace("<<Remarks>>", HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(359104)])));
            EmpDtlText = EmpDtlText.Replace("<<UserName>>", HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(358084)])));
            EmpDtlText = EmpDtlText.Replace("<<ReportingAuth1>>", HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(357942)])));
            EmpDtlText = EmpDtlText.Replace("<<ReportingAuth2>>", HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(357994)])));
            EmpDtlText = EmpDtlText.Replace("<<Department>>", HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(358064)])));

            // LiteralControl renders its text as-is, so the encoding above is the only thing that
            // keeps ViewState values from being read as markup.
            contentPanel.Controls.Add(new LiteralControl(EmpDtlText));

            // The panel object itself, now holding the filled template, is stored in Session under
            // a looked-up key. This makes it readable on later requests in the same session.
            Session[ResourceStrings.StringLookup.q0U4TIatL9g(342000)] = contentPanel;

            string s = "";

            // A separate, complete HTML document with one submit button is built here. The input
            // has an id but no name attribute, so posting the form to Emp_Mail_Conformation.aspx
            // sends no field values of its own.
            s += "<html>";
            s += "<head>";
            s += "</head>";
            s += "<body><center>";
            s += "<form method='post' action='../Loan/Emp_Mail_Conformation.aspx'>";
            s += "<center><table><tr><td align='center'><input type='submit' value='Send Mail' id='btnSend' /></td></tr></table></center>";
            s += "</form></center></body></html>";

            // Response.Write puts this markup directly into the response stream, apart from the
            // control tree where contentPanel renders.
            Response.Write(s);

        }
        else {
            // When the lookup returns no rows, nothing is added to the panel and no form is
            // written. Only a startup script is registered, under a looked-up key; the final true
            // makes ASP.NET wrap it in script tags.
            ScriptManager.RegisterStartupScript(this, GetType(), ResourceStrings.StringLookup.q0U4TIatL9g(5470), "LeaveApplicationAdd.aspx", true);
        }
    }

    /// <summary>
    /// Builds the summary as an ASP.NET Table of eight rows, appends it to contentPanel, and then
    /// calls ConfirmationEmail.
    /// </summary>
    void BuildLeaveSummaryTable(string ApproverEmail) {

        // With a bound of 1 the body runs once, for i = 0, so each call adds exactly one table.
        for (int i = 0; i < 1; i++) {

            Table otbl = new Table();

            // CellPadding 5 and CellSpacing 0 are rendered as attributes of the table element; the
            // style attribute added next gives it a white outer border.
            otbl.CellPadding = 5;
            otbl.CellSpacing = 0;

            if (i == 0) {
                otbl.Attributes.Add("style", "border:1px solid #ffffff");
            }
            else {
                otbl.Attributes.Add("style", "border:1px solid #ffffff");
            }

            // The table uses five columns. Row1 fills them with a caption, the name spanning two
            // columns, a caption and an empty date cell (1 + 2 + 1 + 1 = 5). Every later row also
            // totals five.
            TableRow Row1 = new TableRow();

            TableCell RCell1 = new TableCell();
            RCell1.Text = "Request For";
            RCell1.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");

            TableCell RCell2 = new TableCell();
            // TableCell.Text is written out without encoding, so ViewState values are HTML-encoded
            // before assignment; fixed captions are assigned as plain literals.
            RCell2.Text = HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(357872)]));
            RCell2.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");
            RCell2.ColumnSpan = 2;

            TableCell RCell3 = new TableCell();
            RCell3.Text = "Date";
            RCell3.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");

            TableCell RCell4 = new TableCell();
            // The date cell stays empty, just as the template path leaves <<ApplicationDate>>
            // blank.
            RCell4.Text = "";
            RCell4.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");

            Row1.Cells.Add(RCell1);
            Row1.Cells.Add(RCell2);
            Row1.Cells.Add(RCell3);
            Row1.Cells.Add(RCell4);

            TableRow Row2 = new TableRow();

            TableCell RCell5 = new TableCell();
            RCell5.ColumnSpan = 5;
            // Because Text is not encoded, the <b> tags render as bold, and this heading spans all
            // five columns.
            RCell5.Text = "<b>APPLICATION DETAILS :</b>";
            RCell5.Attributes.Add("style", "border-left:1px solid #ffffff; border-right:1px solid #ffffff");

            Row2.Cells.Add(RCell5);

            TableRow Row3 = new TableRow();

            TableCell RCell6 = new TableCell();
            RCell6.Text = "Payroll No";
            RCell6.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");


            // Row3 pairs payroll number and employee code as 1 + 2 + 1 + 1 columns. Row4 places
            // its wider cell last instead: 1 + 1 + 1 + 2.
            TableCell RCell7 = new TableCell();
            RCell7.Text = HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(347332)]));
            RCell7.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");
            RCell7.ColumnSpan = 2;

            TableCell RCell8 = new TableCell();
            RCell8.Text = "Employee Code";
            RCell8.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");

            TableCell RCell9 = new TableCell();
            RCell9.Text = HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(358158)]));
            RCell9.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");

            Row3.Cells.Add(RCell6);
            Row3.Cells.Add(RCell7);
            Row3.Cells.Add(RCell8);
            Row3.Cells.Add(RCell9);

            TableRow Row4 = new TableRow();

            TableCell RCell10 = new TableCell();
            RCell10.Text = "Location";
            RCell10.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");

            TableCell RCell11 = new TableCell();
            RCell11.Text = HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(358130)]));
            RCell11.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");

            TableCell RCell12 = new TableCell();
            RCell12.Text = "Contact Address";
            RCell12.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");


            TableCell RCell13 = new TableCell();
            RCell13.Text = HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(340680)]));
            RCell13.ColumnSpan = 2;
            RCell13.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");

            Row4.Cells.Add(RCell10);
            Row4.Cells.Add(RCell11);
            Row4.Cells.Add(RCell12);
            Row4.Cells.Add(RCell13);

            // Row5 holds only empty cells, one plus one spanning four, and renders as a blank row
            // between the identity details and the leave line.
            TableRow Row5 = new TableRow();

            TableCell RCell14 = new TableCell();
            RCell14.Text = "";
            RCell14.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");

            TableCell RCell15 = new TableCell();
            RCell15.Text = "";
            RCell15.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");
            RCell15.ColumnSpan = 4;

            Row5.Cells.Add(RCell14);
            Row5.Cells.Add(RCell15);

            TableRow Row6 = new TableRow();

            TableCell Cell16 = new TableCell();
            Cell16.Text = "Contact Address";
            Cell16.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");

            // Cell17 gets child Labels instead of Text, so caption labels and blue value labels
            // can alternate inline within a cell spanning four columns.
            TableCell Cell17 = new TableCell();
            Cell17.Text = "";
            Cell17.ColumnSpan = 4;
            Cell17.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");

            Label lblFromDt = new Label();
            lblFromDt.Text = "From Date :  ";

            Label lblFromDate = new Label();
            lblFromDate.Attributes.Add("style", "color:Blue");
            // The From Date, To Date, Total Days and remarks values come from ViewState. The info
            // value in this cell is a fixed string.
            lblFromDate.Text = HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(358996)]));

            // Label.Text is also rendered without encoding, which is why every ViewState value
            // placed in a label is HTML-encoded.
            Label lblToDt = new Label();
            lblToDt.Text = "    To Date : ";

            Label lblToDate = new Label();
            lblToDate.Attributes.Add("style", "color:Blue");
            lblToDate.Text = HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(359028)]));

            Label lblTtlDt = new Label();
            lblTtlDt.Text = "     Total Days : ";

            Label lblInfo = new Label();
            lblInfo.Attributes.Add("style", "color:Blue");
            lblInfo.Text = "ABO";

            Label lblInfoCaption = new Label();
            // This caption text comes from the string lookup, unlike the other captions in the
            // cell, which are literals.
            lblInfoCaption.Text = ResourceStrings.StringLookup.q0U4TIatL9g(411080);

            Label lblTotalDays = new Label();
            lblTotalDays.Attributes.Add("style", "color:Blue");
            lblTotalDays.Text = HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(358972)]));

            Label lblRemarks = new Label();
            lblRemarks.Text = "    Remarks : ";

            Label lblLRemarks = new Label();
            lblLRemarks.Attributes.Add("style", "color:Blue");
            lblLRemarks.Text = HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(359104)]));


            // Child controls render in the order they are added. The cell therefore reads From
            // Date, To Date, the Total Days caption, then lblInfo and lblInfoCaption before the
            // total-days value, and finally Remarks.
            Cell17.Controls.Add(lblFromDt);
            Cell17.Controls.Add(lblFromDate);
            Cell17.Controls.Add(lblToDt);
            Cell17.Controls.Add(lblToDate);
            Cell17.Controls.Add(lblTtlDt);
            Cell17.Controls.Add(lblInfo);
            Cell17.Controls.Add(lblInfoCaption);
            Cell17.Controls.Add(lblTotalDays);
            Cell17.Controls.Add(lblRemarks);
            Cell17.Controls.Add(lblLRemarks);

            Row6.Cells.Add(Cell16);
            Row6.Cells.Add(Cell17);

            // Row7 gathers three caption/value pairs in one cell spanning four columns. Unlike
            // Row6, its value labels carry no blue style.
            TableRow Row7 = new TableRow();

            TableCell Cell18 = new TableCell();
            Cell18.Text = "Applied By";
            Cell18.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");

            TableCell Cell19 = new TableCell();
            Cell19.ColumnSpan = 4;
            Cell19.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");

            Label lblUserName = new Label();
            lblUserName.Text = "User Name :  ";

            Label lblUserNames = new Label();
            // The user name and both reporting values are encoded because they go into Label.Text,
            // which is rendered raw.
            lblUserNames.Text = HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(358084)]));

            Label lblReprtingGrp = new Label();
            lblReprtingGrp.Text = "    Report to : ";

            Label lblRptGrp = new Label();
            lblRptGrp.Text = HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(357942)]));

            Label lblRptAuthority = new Label();
            lblRptAuthority.Text = "Report Authority : ";

            Label lblRptAuthority1 = new Label();
            lblRptAuthority1.Text = HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(357994)]));

            Cell19.Controls.Add(lblUserName);
            Cell19.Controls.Add(lblUserNames);
            Cell19.Controls.Add(lblReprtingGrp);
            Cell19.Controls.Add(lblRptGrp);
            Cell19.Controls.Add(lblRptAuthority);
            Cell19.Controls.Add(lblRptAuthority1);

            Row7.Cells.Add(Cell18);
            Row7.Cells.Add(Cell19);

            TableRow Row8 = new TableRow();

            TableCell Cell20 = new TableCell();
            Cell20.Text = "Department";
            Cell20.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");

            TableCell Cell21 = new TableCell();
            // This is the same department value the template path puts in <<Department>>, spanning
            // the last four columns.
            Cell21.Text = HttpUtility.HtmlEncode(Convert.ToString(ViewState[ResourceStrings.StringLookup.q0U4TIatL9g(358064)]));
            Cell21.Attributes.Add("style", "border-left:1px solid #ffffff;border-right:1px solid #ffffff");
            Cell21.ColumnSpan = 4;

            Row8.Cells.Add(Cell20);
            Row8.Cells.Add(Cell21);

            // Rows render in the order they are added here. Reordering these calls reorders the
            // table; the spans line up only because each row sums to five columns.
            otbl.Rows.Add(Row1);
            otbl.Rows.Add(Row2);
            otbl.Rows.Add(Row3);
            otbl.Rows.Add(Row4);
            otbl.Rows.Add(Row5);
            otbl.Rows.Add(Row6);
            otbl.Rows.Add(Row7);
            otbl.Rows.Add(Row8);

            // The table is appended after anything contentPanel already holds. If
            // RenderEmailScripts ran earlier in the same request, the table therefore appears
            // below the literal template.
            contentPanel.Controls.Add(otbl);

        }

        // ConfirmationEmail is called after the loop, so contentPanel already contains the
        // finished table when it runs.
        ConfirmationEmail();

    }
}
