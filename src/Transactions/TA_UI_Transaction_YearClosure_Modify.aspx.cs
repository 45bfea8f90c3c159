/*
 * Shows a localized year-closure modify screen. When the session holds no active language, the
 * request is redirected to the index page. Otherwise captions come from a resource set named by
 * that language code. On first load, users whose group counts as an individual user get an emptied
 * screen; everyone else gets the employee category and type dropdowns filled from employee data.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;

using EmployeeEvent = EmployeeEventData;
using CheckUser = Cls_CheckUser;

public partial class Transactions_TA_UI_Transaction_YearClosure_Modify : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    EmployeeEvent objEmployee = new EmployeeEvent();
    CheckUser objCheckUser = new CheckUser();
    /// <summary>
    /// This is a per-request field, so it is set only on first load and stays 0 on postbacks.
    /// </summary>
    Int32 intIndividualUser = 0;
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender,e);
        string strLangCode;
        if (Session["Session_ActiveLanguage"] == null)
        {
            Response.Redirect("../index.aspx");
        }
        else
        {
            strLangCode = Convert.ToString(Session["Session_ActiveLanguage"]);
            // rm and ci are assigned here because LoadStrings reads them, and LoadStrings runs on
            // every request, postbacks included.
            rm = new ResourceManager(strLangCode, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            LoadStrings(ci);
        }
        if (!IsPostBack)
        {
            intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
            // Any positive result empties the placeholder, hides the details and returns before
            // the dropdowns are bound.
            if (intIndividualUser > 0)
            {
                PlaceHolderYearClosure.Controls.Clear();
                divEmployeeDetails.Visible = false;
                return ;
            }
            BindingEmployeeCategoryandType();            
        }
    }
    #region Load Strings
    private void LoadStrings(CultureInfo ci)
    {
        btn_View.Text = rm.GetString("btn_View", ci);
        lblYearClosureModify.Text = rm.GetString("lbl_YearClosureModify", ci);
        // Items[0] must already exist in each dropdown, or the indexer throws.
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
    }
    #endregion
    #region Binding Category and Type
    private void BindingEmployeeCategoryandType()
    {
        DataSet ds = new DataSet();
        ds = objEmployee.SelectCategoryDetailsEmployee("");
        if (ds != null)
        {
            // Only Tables[0] is read; a table with no rows leaves the dropdown's existing items as
            // they are.
            if (ds.Tables[0].Rows.Count > 0)
            {

                ddlEmpCatagory.DataSource = ds;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            ds.Dispose();
            // Every item, bound or not, gets its own text as a title attribute, so long names
            // still show in full.
            foreach (ListItem li in ddlEmpCatagory.Items)
            {
                li.Attributes.Add("title", li.Text);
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
            // Type binding mirrors category binding, with TypeName shown and TypeId as the value.
            ds1.Dispose();
            foreach (ListItem li in ddlEmpType.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }
    }
    #endregion
}
