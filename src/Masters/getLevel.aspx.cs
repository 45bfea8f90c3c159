/*
 * Returns the level rows for the numeric "level" query value as raw XML on the first request,
 * replacing the page's normal output when rows exist.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Masters_getLevel : Base.BasePage
{
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        if (!IsPostBack)
        {
            // A missing value becomes 0; non-numeric text or values outside -32768..32767 throw.
            int site_id = Convert.ToInt16(Request.QueryString["level"]);
            this.setLevel1(site_id);
        }

    }

    protected void setLevel1(int para)
    {
        cls_master_levels objsite = new cls_master_levels();
        DataSet ds = new DataSet();
        ds = objsite.getLevel(para);

        // With no rows, nothing is written here.
        if (ds.Tables[0].Rows.Count > 0)
        {
            Response.Clear();
            Response.ContentType = "text/xml";
            Response.Write(ds.GetXml());
            // Ending the response keeps page markup out of the XML.
            Response.End();
            ds.Dispose();
        }
    }
}
