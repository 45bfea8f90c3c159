/*
 * Lets a user edit an existing shift roster: its name, its number of patterns and which shift
 * pattern goes in each slot. On every request Page_Load loads localized text from the resource set
 * named in the session and sends the user away if their group lacks the modify right. On the first
 * request it reads the roster id, day count and company id from the query string and refuses a
 * company or roster outside the user's scope. It then fills the form and builds one dropdown per
 * pattern. Query-string values are kept in ViewState for postbacks, and the loaded roster DataSet
 * waits in Session["RoasterDetails"] until Save writes it back.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

using System.Resources;
using System.Reflection;
using System.Drawing.Design;
using System.Threading;
using System.Globalization;
using System.Web.Profile;

public partial class Masters_TA_UI_Master_ShiftRoasterModify : Base.BasePage
{
    private int RoasterId;

        int Nodays;
        int numrows;
        int numcells;
        /// <summary>
        /// Number of the next dropdown to build. It starts at 1 for each request and goes up once
        /// per dropdown, giving the IDs ddl_SRoaster1, ddl_SRoaster2 and so on.
        /// </summary>
        private int count = 1;
    int intCompanyId;
    /// <summary>
    /// Last pattern id matched by ShowRoasterValues. It is not cleared between calls within a
    /// request.
    /// </summary>
    string Rid;
    private ShiftRoasterEventData obj_ShiftRoaster = new ShiftRoasterEventData();
    DataSet ds_Shift = new DataSet();
    DataSet ds_Roaster = new DataSet();
    DataSet ds_ShiftPattern = new DataSet();
    Hashtable hs = new Hashtable();

    private cls_Common objCommon = new cls_Common();
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    private ShiftEvenData objShift = new ShiftEvenData();
    private string gstrUserGroupName = string.Empty;

    ResourceManager rm;
    CultureInfo ci;

    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)Context.Profile;
        }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        string strResourcesLocalization = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name comes from the session's active language, so every rm.GetString
        // lookup below depends on that session value.
        rm = new ResourceManager(strResourcesLocalization, Assembly.Load("App_GlobalResources"));

        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        // Set the Site Map Path Provider
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        // Runs before the first-load branch, so a group without the modify right is redirected on
        // postbacks too.
        UserRights();

        if (!Page.IsPostBack)
        {
            txt_RoasterName.Focus();
            // Convert.ToInt16 turns a missing parameter into 0 and throws on text that is not a
            // number or lies outside the Int16 range.
            RoasterId = Convert.ToInt16(Request.QueryString["Id"]);
            Nodays=Convert.ToInt16(Request.QueryString["Nodays"]);

            intCompanyId = Convert.ToInt16(Request.QueryString["companyId"]);
            CompanyBinding();
            // Fields start fresh on every request, so these values are kept in ViewState for the
            // postback handlers.
            this.ViewState["companyId"] = this.intCompanyId;
            this.ViewState["RoasterId"] = RoasterId;
            this.ViewState["Nodays"] = Nodays;
          

            // Must run before GenerateTable, because it sets ddl_Nopatterns and that selection
            // decides how many dropdowns are built.
            ViewRoasterDetails();

            GenerateTable(Nodays);

            string strAlert = "";
            strAlert += "<script language='javascript'>";
            // Passes localized message text to the client-side functions MaxLengthh and
            // SetAlertMessages once the page loads.
            strAlert = strAlert + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strAlert = strAlert + "SetAlertMessages('" + rm.GetString("Alert_SelectShiftPattern") + "','" + rm.GetString("Alert_ConfirmSave") + "');";

            strAlert += "</script>";

         

            Page.RegisterStartupScript("SetAlertMessages", strAlert);


            objCommon.menu("ShiftMaster", "69");

        }
    }
    private void CompanyBinding()
    {
        DataSet DS = new DataSet();
        // Lists the companies allowed for the user's group and level rights. The redirect at the
        // end runs unless the requested company is among them.
        DS = objShift.SelectCompany(gstrUserGroupName, Session["LevelRights"].ToString(), 0);
        if (DS != null)
        {
            if (DS.Tables[0].Rows.Count > 0)
            {
                // Matches the company id as text; for example, companyId=4 keeps only rows whose
                // CompanyId reads 4.
                DS.Tables[0].DefaultView.RowFilter = "CompanyId = '" + intCompanyId + "'";
                if (DS.Tables[0].DefaultView.Count > 0)
                {
                    lblCompanyName.Text = DS.Tables[0].DefaultView[0]["CompanyName"].ToString();
                    return;
                }
            }
        }
        // A company outside the user's level rights is refused, as a group without the modify right is.
        Response.Redirect("MasterLandingPage.aspx");
    }
    private void LoadStrings(CultureInfo ci)
    {
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_Header.Text = rm.GetString("Masters_ShiftRoster", ci);
        lbl_RoasterName.Text = rm.GetString("ShiftRoster_Name", ci);
        lbl_Nopatterns.Text = rm.GetString("ShiftRoster_NofPatterns", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Req_ShiftRoasterName", ci);
        RequiredFieldValidator2.ErrorMessage = rm.GetString("Req_NumberofPatterns", ci);
        lblCompany.Text = rm.GetString("EntranceMaster_Company", ci);
        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Back.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        // Items[0] is the placeholder entry of the pattern-count list, whose value the other
        // methods compare with "-Select-".
        ddl_Nopatterns.Items[0].Text = rm.GetString("Select", ci);
    }
    /// <summary>
    /// The selected pattern count takes priority over the rows argument. The argument is used only
    /// while the list still shows -Select-, and in that case only styles are applied and no
    /// dropdowns are built.
    /// </summary>
    private void GenerateTable(int rows)
    {
        
        try
        {
            if (ddl_Nopatterns.SelectedValue != "-Select-")
                numrows = Convert.ToInt16(ddl_Nopatterns.SelectedValue);
            else
                numrows = rows;

            if (!(numrows == 0))
            {
                tbl_ShiftRoaster.Style.Add("border", "1px solid #c5dffc;");
            }

            // Height grows in steps of two patterns. For example, 5 patterns gives 160px, 10 gives
            // 210px and 11 or more gives 207px with a border.
            if (numrows == 0)
            {
                tbl_ShiftRoaster.Style.Add("height", "0px");
                tbl_ShiftRoaster.Style.Add("border", "none");
            }
            else if (numrows == 1 || numrows == 2)
            {
                tbl_ShiftRoaster.Style.Add("height", "80px");
            }
            else if (numrows == 3 || numrows == 4)
            {
                tbl_ShiftRoaster.Style.Add("height", "120px");
            }
            else if (numrows == 5 || numrows == 6)
            {
                tbl_ShiftRoaster.Style.Add("height", "160px");
            }
            else if (numrows == 7 || numrows == 8)
            {
                tbl_ShiftRoaster.Style.Add("height", "200px");
            }
            else if (numrows == 9 || numrows == 10)
            {
                tbl_ShiftRoaster.Style.Add("height", "210px");
            }
            else
            {
                tbl_ShiftRoaster.Style.Add("height", "207px");
                tbl_ShiftRoaster.Style.Add("border", "1px solid #c5dffc;");
            
            }


            numcells = 1; ;
            // With one cell per row, any count of 1 or more passes through unchanged (7 % 1 is 0
            // and 7 / 1 is 7), and anything below 1 becomes 1.
            if (numrows >= 1)
            {
                if (numrows % 1 == 0)
                    numrows = numrows / 1;
                else
                    numrows = numrows + 1;

            }
            else
                numrows = 1;

            if (ddl_Nopatterns.SelectedValue != "-Select-")
            {
                for (int i = 1; i <= numrows; i++)
                {
                    TableRow tRow = new TableRow();
                    for (int j = 1; j <= numcells; j++)
                    {

                       
                
                        // Stops adding dropdowns once count passes the selected pattern count.
                        if (count <= Convert.ToInt16(ddl_Nopatterns.SelectedValue))
                        {
                            TableCell tCell = new TableCell();

                            
                            HtmlGenericControl div11 = new HtmlGenericControl("div");
                            div11.Attributes.Add("class", "col-md-2");
                            div11.Style.Add("padding-top", "10px");
                            if (count < 10)
                            {
                                div11.Controls.Add(new LiteralControl(rm.GetString("ShiftPattern", ci) + "&nbsp;&nbsp;" + count));
                            }
                            else
                            {
                                div11.Controls.Add(new LiteralControl(rm.GetString("ShiftPattern", ci) + "&nbsp;&nbsp;" + count));
                            }
                            tbl_ShiftRoaster.Controls.Add(div11);
                            
                            HtmlGenericControl div = new HtmlGenericControl("div");
                            div.Attributes.Add("class", "col-md-3");
                            div.Style.Add("padding-top", "10px");
                            div.Style.Add("padding-left", "14px");
                            div.Style.Add("padding-right", "14px");

                            DropDownList ddl = new DropDownList();
                            ddl.CssClass = "form-control select2";
                            ddl.ID = "ddl_SRoaster" + count;
                            ddl.DataSource = FillDropDown();
                            ddl.DataValueField = "ShiftPattern_Id";
                            ddl.DataTextField = "Pattern_Name";
                            ddl.DataBind();
                            ListItem li = new ListItem();
                            li.Text = rm.GetString("Select", ci);
                            li.Value = "-Select-";
                            // The placeholder is inserted at the top, and its value is then set to
                            // "0".
                            ddl.Items.Insert(0, li);
                            ddl.Items[0].Value = "0";
                            foreach (ListItem item in ddl.Items)
                            {
                                // Gives each option a tooltip equal to its text.
                                item.Attributes.Add("title", item.Text);
                            }

                            if (!Page.IsPostBack)
                                ddl.SelectedValue = ShowRoasterValues(count);
                            // The client scripts receive the slot number and the total pattern
                            // count, for example CheckShift(this,3,5) for the third of five
                            // dropdowns.
                            ddl.Attributes.Add("onchange", "CheckShift(this," + count + "," + Convert.ToInt16(ddl_Nopatterns.SelectedValue) + ");changeShiftRoaster(" + count + ",this.id)");
                            div.Controls.Add(ddl);

                            tbl_ShiftRoaster.Controls.Add(div);

                          
                            tbl_ShiftRoaster.Controls.Add(new LiteralControl("<div class='col-md-1'></div>"));
                           
                            count = count + 1;
                        }
                    }

                }
            }
        }
        catch (Exception ex) { Response.Write(ex.ToString()); }
    }
    /// <summary>
    /// Called once for each dropdown, so the pattern list is fetched once per slot. A failed fetch
    /// is ignored and whatever ds_Shift already holds is returned.
    /// </summary>
    private System.Data.DataSet FillDropDown()
    {
        try
        {
            ds_Shift = obj_ShiftRoaster.SelectShiftPatternForShiftRoster(Convert.ToInt16(Request.QueryString["companyId"]));
        }
        catch { }
        return ds_Shift;
    }
    /// <summary>
    /// Reloads the roster and the pattern list allowed for the user's group on each call, then
    /// returns the stored pattern id for slot count if that id is in the allowed list.
    /// </summary>
    private string ShowRoasterValues(int count)
    {

        try
        {
            ds_Roaster = obj_ShiftRoaster.GetShiftRoasterDetailsById(Convert.ToInt16(this.ViewState["RoasterId"]));
            ds_ShiftPattern = obj_ShiftRoaster.SelectShiftPattern(gstrUserGroupName, Session["LevelRights"].ToString(), Convert.ToInt16(Session["parentLevelId"]));

            string s = "Pattern" + count;

            // The column name is built from the slot number; for example, slot 3 reads Pattern3.
            string patternValue = ds_Roaster.Tables[0].Rows[0][s].ToString();


            foreach (DataRow dr in ds_ShiftPattern.Tables[0].Rows)
            {
                if (dr["ShiftPattern_Id"].ToString().Trim() == patternValue.ToString().Trim())
                {
                    Rid = Convert.ToString(dr["ShiftPattern_Id"]);
                    return Rid;
                }

            }
        }
        catch { }
        // Reached when nothing matches or an exception is swallowed. The result is whatever Rid
        // holds from an earlier call in this request, or null before any match.
        return Rid;
    }
    private void ViewRoasterDetails()
    {
        // Level_Id of the roster is compared as text with the company id from the query string.
        ds_Roaster = obj_ShiftRoaster.GetShiftRoasterDetailsById(Convert.ToInt16(this.ViewState["RoasterId"]));
        // A roster of another company than the one allowed above is refused likewise.
        if (Convert.ToString(ds_Roaster.Tables[0].Rows[0]["Level_Id"]) != Convert.ToString(this.ViewState["companyId"]))
        {
            // Response.Redirect ends the response here, so the form is not filled.
            Response.Redirect("MasterLandingPage.aspx");
        }
        txt_RoasterName.Text = ds_Roaster.Tables[0].Rows[0]["ShiftRoaster_Name"].ToString();

        ddl_Nopatterns.SelectedValue = Convert.ToString(ds_Roaster.Tables[0].Rows[0]["NumberOfPatterns"]);



        // This copy is read back in btn_Save_Click, so Save depends on this session value still
        // being present.
        Session["RoasterDetails"] = ds_Roaster;

    }
    protected void ddl_Nopatterns_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Without this check, Convert.ToInt16 would throw on the placeholder value.
        if (ddl_Nopatterns.SelectedValue != "-Select-")
            GenerateTable(Convert.ToInt16(ddl_Nopatterns.SelectedValue));
    }
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        try
        {
            // Dynamic dropdowns are not recreated by Page_Load on postbacks, so they are rebuilt
            // here for the page that comes back.
            GenerateTable(Convert.ToInt16(ddl_Nopatterns.SelectedValue));


            // Single quotes are doubled before the name check. A result of 0 lets the update go
            // ahead; any other result shows the already-exists alert.
            if (obj_ShiftRoaster.CheckShiftRoasterNameUpdate(Convert.ToInt32(this.ViewState["companyId"]), txt_RoasterName.Text.Trim().Replace("'","''"), Convert.ToInt16(this.ViewState["RoasterId"])) == 0)
            {

                ds_Roaster = (DataSet)Session["RoasterDetails"];

                // Only the pattern count and the escaped name are taken from the form. These
                // overwrite the session copy before it is sent.
                ds_Roaster.Tables[0].Rows[0]["NumberOfPatterns"] = Convert.ToInt16(ddl_Nopatterns.SelectedValue);
                ds_Roaster.Tables[0].Rows[0]["ShiftRoaster_Name"] = txt_RoasterName.Text.Trim().Replace("'", "''");

                // Pattern1 to Pattern10 are read from the session copy as it stands; the dropdowns
                // built above are not read here.
                obj_ShiftRoaster.UpdateShiftRoaster(Convert.ToInt32(this.ViewState["companyId"]),
                    Convert.ToInt16(this.ViewState["RoasterId"]),
                    ds_Roaster.Tables[0].Rows[0]["ShiftRoaster_Name"].ToString(),
                    Convert.ToInt16(ds_Roaster.Tables[0].Rows[0]["NumberOfPatterns"]),
                    Convert.ToInt32(ds_Roaster.Tables[0].Rows[0]["Pattern1"]),
                    Convert.ToInt32(ds_Roaster.Tables[0].Rows[0]["Pattern2"]),
                    Convert.ToInt32(ds_Roaster.Tables[0].Rows[0]["Pattern3"]),
                    Convert.ToInt32(ds_Roaster.Tables[0].Rows[0]["Pattern4"]),
                    Convert.ToInt32(ds_Roaster.Tables[0].Rows[0]["Pattern5"]),
                    Convert.ToInt32(ds_Roaster.Tables[0].Rows[0]["Pattern6"]),
                    Convert.ToInt32(ds_Roaster.Tables[0].Rows[0]["Pattern7"]),
                    Convert.ToInt32(ds_Roaster.Tables[0].Rows[0]["Pattern8"]),
                    Convert.ToInt32(ds_Roaster.Tables[0].Rows[0]["Pattern9"]),
                    Convert.ToInt32(ds_Roaster.Tables[0].Rows[0]["Pattern10"]),
                    Session["EmpAutoID"].ToString()
                    );
                string strAlert = "";
                strAlert += "<script language='javascript'>";
                strAlert = strAlert + "alert('" + rm.GetString("Alert_Shiftrostersavedsuccessfully", ci) + "');";
                strAlert += "location.replace('TA_UI_Master_ShiftRoaster.aspx');";
                strAlert += "</script>";

                // addScriptTags is false because the string already carries its own script tags.
                // After the alert the browser moves to the roster list with location.replace.
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, false);

            }
            else
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Shiftrosteralreadyexists", ci) + "');", true);
            }
        }
        catch (Exception ex)
        {
            // The exception message is JavaScript-encoded so that quotes in it cannot break the
            // alert call.
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');", true);
        }
    }




    protected void btn_Back_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_ShiftRoaster.aspx");
    }
    private void UserRights()
    {

        // Asks for the modify privilege of the user's group for id 69. An empty result sends the
        // user to the landing page.
        ds_Checkuser = objCheckUser.checkRights(69, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {                       
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

}
