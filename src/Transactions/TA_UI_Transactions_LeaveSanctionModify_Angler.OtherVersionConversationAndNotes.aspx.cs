/*
 * Renders the conversation history and the private notes of one leave request, identified by
 * ReferenceId, as server-side HTML tables on this page. Each builder fetches a DataSet through
 * wKRot4l4j2A, adds a header row and one table row per data row, and places the table in its
 * container div. At the same time it copies the displayed text into a detached DataTable. When
 * rows exist, that DataTable is passed to buildPage while isBuildingPage is true, and the result
 * is stored in Remarks or employeeName. Both builders rely on the Session keys DATEFORMAT and
 * TIMEFORMAT, and the notes builder also reads EMPID and EMPNAME.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Net.Mail;
using DataAccessLayer;
using VBReports;
using System.Resources;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;
using Base;
using BusinessAccessLayer;
using System.Drawing;


public partial class Transactions_TA_UI_Transactions_LeaveSanctionModify_Angler : Base.BasePage
{
    /// <summary>
    /// Builds the conversation grid in divLeaveConversation and the matching Remarks text. With no
    /// conversation rows, the div is hidden and Remarks is left unchanged.
    /// </summary>
    private void BuildLeaveConversation()
    {
        // This detached table mirrors the visible grid column for column, so buildPage receives
        // the same formatted text the user sees rather than the raw query columns.
        DataTable dtblLC = new DataTable();
        dtblLC.TableName = "EMP_LEAVE_CONVERSATION_TABLE_Angler";
        DataColumn dcLC_1 = new DataColumn("MODIFY_DATE");
        DataColumn dcLC_2 = new DataColumn("CONVERSATION_RESPONDER");
        DataColumn dcLC_3 = new DataColumn("CONVERSATION");

        dtblLC.Columns.Add(dcLC_1);
        dtblLC.Columns.Add(dcLC_2);
        dtblLC.Columns.Add(dcLC_3);


        // The result must hold at least one table, because Tables[0] is read right after this
        // call.
        leaveConversation = wKRot4l4j2A.GetLeaveConversation(ReferenceId);

        if (leaveConversation.Tables[0].Rows.Count > 0)
        {

            Table tbleConv = new Table();
            tbleConv.BorderWidth = 1;
            tbleConv.BorderColor = System.Drawing.Color.White;
            tbleConv.CellPadding = 5;
            tbleConv.CellSpacing = 0;

            tbleConv.CssClass = "Grid";
            tbleConv.Attributes.Add("title", "R7");

            TableHeaderRow rowHead = new TableHeaderRow();
            rowHead.CssClass = "GridHeader";

            TableHeaderCell cellHeader1 = new TableHeaderCell();
            // Header captions are looked up in resourceManager for the culture held in
            // eRxotm5Rhys. A missing key yields a null caption and an empty header cell.
            cellHeader1.Text = resourceManager.GetString("TABLE_HEADER_CAPTION_MODIFIED_DATE", eRxotm5Rhys);
            cellHeader1.HorizontalAlign = HorizontalAlign.Left;

            rowHead.Cells.Add(cellHeader1);
            TableHeaderCell cellHeader2 = new TableHeaderCell();
            cellHeader2.Text = resourceManager.GetString("CONVERSATION_RESPONDER", eRxotm5Rhys);
            cellHeader2.HorizontalAlign = HorizontalAlign.Left;
            rowHead.Cells.Add(cellHeader2);

            TableHeaderCell cellHeader3 = new TableHeaderCell();
            cellHeader3.Text = resourceManager.GetString("CONVERSATION", eRxotm5Rhys);
            cellHeader3.HorizontalAlign = HorizontalAlign.Left;
            rowHead.Cells.Add(cellHeader3);

            // Add the header row to the Table
            tbleConv.Rows.Add(rowHead);


            // Loop through each of the returned values
            if (leaveConversation != null && leaveConversation.Tables.Count > 0 && leaveConversation.Tables[0].Rows.Count > 0)
            {

                int iCnt = 0;

                foreach (DataRow drow in leaveConversation.Tables[0].Rows)
                {
                    DataRow drowTable = dtblLC.NewRow();

                    TableRow rowContent = new TableRow();
                    TableCell cellContent1 = new TableCell();
                    Label lblModifyDateTime = new Label();
                    cellContent1.BorderWidth = 1;
                    cellContent1.BorderColor = System.Drawing.Color.White;
                    cellContent1.Width = 200;
                    // Date and time are formatted separately with the Session patterns and joined
                    // by one space. Both Session keys must be set, or ToString on the missing
                    // entry throws. The next line puts the same string into the DataTable.
                    lblModifyDateTime.Text = Convert.ToDateTime(drow["MODIFY_DATETIME"]).ToString(Session["DATEFORMAT"].ToString()) + " " + Convert.ToDateTime(drow["MODIFY_DATETIME"]).ToString(Session["TIMEFORMAT"].ToString());
                    drowTable["MODIFY_DATE"] = Convert.ToDateTime(drow["MODIFY_DATETIME"]).ToString(Session["DATEFORMAT"].ToString()) + " " + Convert.ToDateTime(drow["MODIFY_DATETIME"]).ToString(Session["TIMEFORMAT"].ToString());
                    cellContent1.Controls.Add(lblModifyDateTime);
                    rowContent.Cells.Add(cellContent1);

                    TableCell cellContent2 = new TableCell();
                    Label lblResponder = new Label();
                    cellContent2.BorderWidth = 1;
                    cellContent2.BorderColor = System.Drawing.Color.White;
                    cellContent2.Width = 200;


                    // The four role codes R6, R7, R5 and R4 all resolve the responder id to a name
                    // in the same way. A row with any other role code leaves the label empty and
                    // the DataTable cell as DBNull. The id column must hold an integer string, or
                    // Convert.ToInt32 throws.
                    if (drow["ROLE_CODE"].ToString() == "R6") //EMP LEAVE
                    {
                        lblResponder.Text = wKRot4l4j2A.GetEmployeeName(Convert.ToInt32(drow["CONVERSATION_RESPONDER"].ToString()));
                        drowTable["CONVERSATION_RESPONDER"] = wKRot4l4j2A.GetEmployeeName(Convert.ToInt32(drow["CONVERSATION_RESPONDER"].ToString()));
                    }
                    else if (drow["ROLE_CODE"].ToString() == "R7") //MGR LEAVE
                    {
                        lblResponder.Text = wKRot4l4j2A.GetEmployeeName(Convert.ToInt32(drow["CONVERSATION_RESPONDER"].ToString()));
                        drowTable["CONVERSATION_RESPONDER"] = wKRot4l4j2A.GetEmployeeName(Convert.ToInt32(drow["CONVERSATION_RESPONDER"].ToString()));

                    }
                    else if (drow["ROLE_CODE"].ToString() == "R5") //HR MNG
                    {
                        lblResponder.Text = wKRot4l4j2A.GetEmployeeName(Convert.ToInt32(drow["CONVERSATION_RESPONDER"].ToString()));
                        drowTable["CONVERSATION_RESPONDER"] = wKRot4l4j2A.GetEmployeeName(Convert.ToInt32(drow["CONVERSATION_RESPONDER"].ToString()));
                    }

                    else if (drow["ROLE_CODE"].ToString() == "R4") // ADMIN MNG
                    {
                        lblResponder.Text = wKRot4l4j2A.GetEmployeeName(Convert.ToInt32(drow["CONVERSATION_RESPONDER"].ToString()));
                        drowTable["CONVERSATION_RESPONDER"] = wKRot4l4j2A.GetEmployeeName(Convert.ToInt32(drow["CONVERSATION_RESPONDER"].ToString()));
                    }


                    cellContent2.Controls.Add(lblResponder);
                    rowContent.Cells.Add(cellContent2);

                    TableCell cellContent3 = new TableCell();
                    Label lblConversation = new Label();
                    cellContent3.BorderWidth = 1;
                    cellContent3.BorderColor = System.Drawing.Color.White;
                    // Label writes its Text into the markup unencoded, so the conversation is
                    // HTML-encoded for display. The DataTable copy on the next line keeps the
                    // plain text for buildPage.
                    lblConversation.Text = HttpUtility.HtmlEncode(drow["CONVERSATION"].ToString());
                    drowTable["CONVERSATION"] = drow["CONVERSATION"].ToString();
                    cellContent3.Controls.Add(lblConversation);
                    rowContent.Cells.Add(cellContent3);


                    tbleConv.Rows.Add(rowContent);

                    iCnt = iCnt + 1;


                    // Rows are added in the order the query returns them, so the grid and the
                    // DataTable stay aligned row for row.
                    dtblLC.Rows.Add(drowTable);


                }
            }

            // The table is attached only when the query returned rows, so a header-only grid is
            // never shown.
            divLeaveConversation.Controls.Add(tbleConv);
        }

        else
        {
            // Hiding the div stops the empty conversation section from rendering.
            divLeaveConversation.Visible = false;
        }



        if (leaveConversation.Tables[0].Rows.Count > 0)
        {
            // isBuildingPage is raised only for the duration of the buildPage call and lowered
            // right after it, so it reads true only while this build runs.
            isBuildingPage = true;
            Remarks = buildPage("Conversation", dtblLC);
            isBuildingPage = false;
        }
    }


    /// <summary>
    /// Builds the private notes grid in divNotesConversation and the employeeName text. It sets
    /// hasOwnNote when the shown note belongs to the signed-in employee.
    /// </summary>
    private void BuildPrivateNotes()
    {



        DataTable dtblLN = new DataTable();
        dtblLN.TableName = "EMP_LEAVE_PRIVATE_NOTES_TABLE_Angler";
        DataColumn dcLN_1 = new DataColumn("MODIFY_DATE");
        DataColumn dcLN_2 = new DataColumn("RESPONDER");
        DataColumn dcLN_3 = new DataColumn("NOTES");

        dtblLN.Columns.Add(dcLN_1);
        dtblLN.Columns.Add(dcLN_2);
        dtblLN.Columns.Add(dcLN_3);







        // As with the conversation query, the result must contain a table at index 0. The DataSet
        // is kept in the balanceDataSet field.
        balanceDataSet = wKRot4l4j2A.GetLeavePrivateNotes(ReferenceId);


        if (balanceDataSet.Tables[0].Rows.Count > 0)
        {

            Table tblePN = new Table();
            tblePN.BorderWidth = 1;
            tblePN.BorderColor = System.Drawing.Color.White;
            tblePN.CellPadding = 5;
            tblePN.CellSpacing = 0;

            tblePN.CssClass = "Grid";
            tblePN.Attributes.Add("title", "R7");



            TableHeaderRow rowHead = new TableHeaderRow();

            TableHeaderCell cellHeader1 = new TableHeaderCell();
            cellHeader1.Text = resourceManager.GetString("TABLE_HEADER_CAPTION_MODIFIED_DATE", eRxotm5Rhys);
            cellHeader1.HorizontalAlign = HorizontalAlign.Left;


            rowHead.Cells.Add(cellHeader1);
            TableHeaderCell cellHeader2 = new TableHeaderCell();
            // Unlike the date column, these two captions are fixed text and are not taken from
            // resourceManager.
            cellHeader2.Text = "RESPONDER";
            cellHeader2.HorizontalAlign = HorizontalAlign.Left;
            rowHead.Cells.Add(cellHeader2);

            TableHeaderCell cellHeader3 = new TableHeaderCell();
            cellHeader3.Text = "NOTES";
            cellHeader3.HorizontalAlign = HorizontalAlign.Left;
            rowHead.Cells.Add(cellHeader3);

            // Add the header row to the Table
            tblePN.Rows.Add(rowHead);


            // Loop through each of the returned values
            if (balanceDataSet != null && balanceDataSet.Tables.Count > 0 && balanceDataSet.Tables[0].Rows.Count > 0)
            {
                 // The flag is reset before the loop, so it reflects only the rows examined in
                 // this call.
                 hasOwnNote = false;
                int iCnt = 0;

                foreach (DataRow drow in balanceDataSet.Tables[0].Rows)
                {
                    // The loop stops once one row has been processed, so only the first note
                    // returned is shown and copied. For example, with three notes, iCnt is 1 when
                    // the second row is reached, and the loop breaks.
                    if (iCnt == 1)
                    {
                        break;
                    }
                    DataRow drowTable = dtblLN.NewRow();

                    TableRow rowContent = new TableRow();
                    TableCell cellContent1 = new TableCell();
                    Label lblModifyDateTime = new Label();
                    cellContent1.BorderWidth = 1;
                    cellContent1.BorderColor = System.Drawing.Color.White;
                    cellContent1.Width = 200;
                    // Each label gets an index-based ID such as lblModifyDate0, which keeps the
                    // IDs distinct per row.
                    lblModifyDateTime.ID = "lblModifyDate" + iCnt;
                    lblModifyDateTime.Text = Convert.ToDateTime(drow["MODIFY_DATETIME"]).ToString(Session["DATEFORMAT"].ToString()) + " " + Convert.ToDateTime(drow["MODIFY_DATETIME"]).ToString(Session["TIMEFORMAT"].ToString());
                    drowTable["MODIFY_DATE"] = Convert.ToDateTime(drow["MODIFY_DATETIME"]).ToString(Session["DATEFORMAT"].ToString()) + " " + Convert.ToDateTime(drow["MODIFY_DATETIME"]).ToString(Session["TIMEFORMAT"].ToString());
                    cellContent1.Controls.Add(lblModifyDateTime);
                    rowContent.Cells.Add(cellContent1);

                    // Ownership is detected in three ways: the responder employee id exactly
                    // equals Session EMPID, or Session EMPNAME appears in the RESPONDER column, or
                    // it appears in the CONVERSATION_RESPONDER column. Any one match sets
                    // hasOwnNote to true.
                    if (drow["RESPONDER_EMP_ID"].ToString() == Session["EMPID"].ToString()) // EMPLOEE ID
                    {
                        hasOwnNote = true;
                    }

                    // Contains is a substring test, so a session name also matches a longer
                    // responder text that includes it. EMPNAME must be present in Session, or
                    // ToString throws.
                    if (drow["RESPONDER"].ToString().Contains(Session["EMPNAME"].ToString())) // EMPLOEE NAME
                    {
                        hasOwnNote = true;
                    }

                    // The notes result must include a CONVERSATION_RESPONDER column, or the
                    // indexer throws.
                    if (drow["CONVERSATION_RESPONDER"].ToString().Contains(Session["EMPNAME"].ToString()))
                    {
                        hasOwnNote = true;
                    }


                        TableCell cellContent2 = new TableCell();
                    Label lblResponder = new Label();
                    cellContent2.BorderWidth = 1;
                    cellContent2.BorderColor = System.Drawing.Color.White;
                    cellContent2.Width = 200;
                    lblResponder.ID = "lblRespon" + iCnt;
                    // The responder column shows the raw employee id. Unlike the conversation
                    // grid, it does not resolve a name through GetEmployeeName.
                    lblResponder.Text = drow["RESPONDER_EMP_ID"].ToString();
                    drowTable["RESPONDER"] = drow["RESPONDER_EMP_ID"].ToString();
                    cellContent2.Controls.Add(lblResponder);
                    rowContent.Cells.Add(cellContent2);

                    TableCell cellContent3 = new TableCell();
                    Label lblConversation = new Label();
                    cellContent3.BorderWidth = 1;
                    cellContent3.BorderColor = System.Drawing.Color.White;
                    cellContent3.ColumnSpan = 1;
                    lblConversation.ID = "lblNotes" + iCnt;
                    // Notes are HTML-encoded for the label for the same reason as the conversation
                    // text. The DataTable keeps the unencoded notes.
                    lblConversation.Text = HttpUtility.HtmlEncode(drow["NOTES"].ToString());
                    drowTable["NOTES"] = drow["NOTES"].ToString();
                    cellContent3.Controls.Add(lblConversation);
                    rowContent.Cells.Add(cellContent3);


                    tblePN.Rows.Add(rowContent);

                    iCnt = iCnt + 1;


                    dtblLN.Rows.Add(drowTable);
                }
            }

            // The table is attached only when notes exist. Without notes, the else branch hides
            // the container.
            divNotesConversation.Controls.Add(tblePN);
        }
        else
        {
            // Hiding the div stops the empty notes section from rendering, and employeeName keeps
            // its previous value.
            divNotesConversation.Visible = false;
        }



        if (balanceDataSet.Tables[0].Rows.Count > 0)
        {
            // The flag is handled the same way as in the conversation build, and the "Private
            // notes" result is stored in employeeName.
            isBuildingPage = true;
            employeeName = buildPage("Private notes", dtblLN);
            isBuildingPage = false;
        }
    }
}
