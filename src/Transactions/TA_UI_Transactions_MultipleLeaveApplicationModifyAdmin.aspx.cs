/*
 * Loads the message thread of one leave application, whose ID comes from the LEAApplicationID
 * query-string value, and turns it into a display. buildTable formats each message's date, sender
 * and text into server-side table rows, and also into a parallel DataTable that it hands to
 * buildPage; buildPage's return value is stored in errorMessage. StoreConversationState reads the
 * same thread and keeps only the first message's ConversationType in ViewState, so the value
 * survives postbacks. Both methods query through leaveApplicationData and need a numeric
 * LEAApplicationID in the request.
 */
#region NameSpaces
using DevExpress.Web;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using DorriTra.UILogic.Report;
using BusinessAccessLayer;
using System.Net.Mail;
using System.Management;
using Common_Classes_C_sharp;
using BusinessAccessLayer.NonGARTAFEN;
using DataAccessLayer;
using Microsoft.Practices.EnterpriseLibrary.Data;
using TimeCheckCS;
using System.Resources;
using BusinessAccessLayer.UserManagement;
using BusinessAccessLayer.TimeAttendance;
using BusinessAccessLayer.RALVAZA;
using BusinessAccessLayer.Reports;
using TA_CS;
using Base;
#endregion

public partial class Transactions_TA_UI_Transactions_MultipleLeaveApplicationModifyAdmin : BasePage, IRequiresSessionState
{
#region Functions
#region buildTable
/// <summary>
/// Builds one table row and one DataTable row for each message, in the order the data layer returns
/// them. The DataTable columns are plain string columns, so each cell holds the text that was
/// already formatted for display.
/// </summary>
private void buildTable()
{
  DataSet dsLeaveConversation = new DataSet();
  DataTable dtConversation = new DataTable();
  dtConversation.TableName = "tblLeaveConversation";
  DataColumn columnConversationDateTime = new DataColumn("ConversationDateTime");
  DataColumn columnConversationFrom = new DataColumn("ConversationFrom");
  DataColumn columnConversationText = new DataColumn("ConversationText");
  dtConversation.Columns.Add(columnConversationDateTime);
  dtConversation.Columns.Add(columnConversationFrom);
  dtConversation.Columns.Add(columnConversationText);

  // A missing LEAApplicationID makes ToString throw a NullReferenceException, and a non-numeric
  // one makes Convert.ToInt32 throw a FormatException, so this page needs a valid ID in the URL.
  dsLeaveConversation = leaveApplicationData.GetLeaveConversation(Convert.ToInt32(Request.QueryString["LEAApplicationID"].ToString()));

  // When the application has no messages, no table is built, and the check at the end also skips
  // buildPage, so errorMessage is left unchanged.
  if (dsLeaveConversation.Tables[0].Rows.Count > 0)
  {
    Table tblLeaveConversation = new Table();
    tblLeaveConversation.BorderWidth = 1;
    tblLeaveConversation.CellPadding = 5;
    tblLeaveConversation.CellSpacing = 0;
    tblLeaveConversation.Width = Unit.Pixel(700);
    tblLeaveConversation.CssClass = "label_text";
    tblLeaveConversation.Attributes.Add("style","Admin");

    TableHeaderRow trHeader = new TableHeaderRow();
    TableHeaderCell thCell1 = new TableHeaderCell();
    thCell1.Text = resourceManager.GetString("LeaveConversationDateLabel",P0moktoDZoJ);
    thCell1.Width = 120;
    thCell1.HorizontalAlign = HorizontalAlign.Left;
    trHeader.Cells.Add(thCell1);

    TableHeaderCell thCell2 = new TableHeaderCell();
    thCell2.Width = 100;
    thCell2.Text = resourceManager.GetString("LeaveConversationFromLabel",P0moktoDZoJ);
    thCell2.HorizontalAlign = HorizontalAlign.Left;
    trHeader.Cells.Add(thCell2);

    TableHeaderCell thCell3 = new TableHeaderCell();
    thCell3.Text = resourceManager.GetString("LeaveConversationTextLabel",P0moktoDZoJ);
    thCell3.Width = 500;
    thCell3.HorizontalAlign = HorizontalAlign.Left;
    trHeader.Cells.Add(thCell3);

    tblLeaveConversation.Rows.Add(trHeader);

    if (dsLeaveConversation != null && dsLeaveConversation.Tables.Count > 0 && dsLeaveConversation.Tables[0].Rows.Count > 0)
    {
      #region Add Leave Conversation
      //Add Leave Conversation to Table

      int count = 0;
      // count adds a suffix to the label IDs so that each row's controls are distinct, for example
      // lblLeaveConversationDateLabel0, then lblLeaveConversationDateLabel1.
      foreach (DataRow row in dsLeaveConversation.Tables[0].Rows)
      {
        DataRow dr = dtConversation.NewRow();
        TableRow tRowImg = new TableRow();
        TableCell tCellImgDateLbl = new TableCell();
        Label tLabelImgDateLbl = new Label();
        tCellImgDateLbl.BorderWidth = 1;
        tLabelImgDateLbl.ID = "lblLeaveConversationDateLabel" + count;
        // The date and time parts use the session's DefaultDateFormat and DefaultTimeFormat
        // strings, joined by a space. If either session key is missing, ToString on null throws.
        // The same string is written into the DataTable on the next line.
        tLabelImgDateLbl.Text = Convert.ToDateTime(row["ConversationDateTime"]).ToString(Session["DefaultDateFormat"].ToString()) + " " + Convert.ToDateTime(row["ConversationDateTime"]).ToString(Session["DefaultTimeFormat"].ToString());
        dr["ConversationDateTime"] = Convert.ToDateTime(row["ConversationDateTime"]).ToString(Session["DefaultDateFormat"].ToString()) + " " + Convert.ToDateTime(row["ConversationDateTime"]).ToString(Session["DefaultTimeFormat"].ToString());
        tCellImgDateLbl.Controls.Add(tLabelImgDateLbl);
        tRowImg.Cells.Add(tCellImgDateLbl);

        TableCell tCellFromLbl = new TableCell();
        Label tLabelFromLbl = new Label();
        tCellFromLbl.BorderWidth = 1;
        tLabelFromLbl.ID = "lblLeaveConversationFromLabel" + count;

        // An Initial message is credited to the applicant name already shown on the page. Admin,
        // HodTwo and HodOne messages look up the sender's name by EmployeeID. Any other type
        // leaves the label empty and the DataTable cell unset.
        if (row["ConversationType"].ToString() == "Initial")
        {
          tLabelFromLbl.Text = lblEmployeeNameData.Text;
          dr["ConversationFrom"] = lblEmployeeNameData.Text;
        }
        else if (row["ConversationType"].ToString() == "Admin")
        {
          tLabelFromLbl.Text = leaveApplicationData.GetEmployeeName(Convert.ToInt32(row["EmployeeID"].ToString()));
          dr["ConversationFrom"] = leaveApplicationData.GetEmployeeName(Convert.ToInt32(row["EmployeeID"].ToString()));
        }
        else if (row["ConversationType"].ToString() == "HodTwo")
        {
          tLabelFromLbl.Text = leaveApplicationData.GetEmployeeName(Convert.ToInt32(row["EmployeeID"].ToString()));
          dr["ConversationFrom"] = leaveApplicationData.GetEmployeeName(Convert.ToInt32(row["EmployeeID"].ToString()));
        }
        else if (row["ConversationType"].ToString() == "HodOne")
        {
          tLabelFromLbl.Text = leaveApplicationData.GetEmployeeName(Convert.ToInt32(row["EmployeeID"].ToString()));
          dr["ConversationFrom"] = leaveApplicationData.GetEmployeeName(Convert.ToInt32(row["EmployeeID"].ToString()));
        }

        tCellFromLbl.Controls.Add(tLabelFromLbl);
        tRowImg.Cells.Add(tCellFromLbl);

        TableCell tCellTextLbl = new TableCell();
        Label tLabelTextLbl = new Label();
        tCellTextLbl.BorderWidth = 1;
        tLabelTextLbl.ID = "lblLeaveConversationTextLabel" + count;
        // Label.Text is rendered without escaping, so the message text is HTML-encoded for the
        // on-page label. The DataTable on the next line keeps the raw text.
        tLabelTextLbl.Text = HttpUtility.HtmlEncode(row["ConversationText"].ToString());
        dr["ConversationText"] = row["ConversationText"].ToString();
        tCellTextLbl.Controls.Add(tLabelTextLbl);
        tRowImg.Cells.Add(tCellTextLbl);
        tblLeaveConversation.Rows.Add(tRowImg);
        count++;

        dtConversation.Rows.Add(dr);
      }


      #endregion
    }
  }

  // buildPage runs only when at least one message exists, and it receives the formatted DataTable
  // with the window title.
  if (dsLeaveConversation.Tables[0].Rows.Count > 0)
  {
    errorMessage = buildPage("Leave Conversation Window", dtConversation);
  }
}
#endregion

#region StoreConversationState
/// <summary>
/// Only the first returned row is read. If the thread is empty, the ViewState entry is neither set
/// nor cleared, so any earlier value stays.
/// </summary>
private void StoreConversationState()
{
  DataSet dsLeaveConversation = new DataSet();
  dsLeaveConversation = leaveApplicationData.GetLeaveConversation(Convert.ToInt32(Request.QueryString["LEAApplicationID"].ToString()));

  if (dsLeaveConversation.Tables[0].Rows.Count > 0)
  {
    if (dsLeaveConversation != null && dsLeaveConversation.Tables.Count > 0 && dsLeaveConversation.Tables[0].Rows.Count > 0)
    {
      ViewState["ConversationType"] = dsLeaveConversation.Tables[0].Rows[0]["ConversationType"].ToString();
    }
  }
}
#endregion
#endregion

}
