/*
 * Lets a user with modify rights edit one stored leave type, chosen by the LeaveId query value.
 * Page_Load runs on every request: it checks rights, loads localized texts and reads the session
 * and query values into fields. On the first request it then binds the category, type and religion
 * lists and fills the form from the stored record. btn_save_Click depends on those fields and
 * rejects a duplicate name or a second count-factor leave type before it updates and returns to
 * the list page. The lists must be bound before the record is loaded, because SelectedValue can
 * only pick an item that already exists.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Data;
using System.Web.UI.WebControls;

public class Master_TA_UI_MasterLeaveTypeModify : Base.BasePage
{
    protected Label lbl_HeaderLeaveType;
    protected SiteMapPath site;
    protected Label lblLoading;
    protected Panel pnlLoading;
    protected Panel pnlProgress;
    protected HiddenField hdnProgress;
    protected AjaxControlToolkit.ModalPopupExtender popupProgress;
    protected System.Web.UI.UpdatePanel upLeave;
    protected Label lbl_Man;
    protected Label lbl_LeaveType;
    protected TextBox txt_LeaveType;
    protected RequiredFieldValidator Req_LeaveType;
    protected Label lbl_Des;
    protected TextBox txt_LeaveDesc;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected Label lblCountFactor;
    protected RadioButtonList rbtnCountFactor;
    protected System.Web.UI.HtmlControls.HtmlGenericControl trCountFactor;
    protected Label lblEmpCategory;
    protected DropDownList ddlEmpCatagory;
    protected Label lblEmpType;
    protected DropDownList ddlEmpType;
    protected Label lblGender;
    protected DropDownList ddlGender;
    protected Label lblReligion;
    protected DropDownList ddlReligion;
    protected ValidationSummary ValidationSummary1;
    protected LinkButton btn_save;
    protected LinkButton btn_cancel;

    /// <summary>
    /// These objects and values are created again on every request, so LeaveType and EmployeeID
    /// must be set in Page_Load before any click handler reads them.
    /// </summary>
    LeaveEventData objLeaveType = new LeaveEventData();
    cls_Common objCommon = new cls_Common();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    EmployeeEventData objEmployeeEventData = new EmployeeEventData();


    DataSet ds_Checkuser = new DataSet();
    DataSet ds_LeaveType = new DataSet();
    ResourceManager rm;
    CultureInfo ci;
    string gstrUserGroupName = string.Empty;
    int LeaveType;
    int Count;
    int EmployeeID;
    string strSetAlert = "";



    protected new System.Web.Profile.DefaultProfile Profile
    {

        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected new ASP.global_asax ApplicationInstance
    {

        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    /// <summary>
    /// Expects EmpAutoID in the session and LeaveId in the query string; if either is missing, the
    /// request fails with an exception before any control is filled.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        string strLang = Convert.ToString(Session["Session_ActiveLanguage"]);
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"].ToString());
        // The active language string is the resource base name, looked up in the
        // App_GlobalResources assembly, and ci picks the culture-specific entries.
        rm = new ResourceManager(strLang, Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        // A user without modify rights is redirected here, so nothing after this call runs for
        // them.
        UserRights();
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        txt_LeaveType.Focus();

        LeaveType = Convert.ToInt32(Request.QueryString["LeaveId"].ToString());

        // The form is bound and filled only on the first request, so on a postback the values the
        // user typed come back from view state and are not overwritten.
        if (!IsPostBack)
        {
            BindingEmployeeCategoryandType();

            LoadLeaveType(LeaveType);

            // The confirm dialog only appears after client validation passes, and returning false
            // in either case cancels the postback.
            btn_save.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');return false;";

            strSetAlert = strSetAlert + "<script language='javascript'>";

            strSetAlert = strSetAlert + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";

            strSetAlert = strSetAlert + "</script>";

            Page.RegisterStartupScript("MaxLengthh", strSetAlert);
            objCommon.menu("LeaveMasters", "195");
        }
        // Set on every request so the count factor row is always shown, including after postbacks.
        trCountFactor.Attributes.Add("style", "display:''");


    }
    protected void btn_save_Click(object sender, EventArgs e)
    {
        // Apostrophes are doubled before the name is passed, and only a result of 0 later allows
        // the update; any other number takes the already-exists branch.
        Count = objLeaveType.CheckLeaveType_Update(txt_LeaveType.Text.Trim().Replace("'", "''"), LeaveType);


        // The conflict check runs only when "1" (the first, Yes, item) is chosen; choosing No
        // skips it.
        if (rbtnCountFactor.SelectedValue == "1")
        {
            string checkCountFactorLeaveTypes = "";
            checkCountFactorLeaveTypes = objLeaveType.CheckCountFacorLeaveTypes(LeaveType);
            
            if (checkCountFactorLeaveTypes != string.Empty)
            {
                // The result is read as "count,name"; for example "1,Casual" gives count 1 and
                // shows an alert naming Casual, and the save stops before the duplicate-name check
                // is acted on.
                string[] LeaveTypesList = checkCountFactorLeaveTypes.Split(',');
                if (Convert.ToInt32(LeaveTypesList[0]) > 0)
                {
                    string AlertCountFactor = rm.GetString("Alert_CountFactorLeaveTypesAlreadyDefined", ci) + " for the Leave Type " + Convert.ToString(LeaveTypesList[1]);
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + System.Web.HttpUtility.JavaScriptStringEncode(AlertCountFactor) + "');", true);
                    return;
                }
            }
        }


        if (Count == 0)
        {
            // Gender is passed as the selected item's display text, while category, type and
            // religion are passed as their values converted to Int16.
            objLeaveType.UpdateLeaveTypeDetails(txt_LeaveType.Text.Trim().Replace("'", "''"), txt_LeaveDesc.Text.Trim().Replace("'", "''"), LeaveType, EmployeeID, Convert.ToInt32(rbtnCountFactor.SelectedValue), Convert.ToInt16(ddlEmpCatagory.SelectedValue), Convert.ToInt16(ddlEmpType.SelectedValue), Convert.ToString(ddlGender.SelectedItem.Text), Convert.ToInt16(ddlReligion.SelectedValue));

            #region Added to Redirect to the Prvious Page With Alert
            string next = "TA_UI_MasterLeaveTypeList.aspx";
            string prompt = "";
            prompt += "<script language='javascript'>";

            prompt = prompt + "alert('" + rm.GetString("Alert_LeaveTypemodifiedsuccessfully", ci) + "');";

            // location.replace swaps the current history entry, so going back in the browser does
            // not return to this edit page.
            prompt = prompt + "location.replace('" + next + "');";
            prompt += "</script>";
            // addScriptTags is false here because prompt already contains its own script tags; the
            // alerts in the other branches pass true.
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", prompt, false);
            #endregion
        }
        else
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_LeaveTypeAlreadyExists", ci) + "');", true);
        }
    }
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterLeaveTypeList.aspx");
    }

    #region Methods

    /// <summary>
    /// If no row comes back, every control keeps its default value and nothing is selected in the
    /// count factor list.
    /// </summary>
    private void LoadLeaveType(int id)
    {
        ds_LeaveType = objLeaveType.SelectLeaveTypeDetailsById(id, gstrUserGroupName);
        if (ds_LeaveType.Tables[0].Rows.Count > 0)
        {
            txt_LeaveType.Text = ds_LeaveType.Tables[0].Rows[0]["LeaveType"].ToString();


            txt_LeaveDesc.Text = ds_LeaveType.Tables[0].Rows[0]["LeaveDescription"].ToString();
            ddlEmpCatagory.SelectedValue = Convert.ToString(ds_LeaveType.Tables[0].Rows[0]["EmployeeCategorys"]);
            ddlEmpType.SelectedValue = Convert.ToString(ds_LeaveType.Tables[0].Rows[0]["EmployeeTypes"]);
            ddlGender.SelectedValue = Convert.ToString(ds_LeaveType.Tables[0].Rows[0]["Gender"].ToString());
            ddlReligion.SelectedValue = Convert.ToString(ds_LeaveType.Tables[0].Rows[0]["Religions"].ToString());


            // A bit column converts to the string "True", which selects item 0 (Yes); any other
            // value, including DBNull, selects item 1 (No).
            if (ds_LeaveType.Tables[0].Rows[0]["CountFactor"].ToString() == "True")
            {
                rbtnCountFactor.Items[0].Selected = true;
            }
            else
            {
                rbtnCountFactor.Items[1].Selected = true;
            }
        }
    }

    /// <summary>
    /// Each list is bound only when its query returns a non-null set with at least one row;
    /// otherwise the list keeps whatever items the markup defines. Every item then gets its text as
    /// a title tooltip.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
      
            DataSet ds_EmpCatagory = new DataSet();
            ds_EmpCatagory = objEmployeeEventData.SelectCategoryDetailsEmployee("");


            if (ds_EmpCatagory != null)
            {
                if (ds_EmpCatagory.Tables[0].Rows.Count > 0)
                {
                    ddlEmpCatagory.DataSource = ds_EmpCatagory;
                    ddlEmpCatagory.DataTextField = "CategoryName";
                    ddlEmpCatagory.DataValueField = "CategoryId";
                    ddlEmpCatagory.DataBind();
                }
                ds_EmpCatagory.Dispose();
                foreach (ListItem item in ddlEmpCatagory.Items)
                {
                    item.Attributes.Add("title", item.Text);
                }
            }
        

      
            DataSet ds_EmpType = new DataSet();
            ds_EmpType = objEmployeeEventData.SelectTypeDetailsEmployee("");

            if (ds_EmpType != null)
            {
                if (ds_EmpType.Tables[0].Rows.Count > 0)
                {
                    ddlEmpType.DataSource = ds_EmpType;
                    ddlEmpType.DataTextField = "TypeName";
                    ddlEmpType.DataValueField = "TypeId";
                    ddlEmpType.DataBind();
                }
                ds_EmpType.Dispose();
                foreach (ListItem item in ddlEmpType.Items)
                {
                    item.Attributes.Add("title", item.Text);
                }
            }


      
            DataSet ds_Religion = new DataSet();
            ds_Religion = objEmployeeEventData.SelectReligion();

            if (ds_Religion != null)
            {
                if (ds_Religion.Tables[0].Rows.Count > 0)
                {
                    ddlReligion.DataSource = ds_Religion;
                    ddlReligion.DataTextField = "Name";
                    ddlReligion.DataValueField = "Id";
                    ddlReligion.DataBind();
                }
                ds_Religion.Dispose();
                foreach (ListItem item in ddlReligion.Items)
                {
                    item.Attributes.Add("title", item.Text);
                }
            }
    }
    /// <summary>
    /// Runs on every request, because control texts set in code are reapplied each time. The count
    /// factor items are relabelled by position, so items 0 and 1 must stay Yes and No to match the
    /// "1" check in btn_save_Click and LoadLeaveType.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        // Labels

        lbl_HeaderLeaveType.Text = rm.GetString("lbl_leavetype", ci);
        lbl_LeaveType.Text = rm.GetString("lbl_leavetype", ci);
        lbl_Des.Text = rm.GetString("LeaveType_LeaveDesc", ci);
        lbl_Man.Text = rm.GetString("IndicatesMandatoryFields", ci);

        // Validators

        Req_LeaveType.ErrorMessage = rm.GetString("Validator_LeaveType_LeaveType", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Validator_LeaveType_LeaveDescription", ci);

        // Buttons

        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);

        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        //Labels
        lblCountFactor.Text = rm.GetString("lblCountFactor", ci);
        rbtnCountFactor.Items[0].Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnCountFactor.Items[1].Text = rm.GetString("ShiftSetting_No", ci);

        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        lblReligion.Text = rm.GetString("EmployeeMaster_Religion", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
    }

    /// <summary>
    /// 195 is the same id passed to objCommon.menu in Page_Load.
    /// </summary>
    private void UserRights()
    {

        ds_Checkuser = objCheckUser.checkRights(195, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");

        // An empty result means no modify privilege; Response.Redirect with a single argument ends
        // the response, so Page_Load goes no further.
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }

    }
    #endregion

    /// <summary>
    /// Runs after DataBind on the list and writes the tooltips again through the shared helper.
    /// </summary>
    protected void ddlEmpCatagory_DataBound(object sender, EventArgs e)
    {
        DropDownList list = sender as DropDownList;
        DropdownTooltip(list);
    }

    protected void ddlEmpType_DataBound(object sender, EventArgs e)
    {
        DropDownList list = sender as DropDownList;
        DropdownTooltip(list);
    }

    protected void ddlReligion_DataBound(object sender, EventArgs e)
    {
        DropDownList list = sender as DropDownList;
        DropdownTooltip(list);
    }

    /// <summary>
    /// The handlers cast sender with as, which gives null for anything other than a DropDownList,
    /// so null is ignored here.
    /// </summary>
    private void DropdownTooltip(DropDownList ddl)
    {
        if (ddl != null)
        {
            foreach (ListItem item in ddl.Items)
                item.Attributes["title"] = item.Text;
        }
    }
}
