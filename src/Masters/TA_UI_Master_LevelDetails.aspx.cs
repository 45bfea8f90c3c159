/*
 * Lists the child records of one organisation level in a DevExpress grid and lets users search,
 * add, edit, restore-mark and permanently delete them. Page_Load localizes captions, registers
 * client alert text, reads the level id from the "tid" query string on first load and applies the
 * group's rights and the "Express" demo mode to decide which controls appear. Session values carry
 * state between requests: orgLevelid, parentLevelId, parentLevelIdForSearch and LoadControls feed
 * getLevelDetails, the search filter behind ObjectDataSource2 and the visibility rules. Every grid
 * data row is checked with CheckForDel so mapped rows cannot be selected or deleted, and both
 * delete paths repeat that check before calling DelLevel.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.Threading;
using DevExpress.Web;
using SyriLinEntityAccess.Entities;
using SyriLinBAL.EventControl;
using SyriLinDAL;
using System.Data.SqlClient;

public partial class Masters_TA_UI_Master_LevelDetails : Base.BasePage
{
    #region [Data Members]

    /// <summary>
    /// Starts at 1 on every request and becomes 0 only when getLevelDetails finds no rows, which
    /// hides the search and clear controls at the end of Page_Load.
    /// </summary>
    private int gintParentId = 1;
    private org_levelsEventData selectLevel = new org_levelsEventData();
    string strScript = string.Empty;
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Reset in Page_Load, then incremented once for each grid row that CheckForDel reports as
    /// mapped.
    /// </summary>
    int count = 0;
    int CurrentPageTotalRecords = 0;
    bool s = false;
    /// <summary>
    /// Set only on the first load from the query string, so on postbacks it stays 0 and the Express
    /// check falls back to Session["orgLevelid"].
    /// </summary>
    int levelid = 0;
    /// <summary>
    /// Built from the session language name and reused by every handler that shows localized text.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    private string source_Language;
    #endregion [End of Data Members]

    #region [Events]

    #region [Page Load]

    /// <summary>
    /// Sets up localization, client alerts and rights on every request, and loads the level header
    /// only on the first one.
    /// </summary>
    protected override void  Page_Load(object sender, EventArgs e)
    {
        
        base.Page_Load(sender, e);

        #region [Globalization]
        // The grid stylesheet and site-map provider come from the session for each user.
        grvLevel.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource set is named by Session_ActiveLanguage and read from the
        // App_GlobalResources assembly; LoadStrings below needs rm and ci set first.
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        #endregion
        #region[restore]
        string RestoreAlert = "";

        RestoreAlert += "<script language='javascript'>";
        // Passes five localized messages, in a fixed order, to the client-side RestoreAlert
        // function.
        RestoreAlert += "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci) + "','" + rm.GetString("Alert_Areyousuretorestore", ci) + "','" + rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) + "','" + rm.GetString("Alert_Selectdatatorestore", ci) + "','" + rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "');";
        RestoreAlert += "</script>";
        Page.RegisterStartupScript("RestoreAlert", RestoreAlert);
        #endregion
        count = 0;
       
        string usergroup = string.Empty;
       
        usergroup = Convert.ToString(Session["UserGroupName"]);
        // Any group other than SuperAdmin loses grid column 4 and the bulk delete button; the
        // Express demo block further down can show that button again.
        if (usergroup != "SuperAdmin")
        {
            grvLevel.Columns[4].Visible = false ;
            btn_PermanentDelete.Visible = false;
        }
        try
        {
            btn_Add.Focus();
            if (!IsPostBack)
            {
                objCommon.menu("OrgSettings", "6");
                Session["parentLevelIdForSearch"] = 0;
                // A missing "tid" converts to 0 and skips the lookup; a value above 32767 throws,
                // which the catch below turns into hidden add and delete controls.
                levelid = Convert.ToInt16(Request.QueryString["tid"]);
                if (levelid != 0)
                {
                    // Stored so postbacks, the delete redirect and getLevelDetails can reuse the
                    // level id without the query string.
                    Session["orgLevelid"] = levelid;
                    getLevelDetails();
                }
            }

            #region[Rights]
            Cls_CheckUser users = new Cls_CheckUser();
            // Reads the add and delete flags for the current user group; no row at all sends the
            // user to the landing page.
            DataSet dschkrights = users.checkRights(6, Convert.ToInt32(Session["userGroup_Id"]),"");
            if (dschkrights.Tables[0].Rows.Count > 0)
            {
                // The add button appears only when addPrv is present and equals 1; DBNull or any
                // other value hides it.
                if (dschkrights.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value && Convert.ToInt32(dschkrights.Tables[0].Rows[0]["addPrv"]) == 1)
                {
                    btn_Add.Visible = true;
                }
                else
                {
                    btn_Add.Visible = false;
                }
                // deletePrv controls column 0 the same way: present and 1 shows it, anything else
                // hides it.
                if (dschkrights.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value && Convert.ToInt32(dschkrights.Tables[0].Rows[0]["deletePrv"]) == 1)
                {
                    grvLevel.Columns[0].Visible = true;
                }
                else
                {
                    grvLevel.Columns[0].Visible = false;
                }
            }
            else
            {
                Response.Redirect("MasterLandingPage.aspx");
            }
            #endregion

           


            if (Session["Demo"] != null && Convert.ToString(Session["Demo"]) == "Express")
            {
                // In the Express demo, level id 1 with at least one loaded row becomes
                // delete-only: the button bar, add, search and clear are hidden and bulk delete is
                // shown.
                if ((levelid == 1 || Convert.ToInt32(Session["orgLevelid"]) == 1) && Convert.ToInt32(Session["LoadControls"]) > 0)
                {
                    btnDiv.Visible = false;
                    btn_Add.Visible = false;
                    btn_Search.Visible = false;
                    btn_Clear.Visible = false;
                    btn_PermanentDelete.Visible = true;
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure while applying rights hides the add and delete actions.
            btn_Add.Visible = false;
            btn_PermanentDelete.Visible = false;
            grvLevel.Columns[0].Visible = false;
        }


        // Runs after the try block, so the no-rows case from getLevelDetails hides the search
        // controls even when the rights check failed.
        if (gintParentId == 0)
        {
            btnDiv.Visible = false; 
           
            btn_Search.Visible = false;
            btn_Clear.Visible = false;
        }


    }
    #endregion [End of Page Load]

    /// <summary>
    /// Fetches the level's details from session values, sets the header caption and records
    /// gintParentId and LoadControls for the visibility rules in Page_Load.
    /// </summary>
    protected void getLevelDetails()
    {
        DataSet dsLevel = new DataSet();
        // Missing session values convert to 0 or empty strings instead of throwing.
        dsLevel = selectLevel.selectLevelDetails(Convert.ToInt16(Session["orgLevelid"]), Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["LevelRights"]),  Convert.ToInt16(Session["parentLevelId"]));
        if (dsLevel.Tables.Count > 0)
        {
            if (dsLevel.Tables[0].Rows.Count > 0)
            {
                // An empty level name leaves the header, gintParentId and LoadControls unchanged,
                // so gintParentId stays 1.
                if (Convert.ToString(dsLevel.Tables[0].Rows[0]["levelName"]) != "")
                {
                    lblHead.Text =  Convert.ToString(dsLevel.Tables[0].Rows[0]["levelName"]) + " "+rm.GetString("Caption_Details", ci);

                    gintParentId = Convert.ToInt32(dsLevel.Tables[0].Rows[0]["ParentId"]);
                    // Holds the row count, which the Express demo check in Page_Load compares
                    // against 0.
                    Session["LoadControls"] = dsLevel.Tables[0].Rows.Count;
                }
            }
            else
            {
                gintParentId = 0;
            }
        }
        else
        {
            gintParentId = 0;
        }

    }

    /// <summary>
    /// Copies parentLevelId into the search filter and checks it against the level from "tid";
    /// Session["parentLevelId"] must be set or ToString throws.
    /// </summary>
    private void FillGrid_Search()
    {
        grvLevel.DataSourceID = "";

        int intLevelId = Convert.ToInt32(Request.QueryString["tid"]);
        Session["parentLevelIdForSearch"] = Session["parentLevelId"].ToString();

        int id = Convert.ToInt32(Session["parentLevelIdForSearch"]);
        int lastLevelCount = selectLevel.GetLevelId(id);
        int currOrgLevel = selectLevel.getPrevLevelCount(intLevelId);

        // If GetLevelId for the chosen parent differs from getPrevLevelCount for the page's level,
        // the filter is reset to 0 and the user is asked to pick all levels.
        if (currOrgLevel != lastLevelCount)
        {
            Session["parentLevelIdForSearch"] = 0;
            // Both branches point the grid back at ObjectDataSource2, so it reads the updated
            // Session["parentLevelIdForSearch"].
            grvLevel.DataSourceID = ObjectDataSource2.ID;
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_Selectallorganizationlevels", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("SelectAlert", strScript);
        }

        else
            grvLevel.DataSourceID = ObjectDataSource2.ID;
    }


    #region [Loading Resource Strings]
    /// <summary>
    /// Fills button texts with two non-breaking spaces in front, plus column captions and labels,
    /// from the resource set.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        string leveldetails = "btn_Add";

        btn_Search.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Search", ci);
        btn_Clear.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Clear", ci);
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString(leveldetails, ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        // Captions are set by column index, so they depend on the grid's column order.
        grvLevel.Columns[3].Caption = rm.GetString("Designation_DesignationDesc", ci);
        grvLevel.Columns[2].Caption = rm.GetString("LevelDetails_LevelName", ci);
        lblFilter.Text = rm.GetString("lblFilter", ci);
        lblHead2.Text = rm.GetString("lblDataView", ci);
    }
    #endregion

    /// <summary>
    /// Refreshes the cached Session["OrgLevels"]; without a user group in the session it stores an
    /// empty DataSet.
    /// </summary>
    private void LoadOrgnaisationLevel()
    {
        cls_master_levels cls = new cls_master_levels();
        DataSet dsOrg = new DataSet();
        if (Session["UserGroupName"] != null)
        {
            dsOrg = cls.getOrgLevelUpdated(0, Convert.ToString(Session["LevelRights"]), 0, Convert.ToString(Session["UserGroupName"]));
        }
        Session["OrgLevels"] = dsOrg;
    }

   
    #endregion [End of Events]


    #region [Events For Click]

    /// <summary>
    /// Handler for a Label that shows the localized "no records" text; it relies on rm and ci from
    /// Page_Load.
    /// </summary>
    public void GetEmptyText(object sender, EventArgs e)
    {
        Label lbl = (Label)sender;
        lbl.Text = rm.GetString("Alert_Norecordsfound", ci);
    }

    protected void btn_cancel_Click(object sender, System.EventArgs e)
    {
        Response.Redirect("TA_UI_Master_OrganisationLevels.aspx");
    }

    protected void btn_Add_Click(object sender, System.EventArgs e)
    {
        // Forwards the same "tid" to the add page; the call throws if "tid" is missing.
        Response.Redirect("TA_UI_Master_LevelChildAdd.aspx?tid=" + Request.QueryString["tid"].ToString());

    }
    #endregion [End of Click Events]

    protected void btn_Search_Click(object sender, EventArgs e)
    {

        FillGrid_Search();
    }
   
    protected void btn_Clear_Click(object sender, EventArgs e)
    {

        // Resets the filter to 0 and rebinds the grid, undoing a search.
        Session["parentLevelIdForSearch"] = 0;
        grvLevel.DataSourceID = ObjectDataSource2.ID;
    }

    #region [Delete]
    /// <summary>
    /// Deletes every id in the comma-separated hdnSelectRow, stopping at the first id that
    /// CheckForDel flags as mapped.
    /// </summary>
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        org_levelsEventData orglvl = new org_levelsEventData();
        LeaveEventData globalMethod = new LeaveEventData();
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            string[] levelId = globalMethod.commaStringToArray(hdnSelectRow.Value);
            for (int i = 0; i < levelId.Length; i++)
            {
                DataSet dscheckdel = new DataSet();
                // The "C" check runs before each delete, so ids before a mapped one are already
                // gone: for "5,7,9" with 7 mapped, 5 is deleted, then the loop stops and 9 stays.
                dscheckdel = orglvl.CheckForDel(Convert.ToInt32(levelId[i]), "C","");
                if (dscheckdel.Tables[0].Rows.Count > 0)
                {
                    if (dscheckdel.Tables[0].Rows[0]["checkFlag"] != System.DBNull.Value)
                    {
                        if (Convert.ToInt16(dscheckdel.Tables[0].Rows[0]["checkFlag"]) > 0)
                        {
                            strScript = "";
                            // Clears the selection so the stopped request does not resubmit the
                            // same ids.
                            hdnSelectRow.Value = "";
                            strScript += "<script language='javascript'>";
                            strScript = strScript + "alert('" + rm.GetString("Alert_Cannot_Delete_this_Record_It_is_Already_mapped", ci) + "')";
                            strScript += "</script>";
                            Page.RegisterStartupScript("DelAlert1", strScript);
                            return;
                        }
                    }
                }

                orglvl.DelLevel(Convert.ToInt32(levelId[i]), "D", "PermanentDelete");
            }
            // Reloads the cached organisation levels after deletion.
            LoadOrgnaisationLevel();
            

            strScript = "";

            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_Leveldeletedsuccessfully", ci) + "');";
            // After the alert the browser reloads this page with the current orgLevelid through
            // location.replace.
            strScript = strScript + "location.replace('TA_UI_Master_LevelDetails.aspx?tid=" + Session["orgLevelid"] + "');";
            strScript += "</script>";

            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strScript, false);
        }
        else
        {
            // An empty selection shows DeletionRecordAlert and deletes nothing.
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }
    #endregion

    /// <summary>
    /// For each data row, colours deleted rows, locks mapped rows and collects deleted ids for the
    /// restore script.
    /// </summary>
    protected void grvLevel_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {

        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            // rm and ci are built again here, so the row handler does not depend on the values
            // Page_Load left in them.
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            Label lblIsDeleted = (Label)grvLevel.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted");

            if (lblIsDeleted != null)
            {
                // Matches both the raw "True" and the localized text, since the label may already
                // have been translated.
                if (lblIsDeleted.Text == "True" || lblIsDeleted.Text == rm.GetString("Grid_True", ci))
                {
                    lblIsDeleted.ForeColor = System.Drawing.Color.Red;
                }
            }
            org_levelsEventData selectLevel = new org_levelsEventData();
            DataSet dscheckdel = new DataSet();


            HtmlInputCheckBox checkb = (HtmlInputCheckBox)grvLevel.FindRowCellTemplateControl(e.VisibleIndex,null, "chkSelect");

            LinkButton button1 = (LinkButton)grvLevel.FindRowCellTemplateControl(e.VisibleIndex, null, "btnDelete");
            string Id = Convert.ToString(e.GetValue("id"));
            int levelid1 = Convert.ToInt32(Id);

            // Runs one CheckForDel query per data row.
            dscheckdel = selectLevel.CheckForDel(levelid1, "C","");
            if (dscheckdel.Tables[0].Rows.Count > 0 && checkb != null)
            {
                if (dscheckdel.Tables[0].Rows[0]["checkFlag"] != System.DBNull.Value)
                {

                   

                    // A positive checkFlag marks the row as mapped: its checkbox and delete link
                    // are disabled and the client click script is removed.
                    if (Convert.ToInt16(dscheckdel.Tables[0].Rows[0]["checkFlag"]) > 0)
                    {
                        checkb.Disabled = true;
                        button1.Enabled = false;
                        button1.OnClientClick = null;
                        count = count + 1;
                    }
                    else
                    {
                        checkb.Disabled = false;
                        button1.Enabled = true;
                    }
                }
            }
        

            #region[Restore]

            if (lblIsDeleted != null)
            {
                if (lblIsDeleted.Text == "True")
                {
                    lblIsDeleted.Text = rm.GetString("Grid_True", ci);
                    // Builds a comma list of deleted ids without duplicates; wrapping it in commas
                    // stops partial matches, e.g. "3,12" checked for 2 tests ",3,12," for ",2,"
                    // and becomes "3,12,2".
                    if (hdnDeletedData.Value == string.Empty)
                    {
                        hdnDeletedData.Value = e.GetValue("id").ToString();
                    }
                    else if (("," + hdnDeletedData.Value + ",").Contains("," + e.GetValue("id").ToString() + ",") != true)
                    {
                        hdnDeletedData.Value = hdnDeletedData.Value + "," + e.GetValue("id").ToString();
                    }
                }

                else if ((lblIsDeleted.Text == "False"))
                {
                    lblIsDeleted.Text = rm.GetString("Grid_False", ci);
                }
            }


            #endregion


        }
    }

    /// <summary>
    /// CommandName carries the parent level id and CommandArgument the child id; both go to the
    /// modify page as "tid" and "chID".
    /// </summary>
    protected void EditLinkButton_Click(object sender, EventArgs e)
    {

        LinkButton EditLinkButton = sender as LinkButton;

        int oLvID =  Convert.ToInt32(EditLinkButton.CommandName);
        int lvId = Convert.ToInt32(EditLinkButton.CommandArgument);


        Response.Redirect("TA_UI_Master_LevelChildModify.aspx?tid=" + oLvID + " &chID= " + lvId);
    }

    /// <summary>
    /// Deletes a single row from its link, after storing its ids in the session for the redirect.
    /// </summary>
    protected void deleteLinkButton_Click(object sender, EventArgs e)
    {
        org_levelsEventData selectLevel = new org_levelsEventData();
        int levelid1;

        LinkButton lblTripbtnDelete = sender as LinkButton;
        Session["levelid"] = Convert.ToInt32(lblTripbtnDelete.CommandArgument);
        Session["orgLevelid"] = Convert.ToInt32(lblTripbtnDelete.CommandName);

        // The child id is read back as a 16-bit integer, so it must stay within that range.
        levelid1 = Convert.ToInt16(Session["levelid"]);
        DataSet dscheckdel = new DataSet();
        dscheckdel = selectLevel.CheckForDel(levelid1, "C", "");
        // No row or a null checkFlag means neither a delete nor a message.
        if (dscheckdel.Tables[0].Rows.Count > 0)
        {
            if (dscheckdel.Tables[0].Rows[0]["checkFlag"] != System.DBNull.Value)
            {
                if (Convert.ToInt16(dscheckdel.Tables[0].Rows[0]["checkFlag"]) > 0)
                {
                    string strClientScript2 = "";
                    strClientScript2 += "<script language='javascript'>";
                    // For a mapped row the alert is followed by history.go(-1), which returns the
                    // browser to the previous page.
                    strClientScript2 = strClientScript2 + "alert('" + rm.GetString("Alert_Cannot_Delete_this_Record_It_is_Already_mapped", ci) + "');history.go(-1)";
                    

                    strClientScript2 += "</script>";
                    Page.RegisterStartupScript("DelAlert1", strClientScript2);

                }
                else
                {
                    selectLevel.DelLevel(levelid1, "D","PermanentDelete");
                    string strMessage1 = rm.GetString("Alert_Leveldeletedsuccessfully", ci);

                    // After deleting, MessageWithRedirect shows the message and returns to this
                    // page with the stored level and child ids.
                    base.MessageWithRedirect(strMessage1, "TA_UI_Master_LevelDetails.aspx?tid=" + Session["orgLevelid"] + " &chID= " + Session["levelid"]);
                }
            }
        }
    }
}
