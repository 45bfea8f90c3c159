/*
 * Code-behind for a month-closure listing page. On every request it applies the grid stylesheet
 * from session. It sends the user to the index page when no active language is stored, or
 * otherwise loads captions in that language. It then applies the user group's rights. Rights read
 * for page id 27 decide whether the add button and grid column 5 are shown. A group with no rights
 * row is redirected to the landing page, and the add button only redirects to the add page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessAccessLayer;
using DevExpress.Web;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;

public partial class Transactions_TA_UI_Transactions_MonthClosure : Base.BasePage
{

    #region Declarations
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();

    cls_Common objCommon = new cls_Common();

    private ResourceManager rm;

    #endregion

    #region Page_Events

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        grv_MonthClosure.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        if (!Page.IsPostBack)
        {

            CheckPages(0);
            objCommon.menu("ExportTran", "27");

        }
        // The language check runs on postbacks too, and the redirect ends the request, so
        // LoadStrings never runs while rm is unset.
        if (Session["Session_ActiveLanguage"] == null)
        {
            Response.Redirect("../index.aspx");
        }
        else
        {
            string s = Convert.ToString(Session["Session_ActiveLanguage"]);
            // The session value is used as the resource base name, so each language needs its own
            // resource set in App_GlobalResources.
            rm = new ResourceManager(s, Assembly.Load("App_GlobalResources"));
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            LoadStrings(ci);
        }
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        UserRights();

    }

    protected void btn_add_Click(object sender, EventArgs e)
    {

        Response.Redirect("TA_UI_Transactions_MonthClosureAdd.aspx");

    }

    #endregion

    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("UserGroups_MonthClosure", ci);
        btn_add.Text = "&nbsp;" + rm.GetString("btn_Add", ci);

        // Captions are set by column index, so reordering the grid's columns would attach these
        // texts to the wrong columns.
        grv_MonthClosure.Columns[1].Caption = rm.GetString("LevelDetails_LevelName", ci);
        grv_MonthClosure.Columns[2].Caption = rm.GetString("PayrollProcess_StartDate", ci);
        grv_MonthClosure.Columns[3].Caption = rm.GetString("PayrollProcess_EndDate", ci);


        grv_MonthClosure.Columns[4].Caption = rm.GetString("MonthClosure_Date", ci);



    }
    #region Functions
    /// <summary>
    /// This function is used to check the User Rights 
    /// </summary>
    private void UserRights()
    {
        try
        {
            // Rights are looked up for page id 27, the same id passed to menu, and only the first
            // returned row is read.
            ds_Checkuser = objCheckUser.checkRights(27, Convert.ToInt32(Session["userGroup_Id"]), "");
            if (ds_Checkuser.Tables[0].Rows.Count > 0)
            {
                // A null flag hides the button just as 0 does, and any other value besides 1 hides
                // it too.
                if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
                {
                    btn_add.Visible = true;
                }
                else
                {
                    btn_add.Visible = false;
                }
                // The view right controls only column 5's visibility, and the grid itself stays
                // shown.
                if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
                {

                    grv_MonthClosure.Columns[5].Visible = true;
                }
                else
                {

                    grv_MonthClosure.Columns[5].Visible = false;
                }



            }
            else
            {
                Response.Redirect("TransactionLandingPage.aspx");
            }

        }
        catch
        {

        }



    }
    #endregion
    protected void grv_MonthClosure_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == GridViewRowType.Data)
        {
        }
    }
}
