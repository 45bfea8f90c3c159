/*
 * Checks the add right, translates the form and, on first load, fills the company list. On save it
 * refuses a code that the duplicate check already counts for the chosen company and attendance
 * value; otherwise it inserts the code and returns the browser to the attendance code list.
 * Labels, list item texts and validator messages are set again on every request, postbacks
 * included, so they always follow the session's active language.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

/// <summary>The add page that the attendance code list's Add opens (no part brings its code): the modify page's fields and duplicate check, saved as a new code.</summary>
public class Masters_TA_UI_Master_AttandanceCodeAdd : Base.BasePage
{
    protected SiteMapPath site;
    protected Label lbl_Header, lbl_IndicatesMandatoryFields, lblCompany, lbl_Attandance, lbl_AttandanceCode;
    protected DropDownList ddlCompany, ddlAttandance;
    protected TextBox txt_AttandanceCode;
    protected RequiredFieldValidator RequiredFieldValidator1, RequiredFieldValidator2, RequiredFieldValidator3;
    protected LinkButton btn_add, btn_Cancel;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The resource set is named by the session's active language and loaded from the
        // App_GlobalResources assembly. Every text set below reads from it, so this must run
        // first.
        rm = new System.Resources.ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // An empty result for the add privilege sends the user to the landing page.
        // Response.Redirect ends the request there, so nothing below runs for that user.
        if (new Cls_CheckUser().checkRights(99, Convert.ToInt32(Session["userGroup_Id"]), "addPrv").Tables[0].Rows.Count == 0)
            Response.Redirect("MasterLandingPage.aspx");
        lbl_Attandance.Text = rm.GetString("Attandance");
        lbl_AttandanceCode.Text = rm.GetString("AttandanceCode");
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields");
        lbl_Header.Text = rm.GetString("AttandanceCode");
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save");
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back");
        lblCompany.Text = rm.GetString("EntranceMaster_Company");
        // Items are addressed by position, so the attendance list must hold at least four items
        // and the company list at least one; fewer would throw an out-of-range exception.
        ddlAttandance.Items[0].Text = rm.GetString("Select");
        ddlAttandance.Items[1].Text = rm.GetString("Dash_Absent");
        ddlAttandance.Items[2].Text = rm.GetString("AttendanceCode_Present");
        ddlAttandance.Items[3].Text = rm.GetString("LeaveApplication_Leave");
        RequiredFieldValidator2.ErrorMessage = rm.GetString("Alert_Select_Company");
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Alert_SelectAttandance");
        RequiredFieldValidator3.ErrorMessage = rm.GetString("Alert_EnterAttandanceCode");
        ddlCompany.Items[0].Text = rm.GetString("Select");
        if (!IsPostBack)
        {
            // Client validation runs first. Only a valid form shows the confirm box, and choosing
            // cancel there returns false, which stops the postback.
            btn_add.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave") + "');return false;";
            // Bound only on first load. View state keeps the bound items and the user's selection
            // across the save postback.
            ddlCompany.DataSource = new ShiftEvenData().SelectCompany(Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["LevelRights"]), 0);
            ddlCompany.DataTextField = "CompanyName";
            ddlCompany.DataValueField = "CompanyId";
            ddlCompany.DataBind();
            new cls_Common().menu("Others", "99");
        }
    }

    protected void btn_add_Click(object sender, EventArgs e)
    {
        // Repeats the validators on the server, so a request that skipped the client script still
        // cannot save an empty field.
        if (!IsValid) return;
        AttandanceCodeEventData obj = new AttandanceCodeEventData();
        int companyId = Convert.ToInt32(ddlCompany.SelectedValue);
        // Single quotes are doubled before the code reaches the check and the insert, so A'1
        // becomes A''1.
        string code = txt_AttandanceCode.Text.Trim().Replace("'", "''");
        string value = ddlAttandance.SelectedValue.Trim();
        // The check is called with id 0 and mode "I". A RecCount above zero in the first row stops
        // the save with the already-exists alert, and nothing is inserted.
        DataSet ds = obj.CheckAttandance(0, code, value, companyId, "I");
        if (Convert.ToInt32(ds.Tables[0].Rows[0]["RecCount"]) > 0)
        {
            ClientScript.RegisterStartupScript(GetType(), "alertBox", "alert('" + rm.GetString("Alert_AttandanceCodealreadyexists") + "');", true);
            return;
        }
        // The new row records the signed-in employee's id from the session. The success script
        // uses location.replace, so the filled form is not left in the browser history.
        obj.InsertAttandance(code, value, companyId, Convert.ToInt32(Session["EmpAutoID"]));
        ClientScript.RegisterStartupScript(GetType(), "alertBox", "alert('" + rm.GetString("Alert_SavedSuccessfully") + "');location.replace('TA_UI_Master_AttandanceCode.aspx');", true);
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_AttandanceCode.aspx");
    }
}
