/*
 * Answers a request for organisation levels with an XML document. Page_Load reads the level and
 * counter from the query string and records them in session. setLevel1 then builds a DataSet from
 * three sources: the child levels of that level, taken from the "OrgLevels" DataSet held in
 * session; the designations for the top level; and, when the modified designation is among them,
 * its reporting persons. The result is written straight to the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DataObjects;
using BusinessAccessLayer.EmployeeDetails;
using System.Data.SqlClient;
using PL.NET.DataAccessLayer;
using BusinessAccessLayer;
using DataAccessLayer;
using System.Net.Mail;

public class Masters_TA_UI_Master_getOrg : Base.BasePage
{
    
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    
    EmployeeEventData objEmployee = new EmployeeEventData();
    cls_Common objcommon=new cls_Common();
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        int billto;

        // A ctr of 1 marks a top-level request, and only then is TopLevel in session replaced.
        int Ctr = Convert.ToInt16(Request.QueryString["ctr"]);
       
        // "Select" means no level was chosen, so the parent id comes from the "ses" query value
        // and the children of -1 are listed.
        if (Request.QueryString["level"] != "Select")
        {
            billto = Convert.ToInt16(Request.QueryString["level"]);
            Session["parentLevelId"] = billto;
            if(Ctr==1)
            Session["TopLevel"] = billto;
            setLevel1(billto);
        }
        else
        {
            
            if (Ctr == 1)
            Session["TopLevel"] = null;
            Session["parentLevelId"] = null;
            int ses = Convert.ToInt16(Request.QueryString["ses"]);
            Session["parentLevelId"] = ses;
            setLevel1(-1);
        }
    }



    private DataSet fillDesignationddl(int levelID)
    {
        DataSet dsDesignation = new DataSet();

        dsDesignation = objEmployee.select_Designationdetails(levelID);
        return dsDesignation;
    }

    protected void setLevel1(int para1)
    {
        cls_master_levels objdetails = new cls_master_levels();

        DataSet ds = new DataSet();
        if (Session["OrgLevels"] != null)
        {
            ds = (DataSet)Session["OrgLevels"];
        }
        DataSet ds1 = new DataSet();

        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            // The filter keeps rows whose ParentId equals para1; for example, 5 keeps the rows
            // with ParentId 5. When none match, no table is added and ds1 starts with Designation
            // instead.
            ds.Tables[0].DefaultView.RowFilter = "ParentId= '" + para1 + "'";

            ds.Tables[0].DefaultView.ToTable().TableName = "Org";
            if (ds.Tables[0].DefaultView.ToTable().Rows.Count > 0)
                ds1.Tables.Add(ds.Tables[0].DefaultView.ToTable());

        }

        // Convert.ToInt16 turns a null TopLevel into 0, so designations for level 0 are then
        // loaded.
        DataTable dsDesignation = fillDesignationddl(Convert.ToInt16(Session["TopLevel"])).Tables[0];
        dsDesignation.TableName = "Designation";

        ds1.Tables.Add(dsDesignation.Copy());
        
        int DesigID=0;
        if (Session["DesignationId_modify"] != string.Empty)
            DesigID = Convert.ToInt32(Session["DesignationId_modify"]);
        // This checks whether DesigID is among the designations of the top level.
        dsDesignation.DefaultView.RowFilter = "TitleId= '" + DesigID + "'";

        DataSet dsReporting = new DataSet();
        dsReporting = objEmployee.SelectReportingPerson(DesigID);
        // Person is added only when reporting rows exist and DesigID matches a designation.
        if (dsReporting.Tables[0].Rows.Count > 0 && dsDesignation.Rows.Count > 0 && dsDesignation.DefaultView.ToTable().Rows.Count > 0)
        {
            DataTable dsReporting1 = new DataTable();
            dsReporting1 = dsReporting.Tables[0];
            dsReporting1.TableName = "Person";
            ds1.Tables.Add(dsReporting1.Copy());
        }
        if (ds1 != null)
        {
            if (ds1.Tables.Count > 0)
            { 
                // XML is sent only when the first table has rows, and Response.End ends the
                // request there.
                if(ds1.Tables[0].Rows.Count>0)
            {
                Response.Clear();

                Response.ContentType = "text/xml";
                Response.Write(ds1.GetXml());

                Response.End();
                ds.Dispose();
            }
        }
        }


    }

}
