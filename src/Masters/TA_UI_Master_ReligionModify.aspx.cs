/*
 * Edits one existing religion record, chosen by the "Id" query string. On every request Page_Load
 * reads session values, builds a resource manager for the active language, sets the control
 * captions, and checks modify rights on form 229, leaving the page if they are missing. On the
 * first request only, it fills the two text boxes from the stored record and adds a confirm prompt
 * to the save button. Saving sends the trimmed texts and the id to the update call: a return of
 * "-1" shows a duplicate-name alert, and any other value sends the user back to the religion list
 * with a success message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Data.SqlClient;

    public class Masters_TA_UI_Master_ReligionEdit : Base.BasePage
    {
        #region Controls

        protected Label lbl_HeaderReligion;
        protected SiteMapPath site;
        protected Label lbl_Man;
        protected Label lbl_Religion;
        protected TextBox txt_religion;
        protected RequiredFieldValidator Req_Religion;
        protected Label lbl_Des;
        protected TextBox txt_ReliguionDesc;
        protected RequiredFieldValidator Req_Desc;
        protected ValidationSummary Val_Leave;
        protected LinkButton btn_save;
        protected LinkButton btn_cancel;

        #endregion

        #region Declarations

        ReligionMaster objReligion = new ReligionMaster();
        Cls_CheckUser objCheckUser = new Cls_CheckUser();
        DataSet ds_Checkuser = new DataSet();
        DataSet ds_Religion = new DataSet();
        cls_Common objCommon = new cls_Common();
        private ResourceManager objResourceManager;
        private CultureInfo objCultureInfo;
        /// <summary>
        /// Set from the query string on every request, postbacks included, so btn_save_Click knows
        /// which record to update.
        /// </summary>
        int intReligion;
        int intCount;
        string gstrUserGroupName = string.Empty;
        int intEmployeeID;
        string strSetAlert;

        #endregion

        #region Events


        protected override void Page_Load(object sender, EventArgs e)
        {
           
            // The base page load runs before any session value or control is used here.
            base.Page_Load(sender, e);

            string ActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
            // The session must hold EmpAutoID as an integer string, or the page throws before
            // anything else is set up.
            intEmployeeID = Convert.ToInt32(Session["EmpAutoID"].ToString());
            objResourceManager = new System.Resources.ResourceManager(ActiveLanguage, Assembly.Load("App_GlobalResources"));
            objCultureInfo = Thread.CurrentThread.CurrentCulture;
            // Captions depend on objResourceManager and objCultureInfo, so this call must come
            // after both are assigned.
            LoadStrings(objCultureInfo);
            site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
            UserRights();
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);

            txt_religion.Focus();


            // The query string must carry a numeric Id, or the conversion throws.
            intReligion = Convert.ToInt32(Request.QueryString["Id"].ToString());
            // Loading only on the first request keeps the user's edits from being overwritten by
            // stored values when the form posts back.
            if (!IsPostBack)
            {
                LoadLeaveType(intReligion);
                // When client validation fails, the handler returns false and no postback happens.
                // When it passes, the result of the localized confirm dialog decides whether the
                // save posts.
                btn_save.OnClientClick = "if(Page_ClientValidate()) return confirm('" + objResourceManager.GetString("Alert_ConfirmSave", objCultureInfo) + "');return false;";

                strSetAlert += "<script language='javascript'>";
                strSetAlert += "MaxLengthh('" + objResourceManager.GetString("Alert_MaximumLengthis", objCultureInfo) + "');";
                strSetAlert += "</script>";
                Page.RegisterStartupScript("MaxLengthh", strSetAlert);
                // Passes the same form number, 229, that UserRights checks.
                objCommon.menu("EmployeeMaster", "229");

            }
            
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// Method to Select Religion details
        /// </summary>
        private void LoadLeaveType(int intid)
        {
            ds_Religion = objReligion.SelectReligionDetailsById(intid, gstrUserGroupName);
            // Only the first row is used; if no row comes back, both text boxes stay empty.
            if (ds_Religion.Tables[0].Rows.Count > 0)
            {
                txt_religion.Text = ds_Religion.Tables[0].Rows[0]["Name"].ToString();
                txt_ReliguionDesc.Text = ds_Religion.Tables[0].Rows[0]["Description"].ToString();
            }
        }

        /// <summary>
        /// Method to load language based control texts.
        /// </summary>
        private void LoadStrings(CultureInfo objCultureInfo)
        {

            lbl_HeaderReligion.Text = objResourceManager.GetString("EmployeeMaster_Religion", objCultureInfo);
            lbl_Religion.Text = objResourceManager.GetString("EmployeeMaster_Religion", objCultureInfo);
            lbl_Des.Text = objResourceManager.GetString("Caption_ReligionName", objCultureInfo);
            lbl_Man.Text = objResourceManager.GetString("IndicatesMandatoryFields", objCultureInfo);
            Req_Religion.ErrorMessage = objResourceManager.GetString("EmployeeMaster_EnterReligion", objCultureInfo);
            Req_Desc.ErrorMessage = objResourceManager.GetString("EmployeeMaster_EnterReligionDescription", objCultureInfo);

            // The two non-breaking spaces put a gap before the localized caption on both link
            // buttons.
            btn_save.Text = "&nbsp;&nbsp;" + objResourceManager.GetString("btn_Save", objCultureInfo);
            btn_cancel.Text = "&nbsp;&nbsp;" + objResourceManager.GetString("btn_Back", objCultureInfo);
        }


        private void UserRights()
        {
            ds_Checkuser = objCheckUser.checkRights(229, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
            // An empty first table means the user group lacks modify rights on form 229.
            if (ds_Checkuser.Tables[0].Rows.Count == 0)
            {
                Response.Redirect("MasterLandingPage.aspx");
            }
        }

        #endregion

        #region Buttons
        /// <summary>
        /// To Update religion details
        /// </summary>
        protected void btn_save_Click(object sender, EventArgs e)
        {
            string intReturn = string.Empty;
            // Each single quote in both texts is doubled before they are passed on, together with
            // the id read from the query string.
            intReturn = objReligion.UpdateReligionDetails(txt_religion.Text.Trim().Replace("'", "''"), txt_ReliguionDesc.Text.Trim().Replace("'", "''"), intReligion);
            // The update call returns a string, and only the exact value "-1" is treated as a
            // duplicate name.
            if (intReturn == "-1")
            {
                Message(objResourceManager.GetString("Alert_ReligionAlreadyExists", objCultureInfo));
            }
            else
            {
                string url = "TA_UI_Master_ReligionList.aspx";
                MessageWithRedirect(objResourceManager.GetString("Alert_Religionmodifiedsuccessfully", objCultureInfo), url);
            }
        }
        /// <summary>
        /// To Back religion list
        /// </summary>
        protected void btn_cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("TA_UI_Master_ReligionList.aspx");
        }
        #endregion
    }
