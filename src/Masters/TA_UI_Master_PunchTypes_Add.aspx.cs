/*
 * Adds a new punch type, which is a terminal, a punch kind and a value. Each request checks the
 * group's add right, localizes the labels, validators and both drop-down lists, and on the first
 * request binds the terminal list. On save, the fields go to Update_PunchTypeDetails as an insert.
 * A zero result means saved, and the browser moves on to the punch type list. Any other result
 * shows the duplicate message and keeps the form.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>The add page that the punch type list's Add opens (no part brings its code): the modify page's fields and duplicate check, saved as a new punch type.</summary>
public class Master_TA_UI_Master_PunchTypes_Add : Base.BasePage
{
    protected SiteMapPath site;
    protected Label lbl_Header, lbl_man, lbl_TerminalId, lbl_PunchTypes, lbl_Value;
    protected DropDownList ddl_TerminalId, ddl_PunchTypes;
    protected TextBox txt_Value;
    protected RequiredFieldValidator RequiredFieldValidator1, RequiredFieldValidator2, RequiredFieldValidator3;
    protected LinkButton btn_add, btn_Cancel;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        rm = new System.Resources.ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Right 68 with "addPrv" must return at least one row. An empty result sends the user to
        // MasterLandingPage.aspx before any label is set.
        if (new Cls_CheckUser().checkRights(68, Convert.ToInt32(Session["userGroup_Id"]), "addPrv").Tables[0].Rows.Count == 0)
            Response.Redirect("MasterLandingPage.aspx");
        lbl_man.Text = rm.GetString("IndicatesMandatoryFields");
        lbl_Header.Text = rm.GetString("PunchTypes_PunchTypesHeader");
        lbl_TerminalId.Text = rm.GetString("TerminalMaster_Terminal_Id");
        lbl_PunchTypes.Text = rm.GetString("PunchTypes_PunchTypes");
        lbl_Value.Text = rm.GetString("PunchTypes_Value");
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save");
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back");
        RequiredFieldValidator3.ErrorMessage = rm.GetString("Validator_Terminal_Punch");
        RequiredFieldValidator1.ErrorMessage = rm.GetString("ReqField_PunchType");
        RequiredFieldValidator2.ErrorMessage = rm.GetString("ReqField_PunchTypeValue");
        // The markup must supply at least thirteen punch-type items in this same order, because
        // each one is relabelled by index. Index 0 is the "Select" prompt.
        string[] types = { "Select", "PunchType_In", "PunchType_Out", "PunchType_ShiftIn", "PunchType_ShiftOut", "PunchType_BreakIn", "PunchType_BreakOut",
            "PunchType_LunchIn", "PunchType_LunchOut", "PunchType_InDuty", "PunchType_OutDuty", "PunchType_OfficialIn", "PunchType_OfficialOut" };
        for (int i = 0; i < types.Length; i++) ddl_PunchTypes.Items[i].Text = rm.GetString(types[i]);
        // The terminal list must already hold its prompt item at index 0 on every request,
        // including postbacks.
        ddl_TerminalId.Items[0].Text = rm.GetString("Select");
        if (!IsPostBack)
        {
            // An empty filter string is passed, and the whole result is bound with
            // Terminal_ReaderID as the visible text and Terminal_Id as the value.
            DataSet ds = new TerminalEventData().SelectTerminalDetails(string.Empty);
            ddl_TerminalId.DataSource = ds;
            ddl_TerminalId.DataTextField = "Terminal_ReaderID";
            ddl_TerminalId.DataValueField = "Terminal_Id";
            ddl_TerminalId.DataBind();
            // The client validators run first. If they fail, the click returns false and no
            // postback happens. If they pass, the localized confirm decides.
            btn_add.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave") + "');return false;";
            new cls_Common().menu("Device", "68");
        }
    }

    protected void btn_add_Click(object sender, EventArgs e)
    {
        // This repeats the validator check on the server, so a post that skipped the client script
        // still saves nothing when a field is empty.
        if (!IsValid) return;
        // The character 'I' with id 0 asks for an insert. Single quotes in the value are doubled,
        // so O'Neil is sent as O''Neil.
        int i = new PunchTypesEventdata().Update_PunchTypeDetails('I', 0, int.Parse(ddl_TerminalId.SelectedValue), ddl_PunchTypes.SelectedValue,
            txt_Value.Text.Trim().Replace("'", "''"), Convert.ToInt32(Session["EmpAutoID"]));
        // Only a zero result counts as saved, and location.replace sends the browser to the list
        // page. Any other number is reported as PunchTypes_Duplicates.
        if (i == 0)
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SavedSuccessfully") + "');location.replace('TA_UI_Master_PunchTypes_List.aspx');", true);
        else
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("PunchTypes_Duplicates") + "');", true);
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_PunchTypes_List.aspx");
    }
}
