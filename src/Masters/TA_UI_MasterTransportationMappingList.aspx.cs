/*
 * Lists transportation mappings in ASP.NET Web Forms. The constructor creates the cls_Common
 * helper, Page_Load sets the menu through it, and the two buttons redirect to the add page or the
 * main page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Web.Profile;

/// <summary>
/// Lists the transportation mappings.
/// </summary>
public partial class Master_TA_UI_MasterTransportationMappingList : System.Web.UI.Page, IRequiresSessionState
{
    protected GridView GridView1;
    protected ObjectDataSource ObjectDataSource1;
    protected Button btn_add;
    protected Button btn_cancel;

    public Master_TA_UI_MasterTransportationMappingList()
    {
        // Created in the constructor so that objCommon exists before Page_Load calls menu on it.
        objCommon = new cls_Common();
    }

    #region ABSTRACT PROPERTIES
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return ((DefaultProfile)(this.Context.Profile)); }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    #endregion
    #region LINE N 70 - FUNCTION PAGE LOAD
    /// <summary>
    /// Sets the menu on first load and focuses the add button.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The menu is set only on the first request, so postbacks from either button skip it.
        if (!IsPostBack)
        {
            /////To Set Menu    
            objCommon.menu("OrgSettings", "Transportation ");
        }
        // This runs on every request, postbacks included, so the add button regains focus each
        // time the page renders.
        btn_add.Focus();
    }
    #endregion

    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterTransportationMappingAdd.aspx");
    }
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterTransportationMappingMain.aspx");
    }
}
