/*
 * Shows a read-only view of one entrance record, found by the Entrance_Id query-string value, and
 * offers modify, back, soft delete, restore and permanent delete actions. Page_Load runs in a
 * fixed order: it builds the resource manager for the session language, applies the group's rights
 * and stylesheets, then hides restore and permanent delete for anyone whose group name is not
 * SuperAdmin. It then rebuilds the detail labels and terminal tables on every request. The fields
 * intEntranceID, EmployeeID, rm and ci are filled there and read by every click handler. Each
 * destructive action rechecks CheckEntrance_Delete or CheckRestoreEntrance at click time before
 * calling deleteEntrances with a mode string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Data;

public partial class Masters_TA_UI_Master_EntranceView :Base.BasePage
{

    #region objects
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    EntranceEventData objEntrance = new EntranceEventData();
    cls_Common objcommon = new cls_Common();
    /// <summary>
    /// Holds the rights result that UserRights reads; only the first row of its first table is
    /// used.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Stays empty when the session has no group name, which the page treats the same as any group
    /// other than SuperAdmin.
    /// </summary>
    string gstrUserGroupName = string.Empty;
    /// <summary>
    /// Filled from the EmpAutoID session value in Page_Load and passed to deleteEntrances as the
    /// acting employee; a missing session value converts to 0.
    /// </summary>
    int EmployeeID = 0;

    #endregion

    #region Variables

    /// <summary>
    /// Set in Page_Load and again in loadcss before any rm.GetString call; every label, button and
    /// message text in this class comes through it.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Read from the query string on every request, so all handlers act on the id in the current
    /// URL.
    /// </summary>
    int intEntranceID;

    #endregion

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        #region Resource
        string strSessionActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language string is the resource base name, so each user gets text from the
        // set chosen for their session; this must come before LoadStrings, which reads rm.
        rm = new ResourceManager(strSessionActiveLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture; /// Get current culture info
        LoadStrings(ci);
        #endregion

        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);

        #region User Permissions

        // UserRights can call Response.Redirect(url), which ends the request, so nothing below
        // runs for a user without view rights.
        UserRights();

        #endregion

        loadcss();

        #region Get User Group Name

        if (Session["UserGroupName"] != null)
        {
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        }

        #endregion

        #region Restore/Permanent Delete - Only For SuperAdmin

        // Must stay after UserRights, which makes Restore and PermanentDelete visible whenever the
        // delete right is granted; this step hides them again for every group but SuperAdmin.
        if (gstrUserGroupName != "SuperAdmin")
        {
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }

        #endregion

        // A missing parameter converts to 0; a non-numeric value throws a FormatException.
        intEntranceID =Convert.ToInt32(Request.QueryString["Entrance_Id"]);

        // Runs on postbacks too, because the terminal labels are created in code and only exist if
        // rebuilt on each request; it also needs gstrUserGroupName, set above.
        FillEntranceDetails();

        btn_modify.Focus();

        if (!IsPostBack)
        {
            // The confirm prompts are attached only on the first request; if the user cancels the
            // browser dialog, no postback is sent.
            btn_Restore.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
            btn_delete.Attributes.Add("onclick", "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')");
            btn_PermanentDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";

            objcommon.menu("Device", "15");
        }

        // A count above zero disables both delete buttons but leaves Restore alone, since restore
        // is guarded by its own check.
        int installationcnt = objEntrance.CheckEntrance_Delete(intEntranceID);
        if (installationcnt > 0)
        {
            btn_delete.Enabled = false;
            btn_PermanentDelete.Enabled = false;
        }

    }

    protected void btn_modify_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_EntranceModify.aspx?Entrance_Id=" + intEntranceID);
    }

    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_Entrance.aspx");
    }

    protected void btn_delete_Click(object sender, EventArgs e)
    {
        // The count is read again at click time so the delete is refused if the entrance came into
        // use after the page was shown.
        int retval = objEntrance.CheckEntrance_Delete(intEntranceID);
        if (retval > 0)
        {
            Message(rm.GetString("Masters_Entrance_Cannot_Delete", ci));
        }
        else
        {
            // TemporaryDelete is the soft-delete mode; Restore and PermanentDelete are the other
            // modes this page sends to the same method.
            objEntrance.deleteEntrances("TemporaryDelete", Convert.ToString(intEntranceID),EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_Entrancedeletedsuccessfully", ci), "TA_UI_Master_Entrance.aspx");
        }

    }

    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        string Name = lbl_EntranceName.Text;
        // A positive result blocks the restore and shows the cannot-restore message; zero lets the
        // record be restored.
        int intDupID = objEntrance.CheckRestoreEntrance(intEntranceID);

        if (intDupID > 0)
        {
            Message(rm.GetString("Message_Cannot_Restore", ci));

        }
        else
        {
            objEntrance.deleteEntrances("Restore", Convert.ToString(intEntranceID), EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_Entrancerestoredsuccessfully", ci), "TA_UI_Master_Entrance.aspx");
        }
    }

    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        int intusedindevice = objEntrance.CheckEntrance_Delete(intEntranceID);

        if (intusedindevice > 0)
        {
            Message(rm.GetString("Masters_Entrance_Cannot_Delete", ci));
        }
        else
        {
            // Uses the same in-use check as the soft delete, so an entrance still counted by
            // CheckEntrance_Delete cannot be removed permanently either.
            objEntrance.deleteEntrances("PermanentDelete", Convert.ToString(intEntranceID), EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_Entrancedeletedsuccessfully", ci), "TA_UI_Master_Entrance.aspx");
        }
    }

    private void FillEntranceDetails()
    {
        DataSet ds_Entrance = new DataSet();
        ds_Entrance = objEntrance.SelectEntranceDetailsByIDview(intEntranceID,gstrUserGroupName);
        // The first table is assumed to exist; when it has no rows the labels keep their markup
        // text and no terminal tables are built.
        if (ds_Entrance.Tables[0].Rows.Count > 0)
        {
            // Text fields are HTML-encoded before display, while the two count fields are shown as
            // returned.
            lbl_OrgLevel.Text = HttpUtility.HtmlEncode(Convert.ToString(ds_Entrance.Tables[0].Rows[0]["Name"]));
            lbl_EntranceName.Text = HttpUtility.HtmlEncode(Convert.ToString(ds_Entrance.Tables[0].Rows[0]["Entrance_Name"]));
            lbl_EntranceDescription.Text = HttpUtility.HtmlEncode(Convert.ToString(ds_Entrance.Tables[0].Rows[0]["Entrance_Description"]));
            lbl_NoOfINTerminals.Text = Convert.ToString(ds_Entrance.Tables[0].Rows[0]["NoOfInTerminals"]);
            // Each Generate call must run before its Fill call, because Fill finds the labels by
            // the IDs that Generate assigns.
            GenerateHtmlTableForInTerminals(Convert.ToInt16(lbl_NoOfINTerminals.Text));
            FillInTerminalValues(Convert.ToInt16(lbl_NoOfINTerminals.Text));
            lbl_NoOfOUTTerminals.Text = Convert.ToString(ds_Entrance.Tables[0].Rows[0]["NoOfOutTerminals"]);
            GenerateHtmlTableForOutTerminals(Convert.ToInt16(lbl_NoOfOUTTerminals.Text));
            FillOutTerminalValues(Convert.ToInt16(lbl_NoOfOUTTerminals.Text));
        }

        ds_Entrance.Dispose();
    }

    private void GenerateHtmlTableForInTerminals(int inNoOfINTerminals)
    {
        try
        {
            int no_of_rows;
            int terminals;
            int column = 1;
            no_of_rows = inNoOfINTerminals;
            int inNoOfTerminals= inNoOfINTerminals;
            const Int32 no_of_columns = 3;

            // The row count always equals the terminal count, with 0 or less raised to 1. For 4
            // terminals: 4 rows; row 1 gets terminals 1-3, row 2 gets terminal 4, rows 3 and 4
            // stay empty.
            if (no_of_rows >= 1)
            {
                if (no_of_rows % 1 == 0)
                    no_of_rows = no_of_rows / 1;
                else
                    no_of_rows = no_of_rows + 1;
            }
            else
                no_of_rows = 1;

            for (int row = 1; row <= no_of_rows; row++)
            {
                TableRow tblrow = new TableRow();
                // At most three cells per row; column runs across rows and stops adding cells once
                // it passes the terminal count.
                for (terminals = 1; terminals <= no_of_columns; terminals++)
                {
                    if (column <= inNoOfTerminals)
                    {
                        TableCell tblcell = new TableCell();
                        Label lblInTerminal = new Label();

                        // The ID lbl_InTerminal plus the running number is the key
                        // FillInTerminalValues later uses to find this label.
                        lblInTerminal.ID = "lbl_InTerminal" + column;
                        lblInTerminal.Text = Convert.ToString(column);

                        // Add the Style to the label
                        lblInTerminal.CssClass = "form-control";

                        tblcell.CssClass = "col-md-4";

                        // Numbers below 10 get two extra spaces so one-digit and two-digit
                        // captions take about the same width.
                        if (column < 10)
                            tblcell.Controls.Add(new LiteralControl(rm.GetString("EntranceMaster_In_Terminal", ci) + " " + column + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;"));
                        else
                            tblcell.Controls.Add(new LiteralControl(rm.GetString("EntranceMaster_In_Terminal", ci) + " " + column + "&nbsp;&nbsp;&nbsp;"));

                        tblcell.Controls.Add(lblInTerminal);

                        tblrow.Cells.Add(tblcell);

                        tblrow.CssClass = "row";

                        column++;
                    }
                }
                // Rows are added even when no cell went into them.
                Table1.Rows.Add(tblrow);
            }
        }
        catch
        {
        }

    }

    private void FillInTerminalValues(int inNoOfINTerminals)
    {
        try
        {
            DataSet ds_InTerminals = new DataSet();
            // The same query serves both directions; the In argument picks the in-terminal rows.
            ds_InTerminals = objEntrance.SelectEntranceINOUTDetailsByIDview(intEntranceID, "In");

            String strControlID;
            for (int i = 0; i < inNoOfINTerminals; i++)
            {
               // Row i of the result feeds the label for terminal i + 1, replacing its placeholder
               // number with the bold reader ID.
               if (ds_InTerminals.Tables.Count > 0)
                {
                    if (ds_InTerminals.Tables[0].Rows.Count > 0)
                    {
                        Label lbl_inTerminal = new Label();
                        strControlID = "lbl_InTerminal" + (i + 1);
                        lbl_inTerminal = (Label)Table1.FindControl(strControlID);
                        if (lbl_inTerminal != null)
                        {
                            lbl_inTerminal.Text = "<b>" + Convert.ToString(ds_InTerminals.Tables[0].Rows[i]["Terminal_ReaderID"]) + "</b>";
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex.ToString());
        }
    }


    /// <summary>
    /// Same layout as the in-terminal table, with labels named lbl_OutTerminal and rows added to
    /// Table2.
    /// </summary>
    private void GenerateHtmlTableForOutTerminals(int inNoOfOUTTerminals)
    {
        try
        {
            int no_of_rows;
            int terminals;
            int column = 1;
            no_of_rows = inNoOfOUTTerminals;
            int inNoOfTerminals = inNoOfOUTTerminals;
            const Int32 no_of_columns = 3;

            if (no_of_rows >= 1)
            {
                if (no_of_rows % 1 == 0)
                    no_of_rows = no_of_rows / 1;
                else
                    no_of_rows = no_of_rows + 1;
            }
            else
                no_of_rows = 1;

            for (int row = 1; row <= no_of_rows; row++)
            {
                TableRow tblrow = new TableRow();
                for (terminals = 1; terminals <= no_of_columns; terminals++)
                {
                    if (column <= inNoOfTerminals)
                    {
                        TableCell tblcell = new TableCell();
                        Label lblOutTerminal = new Label();

                        // Named lbl_OutTerminal plus the running number so FillOutTerminalValues
                        // can match labels to result rows.
                        lblOutTerminal.ID = "lbl_OutTerminal" + column;
                        lblOutTerminal.Text = Convert.ToString(column);

                        // Add the Style to the label
                        lblOutTerminal.CssClass = "form-control";

                        tblcell.CssClass = "col-md-4";

                        if (column < 10)
                            tblcell.Controls.Add(new LiteralControl(rm.GetString("EntranceMaster_Out_Terminal", ci) + " " + column + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;"));
                        else
                            tblcell.Controls.Add(new LiteralControl(rm.GetString("EntranceMaster_Out_Terminal", ci) + " " + column + "&nbsp;&nbsp;&nbsp;"));

                        tblcell.Controls.Add(lblOutTerminal);

                        tblrow.Cells.Add(tblcell);

                        tblrow.CssClass = "row";

                        column++;
                    }
                }
                Table2.Rows.Add(tblrow);
            }
        }
        catch
        {
        }
    }

    private void FillOutTerminalValues(int inNoOfOUTTerminals)
    {
        try
        {
            DataSet ds_OutTerminals = new DataSet();
            // The Out argument picks the out-terminal rows of the same query used for
            // in-terminals.
            ds_OutTerminals = objEntrance.SelectEntranceINOUTDetailsByIDview(intEntranceID, "Out");

            String strControlID;
            for (int i = 0; i < inNoOfOUTTerminals; i++)
            {
                if (ds_OutTerminals.Tables.Count > 0)
                {
                    if (ds_OutTerminals.Tables[0].Rows.Count > 0)
                    {
                        Label lbl_outTerminal = new Label();
                        // Result row i pairs with the label for out terminal i + 1, as in the
                        // in-terminal fill.
                        strControlID = "lbl_OutTerminal" + (i + 1);
                        lbl_outTerminal = (Label)Table1.FindControl(strControlID);
                        if (lbl_outTerminal != null) lbl_outTerminal.Text = "<b>" + Convert.ToString(ds_OutTerminals.Tables[0].Rows[i]["Terminal_ReaderID"])+"</b>";
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex.ToString());
        }
    }

    #region Functions

    /// <summary>
    /// The ci parameter is the thread culture read in Page_Load; rm must already be built.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_EntranceName1.Text = rm.GetString("EntranceMaster_Entrance_Name", ci);
        lbl_EntranceDescription1.Text = rm.GetString("EntranceMaster_Entrance_Desc", ci);
        lbl_NoOfINTerminals1.Text = rm.GetString("EntranceMaster_NoOfINTerminals", ci);
        lbl_NoOfOUTTerminals1.Text = rm.GetString("EntranceMaster_NoOfOUTTerminals", ci);
        lbl_OrganizationLevel.Text = rm.GetString("UserGroups_OrganizationLevel", ci);
        lbl_EntranceMaster.Text = rm.GetString("Masters_Entrance_EntranceMaster", ci);
        btn_modify.Text = rm.GetString("btn_Modify", ci);
        // Each of these button captions starts with two non-breaking spaces before the resource
        // text.
        btn_delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);

    }

    private void UserRights()
    {
        // Rights are looked up for the number 15, the same number passed to objcommon.menu, and
        // for the session's group id, with a missing group id converting to 0.
        ds_Checkuser = objCheckUser.checkRights(15, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A right counts as granted only when its column is non-null and equals 1; anything
            // else is treated as denied.
            if (!(ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1))
            {
                Response.Redirect("TA_UI_Master_Entrance.aspx");
            }

            if (!(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1))
            {
                btn_modify.Visible = false;
            }
            else
            {
                btn_modify.Visible = true;
            }
            if (!(ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1))
            {
                btn_delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
            }
            else
            {
                btn_delete.Visible = true;
                btn_PermanentDelete.Visible = true;
                btn_Restore.Visible = true;
            }
        }
        else
        {
            // No rights row for the group sends the user to the landing page instead of the
            // entrance list.
            Response.Redirect("MasterLandingPage.aspx");
        }

    }

    private void loadcss()
    {
        // Rebuilds rm from the session language as Page_Load does, and reads the culture into a
        // local that shadows the field.
        string strSessionActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strSessionActiveLanguage, Assembly.Load("App_GlobalResources"));
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        // The dir attribute on the page element comes from the Direction resource, so the layout
        // direction follows the session language.
        htmlEntrance.Attributes.Add("dir", rm.GetString("Direction", ci));

        // Only the Resources.Resource_AR language gets the right-to-left stylesheet variants;
        // fonts.css is linked the same way in both branches.
        if (strSessionActiveLanguage == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
            stylebuild.Href = "../bootstrap/font-awesome/css/build-rtl.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
            stylebuild.Href = "../bootstrap/font-awesome/css/build.css";
        }
    }
    #endregion

}
