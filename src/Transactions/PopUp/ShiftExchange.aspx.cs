/*
 * Runs a popup page for looking up employees by ID, name, category, type and organization level,
 * and showing the matches in a paged grid. Page_Load reads the caller's query string, fills the
 * filter dropdowns on first load, and then either closes the popup or applies localized texts,
 * direction and stylesheets. butGo_Click takes the chosen level out of Session["parentLevelId"],
 * puts it into Session["currentSession"] and calls shiftDataBind, which queries and binds the
 * grid. shiftDataBind reports back through the checkLevel and gcheckParentLevelExist fields.
 * Paging reruns the same query, and row binding preselects the first row's radio button.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;
using System.Resources;
using System.Threading;
using System.Globalization;

public class Transactions_PopUp_ShiftExchange : Base.BasePage
{
    protected HtmlLink stylebootstrap;
    protected HtmlLink stylefontawesome;
    protected HtmlLink styleAdminLTE;
    protected HtmlLink stylecustom;
    protected HtmlLink stylefonts;
    protected HtmlLink styleselect2;
    protected HtmlLink styleProgressBar;
    protected HtmlLink styleAutocomp;
    protected HtmlHead Head1;
    protected Label lblFilter;
    protected Label lbl_Man;
    protected ScriptManager ScriptManager1;
    protected Label lblEmployeeId;
    protected TextBox txtEmployeeId;
    protected Label lblEmployeeName;
    protected TextBox txtEmployeeName;
    protected AjaxControlToolkit.AutoCompleteExtender acEmployeeId;
    protected AjaxControlToolkit.AutoCompleteExtender acEmployeeName;
    protected Label lblEmpCategory;
    protected HiddenField hdnEmpCategory;
    protected DropDownList ddlEmpCatagory;
    protected Label lblEmpType;
    protected DropDownList ddlEmpType;
    protected UserControls_TA_uc_OrgLevelFilter_Updated TA_uc_OrgLevel_Filter1;
    protected Label lbl_Error;
    protected LinkButton butGo;
    protected GridView grv_Shift;
    protected LinkButton btn_done1;
    protected HtmlInputHidden hdnEmployeeCodeId;
    protected HtmlInputHidden hdnTxtField;
    protected HtmlGenericControl divShift;
    protected HtmlForm aspnetForm;
    protected HtmlGenericControl htmlSelectEmpPop;

    /// <summary>
    /// Holds the result of the latest employee query; shiftDataBind replaces it on each call.
    /// </summary>
    DataSet ds = new DataSet();
    ShiftAllocationEvendata obj = new ShiftAllocationEvendata();
    private EmployeeEventData objEmployee = new EmployeeEventData();

    /// <summary>
    /// Set in Page_Load only when an active language is in session; shiftDataBind, butGo_Click and
    /// LoadStrings read rm and ci for alert and label texts.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    int LevelID;
    /// <summary>
    /// Set to true only when no level is chosen, so butGo_Click skips its own messages after
    /// shiftDataBind has already alerted.
    /// </summary>
    bool checkLevel;
    /// <summary>
    /// Defaults to empty and is passed to SelectEmployeeforpopup as its last argument.
    /// </summary>
    string isFrom = "";
    /// <summary>
    /// True when the latest query returned rows; butGo_Click uses it to show the grid or the
    /// no-record alert.
    /// </summary>
    bool gcheckParentLevelExist;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // Read on every request because page fields start fresh on each postback, and paging and
        // Go both pass isFrom to the query.
        if (Request.QueryString["isFrom"] != null)
        {
            isFrom = Request.QueryString["isFrom"].ToString();
        }
        if (!IsPostBack)
        {
            btn_done1.Visible = false;
            // The Txt query value is kept in a hidden field so it is still there on postbacks,
            // when the query string is not read again.
            hdnTxtField.Value = Request.QueryString["Txt"].ToString();
            if (Request.QueryString["isFrom"] != null)
            {
                isFrom = Request.QueryString["isFrom"].ToString();
            }
            BindingEmployeeCategoryandType();
            acEmployeeId.TargetControlID = "txtEmployeeId";
        }
        // With no active language in session, the written script refreshes the opener window and
        // closes this popup, and the localization below is skipped.
        if (Session["Session_ActiveLanguage"] == null)
        {
            string strXclo;

            strXclo = "<script language=\"javascript\">";
            strXclo += "opener.focus();";
            strXclo += "opener.location.href = opener.location;";
            strXclo += "self.close();";
            strXclo += "</script>";
            Response.Write(strXclo);


        }
        else
        {
            string activelanguage;
            activelanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
            // The session value is the resource base name, looked up in the App_GlobalResources
            // assembly.
            rm = new ResourceManager(activelanguage,
            System.Reflection.Assembly.Load("App_GlobalResources"));
            //the resource manager is loaded as sepeate satellite dll
            //just give the dll name
            ci = Thread.CurrentThread.CurrentCulture;
            aspnetForm.Attributes.CssStyle.Add("Direction", rm.GetString("Direction", ci));
            LoadStrings(ci);
            loadcss();
            String DataToRaiseErrors;
            DataToRaiseErrors = "";
            DataToRaiseErrors += "<script language='javascript'>";
            // Passes localized confirmation and selection texts to the client function
            // SetAlertMessages_DeleteRestore. The last two lookups give no culture, so they
            // resolve with the thread's current UI culture rather than ci.
            DataToRaiseErrors += "SetAlertMessages_DeleteRestore('" + rm.GetString("Alert_ConfirmDelete", ci) + "','" + rm.GetString("Alert_SelectItemsToDelete", ci) + "','" + rm.GetString("Alert_ConfirmDeletePermanent", ci) + "','" + rm.GetString("Alert_Areyousuretorestore", ci) + "','" + rm.GetString("Alert_SelectItemsToRestore", ci) + "','" + rm.GetString("Alert_SelectItemToForwarded") + "','" + rm.GetString("Alert_SelectItemToApproved") + "');";
            DataToRaiseErrors += "</script>";
            Page.RegisterStartupScript("SetAlertMessages", DataToRaiseErrors);
        }
    }


    /// <summary>
    /// Loads employees under the level in Session["currentSession"], filtered by the ID and name
    /// text boxes and the two dropdowns, and binds them to grv_Shift.
    /// </summary>
    public void shiftDataBind()
    {
        LevelID = Convert.ToInt32(Session["currentSession"]);
        // Convert.ToInt32 turns a null session value into 0, so both a missing level and level 0
        // clear the grid and show the select-level alert.
        if (LevelID == 0)
        {
            grv_Shift.DataSourceID = "";
            grv_Shift.DataBind();
            String strAlert;
            strAlert = "<script language='javascript'>";
            strAlert = strAlert + "alert('" + rm.GetString("Alert_Selectallorganizationlevels", ci) + "');";
            strAlert += "</script>";
            Page.RegisterStartupScript("Display Message", strAlert);
            checkLevel = true;
            btn_done1.Visible = false;
        }
        else
        {
            Rpt_Common r = new Rpt_Common();
            String DownNodes;
            DownNodes = "";
            // getNodes takes the level and the user's level rights and returns the node string
            // passed to the query as DownNodes.
            DownNodes = r.getNodes(LevelID, Convert.ToString(Session["LevelRights"]));
            ds = obj.SelectEmployeeforpopup(Convert.ToInt32(Session["EmpAutoId"]), DownNodes, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), Convert.ToInt32(Session["currentSession"]), txtEmployeeId.Text, txtEmployeeName.Text, Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), isFrom);

            // Only a non-empty result is bound. On an empty result the flag is cleared, and
            // butGo_Click hides divShift and shows the no-record alert.
            if (ds.Tables[0].Rows.Count > 0)
            {
                grv_Shift.DataSource = ds.Tables[0];
                grv_Shift.DataBind();
                divShift.Visible = true;
                gcheckParentLevelExist = true;
                btn_done1.Visible = true;
            }
            else
            {
                gcheckParentLevelExist = false;
            }
            lbl_Error.Text = "";
        }
    }

    /// <summary>
    /// Fills the category and type dropdowns. Each list is bound only when its first table has
    /// rows, and each item gets its own text as a title tooltip.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        DataSet ds = new DataSet();
        ds = objEmployee.SelectCategoryDetailsEmployee("");
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = ds;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            // Disposing after DataBind is fine because the list items have already been created
            // from the data.
            ds.Dispose();

            foreach (ListItem items in ddlEmpCatagory.Items)
            {
                items.Attributes.Add("title", items.Text);
            }

        }
        DataSet ds1 = new DataSet();
        ds1 = objEmployee.SelectTypeDetailsEmployee("");
        if (ds1 != null)
        {
            if (ds1.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = ds1;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            ds1.Dispose();

            foreach (ListItem items in ddlEmpType.Items)
            {
                items.Attributes.Add("title", items.Text);
            }
        }
    }


    /// <summary>
    /// Ticks the "deletethis" checkbox in each grid row whose lbl_EmpId label matches an entry in
    /// the comma-separated Session["EmployeeIds"]. Each matched ID is removed from the stored
    /// string, so "12,34" with a row for 12 becomes ",34".
    /// </summary>
    public void CheckEmployeeId_CheckBox()
    {
        string EmpIdSelected = "";

        EmpIdSelected = (string)Session["EmployeeIds"];


        char[] splitchr = { ',' };
        string[] strArry = EmpIdSelected.Split(splitchr);


        foreach (GridViewRow rw in grv_Shift.Rows)
        {
            
            string empId = ((Label)rw.FindControl("lbl_EmpId")).Text.ToString();
            foreach (string empold in strArry)
            {
                if (empold == empId)
                {
              
                    HtmlInputCheckBox chckbox = (HtmlInputCheckBox)rw.FindControl("deletethis");
                    if (chckbox != null)
                    {
                        chckbox.Checked = true;
                        EmpIdSelected = EmpIdSelected.Replace(empId, "");
                        Session["EmployeeIds"] = EmpIdSelected;
                    }

                }

            }
        }
    }

    protected void butGo_Click(object sender, EventArgs e)
    {
        // Clears earlier selections so that a new search starts with none.
        Session["EmployeeIds"] = "";
        // Moves the level waiting in parentLevelId into currentSession, which shiftDataBind and
        // later paging read, and clears parentLevelId so it is used only once.
        Session["currentSession"] = Session["parentLevelId"];
        Session["parentLevelId"] = null;
        shiftDataBind();
        // Nothing to do here, because shiftDataBind has already registered the select-level alert.
        if (checkLevel == true)
        {
        }
        else
        {
            if (gcheckParentLevelExist == true)
            {
                divShift.Visible = true;
                btn_done1.Visible = true;
                String mess2;

                mess2 = "<script language='javascript'>";
                // Scrolls the page down so the newly bound grid comes into view.
                mess2 = mess2 + "$('html, body').animate({scrollTop: 800}, 'slow');";
                mess2 = mess2 + "</script>";
                Page.RegisterStartupScript("Display Message ShiftAllocationAdd", mess2);
            }
            else
            {
                btn_done1.Visible = false;
                String strAlert1;
                strAlert1 = "<script language='javascript'>";
                strAlert1 = strAlert1 + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
                strAlert1 += "</script>";
                Page.RegisterStartupScript("Display Message", strAlert1);
                divShift.Visible = false;
            }
        }
    }

    /// <summary>
    /// RowIndex 0 is the first data row of the current page, since header rows have index -1. Its
    /// radio is checked and its value copied to hdnEmployeeCodeId, so a selection exists even if
    /// the user clicks nothing.
    /// </summary>
    protected void grv_Shift_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowIndex == 0)
        {
            HtmlInputRadioButton idradio = new HtmlInputRadioButton();
            idradio = (HtmlInputRadioButton)e.Row.FindControl("rdbID");
            idradio.Checked = true;
            hdnEmployeeCodeId.Value = idradio.Value;
        }
    }

    protected void grv_Shift_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The new page index must be set before rebinding. shiftDataBind reruns the query with the
        // level left in currentSession by the last Go.
        grv_Shift.PageIndex = e.NewPageIndex;
        shiftDataBind();
    }


    //------------- Loading Language Option - Start -----------

    private void LoadStrings(CultureInfo ci)
    {
        // Button texts are padded with two non-breaking spaces before the localized label.
        butGo.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Go", ci);
        
        btn_done1.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Ok", ci);
        // Grid columns 1 and 2 show the employee ID and name, and their headers reuse the same
        // resource keys as the filter labels.
        grv_Shift.Columns[1].HeaderText = rm.GetString("email_EmployeeId", ci);
        grv_Shift.Columns[2].HeaderText = rm.GetString("email_EmployeeName", ci);

        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);

        lblFilter.Text = rm.GetString("lblFilter", ci);
        lbl_Man.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lblEmpCategory.Text = rm.GetString("lblEmpCategory", ci);
        lblEmpType.Text = rm.GetString("lblEmpType", ci);
    }

    //------------- Loading Language Option - End -----------

    private void loadcss()
    {
        string activelanguage;
        activelanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // Builds its own ResourceManager and culture from the session language, so it does not
        // depend on the fields set in Page_Load.
        rm = new ResourceManager(activelanguage,
        System.Reflection.Assembly.Load("App_GlobalResources"));
        //the resource manager is loaded as sepeate satellite dll
        //just give the dll name
        CultureInfo ci;
        ci = Thread.CurrentThread.CurrentCulture;
        htmlSelectEmpPop.Attributes.Add("dir", rm.GetString("Direction", ci));
        // The Arabic resource set switches every stylesheet to its right-to-left variant.
        // fonts.css is shared by both branches.
        if (activelanguage == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styleselect2.Href = "../plugins/select2/select2.min-rtl.css";
            styleProgressBar.Href = "../css/ProgressBar-rtl.css";
            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew-rtl.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styleselect2.Href = "../plugins/select2/select2.min.css";
            styleProgressBar.Href = "../css/ProgressBar.css";
            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew.css";
        }
    }
}
