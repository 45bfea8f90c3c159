/*
 * On each load, this control reads the active language from session to build a resource manager,
 * then fetches the parent levels of the organisation level held in session. It turns those rows
 * into a startup script that declares totLevels, levelArray and levelNameArray and calls
 * chckLevel1_getOrg with a localized "Select" label. Ids come from column 0 and names from column
 * 1 of the first table.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Resources;
using System.Threading;
using System.Resources; 
using System.Globalization;

public class UserControls_TA_uc_Levels : System.Web.UI.UserControl
{
    protected System.Web.UI.HtmlControls.HtmlTableCell set;
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Set in Page_Load before getLev runs; the script builders read rm and ci for the "Select"
    /// text.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }

    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        string sys_language = Convert.ToString(Session["Session_ActiveLanguage"]);

        // The session language string is used as the resource base name within the
        // App_GlobalResources assembly.
        rm = new ResourceManager(sys_language, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        getLev();
    }

    protected void getTotLevel()
    {
        cls_master_levels objML = new cls_master_levels();
        int tot= objML.getNoLevel();
        // Every builder shares the key "AjaxCalllMethod", so only the first script registered
        // under it is emitted.
        Page.RegisterStartupScript("AjaxCalllMethod", "<script>var totLevels =" + tot + ";chckLevel1(0,0); </script>");
        
    }

    private void getLev123()
    {

        string hid = "";
        string orgLevels = "";
        string orgLevelname = "";
        int orgLevelid = 0;

        DataSet dsLevels = new DataSet();
        // A missing session value converts to 0; values outside the Int16 range throw
        // OverflowException.
        int LevelID = Convert.ToInt16(Session["orgLevelid"]);
        objCommon.GetParentLevels_FromLevelID(LevelID);
        dsLevels = objCommon.GetParentLevels();


        // Rows are joined in order, and only the first row's name gets the "123" prefix and a red
        // asterisk.
        foreach (DataRow dr in dsLevels.Tables[0].Rows)
        {
            if (hid == "")
            {
                hid = dr[0].ToString();
                orgLevels = "'123" + HttpUtility.JavaScriptStringEncode(dr[1].ToString()) + "<font color=red>*</font>'";
                orgLevelname = dr[1].ToString();
                orgLevelid = Convert.ToInt16(hid);
            }
            else
            {
                hid = hid + "," + dr[0].ToString();
                orgLevels = orgLevels + ",'" + HttpUtility.JavaScriptStringEncode(dr[1].ToString()) + "'";
            }
        }

        // Emitted only for two or more rows; with 3 rows, totLevels is 2.
        if (Convert.ToInt16(dsLevels.Tables[0].Rows.Count) > 1)
        {
            Page.RegisterStartupScript("AjaxCalllMethod", "<script>var totLevels =" + (Convert.ToInt16(dsLevels.Tables[0].Rows.Count) - 1) + ";var levelArray=new Array(" + hid + "); var levelNameArray = new Array(" + orgLevels + "); chckLevel1_getOrg(0,0,'" + rm.GetString("Select", ci) + "');</script>");
        }
    }

    private void getLev()
    {
        string hid = "";
        string orgLevels = "";
        string orgLevelname = "";
        int orgLevelid = 0;

        DataSet dsLevels = new DataSet();
        int LevelID = Convert.ToInt16(Session["orgLevelid"]);
        objCommon.GetParentLevels_FromLevelID(LevelID);
        dsLevels = objCommon.GetParentLevels();

        // For example, rows (5,'A') and (9,'B') give hid "5,9" and orgLevels "'A','B'".
        foreach (DataRow dr in dsLevels.Tables[0].Rows)
        {
                if (hid == "")
                {
                    hid = dr[0].ToString();
                    orgLevels = "'" + HttpUtility.JavaScriptStringEncode(dr[1].ToString()) + "'";
                    orgLevelname = dr[1].ToString();
                    orgLevelid = Convert.ToInt16(hid);
            }
            else
            {
                hid = hid + "," + dr[0].ToString();
                orgLevels = orgLevels + ",'" + HttpUtility.JavaScriptStringEncode(dr[1].ToString()) + "'";
            }
        }

        // A single row uses a bracket literal because JavaScript new Array(5) makes an empty
        // length-5 array, not [5]. With zero rows, totLevels is -1 and both arrays are empty.
        Page.RegisterStartupScript("AjaxCalllMethod", "<script>var totLevels =" + (Convert.ToInt16(dsLevels.Tables[0].Rows.Count) - 1) + ";var levelArray=" + (dsLevels.Tables[0].Rows.Count == 1 ? "[" + hid + "]" : "new Array(" + hid + ")") + "; var levelNameArray = new Array(" + orgLevels + "); chckLevel1_getOrg(0,0,'" + rm.GetString("Select", ci) + "');</script>");
    }
} 
