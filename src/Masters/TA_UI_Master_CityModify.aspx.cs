/*
 * Shows one city, chosen by the ID query value, in a form whose country and state lists are
 * preselected from the city's stored state. On save it runs a duplicate-name check and then
 * updates the city. CID is read from the query string again on every request, so the save postback
 * acts on the same city. The state saved is the one held in hdf_state, which is filled on first
 * load, not the current selection in ddl_State.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

/// <summary>The modify page that the city view and list open with ?ID= (no part brings its code): the city add page's form and check, saved over the city.</summary>
public class Masters_TA_UI_Master_CityModify : Base.BasePage
{
    protected SiteMapPath site;
    protected Label lbl_HeaderCity, lbl_CountryName, lbl_StateName, lbl_CityName, lbl_IndicatesMandatoryFields;
    protected DropDownList ddl_Country, ddl_State;
    protected HiddenField hdf_state;
    protected TextBox txt_CityName;
    protected RequiredFieldValidator RequiredFieldValidator1, RequiredFieldValidator2, RequiredFieldValidator3;
    protected LinkButton btn_add, btn_Cancel;
    readonly GenericEventdata objGeneric = new GenericEventdata();
    int CID;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        rm = new System.Resources.ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        // Only groups with the modify right for this page get past this check; the others are
        // redirected to the landing page.
        if (new Cls_CheckUser().checkRights(227, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv").Tables[0].Rows.Count == 0)
            Response.Redirect("MasterLandingPage.aspx");
        // A missing ID converts to 0. A non-numeric ID throws a FormatException.
        CID = Convert.ToInt32(Request.QueryString["ID"]);
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        lbl_HeaderCity.Text = rm.GetString("Masters_Generic_City");
        lbl_CountryName.Text = rm.GetString("Country_Name");
        lbl_StateName.Text = rm.GetString("State_Name");
        lbl_CityName.Text = rm.GetString("City_Name");
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields");
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Validator_City_Country");
        RequiredFieldValidator2.ErrorMessage = rm.GetString("Validator_City_State");
        RequiredFieldValidator3.ErrorMessage = rm.GetString("Validator_City_City");
        btn_add.Text = rm.GetString("btn_Save");
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back");
        ddl_Country.Items[0].Text = rm.GetString("Select");
        ddl_State.Items[0].Text = rm.GetString("Select");
        // Registered on every request, so the client function Alert_LookUp gets the translated
        // lookup error text on each render.
        Page.ClientScript.RegisterStartupScript(GetType(), "LookUp", "Alert_LookUp('" + rm.GetString("Alert_Errorretrievingdatafromlookup") + "');", true);
        if (!IsPostBack)
        {
            ddl_Country.DataSource = objGeneric.Getcountries(string.Empty);
            ddl_Country.DataTextField = "country";
            ddl_Country.DataValueField = "ID";
            ddl_Country.DataBind();
            // If no row comes back, the name stays empty and both lists stay on their first item.
            DataSet ds = objGeneric.Getcity(CID, Convert.ToString(Session["UserGroupName"]));
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_CityName.Text = ds.Tables[0].Rows[0]["city"].ToString();
                hdf_state.Value = ds.Tables[0].Rows[0]["stateID"].ToString();
                // The country is derived from the state: GetCityDetails in mode "S" returns the
                // state's countryID. That id selects the country and loads its states. The states
                // are bound before the stored state is selected, because selecting a value that is
                // not in the list would throw.
                string country = objGeneric.GetCityDetails(Convert.ToInt32(hdf_state.Value), "S").Tables[0].Rows[0]["countryID"].ToString();
                ddl_Country.SelectedValue = country;
                ddl_State.DataSource = new EmployeeEventData().SelectStates(Convert.ToInt32(country));
                ddl_State.DataTextField = "Title";
                ddl_State.DataValueField = "ID";
                ddl_State.DataBind();
                ddl_State.SelectedValue = hdf_state.Value;
            }
            btn_add.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave") + "');return false;";
            new cls_Common().menu("EmployeeMaster", "227");
        }
    }

    protected void btn_add_Click(object sender, EventArgs e)
    {
        if (!IsValid) return;
        // The state id comes from the hidden field set on load, not from ddl_State.
        int iState = Convert.ToInt32(hdf_state.Value);
        // Single quotes are doubled before the check and the update, so St.' becomes St.''.
        string strName = txt_CityName.Text.Trim().Replace("'", "''");
        // Mode "M", with the city's own id and level 3. A count above zero means a clash; the
        // message is shown and nothing is written.
        if (objGeneric.CheckStateCityInsertUpdate("M", CID, strName, iState, 3) > 0)
        {
            Message(rm.GetString("Masters_Generic_City_Already_Declared"));
            return;
        }
        // The update passes the state as its third argument; the country page passes 0 in that
        // position.
        objGeneric.UpdateLookup(CID, strName, iState, Convert.ToInt32(Session["EmpAutoID"]));
        MessageWithReplace(rm.GetString("Alert_Citysavedsuccessfully"), "TA_UI_Master_CityList.aspx");
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_CityList.aspx");
    }
}
