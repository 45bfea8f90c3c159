/*
 * Lets a user edit one existing overtime type: its name, company and category. Every request first
 * loads localized text from the resource set named by the session's active language and checks the
 * user's rights. The first request also fills the company list and the form from the record whose
 * Id is in the query string. Saving runs a duplicate check, then updates the record and sends the
 * browser back to the list page. The resource manager and culture set in Page_Load are used later
 * by the click handlers, which run after Load in the page lifecycle.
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
using System.Threading;
using System.Reflection;

public class Masters_TA_UI_Master_OverTimeTypeModify : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected Label lbl_Header;
    protected SiteMapPath site;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lblCompany;
    protected DropDownList ddlCompany;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected Label lbl_OtCat;
    protected DropDownList ddlOt;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected Label lbl_OverTimeType;
    protected TextBox txt_OverTimeType;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected LinkButton btn_add;
    protected LinkButton btn_Cancel;
    protected ValidationSummary ValidationSummary1;

    private ResourceManager rm;
    private CultureInfo ci;
    private cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Collects the startup script text; it is appended to only on the first request.
    /// </summary>
    private string strSetAlert = "";

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        #region Initialise and Loadstrings

        string strActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session's active language string is the resource base name, looked up in the
        // App_GlobalResources assembly.
        rm = new ResourceManager(strActiveLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);

        #endregion

        // Runs on postbacks too, so a user without rights is redirected before any save can
        // happen.
        UserRights();

        ddlCompany.Focus();


        if (!IsPostBack)
        {
            // If client validation fails, the click returns false and no postback happens. If it
            // passes, the page posts back only when the user confirms.
            btn_add.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');return false;";
            // Stays 0 when no Id is given; a non-numeric Id makes Convert.ToInt32 throw.
            int Id = 0;

            if (Request.QueryString["Id"] != null)
            {
                Id = Convert.ToInt32(Request.QueryString["Id"]);               
            }

            // Must come before the record is read, because setting ddlCompany.SelectedValue needs
            // the matching item to already be in the list.
            CompanyBinding();
            OverTimeCodeEventData otType = new OverTimeCodeEventData();
            DataSet ds = new DataSet();
            ds = otType.SelectOtTypeByID(Id, "No", "", "", Convert.ToInt16(Session["parentLevelId"]));
            
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["OtType"] != DBNull.Value)
                {
                    txt_OverTimeType.Text = Convert.ToString(ds.Tables[0].Rows[0]["OtType"]);
                }

                // A CompanyID of 0 or null leaves the list on its current selection.
                if (ds.Tables[0].Rows[0]["CompanyID"] != DBNull.Value && Convert.ToInt32(ds.Tables[0].Rows[0]["CompanyID"]) != 0)
                {
                    ddlCompany.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["CompanyID"]);
                }

                if (ds.Tables[0].Rows[0]["OtValue"] != DBNull.Value)
                {
                    // The trimmed value must match one of the ddlOt item values to be selected.
                    ddlOt.SelectedValue = ((Convert.ToString(ds.Tables[0].Rows[0]["OtValue"])).Trim());
                }
            }
            // Calls the client-side MaxLengthh function with the localized maximum-length message
            // once the page loads.
            strSetAlert += "<script language='javascript'>";
            strSetAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert += "</script>";
            Page.RegisterStartupScript("MaxLengthh", strSetAlert);
            
            objCommon.menu("Others", "100");
        }
    }

    /// <summary>
    /// Fills the company list with the companies returned for the session's user group and level
    /// rights. Each item then gets a title attribute, so its full name shows as a tooltip.
    /// </summary>
    private void CompanyBinding()
    {

        ShiftEvenData objBL = new ShiftEvenData();
        string grpname = string.Empty;
        DataSet dscompany = new DataSet();
        grpname = Convert.ToString(Session["UserGroupName"]);
        dscompany = objBL.SelectCompany(grpname, Session["LevelRights"].ToString(), 0);

        if (dscompany != null)
        {
            if (dscompany.Tables[0].Rows.Count > 0)
            {
                ddlCompany.DataSource = dscompany;
                ddlCompany.DataTextField = "CompanyName";
                ddlCompany.DataValueField = "CompanyId";
                ddlCompany.DataBind();
            }
        }

        foreach (ListItem lst in ddlCompany.Items)
        {
            lst.Attributes.Add("title", lst.Text);
        }
    }

    /// <summary>
    /// Sets items 0 to 3 of ddlOt by index, so that list must hold at least four items in this
    /// order: Select, working day, weekly off, holiday.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_OtCat.Text = rm.GetString("OverTimeCategory", ci);
        lbl_OverTimeType.Text = rm.GetString("OverTimeType", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_Header.Text = rm.GetString("OverTimeType", ci);
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblCompany.Text = rm.GetString("EntranceMaster_Company", ci);
        ddlCompany.Items[0].Text = rm.GetString("Select", ci);
        ddlOt.Items[0].Text = rm.GetString("Select", ci);
        ddlOt.Items[1].Text = rm.GetString("OverTimeType_WorkingDay", ci);
        ddlOt.Items[2].Text = rm.GetString("ShiftSetting_WeeklyOff", ci);
        ddlOt.Items[3].Text = rm.GetString("Masters_Holidays_Holidays", ci);

        RequiredFieldValidator2.ErrorMessage = rm.GetString("Alert_Select_Company", ci);
        RequiredFieldValidator3.ErrorMessage = rm.GetString("OverTime_Type", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Alert_SelectOverTimeCategory", ci);

    }

    /// <summary>
    /// Asks for the add privilege on entry 100 for the session's user group. An empty first table
    /// means no right, and Response.Redirect ends the request.
    /// </summary>
    private void UserRights()
    {
        Cls_CheckUser clsCheckUser = new Cls_CheckUser();
        DataSet dsCheckUserRights = new DataSet();
        dsCheckUserRights = clsCheckUser.checkRights(100, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");

        if (dsCheckUserRights.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    protected void btn_add_Click(object sender, EventArgs e)
    {
        int Id=0;
        string OtType;
        string OtValue;
        string mode;
        int CompanyID;
        string strAlert;

        if (Request.QueryString["Id"] != null)
        {
            Id = Convert.ToInt32(Request.QueryString["Id"]);
        }
                       
        OtType=""; 
        OtValue=""; 
        mode=""; 
        CompanyID=0;
   
        // Single quotes are doubled before the text is passed on. The same escaped text is used
        // for both the duplicate check and the update.
        OtType = txt_OverTimeType.Text.Trim().Replace("'", "''");
        OtValue = Convert.ToString(ddlOt.SelectedValue).Trim();
        // Mode "U" and the record Id go to the duplicate check together with the new values.
        mode = "U";
        // The company validator requires a selection, so the selected value is expected to be a
        // numeric company id.
        CompanyID = Convert.ToInt32(ddlCompany.SelectedValue);

        strAlert = "";
     
        DataSet ds = new DataSet();
        OverTimeCodeEventData otType = new OverTimeCodeEventData();
        ds = otType.CheckOtType(OtType, OtValue, CompanyID, Id, mode);
        // For example, if RecCount comes back as 1, an "already exists" alert is shown and the
        // method returns without updating. A missing table or a null count lets the update go
        // ahead.
        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            if (ds.Tables[0].Rows[0]["RecCount"] != DBNull.Value)
            {
                if (Convert.ToInt16(ds.Tables[0].Rows[0]["RecCount"]) > 0)
                {
                    strAlert = "alert('" + rm.GetString("Alert_OverTimetypealreadyexists", ci) + "');";
                    Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", strAlert, true);
                    return;
                }
            }
        }
        // The logged-in employee's id is stored with the update.
        int intUserID = Convert.ToInt32(Session["EmpAutoID"].ToString());
        otType.UpdateOtType(Id,OtType,OtValue,CompanyID,intUserID);
        // location.replace swaps the current history entry for the list page, so going back does
        // not reopen this edit form.
        strAlert = "alert('" + rm.GetString("Alert_OverTimeTypemodifiedsuccessfully", ci) + "');location.replace('TA_UI_Master_OverTimeType.aspx');";
        Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", strAlert, true);
    }

    /// <summary>
    /// Leaves without saving; the list page is reached directly.
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_OverTimeType.aspx");
    }
}
