/*
 * Builds the startup script for an organisation level filter in modify mode. Page_Load sets the
 * resource manager and culture before getLev runs, because the script uses them for the "Select"
 * text. getLev reads IDs saved in session and turns the rows of two parent-level queries into
 * JavaScript arrays. The script then calls chckLevel1_getOrg.
 */
using System;
using System.Data;

public class UserControls_TA_uc_OrgLevel_Filter_Modify : System.Web.UI.UserControl
{
    System.Resources.ResourceManager rm;
    System.Globalization.CultureInfo ci;
    cls_Common objCommon = new cls_Common();

    protected void Page_Load(object sender, EventArgs e)
    {
        string sLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session's active language is used as the resource base name inside the
        // App_GlobalResources assembly.
        rm = new System.Resources.ResourceManager(sLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        getLev();
    }

    private void getLev()
    {

        cls_master_levels oLevels = new cls_master_levels();
        int iTotLevels = 0;
        int iMaxLevels = oLevels.getMaxLevel();
        string sLevels = "";
        string sOrgLevels = "";
        string sLevelNames = "";
        string tempLevelnames = "";
        int iSelLevel = 0;


        DataSet ds = new DataSet();
        DataSet dsOrg = new DataSet();

        int parentLevel = Convert.ToInt16(Session["parentLevelId_modify"]);

        int OrgDesignationId = 0;
        int ReportingTo = 0;
        int AuthorityTo = 0;

        // An empty or missing session value leaves the ID at 0, so the script always gets a number
        // rather than a bare assignment that would break its syntax.
        if (Convert.ToString(Session["DesignationId_modify"]) != string.Empty)
            OrgDesignationId = Convert.ToInt32(Session["DesignationId_modify"]);

        if (Convert.ToString(Session["Reporting_To_modify"]) != string.Empty)
            ReportingTo = Convert.ToInt32(Session["Reporting_To_modify"]);

        if (Convert.ToString(Session["Leave_Sanc_Authority_modify"]) != string.Empty)
            AuthorityTo = Convert.ToInt32(Session["Leave_Sanc_Authority_modify"]);
        // The level rows are read only after the call keyed by the maximum level.
        objCommon.GetParentLevels_FromLevelID(iMaxLevels);
        ds = objCommon.GetParentLevels();
        if (ds.Tables[0].Rows.Count > 0)
        {
            iTotLevels = ds.Tables[0].Rows.Count;
        }

        // Column 0 holds the level ID and column 1 its name. For example, rows (1, Zone) and (2,
        // Branch) give "1,2" and "'Zone','Branch'", and iSelLevel takes the first ID, 1.
        foreach (DataRow rLevel in ds.Tables[0].Rows)
        {
            if (sLevels == "")
            {
                sLevels = rLevel[0].ToString();
                tempLevelnames = "'" + EscapeJsString(rLevel[1].ToString()) + "'";
                sLevelNames = rLevel[1].ToString();
                iSelLevel = Convert.ToInt16(sLevels);
            }
            else
            {
                sLevels = sLevels + "," + rLevel[0].ToString();
                tempLevelnames = tempLevelnames + ",'" + EscapeJsString(rLevel[1].ToString()) + "'";

            }
        }
        //For getting org level values from top level down ward
        int iLevel;
        iLevel = Convert.ToInt16(Session["parentLevelId_modify"]);//level values on the roots ,if iLevel=0 ,we will get it from user rights
        //from user rights
        if (iLevel == 0)
        {
            string sLevelRight = Convert.ToString(Session["LevelRights"]);
            string[] valueLevel = sLevelRight.Split(',');
            int intMax = 0;

            foreach (string sTemp in valueLevel)
            {
                if (sTemp != "" && Convert.ToInt32(sTemp) > intMax)
                {
                    intMax = Convert.ToInt32(sTemp);
                }
            }
            iLevel = intMax;
        }
        org_levelsEventData oOrg = new org_levelsEventData();
        oOrg.GetOrgParentLevels_FromID(iLevel);
        dsOrg = new DataSet();
        dsOrg = oOrg.GetOrgParentLevels();

        foreach (DataRow rOrg in dsOrg.Tables[0].Rows)
        {
            if (sOrgLevels == "")
            {
                sOrgLevels = rOrg[0].ToString();
            }
            else
            {
                sOrgLevels = sOrgLevels + "," + rOrg[0].ToString();
            }
        }
        // A comma is added after sOrgLevels only when it has entries, so the array text stays well
        // formed with 0 as its last item.
        this.Page.RegisterStartupScript("AjaxCall", "<script>var orgArray=new Array( " + (sOrgLevels == "" ? "" : sOrgLevels + ",") + "0); var OrgDesignationId=" + OrgDesignationId + "; var ReportingTo=" + ReportingTo + "; var AthorityTo=" + AuthorityTo + "; var totLevels =" + Convert.ToInt16(iTotLevels) + ";var levelArray=new Array(" + sLevels + "); var levelNameArray = new Array(" + tempLevelnames + "); chckLevel1_getOrg(0,0,'" + rm.GetString("Select", ci) + "');</script>");
    }

    /// <summary>
    /// Backslashes are escaped first so that later escapes aren't doubled. "&lt;/" is split so a
    /// name can't close the script element; for example, O'Neil becomes O\'Neil.
    /// </summary>
    private static string EscapeJsString(string s)
    {
        return s.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n")
            .Replace("\u2028", "\\u2028").Replace("\u2029", "\\u2029").Replace("</", "<\\/");
    }
}
