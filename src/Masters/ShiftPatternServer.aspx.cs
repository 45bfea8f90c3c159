/*
 * Sets one day's shift value in every row of a shift-pattern DataSet held in session, driven by
 * query-string values. Page_Load reads them, UpdateShiftPattern edits the cached table, and the
 * response is sent back empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using BusinessAccessLayer;

public partial class Masters_ShiftPatternServer : Base.BasePage
{

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        Response.Clear();

        // Both values must be present, or the session data is left unchanged.
        if (Request.QueryString["newvalue"] != null && Request.QueryString["ddlno"] != null)
        {
            UpdateShiftPattern(Convert.ToInt32(Request.QueryString["ddlno"].ToString()), Convert.ToInt32(Request.QueryString["newvalue"].ToString()));

        }
        Response.End();
    }

    private void UpdateShiftPattern(int ddlno,int newvalue)
    {
       
        DataSet ds = new DataSet();
        ds = (DataSet)Session["ds_Pattern"];
        // The day number picks the column, so ddlno 3 gives "Day3_Shift".
        string strDay="Day"+ddlno+"_Shift";

        foreach (DataRow row in ds.Tables[0].Rows)
         {
            row[strDay] = newvalue;
         }
        // Stores the edited DataSet under the same session key for later requests.
        Session["ds_Pattern"]=ds;
    }
}
