/*
 * Serves a page for adding a religion record. Each request first checks the user's add rights for
 * item 229 and sends users without them to the landing page. It then fills labels, validator
 * messages and button text from a resource set named by the session's active language. On save,
 * the trimmed name and description go to ReligionMaster.InsertReligionDetails, and the returned ID
 * decides between an in-page alert and a redirect to the religion list.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessAccessLayer;
using System.Data;
using System.Web.Security;

public partial class Masters_TA_UI_Master_ReligionAdd :Base.BasePage
{
    #region Private Variables

    private System.Resources.ResourceManager objResourceManager;
    private System.Globalization.CultureInfo objCultureInfo;
    private int intCount;
    private string strSetAlert;

    private ReligionMaster objReligion = new ReligionMaster();
    private cls_Common objCommon = new cls_Common();

    int intEmployeeID = 0;

    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();

    #endregion

    #region Protected Methods

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        #region Setting Variables

        string activeLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // Convert.ToInt32 fails if the session value is not numeric, and ToString throws if the
        // entry is absent.
        intEmployeeID = Convert.ToInt32(Session["EmpAutoID"].ToString());

        // The resource base name is the language string itself. Every later GetString call depends
        // on this manager, so it must be built before LoadStrings and the save-button script.
        objResourceManager = new System.Resources.ResourceManager(activeLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));

        objCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;

        LoadStrings(objCultureInfo);

        #endregion

        #region Sitemap

        site.SiteMapProvider = System.Convert.ToString(Session["SiteMapProvider"]);

        #endregion

        // Rights are checked on postbacks too, so a save click is refused once the group loses the
        // add right.
        UserRights();

        txt_ReligionName.Focus();

        //Form Control Events Goes Here

        btn_save.OnClientClick = "if(Page_ClientValidate()) return confirm('" + objResourceManager.GetString("Alert_ConfirmSave", objCultureInfo) + "');return false;";

        // The max-length script and menu are set up only on the first request, not on postbacks.
        if (!IsPostBack)
        {

            #region Max Length Script

            strSetAlert += "<script language='javascript'>";

            strSetAlert += "MaxLengthh('" + objResourceManager.GetString("Alert_MaximumLengthis", objCultureInfo) + "');";

            strSetAlert += "</script>";


            Page.RegisterStartupScript("MaxLengthh", strSetAlert);
            #endregion



            #region Menu

            objCommon.menu("EmployeeMaster", "229");

            #endregion
        }
    }

    protected void btn_save_Click(object sender, EventArgs e)
    {
        string ReligionId = string.Empty;

        #region Insert Religion

        // Both inputs are trimmed and each single quote is doubled, so "O'Neil" is sent as
        // "O''Neil".
        ReligionId = objReligion.InsertReligionDetails(txt_ReligionName.Text.Trim().Replace("'", "''"), txt_ReligionDescription.Text.Trim().Replace("'", "''"));

        // An ID of "-1" shows the already-exists alert and keeps the user on the page with the
        // entered text intact.
        if (ReligionId == "-1")
        {
            Message(objResourceManager.GetString("Alert_ReligionAlreadyExists", objCultureInfo));
        }
        else
        {
            // Any other ID counts as success and sends the user back to the list page.
            MessageWithRedirect(objResourceManager.GetString("Alert_Religionsavedsuccessfully", objCultureInfo), "TA_UI_Master_ReligionList.aspx");
        }
        #endregion

    }

    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_ReligionList.aspx");
    }

    #endregion

    #region Private Methods

    private void LoadStrings(System.Globalization.CultureInfo objCultureInfo)
    {
        lbl_Header.Text = objResourceManager.GetString("EmployeeMaster_Religion", objCultureInfo);

            lbl_ReligionName.Text = objResourceManager.GetString("Caption_Religion", objCultureInfo);
            
            lbl_ReligionDescription.Text = objResourceManager.GetString("Caption_ReligionName", objCultureInfo);

            lbl_Man.Text = objResourceManager.GetString("IndicatesMandatoryFields", objCultureInfo);
      
        
       
        #region Assign Error Messages on Page

            Req_Religion.ErrorMessage = objResourceManager.GetString("EmployeeMaster_EnterReligion", objCultureInfo);
         
            Req_Description.ErrorMessage = objResourceManager.GetString("EmployeeMaster_EnterReligionDescription", objCultureInfo);
        #endregion

        #region Button Text
        // Two non-breaking spaces pad the localized caption.
        btn_save.Text = "&nbsp;&nbsp;" + objResourceManager.GetString("btn_Save", objCultureInfo);
        btn_cancel.Text = "&nbsp;&nbsp;" + objResourceManager.GetString("btn_Back", objCultureInfo);
        #endregion
    }

    private void UserRights()
    {
        // The first table of the result holds the matching rights rows for this group. Zero rows
        // means no add right.
        ds_Checkuser = objCheckUser.checkRights(229, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    #endregion
}
