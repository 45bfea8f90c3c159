/*
 * On a page's first load, asks cls_master_levels for the number of levels and writes it into the
 * response as a global script variable, totLevels.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base;

using BusinessAccessLayer;

public partial class Masters_levels : BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // Postbacks skip this, so their responses carry no totLevels.
        if (!IsPostBack)
        {
            getTotLevel();
        }

    }
    protected void getTotLevel()
    {
        cls_master_levels _obj = new cls_master_levels();
        int tot = _obj.getNoLevel();
        // Response.Write during Page_Load puts this script before the rendered page markup.
        Response.Write("<script> var totLevels =" + tot + ";</" + "Script>");
    }

   
}
