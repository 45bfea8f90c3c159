/*
 * Serves a form for adding a city under a chosen country and state. Each load picks a resource set
 * from the employee's language record, or from the session language when there is none. It uses
 * that set to label the controls, the save confirmation and the client alert scripts, then checks
 * add rights before the country list is filled on first load. Saving reads the state id from a
 * hidden field and asks the data layer whether the name already exists. It inserts only when the
 * name is new, then alerts and returns to the city list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Resources;
using System.Data;
using System.Reflection;
using System.Globalization;
using System.Threading;

public partial class Default : Base.BasePage
{
    GenericEventdata objGeneric = new GenericEventdata();
   MultiLingualEventData objMultiLingualEventData = new MultiLingualEventData();
    DataSet dsEmployeeLingual = new DataSet();
    ResourceManager rm = null;
    CultureInfo ci = null;
    String strSetAlert = string.Empty;
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Set from session on every load and passed to the insert as the acting employee.
    /// </summary>
    Int32 EmpID;
    string source_Language = null;

    #region Events
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

           // Session must hold EmpAutoID; a missing value makes ToString throw before anything
           // renders.
           EmpID = Convert.ToInt32(Session["EmpAutoID"].ToString());
             
            dsEmployeeLingual = objMultiLingualEventData.GetEmployeeLingual(EmpID);
            
            if (dsEmployeeLingual.Tables[0].Rows.Count > 0)
            {
                // The stored file name is prefixed to form the resource base name, e.g.
                // Resource_AR becomes Resources.Resource_AR.
                source_Language = "Resources." + dsEmployeeLingual.Tables[0].Rows[0]["Resource_File_Name"].ToString();
                rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
                ci = Thread.CurrentThread.CurrentCulture;

                LoadStrings(ci);
            }
            else
            {

                // The session value is used as the full base name as it stands; Convert.ToString
                // yields an empty string when it is unset.
                source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
                rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
                ci = Thread.CurrentThread.CurrentCulture;
                LoadStrings(ci);
            }


            // Client validation runs first, so the confirm box only appears for a valid form; an
            // invalid form or a cancelled confirm returns false and no postback happens.
            btn_add.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave") + "');" +
                "return false;";
            strSetAlert += "<script language='javascript'>";
            strSetAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert += "Alert_LookUp('" + rm.GetString("Alert_Errorretrievingdatafromlookup", ci) + "');";
            strSetAlert += "</script>";
            Page.RegisterStartupScript("MaxLengthh", strSetAlert);
            // The redirect inside UserRights ends the response, so users without rights never
            // reach the country list fill.
            UserRights();

            site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
           
        // The country list is bound only once; later postbacks rely on view state to keep its
        // items.
        if (!Page.IsPostBack)
        {
           
            fillcountry();
            ddl_Country.Focus();
        }
    }
    #endregion
    protected void btn_add_Click(object sender, EventArgs e)
    {

        // The hidden field holds the state id chosen on the client; an empty or non-numeric value
        // makes the conversion throw.
        int iState= Convert.ToInt32(hdf_state.Value);
        string strName = txt_CityName.Text.Trim().Replace("'", "''");
        // A positive result means the city name is already recorded for this state, so both lists
        // are reset and nothing is inserted.
        int iStatus = objGeneric.CheckStateCityInsertUpdate("I", 0, strName, iState, 3);
        if (iStatus > 0)
        {
            ddl_Country.SelectedIndex = 0;
            ddl_State.SelectedIndex = 0;
            Message(rm.GetString("Masters_Generic_City_Already_Declared",ci));
            return;
        }
         objGeneric.Insertcity(strName, iState, EmpID);
         // location.replace swaps the add page out of browser history, so Back does not return to
         // the submitted form.
         string popscript = "alert('" + rm.GetString("Alert_Citysavedsuccessfully",ci) + "');location.replace('TA_UI_Master_CityList.aspx');";
        Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", popscript, true);
    
    }
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        
        Response.Redirect("TA_UI_Master_CityList.aspx");
    }

    #region Functions

    private void fillcountry()
    {
        #region Filling DropDwon List

        DataSet dsCountry = new DataSet();
            
            String strWhere = String.Empty;
            dsCountry = objGeneric.Getcountries(strWhere);

            if (dsCountry.Tables[0].Rows.Count > 0)
            {
                ddl_Country.DataSource = dsCountry;
                ddl_Country.DataTextField = "country";
                ddl_Country.DataValueField = "ID";
                ddl_Country.DataBind();
            }
            dsCountry.Dispose();

            // Title attributes give each option a hover tooltip showing its full text.
            foreach (ListItem item in ddl_Country.Items)
            {
                item.Attributes.Add("title", item.Text);
            }

            #endregion
        }
    /// <summary>
    /// Runs on every load before the country list is bound, so both lists must already hold a first
    /// item from markup for index 0 to exist.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_CountryName.Text = rm.GetString("Country_Name", ci);
        lbl_StateName.Text = rm.GetString("State_Name", ci);
        lbl_CityName.Text = rm.GetString("City_Name", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Validator_City_Country", ci);
        RequiredFieldValidator2.ErrorMessage = rm.GetString("Validator_City_State", ci);
        RequiredFieldValidator3.ErrorMessage = rm.GetString("Validator_City_City", ci);
        lbl_HeaderCity.Text = rm.GetString("Masters_Generic_City", ci);
        btn_add.Text =rm.GetString("btn_Save",ci);
        // Two non-breaking spaces pad the button text.
        btn_Cancel.Text = "&nbsp;&nbsp;" +rm.GetString("btn_Back",ci);
        ddl_Country.Items[0].Text = rm.GetString("Select",ci);
        ddl_State.Items[0].Text = rm.GetString("Select", ci);
      
    
    
    }

    private void UserRights()
    {
        // Asks whether the caller's user group holds addPrv on right 18; an empty result means no
        // permission.
        ds_Checkuser = objCheckUser.checkRights(18, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
            Response.Redirect("MasterLandingPage.aspx");
    }

    #endregion
    /// <summary>
    /// Same tooltip step as fillcountry, run whenever a list raises DataBound.
    /// </summary>
    protected void ddl_Country_DataBound(object sender, EventArgs e)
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
    protected void ddl_State_DataBound(object sender, EventArgs e)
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
