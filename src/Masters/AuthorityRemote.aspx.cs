/*
 * Handles the first load of a request whose ID and emp query values pick a session slot. When emp
 * is 1, ID is stored as Designation, Reporting and LeaveSanc are cleared, and the matching
 * reporting persons are returned as XML. When emp is 2 or 3, ID is stored as Reporting or
 * LeaveSanc.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base;

public partial class Masters_AuthorityRemote : BasePage
{
    EmployeeEventData objEmployee = new EmployeeEventData();
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        if (!IsPostBack)
        {
            // Both values must be present, non-empty and not the literal "Select"; otherwise
            // nothing is stored.
            if (Request.QueryString["ID"] != null && Request.QueryString["ID"] != "" && Request.QueryString["emp"] != null && Request.QueryString["emp"] != "" && Request.QueryString["ID"] != "Select" && Request.QueryString["emp"] != "Select")
            {
                int bb = Convert.ToInt32(Request.QueryString["ID"]);
                int ps = Convert.ToInt32(Request.QueryString["emp"]);
                // For example, emp=1&ID=7 sets Designation to 7 and clears the other two slots
                // before the lookup.
                if (ps == 1)
                {

                    Session["Designation"] = bb;
                    Session["Reporting"] = null;
                    Session["LeaveSanc"] = null;
                    getData(bb);
                }
                if (ps == 2)
                {
                    Session["Reporting"] = bb;
                }
                if (ps == 3)
                {
                    Session["LeaveSanc"] = bb;
                }
            }
        }

    }
    /// <summary>
    /// Writes XML only when the first table has rows. The response is cleared first so the XML is
    /// the whole body, and Response.End stops the page from rendering after it. With no rows, the
    /// page renders normally.
    /// </summary>
    private void getData(int TitleID)
    {
        DataSet result = new DataSet();
        result = objEmployee.SelectReportingPerson(TitleID);
        if (result.Tables[0].Rows.Count > 0)
        {
            Response.Clear();
            Response.ContentType = "text/xml";
            Response.Write(result.GetXml());
            Response.End();
            result.Dispose();
        }
    }
}
