/*
 * Writes the newvalue query value into the "Pattern" column named by ddlno, across every row of
 * the first table of the session's RoasterDetails DataSet, then ends an empty response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BusinessAccessLayer;

public partial class Masters_ShiftRoasterServer : Base.BasePage
{

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // Drops buffered page output so the response stays empty.
        Response.Clear();

        if (Request.QueryString["newvalue"] != null && Request.QueryString["ddlno"] != null)
        {
            // Convert.ToInt32 throws on non-numeric values.
            UpdateShiftRoaster(Convert.ToInt32(Request.QueryString["ddlno"].ToString()), Convert.ToInt32(Request.QueryString["newvalue"].ToString()));
        }

        Response.End();
    }


    private void UpdateShiftRoaster(int ddlno, int newvalue)
    {
        DataSet dsnew = new DataSet();
        dsnew = (DataSet)Session["RoasterDetails"];
        if (dsnew == null || dsnew.Tables.Count == 0)
        {
            // Missing roster data or a DataSet with no tables leaves the session unchanged.
            return;
        }

        // For example, ddlno 3 targets "Pattern3"; a missing column makes the row indexer throw.
        string pattern = "Pattern" + ddlno; //pattern name

        foreach (DataRow dr1 in dsnew.Tables[0].Rows)        
        {
            dr1[pattern] = newvalue;       
        }
        this.Session["RoasterDetails"] = dsnew;
    }

}
