/*
 * On each load, the control reads two chains of organisation levels and writes them into the page
 * as JavaScript arrays, in a startup script that calls chckLevel1_getOrg. Page_Load first sets the
 * rm and ci fields from the session language and the thread culture, and then calls getLev. The
 * order matters, because getLev reads rm to get the encoded "Select" label. getLev uses
 * Session["orgLevelid"] to build the level ids and names, and Session["parentLevelId_modify"] to
 * build the parent ids.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class UserControls_TA_uc_LevelsModify : System.Web.UI.UserControl
{
    System.Resources.ResourceManager rm;
    System.Globalization.CultureInfo ci;
    
    public UserControls_TA_uc_LevelsModify()
    {
    }
    
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    protected void Page_Load(object sender, System.EventArgs e)
    {
        String strBundle = System.Convert.ToString(Session["Session_ActiveLanguage"]);
				rm = new System.Resources.ResourceManager(strBundle, System.Reflection.Assembly.Load("App_GlobalResources"));        
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        getLev();
    }
    private cls_Common objCommon = new cls_Common();
    
    private void getLev()
    {
        
        cls_master_levels cLevels = new cls_master_levels();
        Int32 nlev = cLevels.getNoLevel();
        Int32 maxLev = cLevels.getMaxLevel();
        string aColInt = "";
        string colOrgInt = "";
        string arrayLevelStr = "";
        
        string parentLev = "";
        Int32 dLevel = 0;
        DataSet dsOrgLev = new DataSet();
        DataSet dsOrgParentLev = new DataSet();
        // Convert.ToInt32 returns 0 when the session value is null, so a
        // missing level loads the chain for id 0.
        int orgDesId = Convert.ToInt32(Session["orgLevelid"]);
        Int32 OrgDesignationId = 0;
        Int32 ReportingTo = 0;
        Int32 AthorityTo = 0;
        objCommon.GetParentLevels_FromLevelID(orgDesId);
        dsOrgLev = objCommon.GetParentLevels();
        Int32 totLevels = 0;
        // Each row adds column 0 to aColInt and column 1, JavaScript-encoded and quoted, to
        // arrayLevelStr. For example, rows (3,"A") and (5,"B") give "3,5" and "'A','B'".
        foreach (DataRow dRow in dsOrgLev.Tables[0 ].Rows)
        {
            if (aColInt == "")
            {
                aColInt = dRow[0].ToString();
                arrayLevelStr = "'" + HttpUtility.JavaScriptStringEncode(dRow[1].ToString()) + "'";
                parentLev = dRow[1].ToString().Replace("'", "\\'") + "'";
                dLevel = Convert.ToInt16(aColInt);
            }
            else
            {
                aColInt = aColInt + "," + dRow[0].ToString();
                arrayLevelStr = arrayLevelStr + ",'" + HttpUtility.JavaScriptStringEncode(dRow[1].ToString()) + "'";
            }
        }

        // A null session value gives 0, but a value outside the Int16 range throws an
        // OverflowException.
        Int32 parentLevelId = Convert.ToInt16(Session["parentLevelId_modify"]);
        org_levelsEventData bl = new org_levelsEventData();
        bl.GetOrgParentLevels_FromID(parentLevelId);
        dsOrgParentLev = new DataSet();
        dsOrgParentLev = bl.GetOrgParentLevels();
        foreach (DataRow dRow in dsOrgParentLev.Tables[0].Rows)
        {
            totLevels++;
            
            if (colOrgInt == "")
            {              
                
                colOrgInt = dRow[0].ToString();                

            }
            else
            {
                colOrgInt = colOrgInt + "," + dRow[0].ToString();                
            }                
        }
        // A single parent row with id 0 counts as having no parent chain, so totLevels goes back
        // to 0.
        if (colOrgInt == "0")            
        {
            totLevels = 0;
        }

        // The script is registered only when there is at least one level row and the ids are not
        // just "0". orgArray always ends with an extra 0, and "0" is used when there were no
        // parent rows, so parents 7 and 9 give new Array(7,9,0). OrgDesignationId, ReportingTo and
        // AthorityTo are always written as 0.
        if (aColInt != "0" && aColInt != "")
        {
            this.Page.RegisterStartupScript("AjaxCall","<script>var orgArray=new Array( "+ (colOrgInt == "" ? "0" : colOrgInt)+",0);var OrgDesignationId="+OrgDesignationId
				+";  var ReportingTo="+ ReportingTo+"; var AthorityTo="+AthorityTo+";var totLevels ="+totLevels+";"+
                           "var levelArray=new Array("+aColInt+"); var levelNameArray = new Array(" + arrayLevelStr + "); chckLevel1_getOrg(0,0,'" + HttpUtility.JavaScriptStringEncode(rm.GetString("Select", ci)) + "');</script>");
        }

    }

}
