/*
 * Code-behind for a page that adds an entrance: the user gives a name, a description, and how many
 * In and Out terminals it has, and picks a terminal for each. Every request checks the user's add
 * right, sets localized labels and alert texts, and rebuilds one terminal dropdown per chosen
 * count in Table1 (In) and Table2 (Out). Saving reads the organization level from the
 * "parentLevelId" session entry and rejects a name already used at that level. It then joins the
 * chosen terminal IDs into comma lists and inserts the entrance. On success the browser goes back
 * to the entrance list page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SmartAdminEmailAlerts;
using System.Text;
using System.Globalization;
using System.Resources;
using SQLDBUtil;
using Microsoft.Reporting.WebForms;

public partial class Masters_TA_UI_Master_EntranceAdd : Base.BasePage
{
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();

    /// <summary>
    /// Data-access helpers: objTerminal loads the terminal list for each dropdown, and objentrance
    /// checks for duplicates and inserts the entrance.
    /// </summary>
    private TerminalEventData objTerminal = new TerminalEventData();
    private cls_Common objcommon = new cls_Common();
    private EntranceEventData objentrance = new EntranceEventData();

    private string strEntranceName = string.Empty;
    private string strEntranceDesc = string.Empty;
    /// <summary>
    /// Set only on the first load and again in btn_save_Click, because page fields start fresh on
    /// every request; the click handler never relies on the value from Page_Load.
    /// </summary>
    int gintOrgLevel = 0;

    ResourceManager rm;
    CultureInfo ci;
    int gintEmployeeID;
    #region Page
    protected override void Page_Load(Object sender, EventArgs e)
    {
        System.GC.Collect();
        base.Page_Load(sender, e);
        // The active language name from the session selects which resource set from
        // App_GlobalResources supplies every label and message on the page.
        string Strlang = Convert.ToString(Session["Session_ActiveLanguage"]);
        gintEmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
        rm = new System.Resources.ResourceManager(Strlang, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        //Pass the alert messages to the javascript functions
        string script = "";
        // Hands the localized alert texts to client-side functions, so client validation and the
        // save confirmation show them in the user's language.
        script += "<script language='javascript'>";
        script += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        script += "SetAlertMessages('" + rm.GetString("Alert_SelectInTerminal")+ "','" + rm.GetString("Alert_SelectOutTerminal") +  "','" + rm.GetString("Alert_ConfirmSave") +  "');";
        script += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", script);

        if (!IsPostBack)
        {
            txt_EntranceName.Focus();
            objcommon.menu("Device", "15");        
        }
        // Runs on postbacks too, so a user without the add right is redirected even when posting
        // back.
        UserRights();

        if (!IsPostBack)
        {
            gintOrgLevel = Convert.ToInt32(Session["parentLevelId"]);
        }

        // The dynamic dropdowns are rebuilt on every request, including postbacks, before click
        // events run. This lets posted selections reach them and lets btn_save_Click find them by
        // ID; skipping this on postback would make FindControl return null.
        GenerateHtmlTableForInTerminals();
        GenerateHtmlTableForOutTerminals();
    }
    #endregion

    #region FillTerminalDropDown
    /// <summary>
    /// Returns the terminal rows bound to each dropdown. If the call throws, the exception is
    /// swallowed and an empty DataSet is returned.
    /// </summary>
    private DataSet FillTerminalsDropdown()
    {
        DataSet dsGetInTime = new DataSet();
        try
        {
            dsGetInTime = objTerminal.SelectTerminalDetailsForEntrance("I", 0);
        }
        catch
        {
        }
        return dsGetInTime;
    }
    #endregion

    #region GenerateHtmlTableForInTerminals
    /// <summary>
    /// Builds one dropdown per In terminal, as chosen in ddl_NoOfINTerminals, and lays them out up
    /// to three per table row.
    /// </summary>
    private void GenerateHtmlTableForInTerminals()
    {
        try
        {
            int totalRecords, maxCols, pages;
            int values = 1;
            // A non-numeric selected value makes the conversion throw; the catch below writes the
            // message into the response.
            totalRecords = Convert.ToInt16(ddl_NoOfINTerminals.SelectedValue);
            maxCols = 3;
            // A count below one still yields one row. Otherwise, since any integer modulo 1 is
            // zero, the row count equals the terminal count. For example, 4 terminals give 4 rows:
            // the first holds dropdowns 1 to 3, the second holds dropdown 4, and the rest get no
            // cells.
            if (totalRecords < 1)
            {
                totalRecords = 1;
            }
            else if ((totalRecords % 1) > 0)
            {
                totalRecords = totalRecords / 1 + 1;
            }
            else
            {
                totalRecords = totalRecords / 1;
            }

            for (pages = 1; pages <= totalRecords; pages++)
            {
                System.Web.UI.WebControls.TableRow row = new System.Web.UI.WebControls.TableRow();
                for (int cols = 1; cols <= maxCols; cols++)
                {
                    // The running counter "values" caps the number of dropdowns at the selected
                    // count, however many row and column slots the loops offer.
                    if (values <= Convert.ToInt16(ddl_NoOfINTerminals.SelectedValue))
                    {
                        System.Web.UI.WebControls.TableCell cell = new System.Web.UI.WebControls.TableCell();
                        DropDownList ddl = new DropDownList();
                        ddl.CssClass = "form-control select2";
                        // IDs run from ddl_InTerminal1 to ddl_InTerminalN; btn_save_Click rebuilds
                        // these exact names to read the selections.
                        ddl.ID = "ddl_InTerminal" + values;

                        // Each dropdown makes its own call to FillTerminalsDropdown, so N
                        // dropdowns mean N data requests.
                        ddl.DataSource = FillTerminalsDropdown();
                        ddl.DataTextField = "Terminal_ReaderID";
                        ddl.DataValueField = "Terminal_Id";
                        ddl.DataBind();

                        ListItem liSelect = new ListItem();
                        // The placeholder's value "-Select-" is the sentinel btn_save_Click skips
                        // when collecting terminal IDs.
                        liSelect.Value = "-Select-";
                        liSelect.Text = rm.GetString("Select", ci);
                        ddl.Items.Insert(0, liSelect);

                        foreach (ListItem li in ddl.Items)
                        {
                            // Sets a tooltip on each option, including the placeholder, equal to
                            // its visible text.
                            li.Attributes.Add("title", (li.Text));
                        }

                        // The label shows the localized In Terminal text followed by the
                        // dropdown's number, e.g. the fourth cell reads "<text> 4".
                        if (values < 10)
                        {
                            cell.Controls.Add(new LiteralControl("<lable>" + rm.GetString("EntranceMaster_In_Terminal", ci) + " " + values + "</lable>"));
                        }
                        else
                        {
                            cell.Controls.Add(new LiteralControl("<lable>" + rm.GetString("EntranceMaster_In_Terminal", ci) + " " + values + "</lable>"));
                        }
                        cell.Controls.Add(ddl);
                        cell.CssClass = "col-md-4";
                        row.Cells.Add(cell);
                        row.CssClass = "row";
                        values++;
                    }
                }
                Table1.Rows.Add(row);
            }
        }
        catch (Exception ex)
        {
            Response.Write(Convert.ToString(ex.Message));
        }
    }
    #endregion

    #region GenerateHtmlTableForOutTerminals
    /// <summary>
    /// Same layout as GenerateHtmlTableForInTerminals, but driven by ddl_NoOfOUTTerminals and
    /// filling Table2 with dropdowns named ddl_OutTerminal1..N.
    /// </summary>
    private void GenerateHtmlTableForOutTerminals()
    {
        try
        {
            int totalRecords, maxCols, pages;
            int values = 1;
            totalRecords = Convert.ToInt16(ddl_NoOfOUTTerminals.SelectedValue);
            maxCols = 3;

            if (totalRecords < 1)
            {
                totalRecords = 1;
            }
            else if ((totalRecords % 1) > 0)
            {
                totalRecords = totalRecords / 1 + 1;
            }
            else
            {
                totalRecords = totalRecords / 1;
            }

            for (pages = 1; pages <= totalRecords; pages++)
            {
                System.Web.UI.WebControls.TableRow row = new System.Web.UI.WebControls.TableRow();
                for (int cols = 1; cols <= maxCols; cols++)
                {
                    if (values <= Convert.ToInt16(ddl_NoOfOUTTerminals.SelectedValue))
                    {
                        System.Web.UI.WebControls.TableCell cell = new System.Web.UI.WebControls.TableCell();

                        DropDownList ddl = new DropDownList();
                        ddl.CssClass = "form-control select2";
                        // These names must match the ones btn_save_Click looks up in Table2.
                        ddl.ID = "ddl_OutTerminal" + values;

                        ddl.DataSource = FillTerminalsDropdown();
                        ddl.DataTextField = "Terminal_ReaderID";
                        ddl.DataValueField = "Terminal_Id";
                        ddl.DataBind();

                        ListItem liSelect = new ListItem();
                        liSelect.Value = "-Select-";
                        liSelect.Text = rm.GetString("Select", ci);
                        ddl.Items.Insert(0, liSelect);
                        foreach (ListItem li in ddl.Items)
                        {
                            li.Attributes.Add("title", (li.Text));
                        }

                        if (values < 10)
                        {
                            cell.Controls.Add(new LiteralControl("<lable>" + rm.GetString("EntranceMaster_Out_Terminal", ci) + " " + values + "</lable>"));
                        }
                        else
                        {
                            cell.Controls.Add(new LiteralControl("<lable>" + rm.GetString("EntranceMaster_Out_Terminal", ci) + " " + values + "</lable>"));
                        }

                        cell.Controls.Add(ddl);
                        cell.CssClass = "col-md-4";
                        row.Cells.Add(cell);
                        row.CssClass = "row";
                        values++;
                    }
                }
                Table2.Rows.Add(row);
            }
        }
        catch (Exception ex)
        {
            Response.Write(Convert.ToString(ex.Message));
        }
    }
    #endregion

    #region LoadStrings
    /// <summary>
    /// Fills static labels, validator messages and button captions from resources. Items[0] of both
    /// count dropdowns must already exist or the indexer throws.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_EntranceName.Text = rm.GetString("EntranceMaster_Entrance_Name", ci);
        lbl_EntranceDescription.Text = rm.GetString("EntranceMaster_Entrance_Desc", ci);
        lbl_NoOfINTerminals.Text = rm.GetString("EntranceMaster_NoOfINTerminals", ci);
        lbl_NoOfOUTTerminals.Text = rm.GetString("EntranceMaster_NoOfOUTTerminals", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Validator_Entrance_EntranceName", ci);
        rfvNoOfINTerminals.ErrorMessage = rm.GetString("Validator_Entrance_NoOfINTerminals", ci);
        rfvNoOfOUTTerminals.ErrorMessage = rm.GetString("Validator_Entrance_NoOfOUTTerminals", ci);

        lbl_EntranceMaster.Text = rm.GetString("Masters_Entrance_EntranceMaster", ci);

        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        ddl_NoOfINTerminals.Items[0].Text = rm.GetString("Select", ci);
        ddl_NoOfOUTTerminals.Items[0].Text = rm.GetString("Select", ci);
    }
    #endregion
    #region UserRights
    /// <summary>
    /// Checks that the user's group has the add right on screen 15. An empty result redirects to
    /// the landing page, and Response.Redirect ends the current response.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(15, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
            Response.Redirect("MasterLandingPage.aspx");
    }
    #endregion

    #region btn_save_Click
    protected void btn_save_Click(object sender, EventArgs e)
    {
        // A parent level of zero, or a missing one, means no organization level was chosen, so the
        // user is alerted instead of saving.
        if (Convert.ToInt32(Session["parentLevelId"]) != 0)
        {
            gintOrgLevel = Convert.ToInt32(Session["parentLevelId"]);
            // The level is removed from the session once read. Only the insert-failure path below
            // puts it back, so any later save needs it set again.
            Session["parentLevelId"] = null;

            // Doubles each single quote, the escaping a SQL string literal expects, before the
            // text goes to the duplicate check and the insert.
            strEntranceName = txt_EntranceName.Text.Replace("'", "''");
            strEntranceDesc = txt_EntranceDescription.Text.Replace("'", "''");

            // A positive count means an entrance with this name already exists at this
            // organization level.
            int dupEntrance = objentrance.CheckEntrance_Insert (strEntranceName, gintOrgLevel);
            if (dupEntrance > 0)
            {
                ScriptManager.RegisterStartupScript((Page)this, GetType(), "Alert", "alert('" + rm.GetString("EntranceMaster_Entrance_Name_Duplicate", ci) + "');", true);               
            }
            else
            {
                string strInTerminals = string.Empty;
                string strOutTerminals = string.Empty;
                try
                {
                    int intNoOfInTerminals = Convert.ToInt16(ddl_NoOfINTerminals.SelectedValue);
                    int intNoOfOutTerminals = Convert.ToInt16(ddl_NoOfOUTTerminals.SelectedValue);
                    int i;
                    // Builds a comma-separated list of chosen In terminal IDs and skips dropdowns
                    // left on "-Select-". For example, choices 5, -Select-, 9 give "5,9", while
                    // intNoOfInTerminals stays 3.
                    for (i = 1; i <= intNoOfInTerminals; i++)
                    {
                        DropDownList ddl = new DropDownList();
                        // Finds the dropdown rebuilt during Page_Load; if its count differs from
                        // this one, FindControl returns null and the exception goes to the catch
                        // below.
                        ddl = (DropDownList)Table1.FindControl("ddl_InTerminal" + i);
                        if (ddl.SelectedValue != "-Select-")
                        {
                            if (strInTerminals == string.Empty)
                                strInTerminals = ddl.SelectedValue;
                            else
                                strInTerminals = strInTerminals + "," + ddl.SelectedValue;
                        }
                    }
                    for (i = 1; i <= intNoOfOutTerminals; i++)
                    {
                        DropDownList ddl = new DropDownList();
                        ddl = (DropDownList)Table2.FindControl("ddl_OutTerminal" + i);
                        if (ddl.SelectedValue != "-Select-")
                        {
                            if (strOutTerminals == string.Empty)
                                strOutTerminals = ddl.SelectedValue;
                            else
                                strOutTerminals = strOutTerminals + "," + ddl.SelectedValue;
                        }
                    }

                    // The insert receives the selected counts as well as the ID lists, so a count
                    // can exceed the number of IDs when some dropdowns were left unselected.
                    objentrance.InsertEntranceDetails('I', 0, strEntranceName, strEntranceDesc, gintOrgLevel, intNoOfInTerminals, intNoOfOutTerminals, strInTerminals, strOutTerminals, gintEmployeeID);

                    string script = "";
                    script += "<script language='javascript'>";
                    script += "alert('" + rm.GetString("Alert_Entrancesavedsuccessfully", ci) + "');";
                    // location.replace opens the list page without keeping this form in the
                    // browser history.
                    script += "location.replace('TA_UI_Master_Entrance.aspx');";
                    script += "</script>";

                    ScriptManager.RegisterStartupScript((Page)this, GetType(), "Alert", script, false);
                }
                catch (Exception ex)
                {
                    // Restores the session level so the user can retry the save after a failure.
                    Session["parentLevelId"] = gintOrgLevel;
                    Response.Write(Convert.ToString(ex.Message));
                }
            }
        }
        else
        {
            ScriptManager.RegisterStartupScript((Page)this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Selectallorganizationlevels", ci) + "');", true);
        }

        
    }
    #endregion

    #region btn_cancel_Click
    /// <summary>
    /// Returns to the entrance list page without saving.
    /// </summary>
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        
        Response.Redirect("TA_UI_Master_Entrance.aspx");
    }
    #endregion

}
