/*
 * Displays one religion record, chosen by the ReligionId query string, as read-only labels, and
 * offers buttons to open the modify page, soft-delete, permanently delete, or go back to the list.
 * Every request localizes the captions through a ResourceManager named by the session language,
 * checks screen 229 rights, picks right-to-left or left-to-right stylesheets and hides status and
 * permanent delete from non-SuperAdmin groups. The record itself is loaded only on the first
 * request, while the reference count is checked on every request to disable both delete buttons.
 * Both delete handlers check references again before they change data.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Web.SessionState;
using DataAccessLayer;
using Microsoft.ApplicationBlocks.Data;
using BusinessAccessLayer;
using Administration;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;

public class Masters_TA_UI_Master_ReligionModify : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region Controls

    protected HtmlLink stylebootstrap;
    protected HtmlLink stylefontawesome;
    protected HtmlLink styleAdminLTE;
    protected HtmlLink stylecustom;
    protected HtmlLink stylefonts;
    protected HtmlHead Head1;
    protected Label lbl_Religion;
    protected Label lbl_Religionname;
    protected Label lbl_Des;
    protected Label lbl_ReligionDescription;
    protected Label lbl_Status;
    protected Label lbl_RecordStatus;
    protected Label lbl_Header;
    protected Button btn_Modify;
    protected Button btn_Delete;
    protected Button btn_PermanentDelete;
    protected Button btn_Cancel;
    protected HtmlForm form1;
    protected HtmlGenericControl htmlReligin;
    #endregion

    #region Variable Defination

    /// <summary>
    /// Shared by Page_Load and both delete handlers: CheckReligionReferance decides whether
    /// deleting is allowed, and the delete methods receive the id as text.
    /// </summary>
    private BusinessAccessLayer.ReligionMaster objReligion = new ReligionMaster();
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    private cls_Common objCommon = new cls_Common();
    DataSet ds_Checkuser = new DataSet();
    DataSet ds_Religion = new DataSet();
    string gstrUserGroupName = string.Empty;
    /// <summary>
    /// Filled from the session on every load and passed to both delete calls as the acting
    /// employee.
    /// </summary>
    private int EmployeeID = 0;
    
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Parsed from the query string on every request, postbacks included, because page fields start
    /// fresh on each request.
    /// </summary>
    int gintReligionId;
    #endregion

    #region Properties

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    #endregion

    #region Events
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        String ActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session must hold EmpAutoID, and the query string must hold ReligionId, both as
        // integer text, for the load to proceed.
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"].ToString());
        rm = new ResourceManager(ActiveLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);

        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
       
        // UserRights runs before the SuperAdmin check below, so permanent delete stays hidden for
        // other groups even when they hold delete rights.
        UserRights();
        loadcss();
        gintReligionId = Convert.ToInt32(Request.QueryString["ReligionId"].ToString());

        
        if (gstrUserGroupName != "SuperAdmin")
        {

            lbl_Status.Visible = false;
            lbl_RecordStatus.Visible = false;
            btn_PermanentDelete.Visible = false;

        }
        if (!IsPostBack)
        {
            LoadReligionType(gintReligionId);
            // The localized text is placed inside a JavaScript confirm; returning false from
            // OnClientClick stops the postback.
            btn_Delete.OnClientClick = "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')";
            btn_PermanentDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";
            objCommon.menu("EmployeeMaster", "229");
        }
        btn_Modify.Focus();
        // Runs on every request, so a record referenced elsewhere keeps its delete buttons visible
        // but disabled.
        int intCount;
        intCount = objReligion.CheckReligionReferance(gintReligionId);
        if (intCount > 0)
        {
            btn_Delete.Enabled = false;
            btn_PermanentDelete.Enabled = false;
        }
    }

    #region OtherFunction
    /// <summary>
    /// Needs rm to be set first, which Page_Load does before calling it.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("EmployeeMaster_Religion", ci);
        lbl_Religion.Text = rm.GetString("EmployeeMaster_Religion", ci);
        lbl_Des.Text = rm.GetString("Caption_ReligionName", ci);
        lbl_Status.Text = rm.GetString("DeleteStatus", ci);
       

        btn_Modify.Text = rm.GetString("btn_Modify", ci);
        // The prefixed non-breaking spaces add room between the button text and whatever precedes
        // it.
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text  = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
    }

    private void UserRights()
    {
       
        ds_Checkuser = objCheckUser.checkRights(229, Convert.ToInt32(Session["userGroup_Id"]), "");
        // With no rights row for this user group and screen 229, the user is sent to the landing
        // page instead.
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A null viewPrv is treated as allowed; only a non-null value other than 1 sends the
            // user back to the list.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"])) != 1)
            {
                Response.Redirect("TA_UI_Master_ReligionList.aspx");
            }

            // Here a null value hides the button, so modify rights must be exactly 1.
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"])) == 1)
            {
                btn_Modify.Visible = true;
            }
            else
            {
                btn_Modify.Visible = false;
            }

            // One privilege controls both soft and permanent delete buttons.
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"])) == 1)
            {
                btn_Delete.Visible = true;
                btn_PermanentDelete.Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
            }
        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    /// <summary>
    /// Builds its own ResourceManager and culture from the session, the same way Page_Load does,
    /// and sets the page direction from the Direction resource string.
    /// </summary>
    private void loadcss()
    {
        System.Globalization.CultureInfo _Culture;
        String ActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(ActiveLanguage, Assembly.Load("App_GlobalResources"));
        _Culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        htmlReligin.Attributes.Add("dir", rm.GetString("Direction", _Culture));

        // Only this exact language key selects the RTL sheets; every other value falls back to
        // LTR, and the fonts sheet is the same in both.
        if (ActiveLanguage == "Resources.Resource_AR")
        {
            // RTL style css sheets
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
        else
        {
            // LTR style css sheets
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
    }
   /// <summary>
   /// Passes the user group name along with the id, and does nothing when no row comes back,
   /// leaving the labels empty.
   /// </summary>
   private void LoadReligionType(int Religionid)
    {
        ds_Religion = objReligion.SelectReligionDetailsById(Religionid, gstrUserGroupName);
        if (ds_Religion.Tables[0].Rows.Count > 0)
        {

            lbl_Religionname.Text = ds_Religion.Tables[0].Rows[0]["Name"].ToString();
            lbl_ReligionDescription.Text = ds_Religion.Tables[0].Rows[0]["Description"].ToString();
            lbl_RecordStatus.Text = ds_Religion.Tables[0].Rows[0]["IsDeleted"].ToString();

            // Matches either the raw "True" or its localized form, so an already soft-deleted
            // record never offers soft delete again.
            if (lbl_RecordStatus.Text == "True" || lbl_RecordStatus.Text == rm.GetString("Grid_True", ci))
            {
                btn_Delete.Visible = false;

            }
            // Converts the raw boolean text into localized Grid_True or Grid_False text for
            // display; any other value is shown as read.
            if (lbl_RecordStatus.Text == "True")
            {
                lbl_RecordStatus.Text = rm.GetString("Grid_True", ci);

            }
            else if (lbl_RecordStatus.Text == "False")
            {
                lbl_RecordStatus.Text = rm.GetString("Grid_False", ci);

            }
        }
    }
   #endregion

    protected void btn_Modify_Click(object sender, EventArgs e)
    {
        // The modify page receives the id under the parameter name Id, not ReligionId.
        Response.Redirect("TA_UI_Master_ReligionModify.aspx?Id=" + gintReligionId);
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {

        Response.Redirect("TA_UI_Master_ReligionList.aspx");
    }

    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        int intCount;
        // Checked again at click time, since references may have been added after the page was
        // rendered.
        intCount = objReligion.CheckReligionReferance(gintReligionId);
        // A count above zero shows a message, zero deletes and redirects; a negative count does
        // nothing.
        if (intCount > 0)
        {
            Message(rm.GetString("Alert_Cannot_Delete_this_Record_It_is_Already_mapped", ci));
        }
        else if (intCount == 0)
        {
            // After the soft delete, MessageWithRedirect shows the success text and returns to the
            // list page.
            objReligion.Delete_ReligionTypes(Convert.ToString(gintReligionId), EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_Religiondeletedsuccessfully", ci), "TA_UI_Master_ReligionList.aspx");
        }
    }

    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        int intCount;
        intCount = objReligion.CheckReligionReferance(gintReligionId);
        // Only a count of exactly zero allows the permanent delete; any other count, negative
        // included, shows the mapped-record message.
        if (intCount == 0)
        {
            objReligion.PermanentDeletereligionTypes(Convert.ToString(gintReligionId), EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_Religiondeletedsuccessfully", ci), "TA_UI_Master_ReligionList.aspx");
        }
        else
        {
            Message(rm.GetString("Alert_Cannot_Delete_this_Record_It_is_Already_mapped", ci));
        }
    }
   #endregion
}
