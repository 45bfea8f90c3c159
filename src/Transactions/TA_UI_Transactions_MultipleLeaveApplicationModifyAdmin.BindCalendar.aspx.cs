/*
 * Puts date pickers and leave dates into each row of the leave grid gvTestGrid. For each grid row
 * it filters the supplied leave table to one record, writes disabled text-input and calendar-icon
 * markup into two divs in that row, then sets the row's server-side from and to TextBoxes to that
 * record's dates. The markup and the date formatting both read session values, so ApplicationDate
 * and DateFormat must be in the session before the call.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using BusinessAccessLayer;
using Base;
using DataAccessLayer;
using BusinessEntities;


public partial class Transactions_TA_UI_Transactions_MultipleLeaveApplicationModifyAdmin : BasePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// The RowFilter set on myDt.DefaultView is still in place after this returns, so the caller
    /// sees the filter for the last row.
    /// </summary>
    private void bindcalender(DataTable myDt)
    {
        int empIndex;
       
       
        if (hdnEmployeeId.Value != string.Empty)
        {
            empIndex = Convert.ToInt32((hdnEmployeeId.Value));
        }

         for (int i = 0; i < gvTestGrid.Rows.Count; i++)
                    {
                        // Grid row i is paired with LeaveApp_Id i+1, so row 0 reads record 1 and
                        // row 2 reads record 3; if no record matches, Rows[0] throws.
                        myDt.DefaultView.RowFilter = "LeaveApp_Id=" + (i + 1);
                        string fromdate = myDt.DefaultView.ToTable().Rows[0]["LeaveApp_FromDate"].ToString();
                        string todate = myDt.DefaultView.ToTable().Rows[0]["LeaveApp_ToDate"].ToString();

                        // If a row template lacks these controls, the as-casts give null and the
                        // later ClientID or InnerHtml access throws.
                        HtmlGenericControl divEdit = gvTestGrid.Rows[i].Cells[0].FindControl("divLeaveAppEdit") as HtmlGenericControl;
                        TextBox txtEditFromDate = gvTestGrid.Rows[i].Cells[0].FindControl("LeaveAppFromDate_txt") as TextBox;
                        string HTMLdata1 = string.Empty;
                        // The name carries the row index, so row 2 posts txtEditFromDate2, and
                        // data-RequiredField holds the ClientID of the row's server TextBox.
                        HTMLdata1 = "<input type=\"text\" name=\"txtEditFromDate" + i + "\" id=\"";
                        HTMLdata1 += "txtEditFromDate" ;
                        HTMLdata1 += "\" disabled=\"disabled\" onfocus=\"this.select()\" maxlength=\"10\"  ";
                        HTMLdata1 += "class=\"empTableTextBox\" style=\"width: 70px; height: 20px\"  data-RequiredField=\"" + txtEditFromDate.ClientID + "\"";
                        // The visible input shows the session ApplicationDate, while the leave's
                        // own from date goes only to the server TextBox below.
                        HTMLdata1 += "  value=\"" + Session["ApplicationDate"].ToString() + "\"";
                        HTMLdata1 += " /> &nbsp;<a href=\"#\">";
                        HTMLdata1 += "<img id=\"imgEditFromDate" + i.ToString() + "\"";
                        HTMLdata1 += " src=\"Images/calendar_2.png\" alt=\"DateTime\" title=\"Pick From Date\" border=\"0\"";
                        HTMLdata1 += " style=\"vertical-align: middle; margin-top: -1px; width:20px; height:20px;\"/>";
                        HTMLdata1 += " </a>";

                        divEdit.InnerHtml = HTMLdata1;
                        HtmlGenericControl divEdit1 = gvTestGrid.Rows[i].Cells[0].FindControl("divLeaveAppEdit1") as HtmlGenericControl;
                        TextBox txtEditToDate = gvTestGrid.Rows[i].Cells[0].FindControl("LeaveAppToDate_txt") as TextBox;
                        string HTMLdata2 = string.Empty;
                        // Builds the To-date markup in the same way as the From-date markup, with
                        // the same index suffixes.
                        HTMLdata2 = "<input type=\"text\" name=\"txtEditToDate" + i + "\" id=\"";
                        HTMLdata2 += "txtEditToDate" ;
                        HTMLdata2 += "\" disabled=\"disabled\" onfocus=\"this.select()\" maxlength=\"10\"  ";
                        HTMLdata2 += "class=\"empTableTextBox\" style=\"width: 70px;height: 20px\"  data-RequiredField=\"" + txtEditToDate.ClientID + "\"";
                        HTMLdata2 += "  value=\"" + Session["ApplicationDate"].ToString() + "\"";
                        HTMLdata2 += " /> &nbsp;<a href=\"#\">";
                        HTMLdata2 += "<img id=\"imgEditToDate" + i.ToString() + "\"";
                        HTMLdata2 += " src=\"Images/calendar_2.png\" alt=\"DateTime\" title=\"Pick To Date\" border=\"0\"";
                        HTMLdata2 += " style=\"vertical-align: middle; margin-top: -1px; width:20px; height:20px;\"/>";
                        HTMLdata2 += " </a>";

                        divEdit1.InnerHtml = HTMLdata2;

                        // Convert.ToDateTime parses the stored text with the current culture, and
                        // the result is reformatted with the session DateFormat pattern.
                        txtEditFromDate.Text = Convert.ToDateTime(fromdate).ToString(Session["DateFormat"].ToString());
                        txtEditToDate.Text = Convert.ToDateTime(todate).ToString(Session["DateFormat"].ToString());

                    }
    }
}
