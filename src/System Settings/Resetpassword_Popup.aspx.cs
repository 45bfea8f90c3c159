/*
 * A popup page that lists employees for an organization level chosen in a filter, so that one of
 * them can be picked with a radio button. Each request reads the active language from session,
 * localizes texts and picks left-to-right or right-to-left stylesheets. Clicking Go copies the
 * filter's level from session into "currentSession", and shiftDataBind loads employees for that
 * level into the grid. shiftDataBind sets two flags that butGo_Click then reads to decide between
 * showing the OK button, showing an alert, or keeping the level error text.
 */
using System;
using System.Data;
using System.Text;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Web.Configuration;
using System.Threading;
using System.Web.Caching;
using System.Data.SqlClient;

public class System_Settings_Resetpassword_Popup : Base.BasePage
{
    protected HtmlLink stylebootstrap;
    protected HtmlLink stylefontawesome;
    protected HtmlLink styleAdminLTE;
    protected HtmlLink stylecustom;
    protected HtmlLink stylefonts;
    protected HtmlLink styleselect2;
    protected Label lblFilter;
    protected UserControls_TA_uc_OrgLevelFilter_Updated TA_uc_OrgLevel_Filter1;
    protected Label lbl_Error;
    protected LinkButton butGo;
    protected GridView grv_Shift;
    protected LinkButton btn_done1;
    protected HtmlInputHidden hdnEmployeeCodeId;
    protected HtmlInputHidden hdnTxtField;
    protected HtmlGenericControl divShift;
    protected HtmlForm aspnetForm;
    protected HtmlGenericControl htmlResetPass;
    private ResourceManager rm;
    private CultureInfo ci;

    /// <summary>
    /// Filled by shiftDataBind. Because a new page instance serves each request, it does not carry
    /// rows between postbacks.
    /// </summary>
    DataSet ds = new DataSet();
    ShiftAllocationEvendata obj = new ShiftAllocationEvendata();

    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)this.Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Resources must be loaded before LoadStrings and loadcss run, since both read rm. The form's
    /// direction comes from the resource entry "Direction".
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        //Read the Language

        String strFileName = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strFileName, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        aspnetForm.Attributes.CssStyle.Add("Direction", rm.GetString("Direction", ci));
        LoadStrings(ci);
        loadcss();

        // Runs only on first load: the OK button starts hidden, the "Txt" query value is kept in a
        // hidden field across postbacks, and seven localized alert texts are passed in a fixed
        // order to a client script function.
        if (!Page.IsPostBack == true)
        {
            btn_done1.Visible = false;

            hdnTxtField.Value = Request.QueryString["Txt"].ToString();


            string Script = "";
            Script += "<script language='javascript'>";
            Script += "SetAlertMessages_DeleteRestore('" + rm.GetString("Alert_ConfirmDelete") +
                     "','" + rm.GetString("Alert_SelectItemsToDelete") +
                     "','" + rm.GetString("Alert_ConfirmDeletePermanent") +
                     "','" + rm.GetString("Alert_Areyousuretorestore") +
                     "','" + rm.GetString("Alert_SelectItemsToRestore") +
                     "','" + rm.GetString("Alert_SelectItemToForwarded") +
                     "','" + rm.GetString("Alert_SelectItemToApproved") +
                     "');";
            Script += "</script>";
            this.Page.RegisterStartupScript("SetAlertMessages", Script);

        }

    }
    /// <summary>
    /// Rebinding rereads the level from "currentSession", so paging shows the same level's
    /// employees without another Go click.
    /// </summary>
    protected void grv_Shift_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {

        grv_Shift.PageIndex = e.NewPageIndex;
        shiftDataBind();

    }

    /// <summary>
    /// Data rows are numbered from 0 on each page, so only the first employee of the current page
    /// is preselected. Its radio value is copied to the hidden field as the default choice.
    /// </summary>
    protected void grv_Shift_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowIndex == 0)
        {
            HtmlInputRadioButton rdbId = new HtmlInputRadioButton();

            rdbId = (HtmlInputRadioButton)e.Row.FindControl("rdbID");
            rdbId.Checked = true;
            hdnEmployeeCodeId.Value = rdbId.Value;
        }

    }
    /// <summary>
    /// "parentLevelId" is cleared after being moved, so a second Go click gives LevelID 0 and the
    /// level error unless the filter sets it again before that click.
    /// </summary>
    protected void butGo_Click(object sender, EventArgs e)
    {

        Session["currentSession"] = Session["parentLevelId"]; Session["parentLevelId"] = null;
        shiftDataBind();
        // When no level was chosen, shiftDataBind has already put the message in lbl_Error, so
        // nothing more is needed.
        if (checkLevel == true)
        {

        }
        else if (gcheckParentLevelExist == true)
        {
            btn_done1.Visible = true;
        }
        else
        {
            // Reached when the query returned no tables or no rows; the grid area is hidden and a
            // localized alert is shown.
            btn_done1.Visible = false;

            String script3 = "<script language='javascript'>";
            script3 = script3 + "alert('" + rm.GetString("Alert_Norecordsfound", ci) + "');";
            script3 += "</script>";
            Page.RegisterStartupScript("Display Message ShiftAllocationAdd", script3);
            divShift.Visible = false;
        }
    }
    /// <summary>
    /// Columns 1 and 2 are set by index, so the grid must define at least three columns. Button
    /// texts get two non-breaking spaces before the label.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {

        grv_Shift.Columns[1].HeaderText = rm.GetString("email_EmployeeId", ci);
        grv_Shift.Columns[2].HeaderText = rm.GetString("email_EmployeeName", ci);

        butGo.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Go", ci);
        btn_done1.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Ok", ci);
        lblFilter.Text = rm.GetString("lblFilter", ci);

    }
    /// <summary>
    /// Only the resource name "Resources.Resource_AR" selects the right-to-left stylesheet
    /// variants; any other value, including an empty session entry, uses the left-to-right ones.
    /// fonts.css is the same in both cases.
    /// </summary>
    private void loadcss()
    {

        string strFileName = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strFileName, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        htmlResetPass.Attributes.Add("dir", rm.GetString("Direction", ci));
        if (strFileName == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styleselect2.Href = "../plugins/select2/select2.min-rtl.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styleselect2.Href = "../plugins/select2/select2.min.css";
        }


    }
    /// <summary>
    /// Set by shiftDataBind for butGo_Click: checkLevel means no level was chosen, and
    /// gcheckParentLevelExist means employee rows were bound.
    /// </summary>
    private int LevelID;
    private bool checkLevel;
    private bool gcheckParentLevelExist;
    /// <summary>
    /// Example: "currentSession" holds 12, so LevelID is 12. The nodes for level 12 under the
    /// user's "LevelRights" are fetched and passed with the employee, group and grade session
    /// values to SelectEmployee.
    /// </summary>
    public void shiftDataBind()
    {
        Rpt_Common aa = new Rpt_Common();
        string nodes = "";
        LevelID = 0;

        if (Session["currentSession"] != null)
        {
            LevelID = Convert.ToInt32(Session["currentSession"]);

        }
        if (LevelID == 0)
        {
            // Clearing the source and binding again leaves the grid with no rows.
            grv_Shift.DataSourceID = "";
            grv_Shift.DataBind();
            lbl_Error.Text = rm.GetString("Alert_Selectallorganizationlevels", ci); checkLevel = true;
            btn_done1.Visible = false;

        }
        else
        {

            nodes = aa.getNodes(LevelID, Convert.ToString(Session["LevelRights"]));
            lbl_Error.Text = "";


            ds = obj.SelectEmployee(Convert.ToInt32(Session["EmpAutoID"]), nodes, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), Convert.ToInt32(LevelID));

            // If there are no tables, only the flag is cleared. The OK button is then hidden by
            // butGo_Click.
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {

                    grv_Shift.DataSource = ds.Tables[0];
                    grv_Shift.DataBind();
                    divShift.Visible = true;
                    lbl_Error.Text = "";
                    gcheckParentLevelExist = true;
                }
                else
                {
                    btn_done1.Visible = false;
                    gcheckParentLevelExist = false;

                }
            }
            else gcheckParentLevelExist = false;
        }
    }
}
