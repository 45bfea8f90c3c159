/*
 * Deletes the user group named by the "gid" query string if the session's group holds delete
 * rights for item 21. Page_Load redirects to the group view when rights are missing, then asks the
 * business layer with mode "C" how many records use the group. A positive count shows an alert and
 * goes back; zero deletes with mode "D" and returns to the group view.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using BusinessAccessLayer;
using System.Data.SqlClient;

public class Masters_TA_UI_Master_usergroups_del : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// One business-layer object serves both the usage count and the delete.
    /// </summary>
    userRightsEventData delUserGrp = new userRightsEventData();
    cls_Common objCommon = new cls_Common();
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(base.Profile));
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(base.ApplicationInstance));
        }
    }

    protected override void Page_Load(System.Object sender, System.EventArgs e)
    {
        if (!this.IsPostBack)
        {
            objCommon.menu("Previlege", "21");  //id="21" Previlege Mangement - User Group - Delete
        }

        base.Page_Load(sender, e);
        Cls_CheckUser obj = new Cls_CheckUser();
        // A missing Session value converts to 0, so the rights check runs for group 0.
        DataSet ds = obj.checkRights(21, System.Convert.ToInt32(Session["userGroup_Id"]), "deletePrv");
        if (ds.Tables[0].Rows.Count == 0)
        {
            // Redirect with one argument ends the response, so no delete code runs after it.
            Response.Redirect("TA_UI_Master_groupView.aspx");
        }
    

          
          if (Request.QueryString["gid"] != null )
          {
            // A non-numeric value or one above 32767 throws here.
            Int16 gid = System.Convert.ToInt16(Request.QueryString["gid"]);
            DataSet ds1 = new DataSet();
              
              ds1 = delUserGrp.CheckUserGroupForDel(gid,"C");
              if (ds1.Tables[0].Rows.Count > 0)
              {
                  // A null count skips both branches, and the page shows nothing.
                  if (ds1.Tables[0].Rows[0]["recCount"] != DBNull.Value)
                  {
                      // For example, a recCount of 3 blocks the delete and sends the browser back.
                      if (Convert.ToInt16(ds1.Tables[0].Rows[0]["recCount"]) > 0)
                      {
                          string strjs = "";
                          strjs = "";
                          strjs += "<script language='javascript'>";
                          strjs += @"alert('Cannot Delete this Record, It is Already mapped with Employee');history.go(-1)";
                          strjs += "</script>";
                          Page.RegisterStartupScript("DelAlert", strjs);
                      }
                      else
                      {
                          delUserGrp.DelUserGroup(gid,"D");

                          string strjs1 = "alert('User Group Deleted Successfully.');location.replace('TA_UI_Master_groupView.aspx');";
                          Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", strjs1, true);
                      }
                 }
              }
          }
    }
    
}
