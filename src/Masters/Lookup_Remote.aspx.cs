/*
 * Answers cascading location lookups with XML: a first request with type and ID query values
 * stores the chosen country, state or city ID in session, and for a country or state writes the
 * matching states or cities, fetched through objEmployee, as DataSet XML. If no rows come back, or
 * the type is 3, the normal page markup is sent instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
public partial class Masters_Lookup_Remote : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    EmployeeEventData objEmployee = new EmployeeEventData();

    protected override void Page_Load(System.Object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);

        if (!IsPostBack)
        {
                // Both values must be present and non-empty, and Convert.ToInt32 throws if either
                // is not numeric.
                if (Request.QueryString["type"] != null && Request.QueryString["type"] != "" && Request.QueryString["ID"] != null && Request.QueryString["ID"] != "")
                {
                   int type=Convert.ToInt32(Request.QueryString["type"].ToString());
                     int id=Convert.ToInt32(Request.QueryString["ID"].ToString());
                     if (type == 1)
                     {
                         Session["country"] = id;
                         getStates(id);
                     }
                     if (type == 2)
                     {
                         Session["state"] = id;
                         getCity(id);
                     }
                     // Type 3 only records the city, so nothing is written here.
                     if (type == 3)
                     {
                         Session["city"] = id;
                     }
                     
                 }
        }
    }

    private void getStates(int Id)
    {
        DataSet ds = new DataSet();
        ds = objEmployee.SelectStates(Id);
        // With no rows nothing is written.
        if (ds.Tables[0].Rows.Count > 0)
        {
            Response.Clear();
            Response.ContentType = "text/xml";
            Response.Write(ds.GetXml());
            // Response.End stops the page here, so no page markup follows the XML.
            Response.End();
            ds.Dispose();
        }
    }


    private void getCity(int Id)
    {
        DataSet ds = new DataSet();
        ds = objEmployee.SelectCities(Id);
        if (ds.Tables[0].Rows.Count > 0)
        {
            Response.Clear();
            Response.ContentType = "text/xml";
            Response.Write(ds.GetXml());
            Response.End();
            ds.Dispose();
        }
    }
}
