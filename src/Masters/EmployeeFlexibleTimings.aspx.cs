/*
 * Answers a request carrying an organisation level ID in the query string with a one-word body:
 * "True", "False" or "Select". It takes the first row of the level's parent levels as a division
 * level ID, stores the requested ID in session when no parent level is set yet, and asks the
 * shared employee data object for a flexible-timing count at that division level.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.SqlTypes;

/// <summary>
/// EmployeeFlexibleTimings - Returns True or False whether records exists on passing the orgLevelId.
/// </summary>
public partial class Masters_EmployeeFlexibleTimings : Base.BasePage
{
    EmployeeEventData objEmployee =new EmployeeEventData();

    /// <summary>
    /// Page Load Event of EmployeeFlexibleTimings
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void  Page_Load(object sender, System.EventArgs e)
   {
       base.Page_Load(sender,e);
       if (!IsPostBack)
       {
           // A missing or empty ID, or the literal "Select", skips the lookup entirely.
           if (Request.QueryString["ID"] != null && Request.QueryString["ID"].ToString() != "Select" && Request.QueryString["ID"].ToString() != "")
           {
               int orgLevelId;
               // Stays 0 when the parent lookup returns null or no rows, so the count is then
               // queried for level 0.
               int divisionLevelId = 0;
               orgLevelId = Convert.ToInt32(Request.QueryString["ID"].ToString());
              
               org_levelsEventData objOrg = new org_levelsEventData();
               objOrg.GetOrgParentLevels_FromID(orgLevelId);

               DataSet orgLevels = new DataSet();
               orgLevels = objOrg.GetOrgParentLevels();
               if (orgLevels != null)
               {
                   if (orgLevels.Tables[0].Rows.Count > 0)
                   {
                       divisionLevelId = Convert.ToInt32(orgLevels.Tables[0].Rows[0]["LevelID"].ToString());
                   }
               }
               // Convert.ToInt32 turns a missing session value into 0, so a missing value is also
               // replaced.
               if(Convert.ToInt32(Session["parentLevelId"])==0)
               {
                    Session["parentLevelId"] = orgLevelId;
               }
                
               getFlexibleData(divisionLevelId);
            }
           else
           {
               // Response.End stops the page after writing, so no markup follows the single word.
               Response.Clear();
               Response.ContentType = "text/xml";
               Response.Write("Select");
               Response.End();
           }
       }
   }


    /// <summary>
    /// This is used to get Flexible Employee Details 
    /// </summary>
    /// <param name="OrgLevelId">OrganisationLevel Id</param>
    public void getFlexibleData(int OrgLevelId)
    {
       int count=0;
        
       count = objEmployee.SelectFlexibleEmployeeDetails(OrgLevelId);
       // A zero or negative count writes "False".
       if (count > 0)
       {
           Response.Clear();
           Response.ContentType = "text/xml";
           Response.Write("True");
           Response.End();
       }
       else
        {
            Response.Clear();
            Response.ContentType = "text/xml";
            Response.Write("False");
            Response.End();
        }
    }    
    
}
