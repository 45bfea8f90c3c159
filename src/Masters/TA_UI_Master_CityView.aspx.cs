/*
 * Shows one city record, chosen by the ID query string, with its country, state and delete status,
 * and offers modify, soft delete, restore, permanent delete and back actions. Page_Load runs on
 * every request. It loads localized strings, applies the group's rights through UserRights, picks
 * LTR or RTL stylesheets, then reloads the record and narrows button visibility by group and
 * delete status. Deletion is disabled when CountLookup returns more than zero. Because each
 * postback reruns Page_Load before its click handler, the handlers rely on the CID, StateId,
 * auEmpId, rm and ci fields that Page_Load sets.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessAccessLayer;
using System.Resources;
using System.Threading;
using System.Data;
using System.Reflection;
using System.Globalization;

public partial class Masters_TA_UI_Master_CityView : Base.BasePage
{

    /// <summary>
    /// Serves the record read, the lookup count, and the delete and restore calls.
    /// </summary>
    GenericEventdata objgeneric = new GenericEventdata();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet(); cls_Common objcommon = new cls_Common();
    string gstrUserGroupName = string.Empty;

    /// <summary>
    /// Set on every load and reused by the click handlers for messages; loadcss rebuilds it for the
    /// same language.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci = null;

    /// <summary>
    /// CID comes from the query string, and a missing ID gives 0. StateId comes from the loaded row
    /// and feeds the restore check. auEmpId comes from session and is passed to every delete and
    /// restore call.
    /// </summary>
    int CID;
    int StateId;
    int auEmpId; 

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strActiveLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        // Requires EmpAutoID in session, because calling ToString on a missing value throws.
        auEmpId = Convert.ToInt32(Session["EmpAutoID"].ToString());
        // UserRights must run before the later checks. It may redirect away, and it can make
        // restore and delete buttons visible, which the later group and status checks can only
        // hide again.
        UserRights();
        loadcss();

       
        // Returning false from confirm cancels the postback, so the server handler never runs.
        btn_Delete.Attributes.Add("onclick", "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')");
        CID = Convert.ToInt32(Request.QueryString["ID"]);
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        DataSet ds;
        int LookUpCount;
        // Runs after UserRights, so a non-SuperAdmin never sees restore, permanent delete or the
        // status, even with delete rights.
        if (gstrUserGroupName != "SuperAdmin")
        {
            lbl_DeleteStatus_Main.Visible = false;
            lbl_DeleteStatus.Visible = false;
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }

        ds = new DataSet();
        // The group name goes to Getcity along with the ID. With no table or no row, the labels
        // keep their defaults.
        ds = objgeneric.Getcity(CID, gstrUserGroupName);
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                lbl_Country.Text = ds.Tables[0].Rows[0]["country"].ToString();
                lbl_State.Text = ds.Tables[0].Rows[0]["state"].ToString();
                lbl_City.Text = ds.Tables[0].Rows[0]["city"].ToString();
                lbl_DeleteStatus.Text = ds.Tables[0].Rows[0]["Isdeleted"].ToString();
                // A stateID outside the Int16 range throws OverflowException.
                StateId = Convert.ToInt16(ds.Tables[0].Rows[0]["stateID"]);
                // The status may arrive as the raw "True"/"False" or as the localized text. For
                // example, "True" hides Delete, while "False" hides Restore.
                if (lbl_DeleteStatus.Text == "True" || lbl_DeleteStatus.Text == rm.GetString("Grid_True", ci))
                {
                    btn_Delete.Visible = false;
                }
                else if (lbl_DeleteStatus.Text == "False" || lbl_DeleteStatus.Text == rm.GetString("Grid_False", ci))
                {
                    btn_Restore.Visible = false;
                }
                // Replaces the raw boolean text with its localized form only after visibility has
                // been decided from it.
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

        ds.Dispose();
        btn_Modify.Focus();

        
        if (!IsPostBack)
        {
            btn_Restore.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
            btn_PermanentDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";
            // 227 is the same form number that UserRights checks.
            objcommon.menu("EmployeeMaster", "227");
        }

        // Runs on every request and disables the buttons rather than hiding them, so they stay on
        // screen but inactive.
        LookUpCount = objgeneric.CountLookup(CID);
        if (LookUpCount > 0)
        {
            btn_Delete.Enabled = false;
            btn_PermanentDelete.Enabled = false;
        }
    }

    protected void btn_Modify_Click(object sender, EventArgs e)
    { 
        Response.Redirect("TA_UI_Master_CityModify.aspx?ID=" + CID);
    }

    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // The count is checked again at click time before anything is deleted.
        int count = objgeneric.CountLookup(CID);
        if (count > 0)
        {
            Message(rm.GetString("Master_City_Cannot_Delete", ci));
        }
        else
        {
            // Marks the record deleted. Restore reverses this, while PermanentDelete_lookupdata is
            // used for removal.
            objgeneric.TemporaryDelete_lookupdata(CID.ToString(), auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Citydeletedsuccessfully", ci), "TA_UI_Master_CityList.aspx");
        }
       


    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {

        Response.Redirect("TA_UI_Master_CityList.aspx");

    }

    protected void btn_Restore_Click(object sender, EventArgs e)
    {

        // Passes the city name shown on this request and the StateId read in Page_Load. Any result
        // above zero blocks the restore.
        int StateCityStatus = objgeneric.CheckStateCityInsertUpdate("M", CID, lbl_City.Text, StateId, 3);

        if (StateCityStatus > 0)
        {
            Message(rm.GetString("Message_Cannot_Restore", ci));
        }
        else
        {
            objgeneric.Restore_lookupdata(CID.ToString(), auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Cityrestoredsuccessfully", ci), "TA_UI_Master_CityList.aspx");
        }
    
    }

    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        int count = objgeneric.CountLookup(CID);
        if (count > 0)
        {
            Message(rm.GetString("Master_City_Cannot_Delete", ci));
        }
        else
        {
            // Guarded by the same count check as the soft delete.
            objgeneric.PermanentDelete_lookupdata(CID.ToString(), auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Citydeletedsuccessfully", ci), "TA_UI_Master_CityList.aspx");
        }
      


    }

    /// <summary>
    /// Buttons other than Modify get two non-breaking spaces before their text.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_CountryName.Text = rm.GetString("Country_Name", ci);
        lbl_StateName.Text = rm.GetString("State_Name", ci);
        lbl_CityName.Text = rm.GetString("City_Name", ci);
        lbl_HeaderCity.Text = rm.GetString("Masters_Generic_City", ci);
        btn_Modify.Text = rm.GetString("btn_Modify", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
        lbl_DeleteStatus_Main.Text = rm.GetString("DeleteStatus", ci);
    }

    /* To find the Usergroup permitted form rights*/
    private void UserRights()
    {
        // If no rights row exists for the group, the user goes to the landing page, not to the
        // list.
        ds_Checkuser = objCheckUser.checkRights(227, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A null or non-1 viewPrv sends the user back to the city list. Response.Redirect ends
            // the response, so the later checks do not run.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != System.DBNull.Value)
            {
                if (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)
                {
                    Response.Redirect("TA_UI_Master_CityList.aspx");
                }
            }
            else
            {
                Response.Redirect("TA_UI_Master_CityList.aspx");
            }
            // A null modifyPrv hides Modify in the same way as a 0.
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value)
            {
                if (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
                {
                    btn_Modify.Visible = true;
                }
                else
                {
                    btn_Modify.Visible = false;
                }
            }
            else
            {
                btn_Modify.Visible = false;
            }
            // One deletePrv value controls Delete, PermanentDelete and Restore together.
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value)
            {
                if (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
                {
                    btn_Delete.Visible = true;
                    btn_PermanentDelete.Visible = true;
                    btn_Restore.Visible = true;
                }
                else
                {
                    btn_Delete.Visible = false;
                    btn_PermanentDelete.Visible = false;
                    btn_Restore.Visible = false;
                }
            }
            else
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
            }

        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
        // for setting css based on ActiveLanguage
    private void loadcss()
    {
        // To set the Language
        string strActiveLanguage =Convert.ToString(Session["Session_ActiveLanguage"]);

        rm = new ResourceManager(strActiveLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        CultureInfo CI = System.Threading.Thread.CurrentThread.CurrentCulture;
        // The page's text direction comes from the resource named Direction in the active
        // language.
        htmlCity.Attributes.Add("dir", rm.GetString("Direction", CI));

        // To set the Css style
        
        // For Arabic Language
        if (strActiveLanguage == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";    
        }
            // for English Language
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
    }



}
