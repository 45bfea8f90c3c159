/*
 * Shows one punch type record, chosen by the PunchType_Id query string, and lets the user modify
 * it, soft-delete it, restore it or delete it permanently. Page_Load runs on every request,
 * postbacks included, before the button handlers. It sets up the shared resource manager and
 * culture, page captions, rights checks, stylesheets, the record id and the employee id, and the
 * click handlers depend on all of these. Button visibility is decided in three passes that only
 * narrow it: first UserRights, then the SuperAdmin check, then LoadDetails based on delete status.
 * Every action handler re-runs a reference or restore check before calling DeletePunchTypes with a
 * mode string, and then returns to the list page.
 */
using System;
using System.Data;
using System.Resources;
using System.Globalization;
using System.Threading;

public partial class Master_TA_UI_Master_PunchTypes_View : Base.BasePage
{
    #region Variable Declaration

    /// <summary>
    /// Data-access object shared by every step. It loads the record's details, counts references
    /// that block changes or deletion, and performs the three delete modes.
    /// </summary>
    PunchTypesEventdata objPunchTypesEventData = new PunchTypesEventdata();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objCommon = new cls_Common();
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Stays empty unless the session holds a group name. It is compared with "SuperAdmin" and is
    /// also passed to the details query.
    /// </summary>
    string gstrUserGroupName = string.Empty;
    /// <summary>
    /// Built from the session language in Page_Load and rebuilt in loadcss. Both must be set before
    /// any caption or message lookup.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;

    /// <summary>
    /// Read from the query string on every request, so postback handlers act on the same record. A
    /// missing parameter gives 0, and a non-numeric one throws FormatException.
    /// </summary>
    Int32 gintPunchTypeID;
    /// <summary>
    /// Comes from the session (0 when absent) and is passed to DeletePunchTypes alongside the
    /// delete mode.
    /// </summary>
    Int32 EmployeeID;

    #endregion

    #region Methods

	protected override void  Page_Load(object sender, EventArgs e)
    {
        GC.Collect();

        base.Page_Load(sender, e);
        String strSessionThemeName;
        strSessionThemeName = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language value is used as the resource base name, for example
        // "Resources.Resource_AR", which loadcss also checks to choose right-to-left styles.
        rm = new ResourceManager(strSessionThemeName, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        // Must come after rm is created, because LoadStrings reads every caption through it.
        LoadStrings(ci);
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);

        //--check user permissions-----------
        UserRights();
        // UserRights can redirect. Response.Redirect(string) ends the response, so the steps below
        // run only for users with view rights.
        loadcss();

        if (Session["UserGroupName"] != null)
        {
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        }

        gintPunchTypeID = Convert.ToInt32(Request.QueryString["PunchType_Id"]);

        // Returning false from the browser confirm dialog cancels the postback, so the server
        // handler runs only after the user agrees.
        btn_delete.Attributes.Add("OnClick", "javascript:return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')");
        btn_Restore.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
        btn_PermanentDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";

        // Overrides any visibility UserRights gave these controls. Only SuperAdmin sees the delete
        // status and the restore and permanent-delete buttons.
        if (gstrUserGroupName != "SuperAdmin")
        {
            lbl_DeleteStatus_Main.Visible = false;
            lbl_DeleteStatus.Visible = false;
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }

        // Runs after the rights and group checks so it can hide further buttons based on delete
        // status. It also runs on postbacks, before the click handlers.
        LoadDetails();        

        Int32 GetCount = 0;
        //check for reference checking

        GetCount = objPunchTypesEventData.CheckPunchTypes_Delete(gintPunchTypeID);
        // A positive count means the punch type is still referenced elsewhere, so modify and both
        // deletes are disabled. Restore is left untouched.
        if (GetCount > 0)
        {
            btn_Modify.Enabled = false;
            btn_delete.Enabled = false;
            btn_PermanentDelete.Enabled = false;
        }
        if (!IsPostBack)
        {
            // Menu setup is done only on the first load, not on postbacks.
            objCommon.menu("Device", "68");
        }
    }
    /// <summary>
    /// Checks references again on the server, since a disabled button alone does not guarantee the
    /// record can still be changed at click time.
    /// </summary>
    protected void btn_Modify_Click(object sender, EventArgs e)
    {
        Int32 GetCount = 0;
        //check for reference checking
        GetCount = objPunchTypesEventData.CheckPunchTypes_Delete(gintPunchTypeID);
        if (GetCount > 0)
        {
            Message(rm.GetString("Masters_PunchType_Cannot_Modified", ci));
            return;
        }
        // Passes the same id to the modify page through the same query-string parameter name.
        Response.Redirect("TA_UI_Master_PunchTypes_Modify.aspx?PunchType_Id=" + gintPunchTypeID);
    }

    /// <summary>
    /// Soft delete: uses the "TemporaryDelete" mode only when no references are counted, then shows
    /// a message and goes back to the list.
    /// </summary>
    protected void btn_delete_Click(object sender, EventArgs e)
    {
        int retVal = 0;

        //check for reference checking 
        retVal = objPunchTypesEventData.CheckPunchTypes_Delete(gintPunchTypeID);
        if (retVal > 0)
        {
            Message(rm.GetString("Masters_PunchType_Cannot_Delete", ci));
        }
        else
        {
            objPunchTypesEventData.DeletePunchTypes("TemporaryDelete", Convert.ToString(gintPunchTypeID), EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_PunchTypedeletedsuccessfully", ci),"TA_UI_Master_PunchTypes_List.aspx" );
        }
    }

    /// <summary>
    /// Restore uses its own check, CheckRestorePunchTypes, instead of the reference count used by
    /// the other actions. A positive result blocks the restore.
    /// </summary>
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        int retVal = 0;

        //check for reference checking 
        retVal = objPunchTypesEventData.CheckRestorePunchTypes(gintPunchTypeID);

        if (retVal > 0)
        {
            Message(rm.GetString("Message_Cannot_Restore", ci));
        }
        else
        {
            objPunchTypesEventData.DeletePunchTypes("Restore", Convert.ToString(gintPunchTypeID), EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_PunchTyperestoredsuccessfully",ci), "TA_UI_Master_PunchTypes_List.aspx" );
        }
    }

    /// <summary>
    /// Same reference gate as the soft delete, but calls the "PermanentDelete" mode. The success
    /// message is shared with the soft delete.
    /// </summary>
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        int retVal = 0;

        //check for reference checking 
        retVal = objPunchTypesEventData.CheckPunchTypes_Delete(gintPunchTypeID);
        if (retVal > 0)
        {
            Message(rm.GetString("Masters_PunchType_Cannot_Delete", ci));
        }
        else
        {
            objPunchTypesEventData.DeletePunchTypes("PermanentDelete", Convert.ToString(gintPunchTypeID), EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_PunchTypedeletedsuccessfully", ci),"TA_UI_Master_PunchTypes_List.aspx" );
        }
    }

    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_PunchTypes_List.aspx");
    }

    /// <summary>
    /// Reads only the first row of the first table. Each column is skipped when it is DBNull or
    /// empty, so its label keeps whatever text the markup gave it. A null DataSet leaves every
    /// label unchanged.
    /// </summary>
    private void LoadDetails()
    {
        DataSet ds_PunchTypeDetails = new DataSet();

        ds_PunchTypeDetails = objPunchTypesEventData.Select_PunchTypeDetailsById(gintPunchTypeID,gstrUserGroupName);

        if (ds_PunchTypeDetails != null)
        {
            if (ds_PunchTypeDetails.Tables[0].Rows.Count > 0)
            {
                if (ds_PunchTypeDetails.Tables[0].Rows[0]["Terminal_ReaderID"] != System.DBNull.Value)
                {
                    if (Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["Terminal_ReaderID"]) != string.Empty)
                    {
                        lbl_TerminalId.Text = Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["Terminal_ReaderID"]);
                    }
                }
                if (ds_PunchTypeDetails.Tables[0].Rows[0]["PunchType"] != System.DBNull.Value)
                {
                    if (Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["PunchType"]) != string.Empty)
                    {
                        // Keeps the raw stored value across postbacks, before it is replaced by
                        // localized display text.
                        ViewState["PunchType"] = Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["PunchType"]);
                        // Maps one of twelve stored English values to its localized text. Any
                        // other value leaves lbl_PunchType unchanged.
                        if (Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["PunchType"]) == "In")
                        {
                            lbl_PunchType.Text = rm.GetString("PunchType_In", ci);
                        }
                        else if (Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["PunchType"]) == "Out")
                        {
                            lbl_PunchType.Text = rm.GetString("PunchType_Out", ci);
                        }
                        else if (Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["PunchType"]) == "Shift In")
                        {
                            lbl_PunchType.Text = rm.GetString("PunchType_ShiftIn", ci);
                        }
                        else if (Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["PunchType"]) == "Shift Out")
                        {
                            lbl_PunchType.Text = rm.GetString("PunchType_ShiftOut", ci);
                        }
                        else if (Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["PunchType"]) == "Break In")
                        {
                            lbl_PunchType.Text = rm.GetString("PunchType_BreakIn", ci);
                        }
                        else if (Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["PunchType"]) == "Break Out")
                        {
                            lbl_PunchType.Text = rm.GetString("PunchType_BreakOut", ci);
                        }
                        else if (Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["PunchType"]) == "Lunch In")
                        {
                            lbl_PunchType.Text = rm.GetString("PunchType_LunchIn", ci);
                        }
                        else if (Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["PunchType"]) == "Lunch Out")
                        {
                            lbl_PunchType.Text = rm.GetString("PunchType_LunchOut", ci);
                        }
                        else if (Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["PunchType"]) == "In Duty")
                        {
                            lbl_PunchType.Text = rm.GetString("PunchType_InDuty", ci);
                        }
                        else if (Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["PunchType"]) == "Out Duty")
                        {
                            lbl_PunchType.Text = rm.GetString("PunchType_OutDuty", ci);
                        }

                        else if (Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["PunchType"]) == "Official In")
                        {
                            lbl_PunchType.Text = rm.GetString("PunchType_OfficialIn", ci);
                        }

                        else if (Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["PunchType"]) == "Official Out")
                        {
                            lbl_PunchType.Text = rm.GetString("PunchType_OfficialOut", ci);
                        }
                    }
                }
                if (ds_PunchTypeDetails.Tables[0].Rows[0]["Value"] != System.DBNull.Value)
                {
                    if (Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["Value"]) != string.Empty)
                    {
                        lbl_Value.Text = Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["Value"]);

                    }
                }
                if (ds_PunchTypeDetails.Tables[0].Rows[0]["IsDeleted"] != System.DBNull.Value)
                {
                    if (Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["IsDeleted"]) != string.Empty)
                    {
                        // The label holds the raw value first so the visibility checks below can
                        // test it before it is localized.
                        lbl_DeleteStatus.Text = Convert.ToString(ds_PunchTypeDetails.Tables[0].Rows[0]["IsDeleted"]);

                        // Accepts either the raw boolean text or its localized form. For example,
                        // IsDeleted = True hides Delete and keeps Restore, while False hides
                        // Restore and keeps Delete.
                        if (lbl_DeleteStatus.Text == "True" || lbl_DeleteStatus.Text == rm.GetString("Grid_True", ci))
                        {
                            btn_delete.Visible = false;
                        }
                        else if (lbl_DeleteStatus.Text == "False" || lbl_DeleteStatus.Text == rm.GetString("Grid_False", ci))
                        {
                            btn_Restore.Visible = false;
                        }
                        // Localizes the label after the visibility decision; a localized value
                        // already stored in the row is left as is.
                        if (lbl_DeleteStatus.Text == "True")
                        {
                            lbl_DeleteStatus.Text = rm.GetString("Grid_True", ci);
                        }
                        else if (lbl_DeleteStatus.Text == "False")
                        {
                            lbl_DeleteStatus.Text = rm.GetString("Grid_False", ci);
                        }
                    }
                }
            }
            // Disposed only inside the null check, after all reads from the row are done.
            ds_PunchTypeDetails.Dispose();
        }
    }

    /// <summary>
    /// The ci parameter shadows the field of the same name. Button captions get a leading space
    /// before the localized text.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {

        lbl_Header.Text = rm.GetString("PunchTypes_PunchTypesHeader", ci);
        lbl_TerminalId_Main.Text = rm.GetString("TerminalMaster_Terminal_Id", ci);
        lbl_PunchType_Main.Text = rm.GetString("PunchTypes_PunchTypes", ci);
        lbl_Value_Main.Text = rm.GetString("PunchTypes_Value", ci);
        lbl_DeleteStatus_Main.Text = rm.GetString("DeleteStatus", ci);

        // The leading space separates the caption from anything placed before it in the button.
        btn_Modify.Text = " " + rm.GetString("btn_Modify", ci);
        btn_delete.Text = " " + rm.GetString("btn_Delete", ci);
        btn_cancel.Text = " " + rm.GetString("btn_Back", ci);
        btn_Restore.Text = " " + rm.GetString("btn_Restore", ci);
        btn_PermanentDelete.Text = " " + rm.GetString("btn_PermanentDelete", ci);
    }

    /// <summary>
    /// Checks rights for menu id 68, the same id passed to objCommon.menu. With no rights row the
    /// user goes to MasterLandingPage. Without view rights (null or not 1) the user goes back to
    /// the list. Otherwise modify and delete rights of exactly 1 make the matching buttons visible.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(68, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)
            {
                Response.Redirect("TA_UI_Master_PunchTypes_List.aspx");
            }
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                btn_Modify.Visible = true;
            }
            else
            {
                btn_Modify.Visible = false;
            }
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                // One delete right controls all three delete-related buttons. Later checks in
                // Page_Load and LoadDetails may still hide some of them.
                btn_delete.Visible = true;
                btn_PermanentDelete.Visible = true;
                btn_Restore.Visible = true;
            }
            else
            {
                btn_delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
            }
        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    /// <summary>
    /// Rebuilds rm and ci from the session the same way Page_Load does, then sets the page's text
    /// direction from the "Direction" resource.
    /// </summary>
    private void loadcss()
    {
        String strSessionThemeName;
        strSessionThemeName = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strSessionThemeName, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        //Add Direction property to HtmlGenericControl Div

        htmlPunchType.Attributes.Add("dir", rm.GetString("Direction", ci));

        // Requires an exact match on the Arabic resource set to switch to the right-to-left
        // stylesheets. Any other value, including an empty session, gets the left-to-right set.
        // The fonts stylesheet is the same in both cases.
        if (strSessionThemeName == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
    }

    #endregion

}
