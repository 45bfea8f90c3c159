/*
 * Shows a popup list of employees for a route and date taken from the query string, with localized
 * captions. On each load it builds a ResourceManager named by the session's active language and
 * sets the form's text direction and the button and column captions. It then queries employees by
 * route, date and the session's employee id and binds the first result table to the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Payroll;
using System.Resources;
using System.Globalization;
using System.Threading;

public class Transactions_ManualEntryEmployeePopup : Base.BasePage
{
    protected HtmlHead Head1;
    protected GridView grv_Employee;
    protected Button btn_Ok;
    protected HtmlForm aspnetForm;

    ManualEntryEventData objManualEntryEventData = new ManualEntryEventData();

    private ResourceManager rm;
    private int gintRouteId;
    private string gstrInDate;
    /// <summary>
    /// Runs on every request, postbacks included, so the grid is rebound each time; a missing
    /// RouteId or InDate, or a non-numeric RouteId, throws here.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        CultureInfo ci = null;

        // Get the user's preferred culture code
        String strClientCulture =
            Convert.ToString(Session["Session_ActiveLanguage"] );

        // Use the culture code as the base name
        // when looking for resource files
        rm = new ResourceManager(strClientCulture,
           System.Reflection.Assembly.Load("App_GlobalResources"));

        // Get the current culture
        ci = Thread.CurrentThread.CurrentCulture;
        // The resource's "Direction" value becomes the form's CSS direction, which lets
        // right-to-left languages render correctly.
        aspnetForm.Attributes.CssStyle.Add("Direction", rm.GetString("Direction", ci));
        LoadStrings(ci);


        gintRouteId = int.Parse(Request.QueryString["RouteId"].ToString());
        gstrInDate = Request.QueryString["InDate"].ToString();
        FillEmployees();
    }
    #region FillEmployees

    private void FillEmployees()
    {
        DataSet DS = new DataSet();

        // Passes "Select" as the operation mode along with the logged-in employee's id from
        // session.
        DS = objManualEntryEventData.SelectEmployeesBasedOnRoutes
            (gintRouteId, gstrInDate, int.Parse(Session["EmpAutoID"].ToString()), "Select");


        grv_Employee.DataSource = DS.Tables[0];
        grv_Employee.DataBind();
    }

    #endregion FillEmployees


    #region LoadStrings
    /// <summary>
    /// Columns are addressed by index, so reordering the grid's columns changes which header gets
    /// which caption.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        // Load the localized strings
        btn_Ok.Text = rm.GetString("btn_Ok", ci);
        
        //Gridview
        grv_Employee.Columns[1].HeaderText = rm.GetString("email_EmployeeId", ci);
        grv_Employee.Columns[2].HeaderText = rm.GetString("email_EmployeeName", ci);
    }
    #endregion LoadStrings
}
