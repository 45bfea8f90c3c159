/*
 * Fills four grids with the tables that SelectNonProcessedData returns for a date. On each load it
 * applies the session's grid stylesheet, sets up a resource manager for the active language and
 * checks the user group's rights, leaving for the landing page when none are found. The date comes
 * from the Fromdate query string, or the current time when it is absent. The first four tables of
 * one DataSet then go, in order, to the employee, terminal, employee-shift and terminal-punch
 * grids.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using System.Globalization;

public class Transactions_TA_UI_Transaction_NonProcessedData : Base.BasePage, IRequiresSessionState

    {
        protected Label Label6;
        protected SiteMapPath site;
        protected DevExpress.Web.ASPxGridView grvEmp;
        protected DevExpress.Web.ASPxGridView grvTerm;
        protected DevExpress.Web.ASPxGridView grvTermPunch;
        protected DevExpress.Web.ASPxGridView grvEmpShift;

        NonProcessed objNonProcessed = new NonProcessed();
        Cls_CheckUser objCheckUser = new Cls_CheckUser();
        DataSet ds_Checkuser = new DataSet();
        DataSet ds_NonProcessed = new DataSet();
        string gstrUserGroupName = string.Empty;
        int EmployeeID = 0;

        string strScript = string.Empty;

        #region #Resourcemanager for reading labels in current locale
        System.Resources.ResourceManager rm;
        System.Globalization.CultureInfo ci;
        string source_Language;
        #endregion


        protected override void Page_Load(object sender, EventArgs e)
        {
            string strFromDate = "";
            base.Page_Load(sender, e);
            // A missing GridCSS session value becomes an empty string, since Convert.ToString
            // returns empty for null.
            grvEmp.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
            grvTerm.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
            grvTermPunch.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
            grvEmpShift.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
            #region   //Resourcemanager for reading labels in current locale
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new System.Resources.ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            #endregion

            site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
            // When EmpAutoID is absent, Convert.ToString yields an empty string, which
            // Convert.ToInt32 rejects with a FormatException.
            EmployeeID = Convert.ToInt32(Convert.ToString(Session["EmpAutoID"]));
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
            // Rights are checked before any data is loaded, so a redirect in UserRights ends the
            // request before bindGridview runs.
            UserRights();
            if (Request.QueryString["Fromdate"] != null)
            {
                strFromDate = Request.QueryString["Fromdate"].ToString();
            }
            else
            {
                // Convert.ToString formats the current time with the thread's culture, so the date
                // text passed on follows the server's locale.
                strFromDate = Convert.ToString(DateTime.Now);
            }

            bindGridview(strFromDate);
        }

        private void UserRights()
        {
            // Rights are looked up for the fixed id 178 and the session's group id, and
            // Convert.ToInt32 turns a null group into 0.
            ds_Checkuser = objCheckUser.checkRights(178, Convert.ToInt32(Session["userGroup_Id"]), "");
            if (ds_Checkuser.Tables[0].Rows.Count > 0)
            {


            }
            else
            {
                Response.Redirect("TransactionLandingPage.aspx");
            }
        }

        private void bindGridview(string FromDate)
        {
            // The returned DataSet must hold at least four tables, because indexes 0 to 3 are read
            // below.
            ds_NonProcessed = objNonProcessed.SelectNonProcessedData(FromDate);
            // A grid whose table has no rows is not bound at all, so it keeps whatever data source
            // it already had.
            if (ds_NonProcessed.Tables[0].Rows.Count > 0)
            {

                grvEmp.DataSource = ds_NonProcessed.Tables[0];
                grvEmp.DataBind();
            }

            if (ds_NonProcessed.Tables[1].Rows.Count > 0)
            {

                grvTerm.DataSource = ds_NonProcessed.Tables[1];
                grvTerm.DataBind();
            }

            if (ds_NonProcessed.Tables[2].Rows.Count > 0)
            {

                grvEmpShift.DataSource = ds_NonProcessed.Tables[2];
                grvEmpShift.DataBind();
            }

            if (ds_NonProcessed.Tables[3].Rows.Count > 0)
            {

                grvTermPunch.DataSource = ds_NonProcessed.Tables[3];
                grvTermPunch.DataBind();
            }

        }

    }
