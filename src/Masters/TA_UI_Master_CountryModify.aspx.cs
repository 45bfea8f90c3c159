/*
 * Loads a country's name by the ID query value. On save it refuses a name that the duplicate check
 * counts, otherwise it updates the country and returns to the country list.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

/// <summary>The modify page that the country view and list open with ?ID= (no part brings its code): the country's name, checked as the view's restore checks it (the city add form).</summary>
public class Masters_TA_UI_Master_CountryModify : Base.BasePage
{
    protected SiteMapPath site;
    protected Label lbl_HeaderCountry, lbl_CountryName, lbl_IndicatesMandatoryFields;
    protected TextBox txt_CountryName;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected LinkButton btn_add, btn_Cancel;
    readonly GenericEventdata objGeneric = new GenericEventdata();
    int CID;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        rm = new System.Resources.ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        if (new Cls_CheckUser().checkRights(225, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv").Tables[0].Rows.Count == 0)
            Response.Redirect("MasterLandingPage.aspx");
        // A missing ID converts to 0. The lookup is then still made with that 0, and the text box
        // stays empty if no row comes back.
        CID = Convert.ToInt32(Request.QueryString["ID"]);
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        lbl_HeaderCountry.Text = rm.GetString("Masters_Generic_Country");
        lbl_CountryName.Text = rm.GetString("Country_Name");
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields");
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Validator_Country_CountryName");
        btn_add.Text = rm.GetString("btn_Save");
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back");
        // The text box is filled only on first load, so a save postback keeps the user's edit
        // rather than the stored name.
        if (!IsPostBack)
        {
            DataSet ds = objGeneric.Getcountry(CID, Convert.ToString(Session["UserGroupName"]));
            if (ds.Tables[0].Rows.Count > 0)
                txt_CountryName.Text = ds.Tables[0].Rows[0]["country"].ToString();
            btn_add.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave") + "');return false;";
            new cls_Common().menu("EmployeeMaster", "225");
        }
    }

    protected void btn_add_Click(object sender, EventArgs e)
    {
        if (!IsValid) return;
        // Quotes are doubled before both the check and the update, so a name like A'B is sent as
        // A''B.
        string name = txt_CountryName.Text.Trim().Replace("'", "''");
        // Mode "M" with the country's own id. A count above zero leaves the stored name unchanged.
        if (objGeneric.CheckCountryInsertUpdate("M", CID, name) > 0)
        {
            Message(rm.GetString("Masters_Generic_Country_Already_Declared"));
            return;
        }
        // Passes 0 in the position where the city page passes the state id.
        objGeneric.UpdateLookup(CID, name, 0, Convert.ToInt32(Session["EmpAutoID"]));
        MessageWithReplace(rm.GetString("Alert_Countrysavedsuccessfully"), "TA_UI_Master_CountryList.aspx");
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_CountryList.aspx");
    }
}
