/*
 * Edits one designation, chosen by the TitleId query value. Page_Load checks modify rights and
 * reads TitleId on every request, so the save handler can use it. Binding and filling the fields
 * happen only on the first load, so the user's posted choices are not overwritten. The license
 * check for page 228 decides the grade row: when it fails, the row is hidden and grades come from
 * the standard set. Saving requires a company and refuses a name already reported for that
 * company, and only then updates.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;

/// <summary>The modify page that the designation view and list open with ?TitleId= (no part brings its code): the add page's fields and checks, saved over the designation.</summary>
public class Master_TA_UI_Master_TitleFirstModify : Base.BasePage
{
    protected SiteMapPath site;
    protected Label lbl_HeaderDesignation, lbl_IndicatesMandatoryFieds, lblCompany, lbl_DesignationName, lbl_DesignationDescription, lbl_GradeName, lbl_LeavePolicy;
    protected DropDownList ddlCompany, ddl_Grade, ddl_Policy;
    protected TextBox txt_TitleName, txt_TitleDesc;
    protected RequiredFieldValidator ReqValTitleName, RequiredFieldValidator3;
    protected System.Web.UI.HtmlControls.HtmlGenericControl trStatus;
    protected LinkButton btn_add, btn_cancel;
    readonly cls_Master_Title objTitle = new cls_Master_Title();
    int TitleId;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        rm = new System.Resources.ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        if (new Cls_CheckUser().checkRights(17, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv").Tables[0].Rows.Count == 0)
            Response.Redirect("MasterLandingPage.aspx");
        // A missing TitleId converts to 0, and a non-numeric one throws.
        TitleId = Convert.ToInt32(Request.QueryString["TitleId"]);
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        lbl_DesignationName.Text = rm.GetString("Designation_DesignationName");
        lbl_DesignationDescription.Text = rm.GetString("Designation_DesignationDesc");
        lbl_GradeName.Text = rm.GetString("Grade_GradeName");
        lbl_LeavePolicy.Text = rm.GetString("Employee_LeavePolicy");
        lbl_IndicatesMandatoryFieds.Text = rm.GetString("IndicatesMandatoryFields");
        ReqValTitleName.ErrorMessage = rm.GetString("Validator_Designation_DesignationName");
        RequiredFieldValidator3.ErrorMessage = rm.GetString("Validator_Designation_Grade");
        lbl_HeaderDesignation.Text = rm.GetString("EmployeeMaster_Designation");
        lblCompany.Text = rm.GetString("EntranceMaster_Company");
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save");
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back");
        ddl_Grade.Items[0].Text = rm.GetString("Select");
        ddl_Policy.Items[0].Text = rm.GetString("Select");
        bool gradeMasterExists = new cls_Common().CheckPageExistsInLicense(228) != 0;
        if (!gradeMasterExists)
        {
            // The grade row is hidden, and its validator is marked valid for this request.
            trStatus.Style.Add("display", "none");
            RequiredFieldValidator3.IsValid = true;
        }
        if (!IsPostBack)
        {
            // The company list depends on the session's user group and level rights.
            Bind(ddlCompany, new ShiftEvenData().SelectCompany(Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["LevelRights"]), 0), "CompanyName", "CompanyId");
            Bind(ddl_Policy, new LeaveEventData().SelectAllLeavePolicy(string.Empty), "PolicyName", "Policy_Id");
            if (!gradeMasterExists)
                objTitle.CheckGradeNamesStandard();
            // Grades are bound before the designation is read, so Select below can find the stored
            // Grade_Id among the items.
            Bind(ddl_Grade, gradeMasterExists ? objTitle.SelectGrades(string.Empty) : objTitle.SelectGradesStandard(string.Empty), "Grade_Name", "Grade_Id");
            DataSet ds = objTitle.SelectTitleForModify(TitleId);
            // With no row, the text boxes stay empty and each list keeps its default item.
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow title = ds.Tables[0].Rows[0];
                // The stored text was HTML-encoded on save. Decoding turns "R&amp;D" back into
                // "R&D" for editing.
                txt_TitleName.Text = HttpUtility.HtmlDecode(title["TitleName"].ToString());
                txt_TitleDesc.Text = HttpUtility.HtmlDecode(title["TitleDescription"].ToString());
                Select(ddlCompany, title["CompanyId"]);
                Select(ddl_Grade, title["Grade_Id"]);
                Select(ddl_Policy, title["Policy_Id"]);
            }
            // The confirm appears only after client validation passes. On failure the click
            // returns false and no postback occurs.
            btn_add.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave") + "');return false;";
            new cls_Common().menu("EmployeeMaster", "17");
        }
    }

    static void Bind(DropDownList list, DataSet ds, string text, string value)
    {
        list.DataSource = ds;
        list.DataTextField = text;
        list.DataValueField = value;
        list.DataBind();
    }

    /// <summary>
    /// Assigning SelectedValue a value missing from the items would raise an error, so an unknown
    /// or DBNull value (which gives "") leaves the current selection.
    /// </summary>
    static void Select(DropDownList list, object value)
    {
        if (list.Items.FindByValue(value.ToString()) != null)
            list.SelectedValue = value.ToString();
    }

    protected void btn_add_Click(object sender, EventArgs e)
    {
        int companyId = Convert.ToInt32(ddlCompany.SelectedValue);
        // A company value of 0 counts as nothing chosen, and it stops the save before any database
        // check.
        if (companyId == 0)
        {
            ddlCompany.Focus();
            Message(rm.GetString("Alert_Select_Company"));
            return;
        }
        // TitleId is passed so that the name check can leave this designation out of the count.
        // Any result above zero blocks the save.
        if (objTitle.CheckTitleName_Modify(txt_TitleName.Text.Trim().Replace("'", "''"), companyId, TitleId) > 0)
        {
            Message(rm.GetString("Alert_DesingationNameAlreadyExits"));
            return;
        }
        // The literal "-Select-" maps to policy 0, and any other value is parsed as an integer.
        int iPolicy = ddl_Policy.SelectedValue != "-Select-" ? Convert.ToInt32(ddl_Policy.SelectedValue) : 0;
        // Text is trimmed, single quotes are doubled, and the result is HTML-encoded. "O'Neil &
        // Co" becomes "O''Neil &amp; Co".
        objTitle.UpdateTitleFirstDetails(TitleId, Server.HtmlEncode(txt_TitleName.Text.Trim().Replace("'", "''")), Server.HtmlEncode(txt_TitleDesc.Text.Trim().Replace("'", "''")),
            companyId, iPolicy, Convert.ToInt32(ddl_Grade.SelectedValue), Convert.ToInt32(Session["EmpAutoID"]));
        // The user returns to the designation list after the success message.
        MessageWithReplace(rm.GetString("Alert_Designationsavedsuccessfully"), "TA_UI_Master_TitleFirstList.aspx");
    }

    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_TitleFirstList.aspx");
    }
}
