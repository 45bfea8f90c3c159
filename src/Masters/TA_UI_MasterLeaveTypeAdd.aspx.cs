/*
 * Lets a user add a new leave type, with its description, count-factor flag, employee category,
 * employee type, gender and religion. Page_Load localizes every label, checks add rights on every
 * request and, on first load only, fills the three lookup dropdowns. On save, the page refuses a
 * second count-factor leave type and then refuses a duplicate name. If both checks pass, it
 * inserts the record and uses client script to return to the list page. Cancel redirects straight
 * back to that list.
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
using Base;
using System.Data.SqlClient;
using System.Web.SessionState;
using AjaxControlToolkit;

/// <summary>
/// Needs session state because the employee id, user group, language and site map provider are all
/// read from Session on each request.
/// </summary>
public class Master_TA_UI_MasterLeaveTypeAdd : BasePage, IRequiresSessionState
{
    #region Controls
    protected Label lbl_Header;
    protected SiteMapPath site;
    protected Label lblLoading;
    protected Panel pnlLoading;
    protected Panel pnlProgress;
    protected HiddenField hdnProgress;
    protected ModalPopupExtender popupProgress;
    protected UpdatePanel upLeave;
    protected Label lbl_Man;
    protected Label lbl_LeaveType;
    protected TextBox txt_LeaveType;
    protected RequiredFieldValidator Req_LeaveType;
    protected Label lbl_Des;
    protected TextBox txt_LeaveDesc;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected Label lblCountFactor;
    protected RadioButtonList rbtnCountFactor;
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
    #endregion

    #region Declaration Section
    /// <summary>
    /// Rebuilt in every Page_Load from the active language, so it is never null by the time the
    /// event handlers run.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Holds the result of the duplicate-name check; zero means the trimmed name is not yet stored.
    /// </summary>
    int Count;
    string strSetAlert;
    cls_Common objCommon = new cls_Common();
    LeaveEventData objLeave = new LeaveEventData();
    int EmployeeID = 0;
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    EmployeeEventData objEmployeeEventData = new EmployeeEventData();


    #endregion

    #region Events

    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);
        string strActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);

        // Session must hold EmpAutoID here; the value is passed as a string to the insert on save.
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"].ToString());
        rm = new ResourceManager(strActiveLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        // Runs on postbacks too, so rights are checked again before btn_save_Click can insert
        // anything.
        UserRights();

        txt_LeaveType.Focus();

        // The client validators run first; the confirm dialog appears only if they pass, and
        // returning false cancels the postback.
        btn_save.OnClientClick =
        "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');return false;";

        // The dropdowns are bound only on the first load; on postback, view state keeps their
        // items and selections.
        if (!IsPostBack)
        {
            BindingEmployeeCategoryandType();

            strSetAlert += "<script language='javascript'>";
            strSetAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert += "</script>";
            this.Page.RegisterStartupScript("MaxLengthh", strSetAlert);

            // Uses the same id, 195, that UserRights passes to checkRights.
            objCommon.menu("LeaveMasters", "195");
        }
    }
    protected void btn_save_Click(object sender, EventArgs e)
    {
        // Single quotes are doubled before the name is sent, and the same escaping is applied to
        // the values at insert time.
        Count = objLeave.CheckLeaveType_Insert(this.txt_LeaveType.Text.Trim().Replace("'", "''"));

        
        // The count-factor rule is checked before the duplicate-name check. A duplicate name saved
        // with count factor "1" therefore gets the count-factor alert instead of the
        // already-exists alert.
        if (this.rbtnCountFactor.SelectedValue == "1")
        {
            string LeaveTypesAlreadyDefined = objLeave.CheckCountFacorLeaveTypes(0);
            if (LeaveTypesAlreadyDefined != string.Empty)
            {
                string[] arrCheckCountFactoredLeaveTypes = null;
                arrCheckCountFactoredLeaveTypes = LeaveTypesAlreadyDefined.Split(new char[] { ',' });

                // The string is read as "number,name". For example, "1,Annual" blocks the save and
                // names Annual in the alert, while "0,..." lets the save continue.
                if (Convert.ToInt32(arrCheckCountFactoredLeaveTypes[0]) > 0)                
                {
                    // The name is JavaScript-encoded because it is placed inside a single-quoted
                    // alert literal.
                    string strCountFactorLeaveTypesAlreadyDefined = rm.GetString("Alert_CountFactorLeaveTypesAlreadyDefined", ci) + " for the Leave Type " + HttpUtility.JavaScriptStringEncode(Convert.ToString(arrCheckCountFactoredLeaveTypes[1]));
                   
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strCountFactorLeaveTypesAlreadyDefined + "');", true);
                    return;  // Leave Type Not Saved.
                }
            }
        }
        // Count comes from the check at the top of the handler, so the insert happens only when no
        // row with this name was found.
        if (Count == 0)
        {
            // Gender is sent as the item's display text, while category, type, religion and count
            // factor are sent as integer values.
            objLeave.InsertLeaveTypeDetails(txt_LeaveType.Text.Trim().Replace("'", "''"), this.txt_LeaveDesc.Text.Trim().Replace("'", "''"), EmployeeID.ToString(), Convert.ToInt32(this.ddlEmpCatagory.SelectedValue), Convert.ToInt32(this.ddlEmpType.SelectedValue), Convert.ToString(this.ddlGender.SelectedItem.Text), Convert.ToInt32(this.ddlReligion.SelectedValue), Convert.ToInt32(this.rbtnCountFactor.SelectedValue));

            string str = "";
            str += "<script language='javascript'>";
            str = str + "alert('" + rm.GetString("Alert_LeaveTypesavedsuccessfully", ci) + "');";
            // location.replace moves to the list page without leaving this add page in the browser
            // history.
            str += "location.replace('TA_UI_MasterLeaveTypeList.aspx');";
            str += "</script>";

            // The last argument is false because str already contains its own script tags.
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", str, false);
        }
        else
        {
            // An existing name only triggers an alert; nothing is written and the user stays on
            // the form.
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_LeaveTypeAlreadyExists", ci) + "');", true);
        }
    }
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterLeaveTypeList.aspx");
    }
    #endregion
    #region Function
    void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("lbl_leavetype", ci);
        lbl_LeaveType.Text = rm.GetString("lbl_leavetype", ci);
        lbl_Des.Text = rm.GetString("LeaveType_LeaveDesc", ci);
        lbl_Man.Text = rm.GetString("IndicatesMandatoryFields", ci);
        Req_LeaveType.ErrorMessage = rm.GetString("Validator_LeaveType_LeaveType", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Validator_LeaveType_LeaveDescription", ci);
        // The leading non-breaking spaces put a gap between the link icon and its text.
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblCountFactor.Text = rm.GetString("lblCountFactor", ci);
        // The list must hold at least two items in markup, otherwise this indexing throws.
        rbtnCountFactor.Items[0].Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnCountFactor.Items[1].Text = rm.GetString("ShiftSetting_No", ci);

        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        lblReligion.Text = rm.GetString("EmployeeMaster_Religion", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
    }
    void UserRights()
    {
        // Asks for the add privilege of screen 195 for the session's user group; an empty first
        // table means no right.
        ds_Checkuser = objCheckUser.checkRights(195, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    /// <summary>
    /// Fills category, type and religion in turn. A null DataSet skips that dropdown, and an empty
    /// table leaves its markup items as they are.
    /// </summary>
    void BindingEmployeeCategoryandType()
    {
        DataSet dsCategoryDetails = new DataSet();
        dsCategoryDetails = objEmployeeEventData.SelectCategoryDetailsEmployee("");
        if (dsCategoryDetails!=null)
        {
            
            if (dsCategoryDetails.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = dsCategoryDetails;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            dsCategoryDetails.Dispose();

            // Runs even when nothing was bound, so items declared in markup also get a title
            // tooltip showing their full text.
            foreach (ListItem li in ddlEmpCatagory.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }
        DataSet dsType = new DataSet();
        dsType = objEmployeeEventData.SelectTypeDetailsEmployee("");
        if (dsType != null)
       {
            
            if (dsType.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = dsType;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
                
            }
            dsType.Dispose();

            foreach (ListItem li in ddlEmpType.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }

        DataSet dsRel = new DataSet();
        dsRel = objEmployeeEventData.SelectReligion();
        if (dsRel != null)
        {
           
            // The Name and Id columns must exist in the returned table, otherwise DataBind fails.
            if (dsRel.Tables[0].Rows.Count > 0)
            {
                ddlReligion.DataSource = dsRel;
                ddlReligion.DataTextField = "Name";
                ddlReligion.DataValueField = "Id";
                ddlReligion.DataBind();
            }
            dsRel.Dispose();


            foreach (ListItem li in ddlReligion.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }      
    }

    #endregion
    /// <summary>
    /// All three DataBound handlers send the bound list to DropdownTooltip, which sets the same
    /// title tooltips the binding loops set.
    /// </summary>
    protected void ddlEmpCatagory_DataBound(object sender, EventArgs e)
    {
        DropDownList ddl = sender as DropDownList;
        DropdownTooltip(ddl);
    }
    protected void ddlEmpType_DataBound(object sender, EventArgs e)
    {
        DropDownList ddl = sender as DropDownList;
        DropdownTooltip(ddl);
    }
    protected void ddlReligion_DataBound(object sender, EventArgs e)
    {
        DropDownList ddl = sender as DropDownList;
        DropdownTooltip(ddl);
    }
    /// <summary>
    /// ddl is null when the sender is not a DropDownList, so nothing is changed; otherwise each
    /// item's title is set to its text.
    /// </summary>
    private void DropdownTooltip(DropDownList ddl)
    {
        if (ddl != null)
        {
            foreach (ListItem li in ddl.Items)
            {
                li.Attributes["title"] = li.Text;
            }
        }
    }
}
