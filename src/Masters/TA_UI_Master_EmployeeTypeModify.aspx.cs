/*
 * Lets a user with modify rights edit one employee type, chosen by the TypeID query string value:
 * its name and whether it has flexible timings. Page_Load sets up the ResourceManager and culture
 * first, because LoadStrings and the save handler both read those two fields. Every request then
 * checks rights and redirects users without them. Only the first request fills the form from
 * SelectType. Saving runs a duplicate-name check and then calls InsertUpdate in "U" mode before
 * sending the browser back to the list page.
 */
using System;
using System.Data;
using System.Web;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Reflection;


public partial class Masters_TA_UI_Master_EmployeeTypeModify : Base.BasePage
{
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objcls_Common = new cls_Common();
    DataSet ds_Checkuser = new DataSet();


    // Create a ResourceManager to retrieve the resource set for the specified Form
    private System.Resources.ResourceManager rm;
    private System.Globalization.CultureInfo ci;
    /// <summary>
    /// Holds the script block built on the first request; a new page object is created for each
    /// request, so it starts empty.
    /// </summary>
    private String strSetAlert = "";

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The culture and UI culture of the web page -------------------
        string culture = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The base name of the resource set is the session's active language string, so each
        // language reads its own set of localized texts.
        rm = new ResourceManager(culture, Assembly.Load("App_GlobalResources"));

        // Get the culture from the current thread
        ci = Thread.CurrentThread.CurrentCulture;
        // call to page content, assign the resource values
        LoadStrings(ci);
        //----------------------------------------------------------------
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Runs on postbacks too, so a user without rights is redirected before any data is loaded
        // or saved.
        UserRights();
        // The form is filled only on the first request, so that a postback does not overwrite what
        // the user has typed.
        if (!Page.IsPostBack)
        {

            objcls_Common.menu("EmployeeMaster", "95");
            if (Request.QueryString["TypeID"] != null)
            {
                int iType = Convert.ToInt32(Request.QueryString["TypeID"]);
                TypeEventData objTypeEventData = new TypeEventData();
                DataSet dsET = new DataSet();
                dsET = objTypeEventData.SelectType(iType);
                // If the dataset is missing, has no tables or rows, or the name is null, the form
                // stays empty.
                if (dsET != null)
                {
                    if (dsET.Tables.Count > 0)
                    {
                        if (dsET.Tables[0].Rows.Count > 0)
                        {
                            if (dsET.Tables[0].Rows[0]["TypeName"] != DBNull.Value)
                            {
                                txtType.Text = Convert.ToString(dsET.Tables[0].Rows[0]["TypeName"]);
                                // The select-all script for txtType is registered below only when
                                // a name was loaded.
                                string strScript = objcls_Common.SelectAll(txtType);
                                // Exactly one of the two radio buttons ends up checked, following
                                // the stored IsFlexible value.
                                if (Convert.ToBoolean(dsET.Tables[0].Rows[0]["IsFlexible"]) == true)
                                {
                                    rbtnFlexibleYes.Checked = true;
                                }
                                else
                                {
                                    rbtnFlexibleNo.Checked = true;
                                }
                                Page.RegisterStartupScript("SelectScript", strScript);
                            }
                        }
                    }
                }
            }
            strSetAlert = strSetAlert + "<script language='javascript'>";
            // Passes the localized maximum-length message to the client-side function MaxLengthh.
            strSetAlert = strSetAlert + "MaxLengthh('" + rm .GetString ("Alert_MaximumLengthis", ci)+ "');";
             
            strSetAlert = strSetAlert + "</script>";
            this.Page.RegisterStartupScript("MaxLengthh", strSetAlert);
        }
    }
    private void UserRights()
    {
        // Asks for the "modifyPrv" right of module 95 for the session's user group; an empty first
        // table means the right is absent.
        ds_Checkuser = objCheckUser.checkRights(95, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    protected void btn_save_Click(object sender, EventArgs e)
    {
        // Without a TypeID the button does nothing.
        if (Request.QueryString["TypeID"] != null)
        {
            int iTypeID = Convert.ToInt32(Request.QueryString["TypeID"]);
            // Single quotes are doubled, so O'Neil becomes O''Neil. The same escaped text goes to
            // the duplicate check and to InsertUpdate.
            string strCategory = Convert.ToString(txtType.Text.Trim().Replace("'", "''"));
            bool isFLexible = false;
            if (rbtnFlexibleYes.Checked == true)
            {
                isFLexible = true;
            }

            DataSet dsEventType = new DataSet();
            TypeEventData objTypeEventData = new TypeEventData();
            // Any row returned for "U" mode with this TypeID means the name is already in use, and
            // the record is not saved.
            dsEventType = objTypeEventData.CheckDuplicate("U", strCategory, iTypeID);
            if (dsEventType.Tables.Count > 0)
            {
                if (dsEventType.Tables[0].Rows.Count > 0)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm .GetString ("Alert_EmployeeTypealreadyexists", ci)+ "');", true);

                }
                else
                {
                    objTypeEventData.InsertUpdate("U", txtType.Text.Trim().Replace("'", "''"), Convert.ToString(Session["EmpAutoID"]), iTypeID, isFLexible);

                    String strCloseScript = "";
                    strCloseScript = strCloseScript + "<script language='javascript'>";
                    strCloseScript = strCloseScript + "alert('" + rm .GetString ("Alert_EmployeeTypemodifiedsuccessfully", ci)+ "');";
                    strCloseScript = strCloseScript + "location.replace('TA_UI_Master_EmployeeTypelist.aspx');";
                    strCloseScript = strCloseScript + "</script>";
                    // addScriptTags is false because the string already wraps itself in script
                    // tags. The alert shows first, and then location.replace loads the list page.
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strCloseScript, false);
                }
            }
        }
    }

    /// <summary>
    /// Called on every request, so labels stay localized after postbacks; the button captions get
    /// two non-breaking spaces in front.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Type.Text =rm .GetString ("Master_Type", ci);
        lbl_Header.Text = rm.GetString("Master_Type", ci); 
        lbl_IndicatesMandatoryFields .Text =rm .GetString ("IndicatesMandatoryFields", ci);
         
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
         
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        RequiredFieldValidator3.ErrorMessage = rm.GetString("Validator_EnterType", ci);
        lblFlexibleTimings.Text = rm.GetString("FlexibleTimings", ci);
        rbtnFlexibleYes.Text = rm.GetString("Yes", ci);
        // The "No" option takes its text from the Grid_False resource key.
        rbtnFlexibleNo.Text = rm.GetString("Grid_False", ci);
    }
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Leaves for the list page without saving anything.
        Response.Redirect("TA_UI_Master_EmployeeTypelist.aspx");
    }
}
