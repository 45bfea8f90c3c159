/*
 * Adds an employee type under a category ID taken from the query string. On every request, the
 * page loads localized text from a resource set named in the session, applies it to the controls,
 * and redirects users who lack add rights. On first load only, it attaches a validate-and-confirm
 * handler to the save button and registers a max-length alert script. Saving runs a duplicate
 * check first and inserts only when the check returns a table with no rows.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Data.SqlClient;
using BusinessAccessLayer;
using System.Data;
using System.Configuration;

public partial class Masters_TA_UI_Master_EmployeeTypeAdd : Base.BasePage
{
    #region class declaration section

    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    cls_Common objcommon = new cls_Common();

    /// <summary>
    /// Built in Page_Load on every request, so LoadStrings and the save handler can rely on it
    /// being set.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    #endregion                     

    #region Stylesheet
    string strSetAlert;

    #endregion

    protected override void Page_Load(Object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strPath = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the session's active language, so this must run before
        // LoadStrings reads any text.
        rm = new ResourceManager(strPath, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // This runs on postbacks too, so a user without rights is redirected even when posting a
        // save.
        UserRights();               
        txtType.Focus();       
        if (!IsPostBack)
        {
            // The postback happens only when client validation passes and the user confirms;
            // otherwise false cancels it.
            btn_save.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');" + "return false;";
            //************Setting Max length for fields********************//
            strSetAlert = "<script language='javascript'>";
            strSetAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert += "</script>";
            this.Page.RegisterStartupScript("MaxLengthh", strSetAlert);
            //************************************************************//

            objcommon.menu("EmployeeMaster", "95");
        }
    }

    #region Userdefined Function
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(95, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        // An empty first table means no add right for this group.
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion                   
    
    #region Buttton Click Event

    protected void btn_save_Click(object sender, EventArgs e)
    {       
        int CatID = 0;
        // A missing CatID parameter is a null string, which converts to 0.
        CatID = Convert.ToInt32(Request.QueryString["CatID"]);
        // Quotes are doubled before use, and the insert below applies the same trim and replace,
        // so the check and the insert see identical text.
        string type = Convert.ToString(txtType.Text.Trim().Replace("'", "''"));
        DataSet ds = new DataSet();
        TypeEventData objType = new TypeEventData();
        // Stays false unless the Yes button is checked, so selecting No or neither gives false.
        Boolean IsFlexible = false;
        if (rbtnFlexibleYes.Checked)
        {
             IsFlexible  = true;
        } 
        ds = objType.CheckDuplicate("I", type, CatID);

        // If the check returns no tables, nothing is saved and no message appears.
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_EmployeeTypealreadyexists", ci) + "');", true);
                return;
            }
            else
            {
                objType.InsertUpdate("I", txtType.Text.Trim().Replace("'", "''"), Convert.ToString(Session["EmpAutoID"]), CatID, IsFlexible);
                string strExe;
                strExe = "";
                strExe += "<script language='javascript'>";
                strExe = strExe + "alert('" + rm.GetString("Alert_EmployeeTypesavedsuccessfully", ci) + "');";
                strExe += "location.replace('TA_UI_Master_EmployeeTypelist.aspx');";
                strExe += "</script>";
                // The last argument is false because strExe already contains its own script tags.
                // The alert shows, then location.replace loads the list page.
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strExe, false);

            }
        }
    }

   

    #endregion

    #region user defined function
    private void LoadStrings(CultureInfo ci)
    {
                
        //labels                 
        lbl_Type.Text = rm.GetString("Master_Type", ci);
        lbl_Header.Text = rm.GetString("Master_Type", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        //buttons
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        lblFlexibleTimings.Text = rm.GetString("FlexibleTimings", ci);
        rbtnFlexibleYes.Text = rm.GetString("Yes", ci);
        rbtnFlexibleNo.Text = rm.GetString("Grid_False", ci);

        RequiredFieldValidator3.ErrorMessage = rm.GetString("Validator_EnterType", ci);
    }
 
    #endregion
    /// <summary>
    /// Leaves for the list page without saving anything.
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_EmployeeTypelist.aspx");
    }
 
    
}
