/*
 * Builds a client-side startup script that seeds an organisation-level filter. When the session
 * holds an active language, Page_Load sets rm and ci and then calls getLev, which reads the level
 * structure and level names and looks up the user's highest permitted level. getLev writes these
 * values into the page as JavaScript arrays and variables, then calls chckLevel1_getOrg with the
 * localized "Select" text. Without a session language, the page gets an alert and a redirect to
 * the index page instead.
 */
using System;
using System.Data;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Globalization;

public partial class UserControls_TA_uc_OrgLevelFilter_Updated_WithoutMandatory : System.Web.UI.UserControl
{

    /// <summary>
    /// Holds the active language's resources; it is only assigned on the path that also calls
    /// getLev, so getLev can read it.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    cls_Common objCommon = new cls_Common();

    protected void Page_Load(object sender, EventArgs e)
    {
            string strMessage;
            string set_lang;

            // With no language in session, the page shows an alert and is sent to ../Index.aspx,
            // and getLev is skipped, so no filter script is written.
            if ((Session["Session_ActiveLanguage"] == null))
            {
                strMessage = "<script language='javascript' type='text/javascript'>";
                strMessage += "alert('Session Expired...');";
                strMessage += "location.href='../Index.aspx';";
                strMessage += " </script>";
                Page.RegisterStartupScript("closeScript1", strMessage);
            }
            else
            {
            set_lang = System.Convert.ToString(Session["Session_ActiveLanguage"]);
            // The session language string serves as the resource base name inside the
            // App_GlobalResources assembly.
            rm = new ResourceManager(set_lang, Assembly.Load("App_GlobalResources"));
            ci = System.Threading.Thread.CurrentThread.CurrentCulture;

            if (!(IsPostBack))
            {

            }
            // This call sits outside the IsPostBack check, so the script is rebuilt on postbacks
            // as well as on the first load.
            getLev();
            }
    }

    private void getLev()
    {
        Rpt_Common objRpt_Common = new Rpt_Common();
        cls_master_levels objcls_ManageLevels = new cls_master_levels();
        int maxLevel = 0;
        int noLevel = 0;

        noLevel = objcls_ManageLevels.getNoLevel();
        maxLevel = objcls_ManageLevels.getMaxLevel();


        string levelArray = "";
        string levelNameArray = "";
        string orgArray = "";
        string levelName = "";
        int intLevel = 0;

        DataSet dsGetOrgJS = new DataSet();
        DataSet ds = new DataSet();
        int OrgLevelId = Convert.ToInt32(Session["parentLevelId_modify"]);
        int OrgDesignationId = 0;
        int ReportingTo = 0;
        int AthorityTo = 0;

        // The parent levels for maxLevel are loaded on objCommon first, then read back from the
        // same instance.
        objCommon.GetParentLevels_FromLevelID(maxLevel);
        dsGetOrgJS = objCommon.GetParentLevels();
        // The rows become comma-separated lists: rows (1,Region) and (2,Zone) give levelArray
        // "1,2" and levelNameArray "'Region','Zone'". intLevel and levelName come only from the
        // first row, and Convert.ToInt16 throws if that id is not numeric or exceeds 32767.
        foreach (DataRow dr in dsGetOrgJS.Tables[0].Rows)
        {
            if (levelArray == "")
            {

                levelArray = dr[0].ToString();
                // Names go inside single-quoted script strings, so they are JavaScript-string
                // encoded. Unencoded, a name like O'Neil would end the string early and break the
                // whole startup script.
                levelNameArray = "'" + System.Web.HttpUtility.JavaScriptStringEncode(dr[1].ToString()) + "'";
                levelName = dr[1].ToString();
                intLevel = Convert.ToInt16(levelArray);
            }
            else
            {
                levelArray = levelArray + "," + dr[0].ToString();
                levelNameArray = levelNameArray + ",'" + System.Web.HttpUtility.JavaScriptStringEncode(dr[1].ToString()) + "'";
            }
        }

        //edited to get Maximum level which user have
        int intCurrentLevel = 0;
        int intMaxCurrentLevel = 0;

        DataSet dsOrg_Rights = new DataSet();
        org_levelsEventData objOrg_LevelsEve = new org_levelsEventData();

        dsOrg_Rights = objOrg_LevelsEve.SelectMaxUserLevel(Convert.ToString(Session["LevelRights"]), Convert.ToString(Session["UserGroupName"]), Convert.ToInt32(Session["parentLevelId"]));

        // intCurrentLevel stays 0 if the dataset is null, has no tables or rows, or its MaxLevel
        // is DBNull.
        if (!(dsOrg_Rights == null))
        {
            if (dsOrg_Rights.Tables.Count > 0)
            {
                if (dsOrg_Rights.Tables[0].Rows.Count > 0)
                {
                    if (dsOrg_Rights.Tables[0].Rows[0]["MaxLevel"] != System.DBNull.Value)
                    {
                        intCurrentLevel = Convert.ToInt32(dsOrg_Rights.Tables[0].Rows[0]["MaxLevel"]);
                    }
                }
            }
        }

        org_levelsEventData objOrg_Levels_CurrentLevel = new org_levelsEventData();
        objOrg_Levels_CurrentLevel.GetOrgParentLevels_FromID(intCurrentLevel);

        DataSet dsGetCrrLvl = new DataSet();
        dsGetCrrLvl = objOrg_Levels_CurrentLevel.GetOrgParentLevels();

        int BasebottomLevOrgid = 0;

        // After the loop, BasebottomLevOrgid holds the id from the last row.
        foreach (DataRow dr in dsGetCrrLvl.Tables[0].Rows)
        {
            if (orgArray == "")
            {
                orgArray = dr[0].ToString();
            }
            else
            {
                orgArray = orgArray + "," + dr[0].ToString();
            }
            BasebottomLevOrgid = Convert.ToInt32(dr[0]);
        }

        orgArray = "0";

        System.Text.StringBuilder contView = new System.Text.StringBuilder();

        // Because orgArray is "0" at this point, the emitted array is new Array( 0,0).
        contView.Append("<script>var orgArray=new Array( ");

        contView.Append(orgArray);


        contView.Append(",0);var OrgDesignationId=");
        // OrgDesignationId, ReportingTo and AthorityTo are each emitted as 0.
        contView.Append(OrgDesignationId);
        contView.Append("; var ReportingTo=");
        contView.Append(ReportingTo);
        contView.Append("; var AthorityTo=");
        contView.Append(AthorityTo);

        contView.Append("; var totLevels =");
        contView.Append(Convert.ToInt32(noLevel));
        contView.Append(";var levelArray=new Array(");
        contView.Append(levelArray);
        contView.Append("); var levelNameArray = new Array(");
        contView.Append(levelNameArray);
        contView.Append("); chckLevel1_getOrg(0,0,'");

        contView.Append(rm.GetString("Select", ci));

        contView.Append("');</script>");


        // The script is registered under the key "AjaxCall", and a second registration with the
        // same key on this page is ignored.
        this.Page.RegisterStartupScript("AjaxCall", contView.ToString());


    }





}
