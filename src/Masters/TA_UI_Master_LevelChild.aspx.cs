/*
 * Shows details for one organisation level, chosen by the "tid" query value. On first load a
 * nonzero tid is stored in session as "orgChildId", then getLevelDetails looks up that child row
 * and its parent and may replace the session value with the child row's Id. The add button
 * forwards that session value to the add page, and cancel returns to the levels list. Exceptions
 * raised while loading are written straight into the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;

public partial class Masters_TA_UI_Master_LevelChild : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.WebControls.Label lblHead;
    protected System.Web.UI.WebControls.GridView grvLevel;
    protected System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
    protected System.Web.UI.WebControls.Button btn_Add;
    protected System.Web.UI.WebControls.Button btn_cancel;

    cls_Common objCommon = new cls_Common();
    #region " Properties "
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    #endregion
    private System.Resources.ResourceManager rm = null;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        string strCurrLanguage = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name comes from the session's active language, so each language maps
        // to its own resource set in App_GlobalResources.
        rm = new System.Resources.ResourceManager(strCurrLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));

        CultureInfo ci;
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        try
        {
            if (!IsPostBack)
            {
                int tid;
                // A missing tid converts to 0 and skips the lookup; text that isn't a number, or
                // is outside Int16 range, throws and lands in the catch below.
                tid = Convert.ToInt16(Request.QueryString["tid"]);
                if (tid != 0)
                {
                    Session["orgChildId"] = tid;
                    getLevelDetails();
                }
                objCommon.menu("OrgSettings", "6");

            }
        }
        catch (Exception ex)
        {
            Response.Write(ex);
        }
    }
    protected void getLevelDetails()
    {
        org_levelsEventData objEvent = new org_levelsEventData();
        DataSet ds = new DataSet();
        // Only the first row of the first table is used.
        ds = objEvent.selectChildLevel(Convert.ToInt16(Session["orgChildId"]));
        if (ds.Tables[0].Rows.Count > 0)
        {
            if (Convert.ToString(ds.Tables[0].Rows[0]["Id"]) != "")
            {
                DataSet ds1 = new DataSet();
                ds1 = objEvent.selectParentLevel(Convert.ToInt16(ds.Tables[0].Rows[0]["Id"]));
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    // The session Id is replaced only when the parent query returns rows;
                    // otherwise the earlier tid stays.
                    Session["orgChildId"] = Convert.ToInt16(ds.Tables[0].Rows[0]["Id"]);
                    if (Convert.ToString(ds1.Tables[0].Rows[0]["levelName"]) != "")
                    {
                        // For example, a levelName of "Region" gives the heading "Region Details".
                        lblHead.Text = Convert.ToString(ds1.Tables[0].Rows[0]["levelName"]) + " Details";
                    }
                }
            }
        }
    }
    protected void btn_cancel_Click(object sender, System.EventArgs e)
    {
        Response.Redirect("TA_UI_Master_OrganisationLevels.aspx");
    }
    protected void btn_Add_Click(object sender, System.EventArgs e)
    {
        // If orgChildId was never set, tid is sent empty.
        Response.Redirect("TA_UI_Master_LevelChildAdd.aspx?tid=" + Session["orgChildId"]) ;
    }

    private void LoadStrings(CultureInfo ci)
    {
    }

}
