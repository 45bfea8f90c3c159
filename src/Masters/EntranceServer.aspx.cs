using System;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Data;
using System.Data.SqlClient;
using System.Web.SessionState;
using Business;
using Base;
using System.Web.Security;
using BusinessAccessLayer;

public partial class Masters_EntranceServer : BasePage, IRequiresSessionState
{
    /// <summary>
    /// Background endpoint: with newvalue, ddlno and type all present, it sets Reader_Id on the
    /// cached terminal row of list ddlno (counted from 1) for that direction, then always ends with
    /// an empty response.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        Response.Clear();

        string type;
        if (Request.QueryString["newvalue"] != null && Request.QueryString["ddlno"] != null && Request.QueryString["type"] != null)
        {
            type = Request.QueryString["type"].ToString();
            // Only the exact strings "In" and "Out" match; any other type changes nothing.
            if (type == "In")
            {
                // Convert.ToInt32 throws on a non-numeric value before any row is touched.
                UpdateEntranceInDetails(Convert.ToInt32(Request.QueryString["ddlno"].ToString()), Convert.ToInt32(Request.QueryString["newvalue"].ToString()));
                
            }
            else if (type == "Out")
            {
                UpdateEntranceOutDetails(Convert.ToInt32(Request.QueryString["ddlno"].ToString()), Convert.ToInt32(Request.QueryString["newvalue"].ToString()));
                
            }
        }        
         Response.End();
    }

    private void UpdateEntranceInDetails(int ddlno, int newvalue)
    {
        DataSet ds_InTerminals = new DataSet();
        ds_InTerminals = (DataSet)Session["ds_InTerminals"];
        // List ddlno shows row ddlno - 1 of the first table; only that row gets the new reader.
        foreach (DataRow dr in ds_InTerminals.Tables[0].Rows)
        {
            if (ds_InTerminals.Tables[0].Rows.IndexOf(dr) == ddlno - 1)
                dr["Reader_Id"] = newvalue;
        }
        Session["ds_InTerminals"] = ds_InTerminals;
    }
    private void UpdateEntranceOutDetails(int ddlno, int newvalue)
    {
        DataSet ds_OutTerminals = new DataSet();
        ds_OutTerminals = (DataSet)Session["ds_OutTerminals"];
        foreach (DataRow dr in ds_OutTerminals.Tables[0].Rows)
        {
            if (ds_OutTerminals.Tables[0].Rows.IndexOf(dr) == ddlno - 1)
                dr["Reader_Id"] = newvalue;
        }
        Session["ds_OutTerminals"] = ds_OutTerminals;
    }
}
