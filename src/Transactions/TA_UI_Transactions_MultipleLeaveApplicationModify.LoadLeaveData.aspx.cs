/*
 * Fills the leave grid's per-row date pickers and date text boxes from a table of leave periods.
 * For each grid row it filters the table's default view to the matching serial number, builds
 * calendar-link markup for the from and to date cells, and writes both dates formatted with the
 * session's date format. The grid must already be bound, since the loop runs over its current
 * rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BusinessAccessLayer;
using Base;

public partial class Transactions_TA_UI_Transactions_MultipleLeaveApplicationModify : BasePage
{

    void LoadLeaveData(DataTable DtbBAmtUsedOfEmp)
    {
        if (hdnEmployeeId.Value != string.Empty)
        {
            Convert.ToInt32(hdnEmployeeId.Value);
        }
        for (int i = 0; i < gvTestGrid.Rows.Count; i++)
        {
            // Grid row i is matched to S_NO i+1, so row 0 reads S_NO=1; the table needs a row for
            // each serial number, or Rows[0] throws. The filter stays set on the view after the
            // loop ends.
            DtbBAmtUsedOfEmp.DefaultView.RowFilter = "S_NO=" + (i + 1);
            string FROM_DATE = DtbBAmtUsedOfEmp.DefaultView.ToTable().Rows[0]["FROM_DATE"].ToString();
            string TO_DATE = DtbBAmtUsedOfEmp.DefaultView.ToTable().Rows[0]["TO_DATE"].ToString();

            HtmlGenericControl BFromDateImage = gvTestGrid.Rows[i].Cells[0].FindControl("BFromDateImage") as HtmlGenericControl;
            TextBox BFromDateTextBox = gvTestGrid.Rows[i].Cells[0].FindControl("BFromDateTextBox") as TextBox;

            // The calendar link targets an id built from the row index plus the control name, such
            // as "0BFromDateTextBox" for the first row, while the image takes the text box's
            // ClientID.
            string DateControleLinkBFrom = "<a href='javascript:NewCssCal(\"" + i.ToString() + "BFromDateTextBox\", \"yyyyMMdd\",\"dropdown\",\"false\",\"24\",true,true)'>";
            DateControleLinkBFrom += "<img class='cursor' id=\"" + BFromDateTextBox.ClientID + "\" title='Select a Date' src='cal.gif' onmouseover=\"GetDate(this," + this.Session["VirtualPath"].ToString() + ")\" /></a>";
            DateControleLinkBFrom += "<input type=\"hidden\" id=\"hdnBFromDateTextBox\" value=" + i.ToString() + " runat=\"server\" />";
            DateControleLinkBFrom += "<label class='date'>(YYYY-MM-DD)</label>";
            BFromDateImage.InnerHtml = DateControleLinkBFrom;


            HtmlGenericControl BToDateImage = gvTestGrid.Rows[i].Cells[0].FindControl("BToDateImage") as HtmlGenericControl;
            TextBox BToDateTextBox = gvTestGrid.Rows[i].Cells[0].FindControl("BToDateTextBox") as TextBox;
            string DateControleLinkBTo = "<a href='javascript:NewCssCal(\"" + i.ToString() + "BToDateTextBox\", \"yyyyMMdd\",\"dropdown\",\"false\",\"24\",true,true)'>";

            DateControleLinkBTo += "<img class='cursor' id=\"" + BToDateTextBox.ClientID + "\" title='Select a Date' src='cal.gif' onmouseover=\"GetDate(this," + this.Session["VirtualPath"].ToString() + ")\" /></a>";
            DateControleLinkBTo += "<input type=\"hidden\" id=\"hdnBfromDateTextBox\" value=" + i.ToString() + " runat=\"server\" />";

            DateControleLinkBTo += "<label class='date'>(YYYY-MM-DD)</label>";
            BToDateImage.InnerHtml = DateControleLinkBTo;

            // Each date is parsed from its string form with the current culture, then reformatted
            // with the session's Date_Format; a missing session value or an unparseable date
            // throws.
            BFromDateTextBox.Text = Convert.ToDateTime(FROM_DATE).ToString(this.Session["Date_Format"].ToString());
            BToDateTextBox.Text = Convert.ToDateTime(TO_DATE).ToString(this.Session["Date_Format"].ToString());


        }




    }
}
