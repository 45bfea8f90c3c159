/*
 * Serves the page that edits an existing entrance: on the first request it loads the entrance and
 * its chosen In and Out terminals, and on postbacks it rebuilds the same terminal dropdowns so the
 * save handler can read them. Page_Load runs a rights check, reads the entrance id from the query
 * string, and builds two tables of dynamically created dropdowns whose count comes from the two
 * count lists. The loaded In and Out terminal rows are cached in Session and reused on postbacks.
 * Saving checks for a duplicate name, joins the selected terminal ids into comma-separated lists
 * and passes them to the data layer in mode 'U'.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Resources;
using System.Threading;

public partial class Masters_TA_UI_Master_EntranceModify : Base.BasePage
{
    #region Variable Declaration

    /// <summary>
    /// Result of the rights check in UserRights; an empty first table sends the user away.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();

    EntranceEventData objEntrance = new EntranceEventData();
    TerminalEventData objTerminal = new TerminalEventData();
    cls_Common objCommon = new cls_Common();

    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Taken from the "Entrance_Id" query value on every request; a missing value converts to 0.
    /// </summary>
    int intEntranceID;

    /// <summary>
    /// Filled from Session["parentLevelId"] only inside btn_save_Click.
    /// </summary>
    int intOrgLevelID = 0;
    int gintEmployeeID = 0;
    string strEntranceName = String.Empty;
    string strEntranceDesc = String.Empty;
    string gstrUserGroupName = String.Empty;
    #endregion

    #region Page Events

    protected override void Page_Load(object sender, EventArgs e)
    {
        GC.Collect();
        base.Page_Load(sender, e);

        // The active language name from Session selects the resource set; all later label, alert
        // and dropdown texts come from rm.
        string strCulture = Convert.ToString(HttpContext.Current.Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strCulture, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        gintEmployeeID = Convert.ToInt32(Session["EmpAutoID"]);

        // Resource strings are placed inside single-quoted JavaScript literals, so the client
        // alerts for missing In/Out terminals and save confirmation use the page's language.
        string strScript = "";
        strScript += "<script language='javascript'>";
        strScript = strScript + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strScript += "SetAlertMessages('" + rm.GetString("Alert_SelectInTerminal") + "','" + rm.GetString("Alert_SelectOutTerminal") + "','" + rm.GetString("Alert_ConfirmSave") + "');";
        strScript += "</script>";
        this.Page.RegisterStartupScript("SetAlertMessages", strScript);

        
        // Runs on every request, before any data is loaded, so a user without the modify right is
        // redirected before the entrance is read.
        UserRights();
        // Must be set before FillEntranceDetails, which passes the group name to the entrance
        // query.
        if (Session["UserGroupName"] !=null )
        {
            gstrUserGroupName= Convert.ToString(Session["UserGroupName"]) ;
        }
        // Must be assigned before FillEntranceDetails and the terminal fill methods, which all
        // read this field instead of a parameter.
        intEntranceID = Convert.ToInt32(Request.QueryString["Entrance_Id"]);
        if (!IsPostBack)
        {
            //update process
            FillEntranceDetails(intEntranceID);

            objCommon.menu("Device", "15");
        }
        else
        {
            // Dynamically added dropdowns are not kept between requests, so each postback
            // recreates them with the same IDs; without this, btn_save_Click, which runs after
            // Page_Load, would find no ddl_InTerminal controls in Table1.
            GenerateHtmlTableForInTerminals(Convert.ToInt16(ddl_NoOfINTerminals.SelectedValue));
            FillInTerminalValues(Convert.ToInt16(ddl_NoOfINTerminals.SelectedValue));

            GenerateHtmlTableForOutTerminals(Convert.ToInt16(ddl_NoOfOUTTerminals.SelectedValue));
            FillOutTerminalValues(Convert.ToInt16(ddl_NoOfOUTTerminals.SelectedValue));
        }
    }
    #endregion

    #region Save/Modify Event

    protected void btn_save_Click(object sender, EventArgs e)
    {
        string strNextPage;
        try
        {
            // A zero or missing parent level id means no organization level is chosen; the save
            // stops with an alert instead.
            if (Convert.ToInt32(Session["parentLevelId"]) != 0)
            {
                intOrgLevelID = Convert.ToInt32(Session["parentLevelId"]);
                // Cleared straight after reading, so any later save needs the value set in Session
                // again.
                Session["parentLevelId"] = null;

                // Each single quote is doubled before the name and description are checked and
                // stored; the duplicate check receives the doubled form.
                strEntranceName = txt_EntranceName.Text.Replace("'", "''");
                strEntranceDesc = txt_EntranceDescription.Text.Replace("'", "''");

                // A count above zero means another entrance at this organization level already has
                // the name, so nothing is saved.
                int Count = objEntrance.CheckEntrance_Update(intEntranceID, strEntranceName, intOrgLevelID);
                if (Count > 0)
                {
                    Message(rm.GetString("EntranceMaster_Entrance_Name_Duplicate", ci));
                    return;
                }
                else
                {
                    string strINTerminals = string.Empty;
                    string strOUTTerminals = string.Empty;
                    char mode = 'U';
                    // These counts decide how many dropdowns are read, and they match what
                    // Page_Load rebuilt for this postback, so every ID up to the count should
                    // exist.
                    int NoOfInTerminals = Convert.ToInt16(ddl_NoOfINTerminals.SelectedValue);
                    int NoOfOutTerminals = Convert.ToInt16(ddl_NoOfOUTTerminals.SelectedValue);

                    // Unselected dropdowns are skipped and the rest are joined by commas in
                    // dropdown order; for three dropdowns holding 5, "-Select-" and 9 the result
                    // is "5,9".
                    for (int i = 1; i <= NoOfInTerminals; i++)
                    {
                        DropDownList ddl = new DropDownList();
                        ddl = (DropDownList)Table1.FindControl("ddl_InTerminal" + i);

                        if (ddl.SelectedValue != "-Select-")
                        {
                            if (strINTerminals == string.Empty)
                            {
                                strINTerminals = ddl.SelectedValue;
                            }
                            else
                            {
                                strINTerminals = strINTerminals + "," + ddl.SelectedValue;
                            }
                        }
                    }

                    for (int i = 1; i <= NoOfOutTerminals; i++)
                    {
                        DropDownList ddl = new DropDownList();
                        ddl = (DropDownList)Table2.FindControl("ddl_OutTerminal" + i);

                        if (ddl.SelectedValue != "-Select-")
                        {
                            if (strOUTTerminals == string.Empty)
                            {
                                strOUTTerminals = ddl.SelectedValue;
                            }
                            else
                            {
                                strOUTTerminals = strOUTTerminals + "," + ddl.SelectedValue;
                            }
                        }
                    }
                    // Mode 'U' with the existing entrance id makes this an update of the entrance,
                    // its counts and both terminal lists.
                    objEntrance.InsertEntranceDetails(mode, intEntranceID, strEntranceName, strEntranceDesc, intOrgLevelID, NoOfInTerminals, NoOfOutTerminals, strINTerminals, strOUTTerminals, gintEmployeeID);
                }
            }
            else
            {
                Message(rm.GetString("Alert_Selectallorganizationlevels", ci));
                return;
            }
        }
        catch (Exception ex)
        {
            // On any error the exception text is written to the response and the success redirect
            // below is not reached.
            Response.Write(ex.ToString());
            return;
        }
        strNextPage = "TA_UI_Master_Entrance.aspx";

        // Reached only when the update ran without an exception; the message is shown and the
        // browser moves to the entrance list.
        MessageWithRedirect(rm.GetString("Alert_Entrancemodifiedsuccessfully", ci), strNextPage);
    }
    #endregion

    #region Button Events

    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_Entrance.aspx");
    }
    #endregion

    #region Fill Entrance Details

    /// <summary>
    /// Loads one entrance and fills the form; the dropdown tables are built only when a row is
    /// found, so an unknown id leaves the form empty.
    /// </summary>
    private void FillEntranceDetails(int EntranceID)
    {
        DataSet ds = new DataSet();
        ds = objEntrance.SelectEntranceDetailsByID(EntranceID, gstrUserGroupName);

        if (ds.Tables[0].Rows.Count > 0)
        {
            // The row's ID column is kept in Session under "parentLevelId_modify".
            Session["parentLevelId_modify"] = Convert.ToString(ds.Tables[0].Rows[0]["ID"]);
            txt_EntranceName.Text = Convert.ToString(ds.Tables[0].Rows[0]["Entrance_Name"]);
            txt_EntranceDescription.Text = Convert.ToString(ds.Tables[0].Rows[0]["Entrance_Description"]);
            // The stored count is chosen in the count list first, because the table builders and
            // fill methods read it back from SelectedValue.
            ddl_NoOfINTerminals.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["NoOfInTerminals"]);
            GenerateHtmlTableForInTerminals(Convert.ToInt16(ddl_NoOfINTerminals.SelectedValue));
            FillInTerminalValues(Convert.ToInt16(ddl_NoOfINTerminals.SelectedValue));

            ddl_NoOfOUTTerminals.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["NoOfOutTerminals"]);
            GenerateHtmlTableForOutTerminals(Convert.ToInt16(ddl_NoOfOUTTerminals.SelectedValue));
            FillOutTerminalValues(Convert.ToInt16(ddl_NoOfOUTTerminals.SelectedValue));
        }
        ds.Dispose();
    }

    #endregion

    /// <summary>
    /// Called once for every dropdown built, so each dropdown triggers its own query for mode "U"
    /// and the current entrance; on an exception the empty DataSet leaves that dropdown with only
    /// the "-Select-" item.
    /// </summary>
    private DataSet FillTerminalsDropdown()
    {
        DataSet ds = new DataSet();
        try
        {
            ds = objTerminal.SelectTerminalDetailsForEntrance("U", intEntranceID);
        }
        catch { }
        return ds;
    }

    /// <summary>
    /// Builds Table1 with one In dropdown per terminal, placed three per row and numbered 1 to the
    /// count so the IDs match what btn_save_Click and FillInTerminalValues look up.
    /// </summary>
    private void GenerateHtmlTableForInTerminals(int inNoOfINTerminals)
    {
        try
        {
            int inColNo = 1;

            //getting sizes of table
            int inNoOfWholeRows = inNoOfINTerminals;
            int inNoOfRemainingCells = inNoOfINTerminals;
            int inNoOfColsPerRow = 3;
            TableRow tr;
            TableCell tc;
            DropDownList ddl_InTerminal;
            ListItem li;

            if (inNoOfWholeRows >= 1)
            {
                // Any integer modulo 1 is zero, so the row count stays equal to the terminal
                // count; for 4 terminals, 4 rows are looped, row 1 gets cells 1–3, row 2 gets cell
                // 4 and the remaining rows get no cells.
                if (inNoOfWholeRows % 1 == 0)
                    inNoOfWholeRows = inNoOfWholeRows / 1;
                else
                    inNoOfWholeRows = inNoOfWholeRows + 1;
            }
            else
            {
                // A count of zero still gives one row pass, but inColNo (1) exceeds the zero
                // cells, so no dropdown is created.
                inNoOfWholeRows = 1;
            }

            for (int i = 1; i <= inNoOfWholeRows; i++)
            {
                tr = new TableRow();
                for (int j = 1; j <= inNoOfColsPerRow; j++)
                {
                    if (inColNo <= inNoOfRemainingCells)
                    {
                        tc = new TableCell();
                        ddl_InTerminal = new DropDownList();
                        ddl_InTerminal.ID = "ddl_InTerminal" + inColNo;
                        ddl_InTerminal.CssClass = "form-control select2";

                        ddl_InTerminal.DataSource = FillTerminalsDropdown();
                        ddl_InTerminal.DataTextField = "Terminal_ReaderID";
                        ddl_InTerminal.DataValueField = "Terminal_Id";
                        ddl_InTerminal.DataBind();

                        li = new ListItem();
                        li.Value = "-Select-";
                        li.Text = rm.GetString("Select", ci);
                        // The placeholder goes at index 0 after binding, and its value "-Select-"
                        // is the marker btn_save_Click skips.
                        ddl_InTerminal.Items.Insert(0, li);

                        // Every option, placeholder included, gets a title equal to its text so
                        // the browser shows it as a tooltip.
                        foreach (ListItem item in ddl_InTerminal.Items)
                        {
                            item.Attributes.Add("title", item.Text);
                        }
                        if (inColNo < 10)
                        {
                            tc.Controls.Add(new LiteralControl("<lable>" + rm.GetString("EntranceMaster_In_Terminal", ci) + " " + inColNo + "</lable>"));
                        }
                        else
                        {
                            tc.Controls.Add(new LiteralControl("<lable>" + rm.GetString("EntranceMaster_In_Terminal", ci) + " " + inColNo + "</lable>"));
                        }

                        tc.Controls.Add(ddl_InTerminal);

                        tc.CssClass = "col-md-4";
                        tr.Cells.Add(tc);
                        tr.CssClass = "row";

                        // Passes the dropdown's position to the client handler;
                        // FillInTerminalValues later replaces this with a version that uses the
                        // ClientID.
                        ddl_InTerminal.Attributes.Add("onchange", "changeEntranceIN(" + inColNo + ", this.id )");

                        inColNo = inColNo + 1;
                    }
                    Table1.Rows.Add(tr);
                }
            }
        }
        catch { }
    }

    /// <summary>
    /// Selects the stored In terminals in the dropdowns by position: row k of the data goes into
    /// ddl_InTerminal(k+1).
    /// </summary>
    private void FillInTerminalValues(int inNoOfINTerminals)
    {
        try
        {
            DataSet ds = new DataSet();
            // The first request reads the saved In terminals from the data layer; postbacks reuse
            // the copy cached in Session, so the database is read once per page visit.
            if (!IsPostBack)
            {

                ds = objEntrance.SelectEntranceINOUTDetailsByIDview(intEntranceID, "In");
            }
            else
            {
                ds = (DataSet)Session["ds_InTerminals"];
            }
            Session["ds_InTerminals"] = ds;

            int inloop1 = 0;
            int inloop2 = 0;

            // The inner loop only acts when both indexes are equal, so rows are matched to
            // dropdowns one to one; with 3 dropdowns and 2 rows, dropdowns 1 and 2 are set and
            // dropdown 3 keeps "-Select-", while rows beyond the dropdown count are ignored.
            for (inloop1 = 0; inloop1 < inNoOfINTerminals; inloop1++)
            {
                for (inloop2 = 0; inloop2 < ds.Tables[0].Rows.Count; inloop2++)
                {
                    if (inloop1 == inloop2)
                    {
                        DropDownList ddl_InTerminal = new DropDownList();
                        string strName = "ddl_InTerminal" + (inloop1 + 1);
                        ddl_InTerminal = (DropDownList)Table1.FindControl(strName);

                        // Reader_Id must match one of the Terminal_Id values bound to the list.
                        ddl_InTerminal.SelectedValue = Convert.ToString(ds.Tables[0].Rows[inloop2]["Reader_Id"]);
                        ddl_InTerminal.Attributes.Add("onchange", "changeEntranceIN(" + (inloop1 + 1) + ", '" + Convert.ToString(ddl_InTerminal.ClientID) + "' )");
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
    /// Same layout as the In table, but builds Table2 with ddl_OutTerminal IDs and the
    /// changeEntranceOUT client handler.
    /// </summary>
    private void GenerateHtmlTableForOutTerminals(int inNoOfOUTTerminals)
    {
        try
        {
            int inColNo = 1;

            //getting sizes of table
            int inNoOfWholeRows = inNoOfOUTTerminals;
            int inNoOfRemainingCells = inNoOfOUTTerminals;
            int inNoOfColsPerRow = 3;
            TableRow tr;
            TableCell tc;
            DropDownList ddl_OutTerminal;
            ListItem li;
            // As in the In table, the row count stays equal to the terminal count and a zero count
            // creates no dropdown.
            if (inNoOfWholeRows >= 1)
            {
                if (inNoOfWholeRows % 1 == 0)
                    inNoOfWholeRows = inNoOfWholeRows / 1;
                else
                    inNoOfWholeRows = inNoOfWholeRows + 1;
            }
            else
            {
                inNoOfWholeRows = 1;
            }

            for (int i = 1; i <= inNoOfWholeRows; i++)
            {
                tr = new TableRow();
                for (int j = 1; j <= inNoOfColsPerRow; j++)
                {
                    if (inColNo <= inNoOfRemainingCells)
                    {
                        tc = new TableCell();
                        ddl_OutTerminal = new DropDownList();
                        ddl_OutTerminal.ID = "ddl_OutTerminal" + inColNo;
                        ddl_OutTerminal.CssClass = "form-control select2";

                        ddl_OutTerminal.DataSource = FillTerminalsDropdown();
                        ddl_OutTerminal.DataTextField = "Terminal_ReaderID";
                        ddl_OutTerminal.DataValueField = "Terminal_Id";
                        ddl_OutTerminal.DataBind();


                        li = new ListItem();
                        li.Value = "-Select-";
                        li.Text = rm.GetString("Select", ci);
                        // "-Select-" marks an unchosen Out terminal, which btn_save_Click leaves
                        // out of the Out list.
                        ddl_OutTerminal.Items.Insert(0, li);

                        foreach (ListItem item in ddl_OutTerminal.Items)
                        {
                            item.Attributes.Add("title", item.Text);
                        }

                        if (inColNo < 10)
                        {
                            tc.Controls.Add(new LiteralControl("<label>" + rm.GetString("EntranceMaster_Out_Terminal", ci) + " " + inColNo + "</lable>"));
                        }
                        else
                        {
                            tc.Controls.Add(new LiteralControl("<label>" + rm.GetString("EntranceMaster_Out_Terminal", ci) + " " + inColNo + "</lable>"));
                        }

                        tc.Controls.Add(ddl_OutTerminal);

                        tc.CssClass = "col-md-4";
                        tr.Cells.Add(tc);
                        tr.CssClass = "row";

                        ddl_OutTerminal.Attributes.Add("onchange", "changeEntranceOUT(" + inColNo + ", this.id )");

                        inColNo = inColNo + 1;
                    }
                    Table2.Rows.Add(tr);
                }
            }
        }
        catch { }
    }

    /// <summary>
    /// Counterpart of FillInTerminalValues for the "Out" rows, cached under
    /// Session["ds_OutTerminals"] and applied by position to ddl_OutTerminal1 onward.
    /// </summary>
    private void FillOutTerminalValues(int inNoOfOUTTerminals)
    {
        try
        {
            DataSet ds = new DataSet();
            if (!IsPostBack)
            {
                ds = objEntrance.SelectEntranceINOUTDetailsByIDview(intEntranceID, "Out");
            }
            else
            {
                ds = (DataSet)Session["ds_OutTerminals"];
            }
            Session["ds_OutTerminals"] = ds;

            int inloop1 = 0;
            int inloop2 = 0;

            for (inloop1 = 0; inloop1 < inNoOfOUTTerminals; inloop1++)
            {
                for (inloop2 = 0; inloop2 < ds.Tables[0].Rows.Count; inloop2++)
                {
                    if (inloop1 == inloop2)
                    {
                        DropDownList ddl_OutTerminal = new DropDownList();
                        string strName = "ddl_OutTerminal" + (inloop1 + 1);
                        ddl_OutTerminal = (DropDownList)Table2.FindControl(strName);
                        // Overwrites the onchange attribute set in
                        // GenerateHtmlTableForOutTerminals, passing the ClientID in place of
                        // this.id.
                        ddl_OutTerminal.SelectedValue = Convert.ToString(ds.Tables[0].Rows[inloop2]["Reader_Id"]);
                        ddl_OutTerminal.Attributes.Add("onchange", "changeEntranceOUT(" + (inloop1 + 1) + ", '" + Convert.ToString(ddl_OutTerminal.ClientID) + "' )");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex.ToString());
        }
    }

    #region Misc

    /// <summary>
    /// Sets every static caption and validator message from the resource set for the given culture.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_EntranceName.Text = rm.GetString("EntranceMaster_Entrance_Name", ci);
        lbl_EntranceDescription.Text = rm.GetString("EntranceMaster_Entrance_Desc", ci);
        lbl_NoOfINTerminals.Text = rm.GetString("EntranceMaster_NoOfINTerminals", ci);
        lbl_NoOfOUTTerminals.Text = rm.GetString("EntranceMaster_NoOfOUTTerminals", ci);

        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Validator_Entrance_EntranceName", ci);
        rfvNoOfINTerminals.ErrorMessage = rm.GetString("Validator_Entrance_NoOfINTerminals", ci);
        rfvNoOfOUTTerminals.ErrorMessage = rm.GetString("Validator_Entrance_NoOfOUTTerminals", ci);
        lbl_EntranceMaster.Text = rm.GetString("Masters_Entrance_EntranceMaster", ci);


        // The two non-breaking spaces come before the localized button captions.
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        // Only the first item of each count list is renamed; the numeric choices stay as they are.
        ddl_NoOfINTerminals.Items[0].Text = rm.GetString("Select", ci);
        ddl_NoOfOUTTerminals.Items[0].Text = rm.GetString("Select", ci);
    }

    /// <summary>
    /// Checks the modify privilege for menu id 15 against the user group in Session.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(15, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            // No matching rights row sends the user to the landing page, ending this page's
            // processing.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion
}
