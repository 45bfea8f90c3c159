/*
 * Serves a form for adding a designation (title) under a company, with a grade and an optional
 * leave policy. Page_Load sets up the resource manager and culture that every later label and
 * alert reads, localizes the controls, checks add rights, and fills the dropdowns only on the
 * first request. gradeMasterExists is set before fillGradeddl runs and chooses which grade source
 * is used. On save, the click handler requires a company and rejects a name already used in that
 * company. It then inserts the row and returns to the list page through a client-side alert.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Text;

public partial class Master_TA_UI_Master_TitleFirstAdd : Base.BasePage
{
    #region Declarations

    /// <summary>
    /// Session-derived values below are refilled on every request, because page fields do not
    /// persist between postbacks.
    /// </summary>
    cls_Master_Title objTitle = new cls_Master_Title();
    LeaveEventData objLeavePolicy = new LeaveEventData();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    cls_Common objClassCommon = new cls_Common();
    /// <summary>
    /// Result of the license check in Page_Load. Zero switches the page to standard grades and
    /// hides the grade row.
    /// </summary>
    int gradeMasterExists = 0;
	ShiftEvenData objShift = new ShiftEvenData();
    string gstrUserGroupName = string.Empty;
    ResourceManager rm;
    CultureInfo ci;
    int Count;
    int EmpID;
    string strSetAlert;

    #endregion

    #region Page_Load

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        #region  Resource Manager Initialization
        string Culture = "";
        Culture = Convert.ToString(Session["Session_ActiveLanguage"]);

        // The active-language session value is used as the resource base name, so each language
        // reads its own resource set.
        rm = new ResourceManager(Culture, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        #endregion

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // LoadStrings sets the text of Items[0] on ddl_Grade and ddl_Policy, so both lists must
        // already have an item on every request.
        LoadStrings(ci);
        UserRights();

     

        try
        {
            // If EmpAutoID is missing, ToString throws and the user is sent to the index page.
            // Response.Redirect ends the response there.
            EmpID = Convert.ToInt32(Session["EmpAutoID"].ToString());
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        }
        catch (Exception ex)
        {
            Response.Redirect("../Index.aspx");
            Response.Write(ex.ToString());
        }

        // When the check returns zero, the grade row is hidden and its required validator is
        // forced valid, so a save is not blocked by a field the user cannot see.
        gradeMasterExists = objClassCommon.CheckPageExistsInLicense(228);
        if (gradeMasterExists == 0)
        {
            trStatus.Style.Add("display", "none");
            RequiredFieldValidator3.IsValid = true;
        }

        if (!IsPostBack)
        {
            fillPolicyddl();
            fillGradeddl();
            txt_TitleName.Focus();
            ddlCompany.Focus();
            CompanyBinding();
            // Runs client validation first. The confirm prompt only appears when validation
            // passes, and returning false stops the postback.
            btn_add.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');return false;";                   

            strSetAlert += "<script language='javascript'>";
            strSetAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert += "</script>";

            Page.RegisterStartupScript("MaxLengthh", strSetAlert);
            objClassCommon.menu("EmployeeMaster", "17");
        }
    }
    #endregion

    #region  Functions

    /// <summary>
    /// Binds companies that the session's user group and level rights can see. Each item gets a
    /// title attribute so long names show in full on hover.
    /// </summary>
    private void CompanyBinding()
    {
        DataSet ds = new DataSet();
        ds = objShift.SelectCompany(gstrUserGroupName, Session["LevelRights"].ToString(), 0);
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlCompany.DataSource = ds;
                ddlCompany.DataTextField = "CompanyName";
                ddlCompany.DataValueField = "CompanyId";
                ddlCompany.DataBind();
            }
        }
        foreach (ListItem item in ddlCompany.Items)
        {
            item.Attributes.Add("title", item.Text);
        }
    }

    private void fillPolicyddl()
    {
        DataSet ds = new DataSet();
        ds = objLeavePolicy.SelectAllLeavePolicy(string.Empty);
        if (ds.Tables[0].Rows.Count > 0)
        {
            ddl_Policy.DataSource = ds;
            ddl_Policy.DataTextField = "PolicyName";
            ddl_Policy.DataValueField = "Policy_Id";
            ddl_Policy.DataBind();

        }
        ds.Dispose();

        foreach (System.Web.UI.WebControls.ListItem item in ddl_Policy.Items)
        {
            item.Attributes.Add("title", item.Text);
        }
    }

    private void fillGradeddl()
    {
        string strWhere = string.Empty;

        DataSet ds = new DataSet();
        // Without the license, the standard grade names are checked first and then selected, in
        // that order.
        if (gradeMasterExists == 0)
        {
            objTitle.CheckGradeNamesStandard();
            ds = objTitle.SelectGradesStandard(strWhere);           
        }
        else
        {
             ds = objTitle.SelectGrades(strWhere);
        }

        if (ds.Tables[0].Rows.Count > 0)
        {
            ddl_Grade.DataSource = ds;
            ddl_Grade.DataTextField = "Grade_Name";
            ddl_Grade.DataValueField = "Grade_Id";
            ddl_Grade.DataBind();

            if (gradeMasterExists == 0)
            {
                // Preselects the second entry, so in standard-grade mode a grade is chosen without
                // user input.
                ddl_Grade.SelectedIndex = 1;
            }
        }

        ds.Dispose();

        foreach (ListItem item in ddl_Grade.Items)
        {
            item.Attributes.Add("title", item.Text);
        }
    }

    #endregion

    #region  LoadStrings

    private void LoadStrings(CultureInfo ci)
    {
        lbl_DesignationName.Text = rm.GetString("Designation_DesignationName", ci);
        lbl_DesignationDescription.Text = rm.GetString("Designation_DesignationDesc", ci);
        lbl_GradeName.Text = rm.GetString("Grade_GradeName", ci);
        lbl_LeavePolicy.Text = rm.GetString("Employee_LeavePolicy", ci);
        lbl_IndicatesMandatoryFieds.Text = rm.GetString("IndicatesMandatoryFields", ci);
        ReqValTitleName.ErrorMessage = rm.GetString("Validator_Designation_DesignationName", ci);
        RequiredFieldValidator3.ErrorMessage = rm.GetString("Validator_Designation_Grade", ci);
        lbl_HeaderDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
        lblCompany.Text = rm.GetString("EntranceMaster_Company", ci);
     

        // The leading non-breaking spaces pad the button text.
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        ddl_Grade.Items[0].Text = rm.GetString("Select", ci);
        ddl_Policy.Items[0].Text = rm.GetString("Select", ci);
    }

    #endregion

    #region UserRights

    private void UserRights()
    {
        // Any user group with no rows for add privilege on entry 17 is sent to the landing page
        // before any other work runs.
        ds_Checkuser = objCheckUser.checkRights(17, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion

    #region  SubmitInformation

    protected void btn_add_Click(object sender, EventArgs e)
    {
        // Quotes are doubled and then HTML-encoded for the insert. For example, A&B is stored as
        // A&amp;B.
        string sTitleName = Server.HtmlEncode(txt_TitleName.Text.Trim().Replace("'", "''"));
        string sTitleDesc = Server.HtmlEncode(txt_TitleDesc.Text.Trim().Replace("'", "''"));
        int companyId=0;
         // A value of "0" leaves companyId at zero, which leads to the select-company alert
         // instead of a save.
         if (ddlCompany.SelectedValue!="0")
        {

            companyId = Convert.ToInt32(ddlCompany.SelectedValue);
        }
        
        if (companyId!=0)
        {

        // The duplicate check is passed the quote-doubled name without HTML encoding, so A&B is
        // checked as A&B.
        Count = objTitle.CheckTilteName_Insert(txt_TitleName.Text.Trim().Replace("'", "''"),companyId);

        int iGrade = Convert.ToInt32(ddl_Grade.SelectedValue);
        int iPolicy = 0;

        // A policy is optional. The "-Select-" value leaves iPolicy at zero.
        if (ddl_Policy.SelectedValue != "-Select-")
        {
            iPolicy = Convert.ToInt32(ddl_Policy.SelectedValue);
        }

        if (Count == 0)
        {
            objTitle.InsertTitleFirstDetails(sTitleName, sTitleDesc, companyId, iPolicy, iGrade, EmpID);            
            // After a successful insert, the alert is shown and then the page is replaced with the
            // list, so going back does not return to the submitted form.
            String csname2 = "alert('" + rm.GetString("Alert_Designationsavedsuccessfully", ci) + "');location.replace('TA_UI_Master_TitleFirstList.aspx');";
            Type cstype = GetType();
            ClientScriptManager cs = Page.ClientScript;
            // Every branch registers under the same "alertBox" key. Only one branch runs per
            // click, so only one alert is emitted.
            cs.RegisterStartupScript(cstype, "alertBox", csname2, true);
        }
        else
        {
            String csname2 = "alert('" + rm.GetString("Alert_DesingationNameAlreadyExits", ci) + "');";
            Type cstype = GetType();
            ClientScriptManager cs = Page.ClientScript;
            cs.RegisterStartupScript(cstype, "alertBox", csname2, true);
        }

    }
        else
         {
             ddlCompany.Focus();
             String csname2 = "alert('" + rm.GetString("Alert_Select_Company", ci) + "');";
             Type cstype = GetType();
             ClientScriptManager cs = Page.ClientScript;
             cs.RegisterStartupScript(cstype, "alertBox", csname2, true);
         }

    }
    #endregion

    #region  CancelInformation

    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_TitleFirstList.aspx");
    }

    #endregion

    
    /// <summary>
    /// Reapplies the hover titles whenever the grade list is data-bound, including bindings outside
    /// fillGradeddl.
    /// </summary>
    protected void ddl_Grade_DataBound(object sender, EventArgs e)
    {
        DropDownList ddl = sender as DropDownList;

        if (ddl != null)
        {
            foreach (ListItem item in ddl.Items)
            {
                item.Attributes["title"] = item.Text;
            }
        }
    }
}
