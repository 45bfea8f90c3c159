/*
 * Shows one state record, chosen by the ID query-string value, with its country, name and deleted
 * flag, and offers modify, soft delete, restore and permanent delete. Page_Load runs on every
 * request: it loads localized strings from the session language, checks rights, picks stylesheets,
 * then loads the record and hides or disables buttons by its deleted flag and by CountLookup. The
 * click handlers run after Page_Load on a postback and rely on the SID, CountryID, auEmpId, rm and
 * ci it set. Each handler repeats its guard check before writing, then redirects to the state
 * list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;
using BusinessAccessLayer.MasterPage;

public partial class Masters_TA_UI_Master_StateView :Base.BasePage
{

    /// <summary>
    /// Every read and write of state data goes through this object.
    /// </summary>
    GenericEventdata objgeneric = new GenericEventdata();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    string gstrUserGroupName = string.Empty;
    /// <summary>
    /// SID, CountryID and auEmpId are refilled in each Page_Load, so handlers always see values
    /// from the current request.
    /// </summary>
    int SID;
    int CountryID;
    int auEmpId;

    ResourceManager rm;
    CultureInfo ci;
   
    cls_Common objCommon = new cls_Common();

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strLan = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the session language value itself, such as
        // "Resources.Resource_AR", which loadcss checks.
        rm = new ResourceManager(strLan, System.Reflection.Assembly.Load("App_GlobalResources"));           
        ci = Thread.CurrentThread.CurrentCulture;

        LoadStrings(ci);
        // Session["EmpAutoID"] must be present; the id is passed to every delete and restore call.
        auEmpId = Convert.ToInt32(Session["EmpAutoID"].ToString());
     

        // UserRights may redirect before the record is loaded, and sets Modify and Delete
        // visibility from the stored rights.
        UserRights();
        loadcss();
        // A false result from the confirm dialog stops the postback, so the handler never runs.
        btn_Delete.Attributes.Add("onclick", "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')");
        btn_Restore.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
        btn_PermanentDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";
        // A missing ID converts to 0.
        SID = Convert.ToInt32(Request.QueryString["ID"]);

        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);

        // Only the exact group name "SuperAdmin" sees the deleted status, Restore and Permanent
        // Delete.
        if (gstrUserGroupName != "SuperAdmin")
        { 
            lbl_DeleteStatus_Main.Visible = false;
            lbl_DeleteStatus.Visible = false;
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }

        DataSet ds = new DataSet();
        ds = objgeneric.Getstate(SID, gstrUserGroupName);
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                lbl_Country.Text = ds.Tables[0].Rows[0]["country"].ToString();
                lbl_State.Text = ds.Tables[0].Rows[0]["state"].ToString();
                lbl_DeleteStatus.Text = ds.Tables[0].Rows[0]["Isdeleted"].ToString();
                // The country id is kept so that restore can check for a duplicate name in the
                // same country.
                CountryID = Convert.ToInt16(ds.Tables[0].Rows[0]["countryID"]);


                // Either the raw or the localized form is accepted. A deleted record hides Delete
                // and a live one hides Restore. This can only hide Delete further, never show it
                // after UserRights hid it.
                if (lbl_DeleteStatus.Text == "True" || lbl_DeleteStatus.Text == rm.GetString("Grid_True", ci))
                { btn_Delete.Visible = false; }
                else if (lbl_DeleteStatus.Text == "False" || lbl_DeleteStatus.Text == rm.GetString("Grid_False", ci) )
                { btn_Restore.Visible = false; }


                // The raw flag is swapped for its localized text only after the button checks
                // above have used it.
                if (lbl_DeleteStatus.Text == "True")
                { lbl_DeleteStatus.Text = rm.GetString("Grid_True", ci); }
                else if (lbl_DeleteStatus.Text == "False")
                { lbl_DeleteStatus.Text = rm.GetString("Grid_False", ci); }
            }
        }
        ds.Dispose();
        btn_Modify.Focus();

        // A positive count disables both delete buttons; the handlers check the same count again.
        int count = objgeneric.CountLookup(SID);
        if (count > 0)
        {
            btn_Delete.Enabled = false;
            btn_PermanentDelete.Enabled = false;
        }


        if (!IsPostBack)
        {
            // The menu is set up only on the first request, not on postbacks.
            objCommon.menu("EmployeeMaster", "226");
        }
    }
    protected void btn_Modify_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_StateModify.aspx?ID=" + SID);
    }
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // Checked again so the delete is refused if the count became positive after the page was
        // rendered.
        int count = objgeneric.CountLookup(SID);
        if (count > 0)
        {
            Message(rm.GetString("Master_State_Cannot_Delete", ci));

        }
        else
        {
            // This is the soft delete, which Restore later reverses; the acting employee id goes
            // with it.
            objgeneric.TemporaryDelete_lookupdata(SID.ToString(), auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Statedeletedsuccessfully", ci), "TA_UI_Master_StateList.aspx");
        }
        
    }
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_StateList.aspx");
    }
    protected void btn_Restore_Click(object sender, EventArgs e)
    { 
        // The name comes from lbl_State, which Page_Load refilled from the database on this
        // postback. A positive count blocks the restore.
        int count = objgeneric.CheckStateCityInsertUpdate("M", SID, lbl_State.Text, CountryID, 2);
        if (count > 0)
        {
            Message(rm.GetString("Message_Cannot_Restore", ci));

        }
        else
        {
            objgeneric.Restore_lookupdata(SID.ToString(), auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Staterestoredsuccessfully", ci), "TA_UI_Master_StateList.aspx");


        }
       
    }
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {

        // Uses the same guard as the soft delete, but the row is removed for good.
        int count = objgeneric.CountLookup(SID);
        if (count > 0)
        {
            Message(rm.GetString("Master_State_Cannot_Delete", ci));

        }
        else
        {
            objgeneric.PermanentDelete_lookupdata(SID.ToString(), auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Statedeletedsuccessfully", ci), "TA_UI_Master_StateList.aspx");

        }
       
    }

    /// <summary>
    /// The parameter holds the same culture as the ci field.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_CountryName.Text = rm.GetString("Country_Name", ci);
        lbl_StateName.Text = rm.GetString("State_Name", ci);
        lbl_HeaderState.Text = rm.GetString("Masters_Generic_State", ci);
        btn_Modify.Text = rm.GetString("btn_Modify", ci);
        // The two non-breaking spaces pad the button text.
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);        
        lbl_DeleteStatus_Main.Text = rm.GetString("DeleteStatus", ci);


    }

    private void UserRights()
    {
        // 226 is the same id that Page_Load passes to the menu.
        ds_Checkuser = objCheckUser.checkRights(226, Convert.ToInt32(Session["userGroup_Id"]), "");

        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A viewPrv that is null or anything but 1 sends the user back to the list.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)
            {
                Response.Redirect("TA_UI_Master_StateList.aspx");
            }

            // Modify appears only when modifyPrv is exactly 1; Delete follows the same rule using
            // deletePrv.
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
                btn_Delete.Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
            }

        }
        else
        {
            // With no rights row at all, the user is sent to the landing page instead.
            Response.Redirect("MasterLandingPage.aspx");

        }

    }
    private void loadcss()
    {
        string strLan = Convert.ToString(Session["Session_ActiveLanguage"]);
        // rm is rebuilt here from the same session language, so it matches what Page_Load built.
        rm = new ResourceManager(strLan, System.Reflection.Assembly.Load("App_GlobalResources"));
        CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        // The page direction comes from the "Direction" resource string.
        htmlState.Attributes.Add("dir", rm.GetString("Direction", ci));

        // Only the Arabic resource selects the right-to-left stylesheets. fonts.css is the same in
        // both branches.
        if (strLan == "Resources.Resource_AR")
        {
            //css file
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
        else
        {
            //css file
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }

    }
}
