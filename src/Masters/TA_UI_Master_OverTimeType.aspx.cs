/*
 * Shows the overtime types in a DevExpress grid and lets the user add, edit, delete, restore or
 * permanently delete them. Every request rebuilds the localized resources, button and column
 * captions, the restore alert script and the rights-based visibility. The bulk buttons read a
 * comma-separated list of IDs from a hidden field and call the OverTimeCodeEventData method once
 * per ID. Each handler then shows an alert and reloads the page. While grid rows are created, the
 * deleted flag and the category are translated, and the IDs of deleted rows are gathered into a
 * second hidden field.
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
using System.Globalization;
using System.Resources;
using System.Reflection;
using DevExpress.Web;

public partial class Masters_TA_UI_Master_OverTimeType : Base.BasePage
{
    #region Varaible Declaration

        GenericEventdata objGeneric = new GenericEventdata();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();

    string gstrUserGroupName = string.Empty;

    /// <summary>
    /// Used for the bulk soft delete and for the single-row permanent delete from the grid link.
    /// </summary>
    OverTimeCodeEventData objClass = new OverTimeCodeEventData();
    /// <summary>
    /// In this page it serves only to split the hidden-field ID list with commaStringToArray.
    /// </summary>
    LeaveEventData objLeave = new LeaveEventData();
    /// <summary>
    /// Shared by the empty-selection branches of the three bulk handlers. Page_Load declares a
    /// local of the same name that hides this field.
    /// </summary>
    string strScript = string.Empty;
    cls_Common objCommon = new cls_Common();
    #region
    /// <summary>
    /// rm, ci and auEmpId are set in Page_Load on every request, including postbacks, because the
    /// click handlers run after Page_Load and read them.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    int auEmpId;
    string source_Language;
    #endregion
    #endregion

    #region Events

        /// <summary>
        /// CheckPages and the menu call run only on the first GET. Language, script, rights and
        /// button visibility are reapplied on every postback.
        /// </summary>
        protected override void Page_Load(object sender, EventArgs e)
        {
            base.Page_Load(sender, e);
            gv.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
            string strScript;
            if (!Page.IsPostBack)
            {
                CheckPages(0);
                objCommon.menu("Others", "100");
            }

            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            // The resource base name is the active language string held in session, loaded from
            // the App_GlobalResources assembly.
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
            LoadStrings(ci);

            strScript = "";
            strScript += "<script language='javascript'>";
            // Passes five localized messages to RestoreAlert as single-quoted JavaScript string
            // arguments, in a fixed order.
            strScript += "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci) + "','" 
                                          + rm.GetString("Alert_Areyousuretorestore", ci) + "','" 
                                          + rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) + "','"
                                          + rm.GetString("Alert_Selectdatatorestore", ci) + "','" 
                                          + rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "');";
            strScript += "</script>";
            Page.RegisterStartupScript("RestoreAlert", strScript);

            // If the session has no EmpAutoID entry, the ToString call throws, so the page cannot
            // load without it.
            auEmpId = Convert.ToInt32(Session["EmpAutoID"].ToString());

            // UserRights runs before the block below, so the SuperAdmin check decides the final
            // visibility of btn_PermanentDelete whatever deletePrv says. btn_Restore ends up
            // hidden in both branches.
            UserRights();

            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);

            if (gstrUserGroupName == "SuperAdmin") //If Login User is SuperAdmin Then Permanent Delete Button Will Be Visible Only
            {
                btn_Restore.Visible = false;

                btn_PermanentDelete.Visible = true;
            }
            else
            {
                btn_Restore.Visible = false;
                btn_PermanentDelete.Visible = false;
            }
            btn_add.Focus();
        }
    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_OverTimeTypeAdd.aspx");
    }
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // Stops a postback from a delete button that UserRights hid because deletePrv is missing.
        if (!btn_Delete.Visible)
            return;
        // hdnSelectRow holds OtTypeID values separated by commas. For example, "3,7" calls
        // DeleteOtType(3, auEmpId) and then DeleteOtType(7, auEmpId). A non-numeric entry makes
        // Convert.ToInt32 throw partway through, after the earlier IDs are already processed.
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
             string[] str = objLeave.commaStringToArray(hdnSelectRow.Value);
             for (int i = 0; i < str.Length; i++)
             {
                 objClass.DeleteOtType(Convert.ToInt32(str[i]), auEmpId);
             }
            // location.replace reloads the list without adding a history entry, so the grid shows
            // the changed rows.
            string strAlert = "alert('" + rm.GetString("Alert_OverTimetypedeletedsuccessfully", ci) + "');location.replace('TA_UI_Master_OverTimeType.aspx');";
            ClientScript.RegisterStartupScript(GetType(), "alertBox", strAlert, true);
        }
        else
        {
            // When nothing is selected, the script is written with its own script tags through the
            // older Page.RegisterStartupScript overload.
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }
    /// <summary>
    /// Same flow as the bulk delete, but each selected ID goes to RestoreOtType on a new
    /// OverTimeCodeEventData instance.
    /// </summary>
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
           string[] str = objLeave.commaStringToArray(hdnSelectRow.Value);
           OverTimeCodeEventData objClasss = new OverTimeCodeEventData();
            for (int i = 0; i < str.Length; i++)
            {
               
                objClasss.RestoreOtType(Convert.ToInt32(str[i]), auEmpId);
            }
            string strAlert = "alert('" + rm.GetString("Alert_OverTimetyperestoredsuccessfully", ci) + "');location.replace('TA_UI_Master_OverTimeType.aspx');";
            ClientScript.RegisterStartupScript(GetType(), "alertBox", strAlert, true);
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

    /// <summary>
    /// Same flow again, using PremanentDeleteOtType. It reuses the ordinary "deleted successfully"
    /// message.
    /// </summary>
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            string[] str = objLeave.commaStringToArray(hdnSelectRow.Value);
            OverTimeCodeEventData objClasss = new OverTimeCodeEventData();
            for (int i = 0; i < str.Length; i++)
            {
               objClasss.PremanentDeleteOtType(Convert.ToInt32(str[i]), auEmpId);
            }
            string strAlert = "alert('" + rm.GetString("Alert_OverTimetypedeletedsuccessfully", ci) + "');location.replace('TA_UI_Master_OverTimeType.aspx');";
            ClientScript.RegisterStartupScript(GetType(), "alertBox", strAlert, true);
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
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {

    }
    #endregion

    #region Methods

        /// <summary>
        /// Each button caption starts with two non-breaking spaces, and both delete buttons get the
        /// same btn_Delete text. Captions are set by fixed column index, so reordering the grid
        /// columns in markup would put these captions on the wrong columns.
        /// </summary>
        private void LoadStrings(CultureInfo ci)
        {
            lbl_Header.Text = rm.GetString("OverTimeType", ci);
            btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);

            btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
            btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
            btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
            btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);

            gv.Columns[2].Caption = rm.GetString("Master_OverTimeType", ci);
            gv.Columns[3].Caption = rm.GetString("OverTimeCategory", ci);
            gv.Columns[4].Caption = rm.GetString("EntranceMaster_Company", ci);
        }
        /// <summary>
        /// Checks rights for page 100, the same ID passed to objCommon.menu, for the session's user
        /// group. Only the first row of the first table counts. A privilege is granted only when
        /// its column is non-null and equal to 1. Columns 0 and 6 follow deletePrv, column 5
        /// follows modifyPrv and column 4 follows viewPrv.
        /// </summary>
        private void UserRights()
        {

            ds_Checkuser = objCheckUser.checkRights(100, Convert.ToInt32(Session["userGroup_Id"]), "");
            if (ds_Checkuser.Tables[0].Rows.Count > 0)
            {
                if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
                    btn_add.Visible = true;
                else
                    btn_add.Visible = false;

                if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
                {
                    btn_PermanentDelete.Visible = true;
                    btn_Delete.Visible = true;
                    gv.Columns[0].Visible = true;
                    gv.Columns[6].Visible = true;
                }
                else
                {
                    btn_PermanentDelete.Visible = false;
                    btn_Delete.Visible = false;
                    gv.Columns[0].Visible = false;
                    gv.Columns[6].Visible = false;
                }
                if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
                    gv.Columns[5].Visible = true;
                else
                    gv.Columns[5].Visible = false;
                if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
                    gv.Columns[4].Visible = true;
                else
                    gv.Columns[4].Visible = false;

            }
            else
                Response.Redirect("MasterLandingPage.aspx");
        }
        #endregion

    /// <summary>
    /// Acts only on data rows. It rebuilds rm and ci from session itself instead of relying on the
    /// values set in Page_Load.
    /// </summary>
    protected void gv_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == GridViewRowType.Data)
        {
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            Label lbl = (Label)gv.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted");
            if (lbl != null)
            {
                // The label holds the raw boolean text, which is swapped for localized text.
                // Deleted rows also add their OtTypeID to hdnDeletedData as a comma-separated
                // list, such as "4" and then "4,9".
                if (lbl.Text == "True")
                {
                    lbl.Text = rm.GetString("Grid_True", ci);
                    if (hdnDeletedData.Value == string.Empty)
                    {
                        hdnDeletedData.Value = e.GetValue("OtTypeID").ToString();
                    }
                    else
                    {
                        // Keeps an ID from being appended again when the same row is created more
                        // than once in a request.
                        if (!hdnDeletedData.Value.Contains(e.GetValue("OtTypeID").ToString()))
                        {
                            hdnDeletedData.Value = hdnDeletedData.Value + "," + e.GetValue("OtTypeID").ToString();
                        }

                    }
                }
                else if (lbl.Text == "False")
                {
                    lbl.Text = rm.GetString("Grid_False", ci);
                }

            }

            // Expects every data row to have an lblOtCat label. Only the three stored category
            // names are translated, and any other value is left as it is.
            Label lblOt = (Label)gv.FindRowCellTemplateControl(e.VisibleIndex, null, "lblOtCat");
            if (lblOt.Text.Trim() == "WorkingDay")
            {
                lblOt.Text = rm.GetString("OverTimeType_WorkingDay", ci);
            }
            else if (lblOt.Text.Trim() == "WeeklyOff")
            {
                lblOt.Text = rm.GetString("ShiftSetting_WeeklyOff", ci);
            }
            else if (lblOt.Text.Trim() == "Holiday")
            {
                lblOt.Text = rm.GetString("Masters_Holidays_Holidays", ci);
            }
        }
    }


    /// <summary>
    /// The link's CommandName carries the OtTypeID, which goes to the modify page as the Id query
    /// value.
    /// </summary>
    protected void EditLinkButton_Click(object sender, EventArgs e)
    {
        LinkButton lnkModify = ((LinkButton)sender);
        int id = Convert.ToInt32(lnkModify.CommandName);
        Response.Redirect("TA_UI_Master_OverTimeTypeModify.aspx?Id=" + id);
    }
    /// <summary>
    /// Permanently deletes the single row whose ID is in the link's CommandName. It relies on
    /// auEmpId and rm having been set by Page_Load earlier in the same request.
    /// </summary>
    protected void btn_delete_Click_1(object sender, EventArgs e)
    {
        LinkButton lnkremove = ((LinkButton)sender);
        int id= Convert.ToInt32(lnkremove.CommandName);

            objClass.PremanentDeleteOtType(Convert.ToInt32(id), auEmpId);
            string strAlert = "alert('" + rm.GetString("Alert_OverTimetypedeletedsuccessfully", ci) + "');location.replace('TA_UI_Master_OverTimeType.aspx');";
            ClientScript.RegisterStartupScript(GetType(), "alertBox", strAlert, true);
        
    }
}
