using System;
using System.Web.UI.WebControls;

/// <summary>The page that the shift add page sends a group without the add right to (no part brings it): the no-rights message.</summary>
public class Masters_AuthUserMesage : Base.BasePage
{
    protected Label lblMessage;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        rm = new System.Resources.ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        lblMessage.Text = rm.GetString("Alert_YoudonothavesufficientrightsContactAdministrator");
    }
}
