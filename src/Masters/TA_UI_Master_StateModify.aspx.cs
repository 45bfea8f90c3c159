/*
 * Edits one state, picked by the ID query value. Rights are checked for "modifyPrv" on item 226,
 * and the form is localized on every request. The first request binds the countries, then fills
 * the name and country from Getstate. Saving repeats the add page's duplicate check in mode "M"
 * with this id, writes through UpdateLookup and returns to the state list.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

/// <summary>The modify page that the state list and view open with ?ID= (no part brings its code): the state add page's form and check, saved over the state.</summary>
public class Masters_TA_UI_Master_StateModify : Base.BasePage
{
    protected SiteMapPath site;
    protected Label lbl_HeaderState, lbl_CountryName, lbl_StateName, lbl_IndicatesMandatoryFields;
    protected DropDownList ddl_Country;
    protected TextBox txt_StateName;
    protected RequiredFieldValidator RequiredFieldValidator1, RequiredFieldValidator2;
    protected LinkButton btn_add, btn_Cancel;
    readonly GenericEventdata objGeneric = new GenericEventdata();
    /// <summary>
    /// Read from the query string on every request, postbacks included, so the click handler uses
    /// the same id the form was loaded with.
    /// </summary>
    int SID;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        rm = new System.Resources.ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        if (new Cls_CheckUser().checkRights(226, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv").Tables[0].Rows.Count == 0)
            Response.Redirect("MasterLandingPage.aspx");
        // Convert.ToInt32 gives 0 when ID is absent and throws FormatException when it is not a
        // number.
        SID = Convert.ToInt32(Request.QueryString["ID"]);
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        lbl_HeaderState.Text = rm.GetString("Masters_Generic_State");
        lbl_CountryName.Text = rm.GetString("Country_Name");
        lbl_StateName.Text = rm.GetString("State_Name");
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields");
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Validator_State_CountryName");
        RequiredFieldValidator2.ErrorMessage = rm.GetString("Validator_State_StateName");
        btn_add.Text = rm.GetString("btn_Save");
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back");
        ddl_Country.Items[0].Text = rm.GetString("Select");
        if (!IsPostBack)
        {
            ddl_Country.DataSource = objGeneric.Getcountries(string.Empty);
            ddl_Country.DataTextField = "country";
            ddl_Country.DataValueField = "ID";
            ddl_Country.DataBind();
            // Countries are bound before this lookup because the stored countryID is searched for
            // among the bound items below. With no row, the name and country are left unfilled.
            DataSet ds = objGeneric.Getstate(SID, Convert.ToString(Session["UserGroupName"]));
            if (ds.Tables[0].Rows.Count > 0)
            {
                txt_StateName.Text = ds.Tables[0].Rows[0]["state"].ToString();
                ListItem country = ddl_Country.Items.FindByValue(ds.Tables[0].Rows[0]["countryID"].ToString());
                // If the stored country is not among the bound ones, the list keeps its default
                // selection instead of throwing on an unknown SelectedValue.
                if (country != null) ddl_Country.SelectedValue = country.Value;
            }
            btn_add.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave") + "');return false;";
            new cls_Common().menu("EmployeeMaster", "226");
        }
    }

    protected void btn_add_Click(object sender, EventArgs e)
    {
        if (!IsValid) return;
        int country = Convert.ToInt32(ddl_Country.SelectedValue);
        string name = txt_StateName.Text.Trim().Replace("'", "''");
        // Unlike the add page, mode "M" and SID are passed, so the check is given the id of the
        // state being saved.
        if (objGeneric.CheckStateCityInsertUpdate("M", SID, name, country, 2) > 0)
        {
            Message(rm.GetString("Masters_Generic_State_Already_Declared"));
            return;
        }
        objGeneric.UpdateLookup(SID, name, country, Convert.ToInt32(Session["EmpAutoID"]));
        MessageWithReplace(rm.GetString("Alert_Statesavedsuccessfully"), "TA_UI_Master_StateList.aspx");
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_StateList.aspx");
    }
}
