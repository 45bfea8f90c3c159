/*
 * Code-behind for a shift list page that shows shifts in a DevExpress grid, searches them by
 * company, shift or short name, and deletes or restores selected shifts. Page_Load builds the
 * ResourceManager and culture that every handler later reads for captions and alerts, applies the
 * rights from UserRights, and then overrides button and column visibility by user group. The bulk
 * actions read a comma-separated id list from hdnSelectRow, check every id with a ShiftEvenData
 * dependency call, and act only when no id is blocked. While the grid renders, the row-created
 * handler localizes cells, disables selection for blocked shifts, collects deleted ids into
 * hdnDeletedData and writes the shift time text.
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
using System.Reflection;
using System.Threading;
using DevExpress.Web;
using DevExpress.Web.Data; 
using Base;

/// <summary>
/// Page class for the shift list; it requires session state because language, grid CSS, time
/// format, user group and employee id all come from Session.
/// </summary>
public class Masters_TA_UI_MasterShiftDetails : BasePage, System.Web.SessionState.IRequiresSessionState
{

    #region "Page Controls"

    protected System.Web.UI.WebControls.Label lbl_HeaderShift;
    protected System.Web.UI.WebControls.SiteMapPath site;
    protected System.Web.UI.WebControls.Label lblDataView;
    protected System.Web.UI.HtmlControls.HtmlGenericControl iframePopup;
    protected System.Web.UI.WebControls.Label lbl_Error;
    protected System.Web.UI.WebControls.Label lblSearchCompany;
    protected System.Web.UI.WebControls.DropDownList ddlCompany;
    protected System.Web.UI.WebControls.Label lblSearchShift;
    protected System.Web.UI.WebControls.DropDownList ddlShift;
    protected System.Web.UI.WebControls.Label lblShortName;
    protected System.Web.UI.WebControls.TextBox txtSearchShort;
    protected System.Web.UI.WebControls.Button btnSearch;
    protected System.Web.UI.WebControls.Button btn_Clear;
    protected System.Web.UI.WebControls.HiddenField hdnSelectRow;
    protected System.Web.UI.WebControls.HiddenField hdnGetAllid;
    protected ASPxGridView GridView1;
    protected System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
    protected System.Web.UI.WebControls.LinkButton btn_Add;
    protected System.Web.UI.WebControls.LinkButton btn_Delete;
    protected System.Web.UI.WebControls.Button btn_Restore;
    protected System.Web.UI.WebControls.HiddenField hdnDeletedData;
    protected System.Web.UI.WebControls.LinkButton btn_PermanentDelete;

    #endregion

    #region "Class Declaration and intialization"

    /// <summary>
    /// Only used for its commaStringToArray call, which turns the hidden selection value into an
    /// array of id strings.
    /// </summary>
    LeaveEventData objLeave = new LeaveEventData();
    cls_Common objCommon = new cls_Common(); 
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// The single-row delete uses this instance for its dependency check and the separate obj field
    /// below for the delete call itself.
    /// </summary>
    ShiftEvenData obj_Shift = new ShiftEvenData();
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            // Casts the request's profile to the default profile type.
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            // Casts the running application object to the site's global application class.
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }  
    /// <summary>
    /// Filled by UserRights on each load; row 0 holds the add, delete, modify and view flags.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    ShiftEvenData obj = new ShiftEvenData();
    string gstrUserGroupName = string.Empty;
    string strScript = string.Empty; 

    #endregion


    #region Declarations
    /// <summary>
    /// Both stay at their default values until Page_Load sets them, so any handler that looks up a
    /// message depends on Page_Load having already run in the same request.
    /// </summary>
    System.Resources.ResourceManager rm = default(System.Resources.ResourceManager); 
    System.Globalization.CultureInfo ci = default(System.Globalization.CultureInfo); 
    string source_Language;  
    /// <summary>
    /// Overwritten for each data row in GridView1_HtmlRowCreated.
    /// </summary>
    int ShiftId;  
    /// <summary>
    /// Set from Session["EmpAutoID"] on every load and passed as the last argument to the delete
    /// and restore calls; a missing session value converts to 0.
    /// </summary>
    int auEmpId;
    #endregion

    #region "Page Load & intialization"
    /// <summary>
    /// Page is loaded while initialized..
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    /// All PostBack will happen here..
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page load runs first, before any session value on this page is read.
        base.Page_Load(sender, e);

        // The grid stylesheet path comes from session; a missing entry converts to an empty
        // string.
        GridView1.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        string script;
       
        if (Page.IsPostBack == false)
        {
            // Runs only on the first request; the same number 19 is the first argument to
            // checkRights in UserRights.
            objCommon.menu("ShiftMaster", "19");
        }
        
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the active language held in session, loaded from the
        // App_GlobalResources assembly and rebuilt on every request.
        rm = new System.Resources.ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        this.site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        script = "";
        script += "<script language='javascript'>";
        // Passes five localized alert texts, in a fixed order, as quoted string arguments to the
        // client-side RestoreAlert function, which runs at page startup.
        script += "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci)
        + "','" + rm.GetString("Alert_Areyousuretorestore", ci)+ "','" + rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci)+ "','"
        + rm.GetString("Alert_Selectdatatorestore", ci) + "','" + rm.GetString("Alert_Nodeletedrecordsavailable", ci)
        + "');";
        script += "</script>";
        Page.RegisterStartupScript("RestoreAlert", script);
        
        /// Get Employee Id                      
        auEmpId = Convert.ToInt32(Session["EmpAutoID"]);
        /// getting gstrUserGroupName from side menu
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        // UserRights runs before the group check below, so the SuperAdmin branch has the last word
        // on the three action buttons and on column 5. For example, a non-SuperAdmin group whose
        // delete flag is 1 still ends with the permanent delete button hidden.
        UserRights();
        btn_Add.Focus();
        //When Page Load focus on the first control.
        if(!Page.IsPostBack)
        {
            btn_Add.Focus();
            btn_Add.Style.Add("outline", "none");
        }

        // The match is exact and case-sensitive. Only SuperAdmin sees the permanent delete button
        // and the company column 5; the soft delete and restore buttons stay hidden for every
        // group.
        if (gstrUserGroupName == "SuperAdmin")
        {
            btn_Restore.Visible = false;
            btn_Delete.Visible = false;
            btn_PermanentDelete.Visible = true;
            GridView1.Columns[5].Visible = true;
            
        }
        else
        {
            btn_Delete.Visible = false;
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
            GridView1.Columns[5].Visible = false;
            
        }
    }
    #endregion

    #region "Add Button Intialization"
    /// <summary>
    /// Get into the page "ta_ui_master_shiftadd.aspx to add the data about the Shift"
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    /// This Page contains when you Click includes page is redirected on Add Shift.
    protected void btn_Add_Click(object sender, EventArgs e)
    {
        // Opens the separate page where a new shift is added.
        Response.Redirect("TA_UI_Master_ShiftAdd.aspx");
    }
    #endregion

    #region"Delete Function Button"
    /// <summary>
    /// Function - "Delete Button Functionality"
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // The selection comes from hdnSelectRow as a comma-separated list of shift ids.
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            // Each element is converted with Convert.ToInt32 inside the loop, so a non-numeric
            // element throws a FormatException.
            string[] arrayid = objLeave.commaStringToArray(hdnSelectRow.Value);
            string id = "";
            int count;
            int blnBlacklist;
            for (count = 0; count < arrayid.Length; count++)
            {
                blnBlacklist = obj.CheckShift_Delete(Convert.ToInt32(arrayid[count]));
                // The action is all-or-nothing: one id with a positive dependency count shows the
                // cannot-delete message, clears the selection and returns before anything is
                // deleted.
                if (blnBlacklist > 0)
                {
                    Message(rm.GetString("Master_Shift_Cannot_delete", ci));
                    hdnSelectRow.Value = "";
                    return;
                }
                else if (id == "")
                {
                    id = Convert.ToString(arrayid[count]);
                }
                else
                {
                    // Rebuilds the list only from ids that passed the check. For example, a
                    // selection of 4,7,9 with all three clear ends as "4,7,9".
                    id = id + "," + Convert.ToString(arrayid[count]);
                }
            }
            // Sends the whole id list in one call with the mode "TemporaryDelete", then shows a
            // success message and reloads this page.
            obj.DeleteShiftAll(id, "TemporaryDelete", auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Shiftdeletedsuccessfully", ci), "TA_UI_Master_ShiftDetails.aspx");
        }
        else
        {
            // With nothing selected, the DeletionRecordAlert text is shown through a startup
            // script.
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }
    #endregion

    #region "Permanent Delete Button Function"
    /// <summary>
    /// Function - "Permanent Delete Function "
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        // Same selection handling as btn_Delete_Click, but every id must pass the dependency check
        // before anything is deleted.
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            string[] arrayid = objLeave.commaStringToArray(hdnSelectRow.Value);
            string id = "";
            int count;
            int blnBlacklist;
            for (count = 0; count < arrayid.Length; count++)
            {
                blnBlacklist = obj.CheckShift_Delete(Convert.ToInt32(arrayid[count]));
                if (blnBlacklist > 0)
                {
                    Message(rm.GetString("Master_Shift_Cannot_delete", ci));
                    hdnSelectRow.Value = "";
                    return;
                }
                else if (id == "")
                {
                    id = Convert.ToString(arrayid[count]);
                }
                else
                {
                    id = id + "," + Convert.ToString(arrayid[count]);
                }
            }
            // Differs from the soft delete only in the data call and its "PermanentDelete" mode.
            obj.PermanentDeleteShiftAll(id, "PermanentDelete", auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Shiftdeletedsuccessfully", ci), "TA_UI_Master_ShiftDetails.aspx");
        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }
    #endregion

    #region"Restore Button Event"
    /// <summary>
    /// Function - "Restore Button"
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        // Restore uses the same all-or-nothing selection loop as delete, but blocks on
        // CheckShift_Restore.
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            string[] arrayid = objLeave.commaStringToArray(hdnSelectRow.Value);
            string id = "";
            int count;
            int blnBlacklist;
            for (count = 0; count < arrayid.Length; count++)
            {
                blnBlacklist = obj.CheckShift_Restore(Convert.ToInt32(arrayid[count]));
                if (blnBlacklist > 0)
                {
                    Message(rm.GetString("Message_Cannot_Restore", ci));
                    hdnSelectRow.Value = "";
                    // The grid is rebound before returning so it reflects current data after the
                    // failed restore.
                    GridView1.DataBind();
                    return;
                }
                else if (id == "")
                {
                    id = Convert.ToString(arrayid[count]);
                }
                else
                {
                    id = id + "," + Convert.ToString(arrayid[count]);
                }
            }
            // The mode "Restore" goes with the full id list; success reloads this page.
            obj.RestoreShiftAll(id, "Restore", auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Shiftrestoredsuccessfully", ci), "TA_UI_Master_ShiftDetails.aspx");
        }
        else
        {
            // The empty-selection alert reuses the deletion alert text and the DelAlert1 script
            // key.
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }
    #endregion

    #region"Clear Button Event"
    /// <summary>
    /// Function - "Clear ALL Dropdown and Grid"
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Clear_Click(object sender, EventArgs e)
    {
        // Resets the shift dropdown to a single "-Select-" entry with value 0, so the shift
        // selection is cleared along with the company.
        ddlShift.Items.Clear();
        System.Web.UI.WebControls.ListItem listItem = new System.Web.UI.WebControls.ListItem();
        listItem.Text = "-Select-";
        listItem.Value = "0";
        ddlShift.Items.Insert(0, listItem);
        ddlCompany.SelectedIndex = 0;
        ddlShift.SelectedIndex = 0;
        // Points the grid back at ObjectDataSource1 and returns to page 0, so the full unfiltered
        // list is shown again.
        GridView1.DataSourceID = ObjectDataSource1.ID;
        GridView1.Visible = true;
        GridView1.PageIndex = 0;
        txtSearchShort.Text = "";
    }
    #endregion

    #region"Search Button Event"
    /// <summary>
    /// Function - "Search Button"
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Index 0 is the placeholder entry and leaves companyId at 0; any other entry's value must
        // be an integer.
        int companyId = 0;
        if (ddlCompany.SelectedIndex != 0)
            companyId = Convert.ToInt32(ddlCompany.SelectedValue);
        string shortName = txtSearchShort.Text.Trim();
        // The grid is hidden; the search result is only checked for rows, and an empty first table
        // raises the shift-not-found alert.
        GridView1.Visible = false;
        ShiftEvenData od = new ShiftEvenData();
        DataSet ds = new DataSet();
        ds = od.SearchShiftByShortName(shortName, companyId);
        // A null DataSet skips every alert; a non-null one must contain at least one table or
        // Tables[0] throws.
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
            }
            else
            {
                string strconfirm = "alert('" + rm.GetString("Alert_ShiftnotFound", ci) + "');";
                ClientScript.RegisterStartupScript(GetType(), "alertBox", strconfirm, true);
            }
        }



    }
    #endregion

    #region "Validations And Controlls Loading"
    /// <summary>
    /// Sets captions and button texts from the resource manager and culture that Page_Load has just
    /// built.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {

        lbl_HeaderShift.Text = rm.GetString("Masters_Shift_ShiftTiming", ci);
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add",ci);
        btn_Delete.Text = rm.GetString("btn_Delete", ci);
        // The permanent delete button reuses the btn_Delete text and keeps two leading
        // non-breaking spaces, like the add button.
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        lblDataView.Text = rm.GetString("lblDataView", ci);
        btn_Restore.Text = rm.GetString("btn_Restore", ci);
        // Captions are set by column index, so they depend on the column order in the page markup.
        GridView1.Columns[2].Caption = rm.GetString("ShiftTiming_ShiftName", ci);
        GridView1.Columns[3].Caption = rm.GetString("Shift_Time", ci);
        GridView1.Columns[5].Caption = rm.GetString("EntranceMaster_Company", ci);
        GridView1.Columns[4].Caption = rm.GetString("ShiftTiming_ShiftShortName", ci);
        lblDataView.Text = rm.GetString("lblDataView", ci);
    }
     #endregion

    #region "Dropdown Changed Events"

    #region "Company Dropdown Change"
    /// <summary>
    /// Function - "Dropdown Company Change"
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlCompany_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A company change hides the grid and clears the short-name filter before the shift
        // dropdown is rebuilt.
        GridView1.Visible = false;
        txtSearchShort.Text = "";
        if (ddlCompany.SelectedIndex != 0)
        {
            int companyId = 0;
            companyId = Convert.ToInt32(ddlCompany.SelectedValue);
            ShiftEvenData od = new ShiftEvenData();
            DataSet ds = new DataSet();
            // The shift list is cleared only after this call returns, so a null result leaves the
            // dropdown with just the Select entry added at the end.
            ds = od.SelectShiftByCompany(companyId);
            ddlShift.Items.Clear();
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        System.Web.UI.WebControls.ListItem listItem = new System.Web.UI.WebControls.ListItem();
                        // Each entry shows as short name, dash, full name, with Shift_Id as its
                        // value. A row with short name N and name Night reads "N - Night".
                        listItem.Text = Convert.ToString(ds.Tables[0].Rows[i]["Shift_ShortName"]) + " - " + Convert.ToString(ds.Tables[0].Rows[i]["Shift_Name"]);
                        listItem.Value = Convert.ToString(ds.Tables[0].Rows[i]["Shift_Id"]);
                        ddlShift.Items.Add(listItem);
                    }
                    DataSet dsNoShift = new DataSet();
                    // A second search with shift id 0 for the same company decides whether the
                    // not-found alert also appears when the dropdown did get entries.
                    dsNoShift = od.SearchShift(0, companyId);
                    if (dsNoShift != null)
                    {
                        if (dsNoShift.Tables[0].Rows.Count > 0)
                        {
                        }
                        else
                        {
                            string strconfirm = "alert('" + rm.GetString("Alert_ShiftnotFound", ci) + "');";
                            ClientScript.RegisterStartupScript(GetType(), "alertBox", strconfirm, true);
                        }
                    }

                }
                else
                {

                    string strconfirm = "alert('" + rm.GetString("Alert_ShiftnotFound", ci) + "');";
                    ClientScript.RegisterStartupScript(GetType(), "alertBox", strconfirm, true);
                }
            }


            // The localized Select entry with value 0 goes at index 0 in every case, so
            // SelectedIndex 0 always means no shift chosen.
            System.Web.UI.WebControls.ListItem listItem1 = new System.Web.UI.WebControls.ListItem();
            listItem1.Text = rm.GetString("Select", ci);
            listItem1.Value = "0";
            ddlShift.Items.Insert(0, listItem1);
        }
        else
        {



            // With the placeholder company chosen, the shift list drops to a literal "-Select-"
            // entry.
            ddlShift.Items.Clear();
            System.Web.UI.WebControls.ListItem listItem = new System.Web.UI.WebControls.ListItem();
            listItem.Text = "-Select-";
            listItem.Value = "0";
            ddlShift.Items.Insert(0, listItem);

        }
        
    }
    #endregion


    #region "Shift Dropdown Change"
    /// <summary>
    /// Function - "Dropdown Shift Change"
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlShift_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A local ShiftEvenData shadows the field of the same name inside this handler.
        ShiftEvenData obj = new ShiftEvenData();
        DataSet ds = new DataSet(); 
        int shiftId = 0;
        txtSearchShort.Text = "";
        int companyId = 0;
        // Reads the company value even when the placeholder is selected, so the search runs with
        // company 0 in that case.
        companyId = Convert.ToInt32(ddlCompany.SelectedValue);
        // A real shift searches by shift and company and hides the grid. The placeholder searches
        // with shift id 0 and leaves the grid as it is.
        if (ddlShift.SelectedIndex != 0)
        {
            shiftId = Convert.ToInt32(ddlShift.SelectedValue);
            GridView1.Visible = false;
            ds = obj.SearchShift(shiftId, companyId);
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                }
                else
                {
                    string strconfirm = "alert('" + rm.GetString("Alert_ShiftnotFound", ci) + "');";
                    ClientScript.RegisterStartupScript(GetType(), "alertBox", strconfirm, true);
                    
                }
            }
        }
        else
        {
            // Only the row count is checked; an empty first table shows the shift-not-found alert.
            ds = obj.SearchShift(shiftId, companyId);
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                }
                else
                {
                    string strconfirm = "alert('" + rm.GetString("Alert_ShiftnotFound", ci) + "');";
                    ClientScript.RegisterStartupScript(GetType(), "alertBox", strconfirm, true);
                }
            }
        }

    }
    #endregion

    #endregion
    /// <summary>
    /// Function - "User Authorisation"
    /// </summary>
    private void UserRights()
    {
        // Asks for the rights of the user group in session for the number 19; row 0 of the first
        // table is read as the flags.
        ds_Checkuser = objCheckUser.checkRights(19, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A flag grants access only when it is non-null and converts to exactly 1; DBNull or
            // any other number hides the control.
            if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1))
            {
                btn_Add.Visible = true;
            }
            else
            {
                btn_Add.Visible = false;
            }

            // The delete flag controls the permanent delete button and grid columns 0 and 8; soft
            // delete and restore stay hidden either way.
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1))
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = true;
                btn_Restore.Visible = false;
                GridView1.Columns[0].Visible = true;
                GridView1.Columns[8].Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;

                btn_Restore.Visible = false;
                GridView1.Columns[0].Visible = false;
                GridView1.Columns[8].Visible = false;
            }

            // The modify flag shows or hides grid column 7.
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1))
            {
                GridView1.Columns[7].Visible = true;
            }
            else
            {
                GridView1.Columns[7].Visible = false;

            }

            // The view flag shows or hides grid column 6.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1))
            {
                GridView1.Columns[6].Visible = true;
            }
            else
            {
                GridView1.Columns[6].Visible = false;

            }


        }
        else
        {
            // With no rights row, the user goes to the landing page; Response.Redirect ends the
            // response here, so the rest of Page_Load does not run.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #region"HTML ROW CREATED FOR GRIDVIEW1"
    /// <summary>
    /// Function - "Row Created Event"
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        base.Page_Load(sender, e);

        // Only data rows are processed; header, footer and other row types pass through unchanged.
        if (e.RowType == GridViewRowType.Data)
        {
            // Index of the cell that gets the shift time text; it drops to 1 when the row has no
            // chkSelect checkbox.
            int cnttype = 2;
            //Language:
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            // Rebuilds the resource manager and culture from session the same way Page_Load does.
            rm = new System.Resources.ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            Label lblShiftName = (GridView1.FindRowCellTemplateControl(e.VisibleIndex, null, "lbl_ShiftName") as Label);
            // The stored text "No Shift" is replaced with its localized caption in both the name
            // and short-name cells.
            if (lblShiftName.Text == "No Shift")
            {
                lblShiftName.Text = rm.GetString("Caption_NoShift", ci);
            }
            Label lblShortName =(GridView1.FindRowCellTemplateControl(e.VisibleIndex, null, "lblShortName") as Label);

            if(Convert.ToString(lblShortName.Text)=="No Shift")
            {
                lblShortName.Text = rm.GetString("Caption_NoShift", ci);
            }
            Label lblIsDeleted =(GridView1.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted") as Label);
            if (lblIsDeleted != null)
            {
                // Deleted rows turn red whether the label still holds the raw "True" or already
                // holds the localized Grid_True text.
                if (lblIsDeleted.Text == "True" || lblIsDeleted.Text == rm.GetString("Grid_True", ci))
                {
                    lblIsDeleted.ForeColor =System.Drawing.Color.Red;
                }
            }


            HtmlInputCheckBox CheckBox =(GridView1.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect") as HtmlInputCheckBox);

            LinkButton lblDelete =(GridView1.FindRowCellTemplateControl(e.VisibleIndex, null, "btnDelete") as LinkButton);
            if (CheckBox != null)
            {
                ///Checking Dependant Tables

                ShiftId =System.Convert.ToInt16(e.GetValue("Shift_Id"));
                // ShiftId comes from Convert.ToInt16, so an id above 32767 throws an
                // OverflowException.
                int blnBlacklist = obj.CheckShift_Delete(ShiftId);
                // A shift with dependent records gets a disabled checkbox and a disabled delete
                // link with no client click script, so it cannot be chosen for deletion.
                if (blnBlacklist > 0)
                {
                    CheckBox.Disabled = true;
                    lblDelete.Enabled = false;
                    lblDelete.OnClientClick = null;
                }
                else
                {
                    CheckBox.Disabled =false;
                    lblDelete.Enabled = true;
                }
            }
            else
            {
                // With no checkbox in the row, the time text goes into cell 1 instead of cell 2.
                cnttype = 1;
            }


            if (lblIsDeleted != null)
            {
                // Raw "True" is localized, and the row's id is appended to hdnDeletedData so the
                // client script can tell deleted rows apart.
                if (lblIsDeleted.Text == "True")
                {
                    lblIsDeleted.Text = rm.GetString("Grid_True", ci);

                    /// Add DeletedRecord To hdnDeletedData Hidden Field
                    if (hdnDeletedData.Value == string.Empty)
                    {
                        hdnDeletedData.Value =System.Convert.ToString(e.GetValue("Shift_Id"));
                    }
                    else
                    {
                        // Appends only ids not already in the list. For example, with "3", id 5
                        // makes "3,5" and a later id 3 leaves it unchanged.
                        if (Array.IndexOf(hdnDeletedData.Value.Split(','), System.Convert.ToString(e.GetValue("Shift_Id"))) < 0)
                        {
                            hdnDeletedData.Value = hdnDeletedData.Value + "," + Convert.ToString(e.GetValue("Shift_Id"));
                        }
                    }

                }
                else if (lblIsDeleted.Text == "False")
                {
                    lblIsDeleted.Text = rm.GetString("Grid_False", ci);
                }
            }

            /// Shift Timing
            DateTime StartDT =System.Convert.ToDateTime(e.GetValue("shiftstart"));
            DateTime EndDT =System.Convert.ToDateTime(e.GetValue("shiftend"));
            // Both times use the session's time format string. With a format of "HH:mm", a 09:00
            // to 18:00 shift reads "09:00 TO 18:00"; a missing format falls back to DateTime's
            // general format.
            string Shifttime =StartDT.ToString(Convert.ToString(Session["MTimeFormat"])) + " TO " + EndDT.ToString(Convert.ToString(Session["MTimeFormat"]));
            // The cell text is set directly and replaces any content that cell had.
            e.Row.Cells[cnttype].Text = Shifttime;
            e.Row.Cells[cnttype].Style.Add("color", "#5D5D5D");

        }
    }
    #endregion

    #region"EDIT LINK BUTTON"
    /// <summary>
    /// Function - "Link Button functionality to edit"
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void EditLinkButton_Click(object sender, EventArgs e)
    {
        // The link's CommandName carries the shift id, which is passed to the modify page as the
        // SID query value; a non-numeric value throws a FormatException.
        LinkButton btnEdit = sender as LinkButton;
        int id = System.Convert.ToInt32(btnEdit.CommandName);
        Response.Redirect("TA_UI_Master_ShiftModify.aspx?SID="+id+"");

    }
    /// <summary>
    /// Row-level permanent delete for the single shift id held in the clicked link's CommandName.
    /// </summary>
    protected void btn_delete_Click_1(object sender, EventArgs e)
    {
        cls_Master_Transportation obj_Bank = new cls_Master_Transportation();
        LinkButton btnEdit = sender as LinkButton;
        int id = Convert.ToInt32(btnEdit.CommandName);
        // The same dependency check as the bulk actions; a positive count shows the cannot-delete
        // message and leaves the data unchanged.
        int blnBlacklist = obj_Shift.CheckShift_Delete(id);
        if (blnBlacklist > 0)
        {
            Message(rm.GetString("Master_Shift_Cannot_delete", ci));
        }
        else
        {

            // The single id goes to the bulk permanent delete call as a one-item list, followed by
            // a success message and a reload of this page.
            obj.PermanentDeleteShiftAll(System.Convert.ToString(id), "PermanentDelete", auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Shiftdeletedsuccessfully", ci), "TA_UI_Master_ShiftDetails.aspx");
        }
    }
    #endregion

    
}
